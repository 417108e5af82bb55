using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's quest book, indexed by quest ID, and the panel of the NPC being talked to. A kill
/// quest is finished when CheckQuest has counted up to questAmountNeeded; a collect quest is
/// finished when the player holds the NPC's questItems, which are then taken.
/// </summary>
public class Quests : MonoBehaviour {

	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;
	private PlayerController playerController;
	public GameObject questPanel;
	public Text questObjectiveText, questAmountText, questButtonText;
	/// <summary>
	/// The NPC whose quest the panel shows, set by NpcQuest on a tap.
	/// </summary>
	public NpcQuest npcQuest;
	public bool[] startedQuest = new bool[30];
	public bool[] finishedQuest = new bool[30];
	/// <summary>
	/// Set once the reward is given.
	/// </summary>
	public bool[] questIsDone = new bool[30];
	public int[] questAmount = new int[30];
	public int[] questAmountNeeded = new int[30];

	void Awake () {
		playerSystem = GetComponent<PlayerSystem> ();
		playerInventory = GetComponent<PlayerInventory> ();
		playerController = GetComponent<PlayerController> ();
	}

	/// <summary>
	/// One more kill for the quest.
	/// </summary>
	public void CheckQuest (int questID) {
		questAmount [questID] += 1;
		if (questAmount [questID] >= questAmountNeeded [questID]) {
			finishedQuest [questID] = true;
		}
	}

	public void SortQuest () {
		int questID = npcQuest.questID;
		int amountNeeded = npcQuest.checkPlayerInvenroty ? npcQuest.questItems.itemAmount : npcQuest.questAmountNeeded;
		int amount = npcQuest.checkPlayerInvenroty ? CountQuestItems () : questAmount [questID];
		if (startedQuest [questID] && !finishedQuest [questID] && npcQuest.checkPlayerInvenroty && amount >= amountNeeded) {
			TakeQuestItems ();
			finishedQuest [questID] = true;
		}
		if (finishedQuest [questID]) {
			amount = amountNeeded;
		}
		questObjectiveText.text = npcQuest.questObjective;
		questAmountText.text = amount + " / " + amountNeeded;
		if (!startedQuest [questID])
			questButtonText.text = "Accept";
		else if (finishedQuest [questID])
			questButtonText.text = "Reward";
		else
			questButtonText.text = "Close";
	}

	public void OpenQuest () {
		if (playerInventory.canOpenPanels == true) {
			playerInventory.joystick.dragging = false;
			playerInventory.canOpenPanels = false;
			SortQuest ();
			playerSystem.controllerPanel.SetActive (false);
			questPanel.SetActive (true);
			playerInventory.menuSound.Play ();
		}
	}

	public void CloseQuest () {
		playerInventory.canOpenPanels = true;
		questPanel.SetActive (false);
		playerSystem.controllerPanel.SetActive (true);
		playerInventory.menuSound.Play ();
	}

	/// <summary>
	/// Dispatches on the button's label, which SortQuest sets.
	/// </summary>
	public void QuestClick () {
		int questID = npcQuest.questID;
		switch (questButtonText.text) {
		case "Accept":
			startedQuest [questID] = true;
			questAmount [questID] = 0;
			questAmountNeeded [questID] = npcQuest.questAmountNeeded;
			SortQuest ();
			playerInventory.menuSound.Play ();
			break;
		case "Reward":
			playerSystem.IncreaseGold (npcQuest.questGold);
			playerSystem.IncreaseExperience (npcQuest.questExperience);
			if (npcQuest.questItem > 0) {
				playerInventory.AddItem (playerInventory.database.itemObjects [npcQuest.questItem].GetComponent<ItemSystem> ().itemData);
			}
			questIsDone [questID] = true;
			// The open fence takes the closed one's place, as SaveLoad does for finished quests.
			foreach (GameObject fence in npcQuest.closedFence) {
				if (fence != null) {
					Instantiate (playerInventory.database.toolObjects [56], fence.transform.position, fence.transform.rotation);
					Destroy (fence);
				}
			}
			CloseQuest ();
			break;
		default:
			CloseQuest ();
			break;
		}
	}

	Item.Data[][] PlayerItems () {
		return new Item.Data[][] { playerInventory.weaponItems, playerInventory.armorItems, playerInventory.toolItems, playerInventory.compoundItems, playerInventory.ingredientItems, playerInventory.handItems };
	}

	/// <summary>
	/// The quest item's stacks in the five bags and the hand slots together.
	/// </summary>
	int CountQuestItems () {
		int amount = 0;
		foreach (Item.Data[] items in PlayerItems ()) {
			for (int i = 0; i < items.Length; i++) {
				if (items [i].itemID == npcQuest.questItems.itemID) {
					amount += items [i].itemAmount;
				}
			}
		}
		return amount;
	}

	/// <summary>
	/// Takes the quest items bag by bag, then from the hand slots; a used-up stack becomes empty.
	/// </summary>
	void TakeQuestItems () {
		int amount = npcQuest.questItems.itemAmount;
		foreach (Item.Data[] items in PlayerItems ()) {
			for (int i = 0; i < items.Length; i++) {
				if (items [i].itemID == npcQuest.questItems.itemID && amount > 0) {
					if (amount >= items [i].itemAmount) {
						amount -= items [i].itemAmount;
						items [i] = new Item.Data ();
					} else {
						items [i].itemAmount -= amount;
						amount = 0;
					}
				}
			}
		}
		playerInventory.SortInventory ();
		playerController.SortController ();
	}
}

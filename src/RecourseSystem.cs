/*
 * Shows the item held by the attached recourseTool in one slot and moves it into the player
 * inventory. Awake takes PlayerSystem and PlayerInventory from the same GameObject, so this
 * component must sit beside them. OpenRecourse works only while the inventory's canOpenPanels is
 * true, and it clears that flag. CloseRecourse is refused while isInventoryBusy. CollectClick
 * hands the tool's item to AddItem, then redraws this slot and the inventory.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resource panel. Through the attached recourseTool it shows what has grown and collects it into
/// the inventory.
/// </summary>
public class RecourseSystem : MonoBehaviour {

	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;
	public GameObject recoursePanel;
	public Image recourseIcon, recourseRarity;
	public Text recourseAmount;
	public RecourseTool recourseTool;

	void Awake () {
		playerSystem = GetComponent<PlayerSystem> ();
		playerInventory = GetComponent<PlayerInventory> ();
	}

	public void RecourseClick () {
		// An amount of zero or below counts as empty, and the item information is cleared instead.
		if (recourseTool.recourseItem.itemAmount > 0) {
			playerInventory.ShowItemInformationID (recourseTool.recourseItem.itemID);
			playerInventory.itemRecoursePanel.SetActive (true);
		} else
			playerInventory.ResetShowItemInformation ();
	}

	public void SortRecourse () {
		if (recourseTool.recourseItem.itemAmount > 0) {
			// itemID and itemRarity index the database arrays directly, so they must lie within
			// them. Entry 0 of each array gives the empty look used below.
			recourseIcon.sprite = playerInventory.database.itemIcons [recourseTool.recourseItem.itemID];
			recourseRarity.sprite = playerInventory.database.itemRarities [recourseTool.recourseItem.itemRarity];
			recourseAmount.text = recourseTool.recourseItem.itemAmount.ToString ();
		} else {
			recourseIcon.sprite = playerInventory.database.itemIcons [0];
			recourseRarity.sprite = playerInventory.database.itemRarities [0];
			recourseAmount.text = string.Empty;
		}
	}

	public void OpenRecourse () {
		if (playerInventory.canOpenPanels == true) {
			// The joystick's dragging flag is cleared before the controller panel is hidden behind
			// the inventory.
			playerInventory.joystick.dragging = false;
			playerInventory.canOpenPanels = false;
			SortRecourse ();
			playerInventory.SortInventory ();
			playerSystem.controllerPanel.SetActive (false);
			playerInventory.inventoryPanel.SetActive (true);
			recoursePanel.SetActive (true);
			playerInventory.recourseIsOpened = true;
			playerInventory.menuSound.Play ();
		}
	}

	public void CloseRecourse () {
		if (playerInventory.isInventoryBusy == false) {
			recoursePanel.SetActive (false);
			playerInventory.recourseIsOpened = false;
			playerInventory.menuSound.Play ();
		}
	}

	public void CollectClick () {
		if (recourseTool.recourseItem.itemAmount > 0) {
			// Whatever did not fit stays on the tool for a later collect.
			recourseTool.recourseItem.itemAmount = playerInventory.AddItem (recourseTool.recourseItem);
			// If everything fit, the amount is now 0 and this call resets the item information.
			// Otherwise it shows what is left on the tool.
			RecourseClick ();
		}
		// The slot and the inventory are redrawn even when there was nothing to collect.
		SortRecourse ();
		playerInventory.SortInventory ();
	}
}

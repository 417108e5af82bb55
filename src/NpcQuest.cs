using UnityEngine;

/// <summary>
/// Holds quest settings on an NPC and answers clicks. It reacts only if the player is within 5
/// units, panels may be opened and this NPC has not marked its quest done. The NPC then turns to
/// face the player on the y axis. If Quests already records questID as done, the NPC only sets its
/// own flag; otherwise it hands itself to Quests and opens the quest panel.
/// </summary>
public class NpcQuest : MonoBehaviour {

	private GameObject player;
	private PlayerInventory playerInventory;
	private Quests quests;

	public int questID;

	public string questObjective;
	public int questAmountNeeded;
	public bool checkPlayerInvenroty;
	public Item.Recipe questItems;

	public int questGold;
	public int questExperience;
	public int questItem;

	public bool questIsDone;

	public GameObject[] closedFence=new GameObject[2];

	//-----------------

	void Awake () {
		// Needs an object named exactly "Player" that carries PlayerInventory and Quests.
		player=GameObject.Find("Player");
		playerInventory=player.GetComponent<PlayerInventory>() as PlayerInventory;
		quests=player.GetComponent<Quests>() as Quests;
	}

	void OnMouseDown () {
		if(Vector3.Distance(player.transform.position, transform.position)<5.0f && playerInventory.canOpenPanels && !questIsDone){

			Quaternion lookRotation=Quaternion.LookRotation(player.transform.position-transform.position);
			// Keeping only yaw keeps the NPC upright even when the player stands higher or lower.
			lookRotation.eulerAngles=new Vector3(0,lookRotation.eulerAngles.y,0);
			transform.rotation=lookRotation;

			// questID indexes Quests.questIsDone, so it must be in range.
			if(quests.questIsDone[questID]){
				// A click after completion only sets the flag and opens nothing, and every later
				// click is ignored.
				questIsDone=true;
			}else{
				quests.npcQuest=GetComponent<NpcQuest>() as NpcQuest;
				quests.OpenQuest();
			}
		}
	}
}

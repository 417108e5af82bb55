using UnityEngine;

/// <summary>
/// A resource tool placed on its spot by ToolSystem. Every growTime seconds one more recourseItem
/// grows on it; a tap opens the resource panel on it.
/// </summary>
public class RecourseTool : MonoBehaviour {

	private GameObject player;
	private PlayerInventory playerInventory;
	private RecourseSystem recourseSystem;
	public int toolID;
	public float growTime;
	public float growTimer;
	public Item.Data recourseItem;

	void Awake () {
		player = GameObject.Find ("Player");
		playerInventory = player.GetComponent<PlayerInventory> ();
		recourseSystem = player.GetComponent<RecourseSystem> ();
		growTimer = growTime;
	}

	void Update () {
		growTimer -= Time.deltaTime;
		if (growTimer <= 0) {
			recourseItem.itemAmount += 1;
			growTimer = growTime;
		}
	}

	void OnMouseDown () {
		// Interaction needs the player within 5 units and no other panel open.
		if (Vector3.Distance (player.transform.position, transform.position) < 5.0f && playerInventory.canOpenPanels) {
			recourseSystem.recourseTool = this;
			recourseSystem.OpenRecourse ();
		}
	}
}

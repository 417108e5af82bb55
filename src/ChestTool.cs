using UnityEngine;

/// <summary>
/// A chest in the world. A tap hands its own array to the chest panel, so every move made there
/// lands in this chest.
/// </summary>
public class ChestTool : MonoBehaviour {

	private GameObject player;
	private PlayerInventory playerInventory;
	private ChestSystem chestSystem;
	public Item.Data[] chestItems = new Item.Data[12];

	void Awake () {
		player = GameObject.Find ("Player");
		playerInventory = player.GetComponent<PlayerInventory> ();
		chestSystem = player.GetComponent<ChestSystem> ();
	}

	void OnMouseDown () {
		// Interaction needs the player within 5 units and no other panel open.
		if (Vector3.Distance (player.transform.position, transform.position) < 5.0f && playerInventory.canOpenPanels) {
			chestSystem.chestItems = chestItems;
			chestSystem.OpenChest ();
		}
	}
}

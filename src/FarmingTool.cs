using UnityEngine;

/// <summary>
/// A farm plot. A planted seed grows for growTime seconds into one ripe fruit, which waits on the
/// plot until it is collected; the next one then starts growing. A tap opens the farm panel on it.
/// </summary>
public class FarmingTool : MonoBehaviour {

	private GameObject player;
	private PlayerInventory playerInventory;
	private FarmingSystem farmingSystem;
	/// <summary>
	/// 0 means the plot is empty.
	/// </summary>
	public int seedItemID;
	public Item.Data plantedFruit;
	public float growTime;
	public float growTimer;
	/// <summary>
	/// 0 empty, 1 growing, 2 ripe; the farm panel shows farmIcons [farmingLevel].
	/// </summary>
	public int farmingLevel;

	void Awake () {
		player = GameObject.Find ("Player");
		playerInventory = player.GetComponent<PlayerInventory> ();
		farmingSystem = player.GetComponent<FarmingSystem> ();
	}

	void Update () {
		if (seedItemID > 0 && plantedFruit.itemAmount == 0) {
			growTimer -= Time.deltaTime;
			if (growTimer <= 0) {
				plantedFruit.itemAmount = 1;
				growTimer = growTime;
			}
		}
		SortFarm ();
	}

	public void SortFarm () {
		if (seedItemID == 0)
			farmingLevel = 0;
		else if (plantedFruit.itemAmount > 0)
			farmingLevel = 2;
		else
			farmingLevel = 1;
	}

	void OnMouseDown () {
		// Interaction needs the player within 5 units and no other panel open.
		if (Vector3.Distance (player.transform.position, transform.position) < 5.0f && playerInventory.canOpenPanels) {
			farmingSystem.farmingTool = this;
			farmingSystem.OpenFarm ();
		}
	}
}

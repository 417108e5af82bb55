/*
 * Runs the farming panel for one FarmingTool. It shows the planted seed and its fruit, plants one
 * unit from the selected ingredient or hand slot, and collects fruit into the inventory. It can
 * also remove the planting, dropping any fruit that did not fit into the world. SeedClick and
 * FruitClick set the itemFarmText label to "Remove" or "Collect", and FarmClick chooses its action
 * from that label's text. The planting state (seedItemID, plantedFruit, growTime, growTimer,
 * farmingLevel) lives on the FarmingTool.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmingSystem : MonoBehaviour {

	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;
	public GameObject farmingPanel;
	public Image fruitIcon, fruitRarity, seedIcon, seedRarity, farmIcon;
	public Text fruitAmount;
	public FarmingTool farmingTool;
	/// <summary>
	/// OpenFarm indexes this array with farmingTool.farmingLevel, so with three entries the level
	/// must stay from 0 to 2.
	/// </summary>
	public Sprite [] farmIcons = new Sprite [3];

	void Awake () {
		playerSystem = GetComponent<PlayerSystem> ();
		playerInventory = GetComponent<PlayerInventory> ();
	}

	/// <summary>
	/// A seedItemID of 0 means nothing is planted, so the Remove button is offered only for a real
	/// seed.
	/// </summary>
	public void SeedClick () {
		playerInventory.ShowItemInformationID (farmingTool.seedItemID);
		if (farmingTool.seedItemID > 0) {
			playerInventory.itemFarmPanel.SetActive (true);
			playerInventory.itemFarmText.text = "Remove";
		}
	}

	public void FruitClick () {
		// Fruit counts as present only while plantedFruit.itemAmount is above 0; otherwise the
		// information view is cleared.
		if (farmingTool.plantedFruit.itemAmount > 0) {
			playerInventory.ShowItemInformationID (farmingTool.plantedFruit.itemID);
			playerInventory.itemFarmPanel.SetActive (true);
			playerInventory.itemFarmText.text = "Collect";
		} else
			playerInventory.ResetShowItemInformation ();
	}

	public void SortFarm () {
		seedIcon.sprite = playerInventory.database.itemIcons [farmingTool.seedItemID];
		// The seed's rarity frame is taken from plantedFruit, which FarmClick fills from the
		// planted item's data.
		seedRarity.sprite = playerInventory.database.itemRarities [(farmingTool.plantedFruit.itemRarity)];
		if (farmingTool.plantedFruit.itemAmount > 0) {
			fruitIcon.sprite = playerInventory.database.itemIcons [farmingTool.plantedFruit.itemID];
			fruitRarity.sprite = playerInventory.database.itemRarities [(farmingTool.plantedFruit.itemRarity)];
			fruitAmount.text = farmingTool.plantedFruit.itemAmount.ToString ();
		} else {
			fruitIcon.sprite = playerInventory.database.itemIcons [0];
			fruitRarity.sprite = playerInventory.database.itemRarities [0];
			fruitAmount.text = string.Empty;
		}
	}

	public void OpenFarm () {
		if (playerInventory.canOpenPanels == true) {
			playerInventory.joystick.dragging = false;
			playerInventory.canOpenPanels = false;
			SortFarm ();
			// The farm icon follows farmingLevel; see farmIcons for its range.
			farmIcon.sprite = farmIcons [farmingTool.farmingLevel];
			playerInventory.SortInventory ();
			playerSystem.controllerPanel.SetActive (false);
			playerInventory.inventoryPanel.SetActive (true);
			farmingPanel.SetActive (true);
			playerInventory.farmIsOpened = true;
		playerInventory.menuSound.Play ();
		}
	}

	public void CloseFarm () {
		if (playerInventory.isInventoryBusy == false) {
			farmingPanel.SetActive (false);
			playerInventory.farmIsOpened = false;
		playerInventory.menuSound.Play ();
		}
	}

	public void FarmClick () {
		switch (playerInventory.itemFarmText.text) {
		case "Plant":
			// Planting is allowed only on an empty farm.
			if (farmingTool.seedItemID == 0) {
				switch (playerInventory.viewingItemSlot) {
				case "Inventory Ingredient":
					farmingTool.seedItemID = playerInventory.ingredientItems [playerInventory.viewingItemSlotNumber].itemID;
					farmingTool.plantedFruit = playerInventory.ingredientItems [playerInventory.viewingItemSlotNumber];
					farmingTool.growTime = playerInventory.ingredientItems [playerInventory.viewingItemSlotNumber].growSpeed;
					// Planting uses one unit; a stack that reaches 0 is replaced by default data
					// so the slot reads as empty.
					playerInventory.ingredientItems [playerInventory.viewingItemSlotNumber].itemAmount -= 1;
					if (playerInventory.ingredientItems [playerInventory.viewingItemSlotNumber].itemAmount == 0) {
						playerInventory.ingredientItems [playerInventory.viewingItemSlotNumber] = new Item.Data ();
					}
					// Refreshes the information view for the same slot, which may now be empty.
					playerInventory.ShowItemInformationSlot (playerInventory.viewingItemSlot, playerInventory.viewingItemSlotNumber);
					break;
				case "Hand":
					farmingTool.seedItemID = playerInventory.handItems [playerInventory.viewingItemSlotNumber].itemID;
					farmingTool.plantedFruit = playerInventory.handItems [playerInventory.viewingItemSlotNumber];
					farmingTool.growTime = playerInventory.handItems [playerInventory.viewingItemSlotNumber].growSpeed;
					playerInventory.handItems [playerInventory.viewingItemSlotNumber].itemAmount -= 1;
					if (playerInventory.handItems [playerInventory.viewingItemSlotNumber].itemAmount == 0) {
						playerInventory.handItems [playerInventory.viewingItemSlotNumber] = new Item.Data ();
					}
					playerInventory.ShowItemInformationSlot (playerInventory.viewingItemSlot, playerInventory.viewingItemSlotNumber);
					break;
				}
				farmingTool.SortFarm ();
				// The grow timer restarts from the seed's growSpeed.
				farmingTool.growTimer = farmingTool.growTime;
				// The fruit count starts at 0, so Collect and FruitClick do nothing until it turns
				// positive.
				farmingTool.plantedFruit.itemAmount = 0;
				playerInventory.inventorySound.Play ();
			}
			break;
		case "Collect":
			if (farmingTool.plantedFruit.itemAmount > 0) {
				// AddItem's return is stored back as the fruit amount, so whatever is returned
				// stays on the farm; FruitClick then shows the rest or clears the view.
				farmingTool.plantedFruit.itemAmount = playerInventory.AddItem (farmingTool.plantedFruit);
				FruitClick ();
			}
			break;
		case "Remove":
			if (farmingTool.plantedFruit.itemAmount > 0) {
				farmingTool.plantedFruit.itemAmount = playerInventory.AddItem (farmingTool.plantedFruit);
				if (farmingTool.plantedFruit.itemAmount > 0) {
					// The returned remainder is spawned from the fruit's prefab 3 units above this
					// object, marked as an item drop, and pushed along its forward direction with
					// force 80.
					GameObject itemDrop = Instantiate (playerInventory.database.itemObjects [farmingTool.plantedFruit.itemID], new Vector3 (this.transform.position.x, this.transform.position.y + 3, this.transform.position.z), this.transform.rotation) as GameObject;
					ItemSystem itemDropData = itemDrop.GetComponent<ItemSystem> ();
					itemDropData.itemData = farmingTool.plantedFruit;
					itemDropData.isThisItemDrop = true;
					itemDrop.GetComponent<Rigidbody> ().AddForce (this.transform.forward * 80);
					playerInventory.inventorySound.Play();
				}
			} else
				playerInventory.inventorySound.Play();
			// The seed and fruit are cleared whether or not there was fruit to hand back.
			farmingTool.seedItemID = 0;
			farmingTool.plantedFruit = new Item.Data ();
			playerInventory.ResetShowItemInformation ();
			farmingTool.SortFarm ();
			break;
		}
		// Both views are refreshed after every call, even when the label matched no case.
		SortFarm ();
		playerInventory.SortInventory ();
	}
}

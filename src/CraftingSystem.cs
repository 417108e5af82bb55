/*
 * Drives the crafting panel. It shows twelve craftable items and paints the recipe of the product
 * being viewed. It checks that the player holds enough of each ingredient, then crafts by adding
 * the product and taking the ingredients from the inventory's stacks. Each UI slot i (0 to 11) is
 * tied to index i of the matching arrays. The panel shares the canOpenPanels, isInventoryBusy and
 * craftingIsOpened flags with PlayerInventory, and CraftClick relies on CheckIfCanCraft having
 * passed before it removes anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftingSystem : MonoBehaviour {

	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;
	public GameObject craftingPanel, itemRecipePanel;
	public Item.Data viewingProduct;
	/// <summary>
	/// SortCrafting and SortRecipes index slots 0 to 11 without checking lengths, so each of these
	/// arrays needs at least twelve entries.
	/// </summary>
	public Image[] itemRecipeIcons = new Image[12], itemRecipeRarities = new Image[12], craftingIcons = new Image[12], craftingRarities = new Image[12];
	public Text[] itemRecipeAmount = new Text[12];
	/// <summary>
	/// Holds item IDs, not sprites; each ID indexes the database's itemIcons and itemObjects
	/// arrays.
	/// </summary>
	public int [] openedCraftingItems = new int[12];
	/// <summary>
	/// A recipe entry whose itemAmount is 0 or less counts as an empty slot, both when painting and
	/// when checking or crafting.
	/// </summary>
	public Item.Recipe[] viewingProductRecipe = new Item.Recipe[12];

	void Awake () {
		playerSystem = GetComponent<PlayerSystem> ();
		playerInventory = GetComponent<PlayerInventory> ();
	}

	/// <summary>
	/// number is a crafting slot index from 0 to 11, mapped to the item ID stored in that slot.
	/// </summary>
	public void CraftingSlotClickNumber (int number) {
			playerInventory.ShowItemInformationID (openedCraftingItems [number]);
	}

	public void SortCrafting () {
		for (int i = 0; i < 12; i++) {
			// The rarity comes from the ItemSystem on the item's prefab in itemObjects, because
			// openedCraftingItems stores only IDs.
			craftingIcons [i].sprite = playerInventory.database.itemIcons [openedCraftingItems [i]];
			craftingRarities [i].sprite = playerInventory.database.itemRarities [(playerInventory.database.itemObjects [openedCraftingItems [i]].GetComponent<ItemSystem> ().itemData.itemRarity)];
		}
	}

	public void OpenCrafting () {
		// canOpenPanels works as a lock: clearing it here makes other Open methods that test it do
		// nothing while this panel is up.
		if (playerInventory.canOpenPanels == true) {
			playerInventory.joystick.dragging = false;
			playerInventory.canOpenPanels = false;
			SortCrafting ();
			playerInventory.SortInventory ();
			playerSystem.controllerPanel.SetActive (false);
			playerInventory.inventoryPanel.SetActive (true);
			craftingPanel.SetActive (true);
			playerInventory.craftingIsOpened = true;
		playerInventory.menuSound.Play ();
		}
	}

	public void CloseCrafting () {
		// Closing is refused while the inventory reports it is busy.
		if (playerInventory.isInventoryBusy == false) {
			craftingPanel.SetActive (false);
			playerInventory.craftingIsOpened = false;
		playerInventory.menuSound.Play ();
		}
	}

	public void SortRecipes () {
		for (int i = 0; i < 12; i++) {
			if (viewingProductRecipe [i].itemAmount > 0) {
				itemRecipeIcons [i].sprite = playerInventory.database.itemIcons [viewingProductRecipe [i].itemID];
				itemRecipeRarities [i].sprite = playerInventory.database.itemRarities [(playerInventory.database.itemObjects [viewingProductRecipe [i].itemID].GetComponent<ItemSystem> ().itemData.itemRarity)];
				itemRecipeAmount [i].text = viewingProductRecipe [i].itemAmount.ToString ();
			} else {
				itemRecipeIcons [i].sprite = playerInventory.database.itemIcons [0];
				itemRecipeRarities [i].sprite = playerInventory.database.itemRarities [0];
				itemRecipeAmount [i].text = string.Empty;
			}
		}
	}

	public void RecipeClick () {
		if (playerInventory.isInventoryBusy == false) {
			playerInventory.ResetShowItemInformation ();
			SortRecipes ();
			itemRecipePanel.SetActive (true);
			playerInventory.menuSound.Play();
		}
	}

	/// <summary>
	/// Checks each positive recipe entry on its own by summing that ID's amounts over the five
	/// 24-slot categories and the six hand slots, returning false at the first shortfall. Example:
	/// an entry needing 5 of an ID, with 3 in an ingredient slot and 2 in a hand slot, sums to 5,
	/// which is not below 5, so it passes.
	/// </summary>
	public bool CheckIfCanCraft () {
		int itemAmountCheck = 0;
		foreach (Item.Recipe innerItem in viewingProductRecipe) {
			if (innerItem.itemAmount > 0) {
				for (int j = 0; j < 24; j++) {
					if (playerInventory.weaponItems [j].itemID == innerItem.itemID) {
						itemAmountCheck += playerInventory.weaponItems [j].itemAmount;
					}
					if (playerInventory.armorItems [j].itemID == innerItem.itemID) {
						itemAmountCheck += playerInventory.armorItems [j].itemAmount;
					}
					if (playerInventory.toolItems [j].itemID == innerItem.itemID) {
						itemAmountCheck += playerInventory.toolItems [j].itemAmount;
					}
					if (playerInventory.compoundItems [j].itemID == innerItem.itemID) {
						itemAmountCheck += playerInventory.compoundItems [j].itemAmount;
					}
					if (playerInventory.ingredientItems [j].itemID == innerItem.itemID) {
						itemAmountCheck += playerInventory.ingredientItems [j].itemAmount;
					}
				}
				for (int j = 0; j < 6; j++) {
					if (playerInventory.handItems [j].itemID == innerItem.itemID) {
						itemAmountCheck += playerInventory.handItems [j].itemAmount;
					}
				}
				if (itemAmountCheck < innerItem.itemAmount) {
					return false;
				}
				// Resets the running total so the next entry is not credited with this entry's
				// stock.
				itemAmountCheck = 0;
			}
		}
		return true;
	}

	public void CraftClick () {
		int amount = 0;
		// The tests short-circuit in order, so AddItem runs only after the busy and ingredient
		// checks pass, and ingredients are taken only when AddItem returns 0.
		if (playerInventory.isInventoryBusy == false &&  CheckIfCanCraft () == true && playerInventory.AddItem (viewingProduct) == 0) {
			foreach (Item.Recipe innerItem in viewingProductRecipe) {
				if (innerItem.itemAmount > 0) {
					// amount is what is still owed for this entry. Example: 5 owed, a slot holding
					// 3 is emptied leaving 2 owed, then a slot holding 4 drops to 2 and amount
					// becomes 0.
					amount = innerItem.itemAmount;
					// For each index j the slots are drained in the order weapon, armor, tool,
					// compound, ingredient; the amount > 0 test stops further slots being touched
					// once the debt is paid.
					for (int j = 0; j < 24; j++) {
						if (playerInventory.weaponItems [j].itemID == innerItem.itemID && amount > 0) {
							if (amount >= playerInventory.weaponItems [j].itemAmount) {
								amount -= playerInventory.weaponItems [j].itemAmount;
								// A stack used up in full is replaced by a default Item.Data,
								// which marks the slot empty.
								playerInventory.weaponItems [j] = new Item.Data ();
							} else {
								playerInventory.weaponItems [j].itemAmount -= amount;
								amount = 0;
							}
						}
						if (playerInventory.armorItems [j].itemID == innerItem.itemID && amount > 0) {
							if (amount >= playerInventory.armorItems [j].itemAmount) {
								amount -= playerInventory.armorItems [j].itemAmount;
								playerInventory.armorItems [j] = new Item.Data ();
							} else {
								playerInventory.armorItems [j].itemAmount -= amount;
								amount = 0;
							}
						}
						if (playerInventory.toolItems [j].itemID == innerItem.itemID && amount > 0) {
							if (amount >= playerInventory.toolItems [j].itemAmount) {
								amount -= playerInventory.toolItems [j].itemAmount;
								playerInventory.toolItems [j] = new Item.Data ();
							} else {
								playerInventory.toolItems [j].itemAmount -= amount;
								amount = 0;
							}
						}
						if (playerInventory.compoundItems [j].itemID == innerItem.itemID && amount > 0) {
							if (amount >= playerInventory.compoundItems [j].itemAmount) {
								amount -= playerInventory.compoundItems [j].itemAmount;
								playerInventory.compoundItems [j] = new Item.Data ();
							} else {
								playerInventory.compoundItems [j].itemAmount -= amount;
								amount = 0;
							}
						}
						if (playerInventory.ingredientItems [j].itemID == innerItem.itemID && amount > 0) {
							if (amount >= playerInventory.ingredientItems [j].itemAmount) {
								amount -= playerInventory.ingredientItems [j].itemAmount;
								playerInventory.ingredientItems [j] = new Item.Data ();
							} else {
								playerInventory.ingredientItems [j].itemAmount -= amount;
								amount = 0;
							}
						}
					}
					// Hand slots are drained only after all 24 slots of every category.
					for (int j = 0; j < 6; j++) {
						if (playerInventory.handItems [j].itemID == innerItem.itemID && amount > 0) {
							if (amount >= playerInventory.handItems [j].itemAmount) {
								amount -= playerInventory.handItems [j].itemAmount;
								playerInventory.handItems [j] = new Item.Data ();
							} else {
								playerInventory.handItems [j].itemAmount -= amount;
								amount = 0;
							}
						}
					}
				}
			}
			playerInventory.SortInventory ();
		}
	}
}

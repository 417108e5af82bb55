using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop panel. Its 12 product slots show catalogue items; the item panel's button buys the viewed
/// product, or sells one unit of the viewed bag or hand slot.
/// </summary>
public class ShopSystem : MonoBehaviour {

	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;
	private PlayerController playerController;
	public GameObject shopPanel;
	public AudioSource shopSound;
	/// <summary>
	/// Set by PlayerInventory.ShowItemInformationID while the shop is open.
	/// </summary>
	public Item.Data viewingProduct;
	public Image[] shopIcons = new Image[12], shopRarities = new Image[12];
	/// <summary>
	/// Item IDs of the 12 products, one per shop slot.
	/// </summary>
	public int [] openedShopItems = new int[12];

	void Awake () {
		playerSystem = GetComponent<PlayerSystem> ();
		playerInventory = GetComponent<PlayerInventory> ();
		playerController = GetComponent<PlayerController> ();
	}

	public void ShopSlotClickNumber (int number) {
		playerInventory.ShowItemInformationID (openedShopItems [number]);
	}

	public void SortShop () {
		for (int i = 0; i < 12; i++) {
			shopIcons [i].sprite = playerInventory.database.itemIcons [openedShopItems [i]];
			shopRarities [i].sprite = playerInventory.database.itemRarities [(playerInventory.database.itemObjects [openedShopItems [i]].GetComponent<ItemSystem> ().itemData.itemRarity)];
		}
	}

	public void OpenShop () {
		if (playerInventory.canOpenPanels == true) {
			playerInventory.joystick.dragging = false;
			playerInventory.canOpenPanels = false;
			SortShop ();
			playerInventory.SortInventory ();
			playerSystem.controllerPanel.SetActive (false);
			playerInventory.inventoryPanel.SetActive (true);
			shopPanel.SetActive (true);
			playerInventory.shopIsOpened = true;
		playerInventory.menuSound.Play ();
		}
	}

	public void CloseShop () {
		if (playerInventory.isInventoryBusy == false) {
			shopPanel.SetActive (false);
			playerInventory.shopIsOpened = false;
		playerInventory.menuSound.Play ();
		}
	}

	/// <summary>
	/// Dispatches on the label that PlayerInventory gives the item panel's button.
	/// </summary>
	public void ShopClick () {
		if (playerInventory.isInventoryBusy == false) {
			switch (playerInventory.itemShopText.text) {
			case "Buy":
				// Gold is taken only when the whole product fitted in.
				if (playerSystem.playerGoldAmount >= viewingProduct.itemBuyPrice && playerInventory.AddItem (viewingProduct) == 0) {
					playerSystem.DecreaseGold (viewingProduct.itemBuyPrice);
					shopSound.Play ();
				}
				break;
			case "Sell":
				Item.Data[] items = null;
				switch (playerInventory.viewingItemSlot) {
				case "Inventory Weapon":
					items = playerInventory.weaponItems;
					break;
				case "Inventory Armor":
					items = playerInventory.armorItems;
					break;
				case "Inventory Tool":
					items = playerInventory.toolItems;
					break;
				case "Inventory Compound":
					items = playerInventory.compoundItems;
					break;
				case "Inventory Ingredient":
					items = playerInventory.ingredientItems;
					break;
				case "Hand":
					items = playerInventory.handItems;
					break;
				}
				int number = playerInventory.viewingItemSlotNumber;
				if (items != null && items [number].itemAmount > 0) {
					playerSystem.IncreaseGold (items [number].itemSellPrice);
					items [number].itemAmount -= 1;
					if (items [number].itemAmount == 0) {
						items [number] = new Item.Data ();
					}
					shopSound.Play ();
					playerController.SortController ();
					playerInventory.SortInventory ();
					playerInventory.ShowItemInformationSlot (playerInventory.viewingItemSlot, number);
				}
				break;
			}
		}
	}
}

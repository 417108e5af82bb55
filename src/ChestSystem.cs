/*
 * Runs a 12-slot chest panel. SortChest refreshes each slot's icon, rarity frame and stack count
 * from chestItems. OpenChest works only while PlayerInventory allows panels: it stops joystick
 * dragging, refreshes the chest and the inventory, swaps the controller panel for the inventory
 * and chest panels, and sets the shared shopIsOpened flag. CloseChest hides the chest unless the
 * inventory is busy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestSystem : MonoBehaviour {

	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;

	public GameObject chestPanel;

	public Item.Data[] chestItems=new Item.Data[12];
	public Image[] chestIcons=new Image[12];
	public Image[] chestRarities=new Image[12];
	public Text[] chestAmountText=new Text[12];

	//-----------------

	void Awake () {
		playerSystem=GetComponent<PlayerSystem>() as PlayerSystem;
		playerInventory=GetComponent<PlayerInventory>() as PlayerInventory;
	}

	public void SortChest () {
		// All four arrays must hold 12 entries. itemID indexes itemIcons and itemRarity indexes
		// itemRarities, so both must be in range.
		for(int i=0; i<12; i++) {
			chestIcons[i].sprite=playerInventory.database.itemIcons[chestItems[i].itemID];
			chestRarities[i].sprite=playerInventory.database.itemRarities[chestItems[i].itemRarity];

			// A count appears only for compound or ingredient stacks with an amount above zero.
			// For example, 5 ingredients show "5", while a sword or an empty slot (amount 0) shows
			// nothing.
			if(chestItems[i].itemAmount>0){
				if(chestItems[i].itemType==Item.itemTypes.compound || chestItems[i].itemType==Item.itemTypes.ingredient){
					chestAmountText[i].text=chestItems[i].itemAmount.ToString();
				}else{
					chestAmountText[i].text=string.Empty;
				}
			}else{
				chestAmountText[i].text=string.Empty;
			}
		}
	}

	public void OpenChest () {
		if(playerInventory.canOpenPanels){
			playerInventory.joystick.dragging=false;
			// Clearing the flag makes a repeat OpenChest call do nothing while the chest is open.
			playerInventory.canOpenPanels=false;
			SortChest();
			playerInventory.SortInventory();
			playerSystem.controllerPanel.SetActive(false);
			playerInventory.inventoryPanel.SetActive(true);
			chestPanel.SetActive(true);
			playerInventory.shopIsOpened=true;
			playerInventory.menuSound.Play();
		}
	}

	public void CloseChest () {
		// A close request is ignored while the inventory is busy, so the panel stays open.
		if(!playerInventory.isInventoryBusy){
			chestPanel.SetActive(false);
			playerInventory.shopIsOpened=false;
			playerInventory.menuSound.Play();
		}
	}
}

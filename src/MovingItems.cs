/*
 * Lets the player click or drag items between inventory, hand, armor, weapon and chest slots, and
 * recognises each slot by its GameObject tag. A click asks PlayerInventory to show the slot's
 * item. A drag start asks PlayerInventory whether the slot can be moved; if it can, the inventory
 * is locked through isInventoryBusy and a floating icon appears. During the drag the icon follows
 * the pointer. On release the lock is lifted, and the source category together with the target tag
 * picks the PlayerInventory method that moves, enchants or trashes the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MovingItems : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
	public GameObject player;
	private PlayerInventory playerInventory;
	private PlayerUse playerUse;
	/// <summary>
	/// Scratch references to the drop target, overwritten on every drop and used only inside
	/// OnEndDrag.
	/// </summary>
	private GameObject secondslot;
	private MovingItems movingItems;
	private EnchantSlot enchantSlot;
	/// <summary>
	/// Index of this slot within its category; on a drop it is the source index, while the target's
	/// index is read from the target's own component.
	/// </summary>
	public int slotNumber;
	/// <summary>
	/// Source category recorded when a drag starts: Inventory, Hand, Armor, Weapon or Chest. A
	/// click passes the same words to ShowItemInformationSlot, and a drop on the trash passes them
	/// to TrashItemFrom.
	/// </summary>
	string movingSlotFrom = string.Empty;
	bool canDrag;
	/// <summary>
	/// The pointer that began the drag; later events are compared against it by reference, so a
	/// second finger cannot move or drop the item.
	/// </summary>
	PointerEventData firstEventData;


	void Awake () {
		playerInventory = player.GetComponent<PlayerInventory>();
		playerUse = player.GetComponent<PlayerUse>();
	}
	/// <summary>
	/// Clicks are ignored while any slot is being dragged, and a tag not listed here shows nothing.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData) {
		if(playerInventory.isInventoryBusy == false){
			switch(gameObject.tag){
			case ("Inventory Slot"):
				playerInventory.ShowItemInformationSlot("Inventory",slotNumber);
				break;
			case ("Hand Slot"):
				playerInventory.ShowItemInformationSlot("Hand",slotNumber);
				break;
			case ("Armor Slot"):
				playerInventory.ShowItemInformationSlot("Armor",slotNumber);
				break;
			case ("Weapon Slot"):
				playerInventory.ShowItemInformationSlot("Weapon",slotNumber);
				break;
			case ("Chest Slot"):
				playerInventory.ShowItemInformationSlot("Chest",slotNumber);
				break;
			}
		}
	}
	public void OnBeginDrag (PointerEventData eventData) {
		if(playerInventory.isInventoryBusy == false){
			// These two are handed to PlayerUse before the slot check, so they change even when
			// the drag is refused.
			playerUse.movingItems = this.GetComponent<MovingItems>();
			playerUse.touchEventData = eventData;
			switch(gameObject.tag){
			case("Inventory Slot"):
				// Each case asks PlayerInventory whether this slot can be moved. When the answer
				// is false nothing else changes, canDrag is not set and the later drag events do
				// nothing. The weapon slot is single, so it is asked without an index.
				if(playerInventory.MovingInventorySlot(slotNumber)){
					// Setting isInventoryBusy blocks clicks and drag starts on every other slot
					// until this drag ends.
					playerInventory.isInventoryBusy = true;
					playerInventory.movingItemIcon.rectTransform.position = new Vector3(eventData.position.x,eventData.position.y,0f);
					playerInventory.movingItemIconObject.SetActive(true);
					movingSlotFrom = "Inventory";
					firstEventData = eventData;
					canDrag = true;
				}
				break;
			case("Hand Slot"):
				if(playerInventory.MovingHandSlot(slotNumber)){
					playerInventory.isInventoryBusy = true;
					playerInventory.movingItemIcon.rectTransform.position = new Vector3(eventData.position.x,eventData.position.y,0f);
					playerInventory.movingItemIconObject.SetActive(true);
					movingSlotFrom = "Hand";
					firstEventData = eventData;
					canDrag = true;
				}
				break;
			case("Armor Slot"):
				if(playerInventory.MovingArmorSlot(slotNumber)){
					playerInventory.isInventoryBusy = true;
					playerInventory.movingItemIcon.rectTransform.position = new Vector3(eventData.position.x,eventData.position.y,0f);
					playerInventory.movingItemIconObject.SetActive(true);
					movingSlotFrom = "Armor";
					firstEventData = eventData;
					canDrag = true;
				}
				break;
			case("Weapon Slot"):
				if(playerInventory.MovingWeaponSlot()){
					playerInventory.isInventoryBusy = true;
					playerInventory.movingItemIcon.rectTransform.position = new Vector3(eventData.position.x,eventData.position.y,0f);
					playerInventory.movingItemIconObject.SetActive(true);
					movingSlotFrom = "Weapon";
					firstEventData = eventData;
					canDrag = true;
				}
				break;
			case("Chest Slot"):
				if(playerInventory.MovingChestSlot(slotNumber)){
					playerInventory.isInventoryBusy = true;
					playerInventory.movingItemIcon.rectTransform.position = new Vector3(eventData.position.x,eventData.position.y,0f);
					playerInventory.movingItemIconObject.SetActive(true);
					movingSlotFrom = "Chest";
					firstEventData = eventData;
					canDrag = true;
				}
				break;
			}
		}
	}
	public void OnDrag (PointerEventData eventData) {
		// Only the pointer that began this drag moves the icon.
		if(canDrag && eventData == firstEventData){
			playerInventory.movingItemIcon.rectTransform.position = new Vector3(eventData.position.x,eventData.position.y,0f);
		}
	}
	public void OnEndDrag (PointerEventData eventData) {
		if(canDrag && eventData == firstEventData){
			// The sound, icon and lock are handled before the move is dispatched, so they are
			// reset even when the drop lands nowhere useful.
			playerInventory.inventorySound.Play();
			playerInventory.TransparentMovingItem();
			playerInventory.movingItemIconObject.SetActive(false);
			playerInventory.isInventoryBusy = false;
			canDrag = false;
			// Dropping back on the same slot, or outside any UI object, only ends the drag.
			if(eventData.pointerEnter != gameObject && eventData.pointerEnter != null){
				// The target's tag picks the destination and the recorded source picks the method;
				// a pair with no case, such as a weapon dropped onto armor, does nothing.
				switch(eventData.pointerEnter.tag){
				case("Inventory Slot"):
					switch(movingSlotFrom){
					case("Inventory"):
						// The target index comes from the MovingItems on the hovered object, so
						// that object must carry one.
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemInventoryToInventory(slotNumber,movingItems.slotNumber);
						break;
					case("Hand"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemHandToInventory(slotNumber,movingItems.slotNumber);
						break;
					case("Armor"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemArmorToInventory(slotNumber,movingItems.slotNumber);
						break;
					case("Weapon"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						// The weapon source has no index, so only the target slot is passed.
						playerInventory.SwitchItemWeaponToInventory(movingItems.slotNumber);
						break;
					case("Chest"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemChestToInventory(slotNumber,movingItems.slotNumber);
						break;
					}
					break;
				case("Hand Slot"):
					switch(movingSlotFrom){
					case("Inventory"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemInventoryToHand(slotNumber,movingItems.slotNumber);
						break;
					case("Hand"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemHandToHand(slotNumber,movingItems.slotNumber);
						break;
					case("Armor"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemArmorToHand(slotNumber,movingItems.slotNumber);
						break;
					case("Weapon"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemWeaponToHand(movingItems.slotNumber);
						break;
					case("Chest"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemChestToHand(slotNumber,movingItems.slotNumber);
						break;
					}
					break;
				case("Armor Slot"):
					switch(movingSlotFrom){
					case("Inventory"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemInventoryToArmor(slotNumber,movingItems.slotNumber);
						break;
					case("Hand"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemHandToArmor(slotNumber,movingItems.slotNumber);
						break;
					}
					break;
				// Enchant slots carry an EnchantSlot instead of MovingItems, and only Inventory,
				// Hand and Chest items can be enchanted.
				case("Enchant Slot"):
					switch(movingSlotFrom){
					case("Inventory"):
						secondslot = eventData.pointerEnter;
						enchantSlot = secondslot.GetComponent<EnchantSlot>();
						playerInventory.EnchantfromInventory(slotNumber,enchantSlot.slotNumber);
						break;
					case("Hand"):
						secondslot = eventData.pointerEnter;
						enchantSlot = secondslot.GetComponent<EnchantSlot>();
						playerInventory.EnchantfromHand(slotNumber,enchantSlot.slotNumber);
						break;
					case("Chest"):
						secondslot = eventData.pointerEnter;
						enchantSlot = secondslot.GetComponent<EnchantSlot>();
						playerInventory.EnchantfromChest(slotNumber,enchantSlot.slotNumber);
						break;
					}
					break;
				// The weapon slot is single, so there is no target lookup and only the source
				// index is passed.
				case("Weapon Slot"):
					switch(movingSlotFrom){
					case("Inventory"):
						playerInventory.SwitchItemInventoryToWeapon(slotNumber);
						break;
					case("Hand"):
						playerInventory.SwitchItemHandToWeapon(slotNumber);
						break;
					}
					break;
				case("Chest Slot"):
					switch(movingSlotFrom){
					case("Inventory"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemInventoryToChest(slotNumber,movingItems.slotNumber);
						break;
					case("Hand"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemHandToChest(slotNumber,movingItems.slotNumber);
						break;
					case("Chest"):
						secondslot = eventData.pointerEnter;
						movingItems = secondslot.GetComponent<MovingItems>();
						playerInventory.SwitchItemChestToChest(slotNumber,movingItems.slotNumber);
						break;
					}
					break;
				// Any source category can be trashed; the category word and the source index tell
				// PlayerInventory which item is meant.
				case("Trash Slot"):
					playerInventory.TrashItemFrom(movingSlotFrom,slotNumber);
					break;
				}
			}
		}
	}
}

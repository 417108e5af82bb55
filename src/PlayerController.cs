/*
 * Refreshes the on-screen controller: the held-weapon icon, with a fist icon when nothing is held,
 * and the icon, rarity frame and stack count of each of the six hand slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public Database database;
	private PlayerInventory playerInventory;
	public Sprite handfistIcon;
	public Image handedWeaponIcon;
	public Image [] handIcons = new Image[6];
	public Image [] handRarities = new Image[6];
	public Text [] handAmountText = new Text [6];

	void Awake () {
		playerInventory = GetComponent<PlayerInventory> ();
	}

	public void SortController () {
		// An itemID of 0 means no weapon is held.
		if (playerInventory.handedWeaponItem.itemID > 0)
			handedWeaponIcon.sprite = database.itemIcons [playerInventory.handedWeaponItem.itemID];
		else
			handedWeaponIcon.sprite = handfistIcon;

		for (int i = 0; i < 6; i++) {
			// An empty hand slot has ID 0 and so shows database icon 0.
			handIcons [i].sprite = database.itemIcons [playerInventory.handItems [i].itemID];
			handRarities [i].sprite = database.itemRarities [(playerInventory.handItems [i].itemRarity)];
			// The text is cleared first, so only compound and ingredient items show a count.
			handAmountText[i].text = string.Empty;
			switch (playerInventory.handItems [i].itemType) {
			case Item.itemTypes.compound:
				handAmountText[i].text = playerInventory.handItems[i].itemAmount.ToString();
				break;
			case Item.itemTypes.ingredient:
				handAmountText[i].text = playerInventory.handItems[i].itemAmount.ToString();
				break;
			}
		}
	}
}

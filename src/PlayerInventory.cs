using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects PlayerSystem, BuffSystem, ShopSystem, CraftingSystem, ChestSystem, PlayerUse and
/// PlayerController on the same GameObject, because Awake fetches them with GetComponent and every
/// later method uses them without null checks. Apart from playerHand, none of the public fields is
/// assigned in this class.
/// </summary>
public class PlayerInventory : MonoBehaviour
{
	/// <summary>
	/// Sibling components cached once in Awake; chestSystem gives direct access to chestItems and
	/// the chest UI arrays, which the chest-related methods read and write in place rather than
	/// through chest methods.
	/// </summary>
	private PlayerSystem playerSystem;
	private BuffSystem buffSystem;
	private ShopSystem shopSystem;
	private CraftingSystem craftingSystem;
	private ChestSystem chestSystem;
	private PlayerUse playerUse;
	private PlayerController playerController;

	/// <summary>
	/// Only touched in OpenInventory, where its dragging flag is cleared.
	/// </summary>
	public Joystick joystick;
	/// <summary>
	/// Whatever is assigned before Awake is replaced there by the Transform of an object tagged
	/// "Weapon"; ParentWeaponToHand treats its child 0 as the held weapon model.
	/// </summary>
	public Transform playerHand;

	/// <summary>
	/// Highlight objects for the category tabs, indexed in the order of inventoryCategories: 0
	/// weapons, 1 armors, 2 tools, 3 compounds, 4 ingredients. OpenCategory turns all of them off
	/// and then turns on the one for a recognised name.
	/// </summary>
	public GameObject[] inventoryCategorySelectionObject = new GameObject[5];
	public GameObject inventoryPanel;
	public GameObject teleportPanel;
	public GameObject playerStatsPanel;

	public Database database;
	/// <summary>
	/// The floating picture that stands in for an item while it is being moved. The Moving* methods
	/// fill its icon and rarity, and its amount text only for compounds and ingredients;
	/// TransparentMovingItem blanks all three.
	/// </summary>
	public GameObject movingItemIconObject;
	public Text openedPanelText;
	public Image movingItemIcon;
	public Image movingItemRarity;
	public Text movingItemAmountText;

	/// <summary>
	/// Which kind of slot the detail panel is showing, as one of the strings set in
	/// ShowItemInformationSlot ("Inventory Weapon", "Inventory Armor", "Inventory Tool", "Inventory
	/// Compound", "Inventory Ingredient", "Hand", "Armor", "Weapon", "Chest"). Empty means nothing
	/// is viewed, and the Enchant* methods do nothing while it is empty.
	/// </summary>
	public string viewingItemSlot;
	/// <summary>
	/// Index of the viewed slot inside the array named by viewingItemSlot; not used for "Weapon".
	/// ResetShowItemInformation sets it to 0.
	/// </summary>
	public int viewingItemSlotNumber;

	/// <summary>
	/// Parts of the detail panel; ResetShowItemInformation hides every one of them, and the Show
	/// methods switch on only those that fit the shown item's type.
	/// </summary>
	public GameObject itemInformationPanel;
	public Image itemInformationIcon;
	public Image itemInformationRarity;
	public Text itemInformationNameText;
	public Text itemInformationRarityText;
	public Text itemInformationElementText;
	public GameObject itemDescriptionObject;
	public Text itemDescriptionText;
	public GameObject itemInformationElementObject;
	public Text itemDescriptionWeaponDamageText;
	public Text itemDescriptionWeaponSpeedText;
	public Text itemDescriptionWeaponRangeText;
	public GameObject itemDescriptionWeaponObject;
	public GameObject itemStatsObject;
	public Text itemHealthStatsText;
	public Text itemAttackStatsText;
	public Text itemDefenceStatsText;
	public Text itemSpeedStatsText;

	/// <summary>
	/// IDs of the three enchant items drawn in the detail panel, written by the enchant-slot blocks
	/// of the Show methods and read by EnchantSlotClickNumber to open the clicked enchant. The
	/// reset does not clear them, so an entry keeps its last value while its enchant slot is
	/// hidden.
	/// </summary>
	public int[] enchantItemsID = new int[3];
	public GameObject itemEnchantSlotOneObject;
	public Image itemEnchantSlotOneIcon;
	public Image itemEnchantSlotOneRarity;
	public GameObject itemEnchantSlotTwoObject;
	public Image itemEnchantSlotTwoIcon;
	public Image itemEnchantSlotTwoRarity;
	public GameObject itemEnchantSlotThreeObject;
	public Image itemEnchantSlotThreeIcon;
	public Image itemEnchantSlotThreeRarity;

	/// <summary>
	/// Action panels under the details: shop price with its "Buy" or "Sell" label, crafting recipe,
	/// and farm "Plant" action, each shown only while the matching flag below is set.
	/// </summary>
	public GameObject itemShopPanel;
	public GameObject itemRecipePanel;
	public GameObject itemFarmPanel;
	public GameObject itemRecoursePanel;
	public Text itemShopText;
	public Text itemShopPriceText;
	public Text itemFarmText;

	/// <summary>
	/// One icon, rarity frame and amount text per inventory slot. The 24 entries show only the
	/// opened category, at the same index as that category's data array.
	/// </summary>
	public Image[] inventoryIcons = new Image[24];
	public Image[] inventoryRarites = new Image[24];
	public Text[] inventoryAmountText = new Text[24];
	/// <summary>
	/// The order of the values matches the indexes of inventoryCategorySelectionObject.
	/// </summary>
	public enum inventoryCategories {weapons, armors, tools, compounds, ingredients}
	/// <summary>
	/// Decides which of the five 24-slot arrays the grid shows and which array an "Inventory" slot
	/// number refers to in the Moving, Switch, Enchant, Show and Trash methods; only OpenCategory
	/// changes it.
	/// </summary>
	inventoryCategories openedCategory = inventoryCategories.weapons;

	/// <summary>
	/// Hand slot visuals, indexed like handItems.
	/// </summary>
	public Image[] handIcons = new Image[6];
	public Image[] handRarities = new Image[6];
	public Text[] handAmountText = new Text[6];

	/// <summary>
	/// Worn-armor visuals; the Switch methods fix the index meaning as 0 head, 1 hand, 2 top, 3
	/// bottom, 4 foot.
	/// </summary>
	public Image[] wearingArmorIcons = new Image[5];
	public Image[] wearingArmorRarities = new Image[5];

	public Image handedWeaponIcon;
	public Image handedWeaponRarity;

	/// <summary>
	/// Item data per category, 24 slots each. A slot whose itemType is 0 counts as free for
	/// AddItem, and emptied slots are reset to new Item.Data().
	/// </summary>
	public Item.Data[] weaponItems = new Item.Data[24];
	public Item.Data[] armorItems = new Item.Data[24];
	public Item.Data[] toolItems = new Item.Data[24];
	public Item.Data[] compoundItems = new Item.Data[24];
	public Item.Data[] ingredientItems = new Item.Data[24];
	/// <summary>
	/// Six slots that take any item type; AddItem falls back to them when the matching category
	/// array is full, and the rules for what may enter them sit in the Switch methods.
	/// </summary>
	public Item.Data[] handItems = new Item.Data[6];
	/// <summary>
	/// Indexed by the armor part order 0 head to 4 foot; only entries with itemAmount above 0 add
	/// stats.
	/// </summary>
	public Item.Data[] wearingArmorItems = new Item.Data[5];
	/// <summary>
	/// The equipped weapon; its stats and enchants count in CalculateStatsIncrease, and
	/// ParentWeaponToHand builds its model from itemID.
	/// </summary>
	public Item.Data handedWeaponItem;

	/// <summary>
	/// Shared lock for the teleport and inventory panels: an Open method runs only while it is true
	/// and sets it false, and either Close method sets it true again, so only one of these panels
	/// can be opened at a time.
	/// </summary>
	public bool canOpenPanels = true;
	/// <summary>
	/// While true, the Close methods, OpenCategory and EnchantSlotClickNumber do nothing, and
	/// AddItem returns the full amount without storing anything.
	/// </summary>
	public bool isInventoryBusy = false;
	/// <summary>
	/// Flags read by the detail display: shopIsOpened adds buy or sell price panels and silences
	/// the pickup sound in AddItem, craftingIsOpened adds the recipe panel in
	/// ShowItemInformationID, and farmIsOpened adds the plant panel for fruit ingredients.
	/// </summary>
	public bool shopIsOpened = false;
	public bool craftingIsOpened = false;
	public bool farmIsOpened = false;
	public bool recourseIsOpened = false;

	/// <summary>
	/// inventorySound plays when items are picked up, moved or stored; menuSound plays when panels
	/// open, the category changes or details are shown.
	/// </summary>
	public AudioSource inventorySound;
	public AudioSource menuSound;

	/// <summary>
	/// Caches the sibling components; every later method dereferences them, so none of them works
	/// before Awake has run.
	/// </summary>
	public void Awake()
	{
		playerSystem = GetComponent<PlayerSystem>();
		buffSystem = GetComponent<BuffSystem>();
		shopSystem = GetComponent<ShopSystem>();
		craftingSystem = GetComponent<CraftingSystem>();
		chestSystem = GetComponent<ChestSystem>();
		playerUse = GetComponent<PlayerUse>();
		playerController = GetComponent<PlayerController>();
		// FindGameObjectWithTag returns null when no active object has the tag, and GetComponent
		// on that null throws here.
		playerHand = GameObject.FindGameObjectWithTag("Weapon").GetComponent<Transform>();
	}

	/// <summary>
	/// Despite its name it does not reorder anything. It repaints the grid for openedCategory, the
	/// hand slots, the worn armor and the held weapon from the data arrays, then recomputes stats.
	/// Each slot draws the sprites indexed by its itemID and itemRarity, so a slot whose fields are
	/// 0 shows entry 0 of each table, the same entry the Moving methods use to blank a slot.
	/// </summary>
	public void SortInventory()
	{
		// press inventory text
		for (int i = 0; i < 24; i++)
		{
			// All 24 amount texts are blanked first because only the compound and ingredient
			// branches write amounts back; without it, numbers from a previously opened category
			// would stay visible over weapon, armor or tool slots.
			inventoryAmountText[i].text = string.Empty;
		}

		// press inventory icons, rarities, and amount text
		switch (openedCategory)
		{
			// Only the opened category is painted; the other four arrays keep their data but are
			// not drawn until OpenCategory switches to them.
			case inventoryCategories.weapons:
				for (int i = 0; i < 24; i++)
				{
					inventoryIcons[i].sprite = database.itemIcons[weaponItems[i].itemID];
					inventoryRarites[i].sprite = database.itemRarities[weaponItems[i].itemRarity];
				}
				break;

			case inventoryCategories.armors:
				for (int i = 0; i < 24; i++)
				{
					inventoryIcons[i].sprite = database.itemIcons[armorItems[i].itemID];
					inventoryRarites[i].sprite = database.itemRarities[armorItems[i].itemRarity];
				}
				break;

			case inventoryCategories.tools:
				for (int i = 0; i < 24; i++)
				{
					inventoryIcons[i].sprite = database.itemIcons[toolItems[i].itemID];
					inventoryRarites[i].sprite = database.itemRarities[toolItems[i].itemRarity];
				}
				break;

			case inventoryCategories.compounds:
				for (int i = 0; i < 24; i++)
				{
					inventoryIcons[i].sprite = database.itemIcons[compoundItems[i].itemID];
					inventoryRarites[i].sprite = database.itemRarities[compoundItems[i].itemRarity];
					// A stack count is shown only when above 0, so an emptied slot shows no
					// number.
					if (compoundItems[i].itemAmount > 0)
					{
						inventoryAmountText[i].text = compoundItems[i].itemAmount.ToString();
					}
				}
				break;

			case inventoryCategories.ingredients:
				for (int i = 0; i < 24; i++)
				{
					inventoryIcons[i].sprite = database.itemIcons[ingredientItems[i].itemID];
					inventoryRarites[i].sprite = database.itemRarities[ingredientItems[i].itemRarity];
					if (ingredientItems[i].itemAmount > 0)
					{
						inventoryAmountText[i].text = ingredientItems[i].itemAmount.ToString();
					}
				}
				break;
		}

		// press hand icons, rarities, and amount text
		for (int i = 0; i < 6; i++)
		{
			handIcons[i].sprite = database.itemIcons[handItems[i].itemID];
			handRarities[i].sprite = database.itemRarities[handItems[i].itemRarity];
			// Cleared on every pass and then set only for compound and ingredient types, since a
			// hand slot can hold any type; a weapon in a hand slot shows no count, while a
			// compound shows its amount whatever its value.
			handAmountText[i].text = string.Empty;
			switch (handItems[i].itemType)
			{
				case Item.itemTypes.compound:
					handAmountText[i].text = handItems[i].itemAmount.ToString();
					break;
				case Item.itemTypes.ingredient:
					handAmountText[i].text = handItems[i].itemAmount.ToString();
					break;
			}
		}

		// press wearing armor icons, rarities
		for (int i = 0; i < 5; i++)
		{
			// Armor slots show icon and rarity only; they have no amount text.
			wearingArmorIcons[i].sprite = database.itemIcons[wearingArmorItems[i].itemID];
			wearingArmorRarities[i].sprite = database.itemRarities[wearingArmorItems[i].itemRarity];
		}

		// press wearing weapon icon, rarities
		handedWeaponIcon.sprite = database.itemIcons[handedWeaponItem.itemID];
		// Uses the same index lookup as the other slots, so an empty weapon slot shows entry 0 of
		// each sprite table.
		handedWeaponRarity.sprite = database.itemRarities[handedWeaponItem.itemRarity];

		// Stats are rebuilt on every repaint, so any move that changes worn armor, the held weapon
		// or their enchants takes effect here without a separate call.
		CalculateStatsIncrease();

		playerSystem.IncreaseGold(0);
	}

	/// <summary>
	/// Rebuilds the four player stats from scratch: defaults, plus each worn armor piece and its up
	/// to three enchants, plus the held weapon and its enchants, plus the active buff item. Enchant
	/// bonuses come from the ItemSystem data on the enchant's prefab in database.itemObjects.
	/// Example: attack default 10, a helmet with +3 and one enchant of +2, a weapon with +5 and an
	/// enchant-type buff with attack +1 gives 10 + 3 + 2 + 5 + 1×5 = 25.
	/// </summary>
	public void CalculateStatsIncrease()
	{
		// Starting from the defaults each time keeps repeated calls from stacking bonuses;
		// SortInventory calls this on every repaint.
		playerSystem.playerHealthLimit = playerSystem.playerHealthLimitDefault;
		playerSystem.playerAttackAmount = playerSystem.playerAttackAmountDefault;
		playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmountDefault;
		playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmountDefault;

		for (int i = 0; i < 5; i++)
		{
			// Empty armor slots (amount 0) are skipped together with their enchant fields.
			if (wearingArmorItems[i].itemAmount > 0)
			{
				playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + wearingArmorItems[i].healthAmount;
				playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + wearingArmorItems[i].attackAmount;
				playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + wearingArmorItems[i].defenceAmount;
				playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + wearingArmorItems[i].speedAmount;

				// An enchant ID of 0 or below adds nothing; a positive ID is used directly as an
				// index into database.itemObjects, so it must lie within that array.
				if (wearingArmorItems[i].firstEnchantItem > 0)
				{
					ItemSystem itemSystem = database.itemObjects[wearingArmorItems[i].firstEnchantItem].GetComponent<ItemSystem>();
					playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + itemSystem.itemData.healthAmount;
					playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + itemSystem.itemData.attackAmount;
					playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + itemSystem.itemData.defenceAmount;
					playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + itemSystem.itemData.speedAmount;
				}

				if (wearingArmorItems[i].secondEnchantItem > 0)
				{
					ItemSystem itemSystem = database.itemObjects[wearingArmorItems[i].secondEnchantItem].GetComponent<ItemSystem>();
					playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + itemSystem.itemData.healthAmount;
					playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + itemSystem.itemData.attackAmount;
					playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + itemSystem.itemData.defenceAmount;
					playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + itemSystem.itemData.speedAmount;
				}

				if (wearingArmorItems[i].thirdEnchantItem > 0)
				{
					ItemSystem itemSystem = database.itemObjects[wearingArmorItems[i].thirdEnchantItem].GetComponent<ItemSystem>();
					playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + itemSystem.itemData.healthAmount;
					playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + itemSystem.itemData.attackAmount;
					playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + itemSystem.itemData.defenceAmount;
					playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + itemSystem.itemData.speedAmount;
				}
			}
		}

		// Same rule as armor: the weapon and its enchants count only while its amount is above 0.
		if (handedWeaponItem.itemAmount > 0)
		{
			playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + handedWeaponItem.healthAmount;
			playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + handedWeaponItem.attackAmount;
			playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + handedWeaponItem.defenceAmount;
			playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + handedWeaponItem.speedAmount;

			if (handedWeaponItem.firstEnchantItem > 0)
			{
				ItemSystem itemSystem = database.itemObjects[handedWeaponItem.firstEnchantItem].GetComponent<ItemSystem>();
				playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + itemSystem.itemData.healthAmount;
				playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + itemSystem.itemData.attackAmount;
				playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + itemSystem.itemData.defenceAmount;
				playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + itemSystem.itemData.speedAmount;
			}

			if (handedWeaponItem.secondEnchantItem > 0)
			{
				ItemSystem itemSystem = database.itemObjects[handedWeaponItem.secondEnchantItem].GetComponent<ItemSystem>();
				playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + itemSystem.itemData.healthAmount;
				playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + itemSystem.itemData.attackAmount;
				playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + itemSystem.itemData.defenceAmount;
				playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + itemSystem.itemData.speedAmount;
			}

			if (handedWeaponItem.thirdEnchantItem > 0)
			{
				ItemSystem itemSystem = database.itemObjects[handedWeaponItem.thirdEnchantItem].GetComponent<ItemSystem>();
				playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + itemSystem.itemData.healthAmount;
				playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + itemSystem.itemData.attackAmount;
				playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + itemSystem.itemData.defenceAmount;
				playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + itemSystem.itemData.speedAmount;
			}
		}

		// A buff counts while buffItem has a positive itemID; its four bonuses are added once, or
		// five times when the buff item's toolType is enchant.
		if (buffSystem.buffItem.itemID > 0)
		{
			int multiply = 1;
			if (buffSystem.buffItem.toolType == Item.toolTypes.enchant)
			{
				multiply = 5;
			}
			playerSystem.playerHealthLimit = playerSystem.playerHealthLimit + (buffSystem.buffItem.healthAmount * multiply);
			playerSystem.playerAttackAmount = playerSystem.playerAttackAmount + (buffSystem.buffItem.attackAmount * multiply);
			playerSystem.playerDefenceAmount = playerSystem.playerDefenceAmount + (buffSystem.buffItem.defenceAmount * multiply);
			playerSystem.playerSpeedAmount = playerSystem.playerSpeedAmount + (buffSystem.buffItem.speedAmount * multiply);
		}

		// Runs once after every source has been summed, so PlayerSystem receives final totals
		// rather than partial sums.
		playerSystem.UpdatePlayerStats();
	}

	/// <summary>
	/// Rebuilds the weapon model under playerHand to match handedWeaponItem and sizes the
	/// attack-range capsule from the weapon's range. The Switch methods that touch the weapon slot
	/// call it after their repaint, and so does trashing the held weapon.
	/// </summary>
	public void ParentWeaponToHand() 
	{
		// Only child 0 is removed, and the capsule returns to its base height of 2 so an empty
		// hand has the default reach; Unity destroys the old object at the end of the frame, not
		// at once.
		if (playerHand.childCount > 0) 
		{
			Destroy (playerHand.GetChild(0).gameObject);
			playerUse.attackRange.GetComponent<CapsuleCollider>().height = 2f;
		}
		// itemID 0 means no weapon here, so nothing is created and the base height of 2 stays.
		if (handedWeaponItem.itemID > 0) 
		{
			// The prefab from database.itemObjects is copied at the hand's position and rotation
			// and then parented to the hand, so it follows the hand from then on.
			GameObject playerWeaponObject = Instantiate (database.itemObjects [handedWeaponItem.itemID], playerHand.transform.position, playerHand.transform.rotation);
			playerWeaponObject.transform.parent = playerHand.transform;
			// These lines make the copy visible, stop physics from moving it, stop its particle
			// system and switch off its collider, so it only follows the hand; the prefab must
			// carry a Renderer, Rigidbody, ParticleSystem and Collider, or GetComponent returns
			// null and the call throws.
			playerWeaponObject.GetComponent<Renderer>().enabled = true;
			playerWeaponObject.GetComponent<Rigidbody>().isKinematic = true;
			playerWeaponObject.GetComponent<ParticleSystem>().Stop();
			playerWeaponObject.GetComponent<Collider>().enabled = false;
			// A tenth of itemRangeAmount is added to the base height; for example a range of 15
			// gives a capsule height of 2 + 1.5 = 3.5.
			playerUse.attackRange.GetComponent<CapsuleCollider>().height = 2f + handedWeaponItem.itemRangeAmount/10f;
		}
	}

	/// <summary>
	/// Swaps the controller panel for the teleport panel, but only when no other panel holds the
	/// canOpenPanels lock.
	/// </summary>
	public void OpenTeleport() 
	{
		if (canOpenPanels)
		{
			canOpenPanels = false;
			playerSystem.controllerPanel.SetActive (false);
			teleportPanel.SetActive (true);
		}
	}
	
	/// <summary>
	/// Releases the lock and swaps back to the controller panel unless the inventory is busy; it
	/// does not check that the teleport panel was the one opened.
	/// </summary>
	public void CloseTeleport() 
	{
		if (!isInventoryBusy)
		{
			canOpenPanels = true;
			teleportPanel.SetActive (false);
			playerSystem.controllerPanel.SetActive (true);
		}
	}

	/// <summary>
	/// Does nothing while another panel holds the lock; otherwise it repaints before showing, so
	/// the grid, stats and hand slots are current when the panel appears.
	/// </summary>
	public void OpenInventory()
	{
		if (canOpenPanels)
		{
			// Clears the joystick's dragging flag before the controller panel is hidden.
			joystick.dragging = false;
			canOpenPanels = false;
			SortInventory ();
			openedPanelText.text = "Player Status";
			playerSystem.controllerPanel.SetActive(false);
			playerStatsPanel.SetActive (true);
			inventoryPanel.SetActive (true);
			menuSound.Play();
		}
	}

	/// <summary>
	/// Clears the item detail panel as well, so it is not left open behind the closed inventory,
	/// and redraws the controller's hand buttons for what was moved into the hand slots.
	/// </summary>
	public void CloseInventory() 
	{
		// Refused while isInventoryBusy is set, which keeps the panel open until that flag is
		// cleared.
		if (!isInventoryBusy)
		{
			canOpenPanels = true;
			ResetShowItemInformation ();
			playerStatsPanel.SetActive (false);
			inventoryPanel.SetActive (false);
			playerSystem.controllerPanel.SetActive(true);
			playerController.SortController();
		}
	}

	/// <summary>
	/// Maps a tab name to a category. Names are case sensitive and must be "weapons", "armors",
	/// "tools", "compounds" or "ingredients"; an unknown name leaves openedCategory unchanged with
	/// every highlight off, but still plays the sound and repaints.
	/// </summary>
	public void OpenCategory(string category) 
	{
		if (!isInventoryBusy)
		{
			// All five highlights are cleared first so that only the chosen tab stays lit.
			for (int i = 0; i < 5; i++)
			{
				inventoryCategorySelectionObject [i].SetActive (false);
			}
			switch (category)
			{
				case "weapons":
					{
						openedCategory = inventoryCategories.weapons;
						inventoryCategorySelectionObject [0].SetActive (true);
						break;
					}

				case "armors":
					{
						openedCategory = inventoryCategories.armors;
						inventoryCategorySelectionObject [1].SetActive (true);
						break;
					}

				case "tools":
					{
						openedCategory = inventoryCategories.tools;
						inventoryCategorySelectionObject [2].SetActive (true);
						break;
					}

				case "compounds":
					{
						openedCategory = inventoryCategories.compounds;
						inventoryCategorySelectionObject [3].SetActive (true);
						break;
					}

				case "ingredients":
					{
						openedCategory = inventoryCategories.ingredients;
						inventoryCategorySelectionObject [4].SetActive (true);
						break;
					}
			}
			menuSound.Play();
			// The repaint is needed because the 24 grid images are shared by all five categories.
			SortInventory ();
		}
	}

	/// <summary>
	/// Starts moving a slot of the opened category. If it holds an item (amount above 0), its grid
	/// picture is blanked with sprite 0 and copied onto the floating icon, and true is returned; an
	/// empty slot returns false and changes nothing. The data array is not touched, so the item
	/// stays in its slot until a Switch method moves it, and the repaint in TransparentMovingItem
	/// restores the picture.
	/// </summary>
	public bool MovingInventorySlot (int number) 
	{
		switch (openedCategory)
		{
			case inventoryCategories.weapons:
				if (weaponItems [number].itemAmount > 0)
				{
					inventoryIcons[number].sprite = database.itemIcons[0];
					inventoryRarites[number].sprite = database.itemRarities[0];
					movingItemIcon.sprite = database.itemIcons[weaponItems[number].itemID];
					movingItemRarity.sprite = database.itemRarities[weaponItems[number].itemRarity];
					inventorySound.Play();
					return true;
				}
				break;

			case inventoryCategories.armors:
				if (armorItems [number].itemAmount > 0)
				{
					inventoryIcons[number].sprite = database.itemIcons[0];
					inventoryRarites[number].sprite = database.itemRarities[0];
					movingItemIcon.sprite = database.itemIcons[armorItems[number].itemID];
					movingItemRarity.sprite = database.itemRarities[armorItems[number].itemRarity];
					inventorySound.Play();
					return true;
				}
				break;

			case inventoryCategories.tools:
				if (toolItems [number].itemAmount > 0)
				{
					inventoryIcons[number].sprite = database.itemIcons[0];
					inventoryRarites[number].sprite = database.itemRarities[0];
					movingItemIcon.sprite = database.itemIcons[toolItems[number].itemID];
					movingItemRarity.sprite = database.itemRarities[toolItems[number].itemRarity];
					inventorySound.Play();
					return true;
				}
				break;

			case inventoryCategories.compounds:
				if (compoundItems [number].itemAmount > 0)
				{
					inventoryIcons[number].sprite = database.itemIcons[0];
					inventoryRarites[number].sprite = database.itemRarities[0];
					// Compounds and ingredients also move their count onto the floating icon; the
					// other categories leave the moving amount text as it was.
					inventoryAmountText[number].text = string.Empty;
					movingItemIcon.sprite = database.itemIcons[compoundItems[number].itemID];
					movingItemRarity.sprite = database.itemRarities[compoundItems[number].itemRarity];
					movingItemAmountText.text = compoundItems[number].itemAmount.ToString();
					inventorySound.Play();
					return true;
				}
				break;

			case inventoryCategories.ingredients:
				if (ingredientItems [number].itemAmount > 0)
				{
					inventoryIcons[number].sprite = database.itemIcons[0];
					inventoryRarites[number].sprite = database.itemRarities[0];
					inventoryAmountText[number].text = string.Empty;
					movingItemIcon.sprite = database.itemIcons[ingredientItems[number].itemID];
					movingItemRarity.sprite = database.itemRarities[ingredientItems[number].itemRarity];
					movingItemAmountText.text = ingredientItems[number].itemAmount.ToString();
					inventorySound.Play();
					return true;
				}
				break;
		}
		// Reached when the slot is empty or openedCategory matched no case.
		return false;
	}

	/// <summary>
	/// Hand version of MovingInventorySlot; because a hand slot can hold any type, the count moves
	/// only for compounds and ingredients, chosen by the item's own type.
	/// </summary>
	public bool MovingHandSlot(int number) {
		if (handItems [number].itemAmount > 0)
		{
			handIcons[number].sprite = database.itemIcons[0];
			handRarities[number].sprite = database.itemRarities[0];
			movingItemIcon.sprite = database.itemIcons[handItems[number].itemID];
			movingItemRarity.sprite = database.itemRarities[handItems[number].itemRarity];
			inventorySound.Play();
			switch (handItems[number].itemType)
			{
				case Item.itemTypes.compound:
					handAmountText[number].text = string.Empty;
					movingItemAmountText.text = handItems[number].itemAmount.ToString();
					break;
				case Item.itemTypes.ingredient:
					handAmountText[number].text = string.Empty;
					movingItemAmountText.text = handItems[number].itemAmount.ToString();
					break;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Worn-armor version; no amount text is involved.
	/// </summary>
	public bool MovingArmorSlot (int number) 
	{
		if (wearingArmorItems [number].itemAmount > 0)
		{
			wearingArmorIcons[number].sprite = database.itemIcons[0];
			wearingArmorRarities[number].sprite = database.itemRarities[0];
			movingItemIcon.sprite = database.itemIcons[wearingArmorItems[number].itemID];
			movingItemRarity.sprite = database.itemRarities[wearingArmorItems[number].itemRarity];
			inventorySound.Play();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Held-weapon version; the weapon model in the hand is not touched here and follows the data
	/// only when ParentWeaponToHand runs after a Switch.
	/// </summary>
	public bool MovingWeaponSlot () 
	{
		if (handedWeaponItem.itemAmount > 0)
		{
			handedWeaponIcon.sprite = database.itemIcons[0];
			handedWeaponRarity.sprite = database.itemRarities[0];
			movingItemIcon.sprite = database.itemIcons[handedWeaponItem.itemID];
			movingItemRarity.sprite = database.itemRarities[handedWeaponItem.itemRarity];
			inventorySound.Play();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Chest version; it writes into ChestSystem's own icon, rarity and amount arrays, which
	/// chestSystem.SortChest redraws later.
	/// </summary>
	public bool MovingChestSlot (int number) 
	{
		if (chestSystem.chestItems [number].itemAmount > 0)
		{
			chestSystem.chestIcons[number].sprite = database.itemIcons[0];
			chestSystem.chestRarities[number].sprite = database.itemRarities[0];
			movingItemIcon.sprite = database.itemIcons[chestSystem.chestItems[number].itemID];
			movingItemRarity.sprite = database.itemRarities[chestSystem.chestItems[number].itemRarity];
			inventorySound.Play();
			switch (chestSystem.chestItems[number].itemType)
			{
				case Item.itemTypes.compound:
					chestSystem.chestAmountText[number].text = string.Empty;
					movingItemAmountText.text = chestSystem.chestItems[number].itemAmount.ToString();
					break;
				case Item.itemTypes.ingredient:
					chestSystem.chestAmountText[number].text = string.Empty;
					movingItemAmountText.text = chestSystem.chestItems[number].itemAmount.ToString();
					break;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Moves within the opened category's array. Weapons, armors and tools trade places. Compounds
	/// and ingredients with the same itemID merge into the second slot up to their stack cap, and
	/// different IDs trade places.
	/// </summary>
	public void SwitchItemInventoryToInventory (int firstInventoryNumber, int secondInventoryNumber)
	{
		// Every Switch method starts by closing the detail panel, which also clears
		// viewingItemSlot, so an enchant target never points at a slot whose contents have just
		// moved.
		ResetShowItemInformation ();
		Item.Data switchingItem;
		switch (openedCategory)
		{
			case (inventoryCategories.weapons):
				switchingItem = weaponItems [firstInventoryNumber];
				weaponItems [firstInventoryNumber] = weaponItems [secondInventoryNumber];
				weaponItems [secondInventoryNumber] = switchingItem;
				break;

			case (inventoryCategories.armors):
				switchingItem = armorItems[firstInventoryNumber];
				armorItems[firstInventoryNumber] = armorItems[secondInventoryNumber];
				armorItems[secondInventoryNumber] = switchingItem;
				break;

			case (inventoryCategories.tools):
				switchingItem = toolItems[firstInventoryNumber];
				toolItems[firstInventoryNumber] = toolItems[secondInventoryNumber];
				toolItems[secondInventoryNumber] = switchingItem;
				break;

			case (inventoryCategories.compounds):
				// Equal itemIDs take the merge path; the second slot is the target stack and the
				// first is the source.
				if (compoundItems[firstInventoryNumber].itemID == compoundItems[secondInventoryNumber].itemID)
				{
					// A target stack already at 30 blocks the merge and neither slot changes.
					if (compoundItems[secondInventoryNumber].itemAmount < 30)
					{
						// Example: target 25 plus source 12 gives 37, over the cap by 7, so the
						// source keeps 7 and the target is set to 30. Target 10 plus source 12
						// gives 22, within the cap, so the source slot is emptied.
						compoundItems[secondInventoryNumber].itemAmount = compoundItems[secondInventoryNumber].itemAmount + compoundItems[firstInventoryNumber].itemAmount;
						if (compoundItems[secondInventoryNumber].itemAmount > 30)
						{
							compoundItems[firstInventoryNumber].itemAmount = compoundItems[secondInventoryNumber].itemAmount - 30;
							compoundItems[secondInventoryNumber].itemAmount = 30;
						}
						else
						{
							// The whole source stack fitted, so its slot is replaced by a fresh
							// empty item.
							compoundItems[firstInventoryNumber] = new Item.Data();
						}
					}
				}
				else
				{
					// Different items trade places with no cap check, since each keeps its own
					// stack.
					switchingItem = compoundItems[firstInventoryNumber];
					compoundItems[firstInventoryNumber] = compoundItems[secondInventoryNumber];
					compoundItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.ingredients):
				// Same rules as compounds with a cap of 50; for example target 45 and source 10
				// leave 50 in the target and 5 in the source.
				if (ingredientItems[firstInventoryNumber].itemID == ingredientItems[secondInventoryNumber].itemID)
				{
					if (ingredientItems[secondInventoryNumber].itemAmount < 50)
					{
						ingredientItems[secondInventoryNumber].itemAmount = ingredientItems[secondInventoryNumber].itemAmount + ingredientItems[firstInventoryNumber].itemAmount;
						if (ingredientItems[secondInventoryNumber].itemAmount > 50)
						{
							ingredientItems[firstInventoryNumber].itemAmount = ingredientItems[secondInventoryNumber].itemAmount - 50;
							ingredientItems[secondInventoryNumber].itemAmount = 50;
						}
						else
						{
							ingredientItems[firstInventoryNumber] = new Item.Data();
						}
					}
				}
				else
				{
					switchingItem = ingredientItems[firstInventoryNumber];
					ingredientItems[firstInventoryNumber] = ingredientItems[secondInventoryNumber];
					ingredientItems[secondInventoryNumber] = switchingItem;
				}
				break;
		}
		SortInventory ();
	}

	/// <summary>
	/// Moves between two hand slots. Items with the same itemID merge into the second slot when
	/// they are compounds (cap 30) or ingredients (cap 50); everything else trades places.
	/// </summary>
	public void SwitchItemHandToHand (int firstHandNumber, int secondHandNumber) 
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		// The merge needs equal IDs, and the type that picks the cap is read from the first slot
		// only.
		if (handItems[firstHandNumber].itemID == handItems[secondHandNumber].itemID)
		{
			if (handItems[firstHandNumber].itemType == Item.itemTypes.compound)
			{
				if (handItems [secondHandNumber].itemAmount < 30)
				{
					handItems[secondHandNumber].itemAmount = handItems[secondHandNumber].itemAmount + handItems[firstHandNumber].itemAmount;
					if (handItems [secondHandNumber].itemAmount > 30) 
					{
						handItems [firstHandNumber].itemAmount = handItems [secondHandNumber].itemAmount - 30;
						handItems [secondHandNumber].itemAmount = 30;
					} 
					else
					{
						handItems [firstHandNumber] = new Item.Data ();
					}
				}
			} 
			else if (handItems[firstHandNumber].itemType == Item.itemTypes.ingredient)
			{
				if (handItems [secondHandNumber].itemAmount < 50)
				{
					handItems[secondHandNumber].itemAmount = handItems[secondHandNumber].itemAmount + handItems[firstHandNumber].itemAmount;
					if (handItems [secondHandNumber].itemAmount > 50) 
					{
						handItems [firstHandNumber].itemAmount = handItems [secondHandNumber].itemAmount - 50;
						handItems [secondHandNumber].itemAmount = 50;
					} 
					else
					{
						handItems [firstHandNumber] = new Item.Data ();
					}
				}
			}
			else
			{
				// Same ID but neither compound nor ingredient, such as two identical weapons: they
				// trade places like different items.
				switchingItem = handItems [firstHandNumber];
				handItems [firstHandNumber] = handItems [secondHandNumber];
				handItems [secondHandNumber] = switchingItem;
			}
		}
		else
		{
			// Different IDs always trade places, with no type restriction, since hand slots accept
			// any type.
			switchingItem = handItems [firstHandNumber];
			handItems [firstHandNumber] = handItems [secondHandNumber];
			handItems [secondHandNumber] = switchingItem;
		}
		SortInventory ();
	}

	/// <summary>
	/// Moves an inventory slot of the opened category into a hand slot. The hand slot must be empty
	/// (type 0) or hold the category's type, otherwise nothing moves. For compounds and
	/// ingredients, the same ID merges into the hand stack and any other item trades places.
	/// </summary>
	public void SwitchItemInventoryToHand (int firstInventoryNumber, int secondHandNumber) 
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		switch (openedCategory)
		{
			case (inventoryCategories.weapons):
				// Type 0 marks an empty hand slot; trading with it leaves the inventory slot
				// holding that empty entry.
				if (handItems[secondHandNumber].itemType == Item.itemTypes.weapon || handItems[secondHandNumber].itemType == 0)
				{
					switchingItem = weaponItems [firstInventoryNumber];
					weaponItems [firstInventoryNumber] = handItems [secondHandNumber];
					handItems [secondHandNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.armors):
				if (handItems[secondHandNumber].itemType == Item.itemTypes.armor || handItems[secondHandNumber].itemType == 0)
				{
					switchingItem = armorItems[firstInventoryNumber];
					armorItems[firstInventoryNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.tools):
				if (handItems[secondHandNumber].itemType == Item.itemTypes.tool || handItems[secondHandNumber].itemType == 0)
				{
					switchingItem = toolItems[firstInventoryNumber];
					toolItems[firstInventoryNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.compounds):
				// The else below belongs to the inner ID check, not to this type check: a compound
				// or empty hand slot with the same ID merges, one with a different ID trades
				// places, and a hand slot of any other type leaves both unchanged.
				if (handItems[secondHandNumber].itemType == Item.itemTypes.compound || handItems[secondHandNumber].itemType == 0)
					if (compoundItems[firstInventoryNumber].itemID == handItems[secondHandNumber].itemID)
				{
					if (handItems[secondHandNumber].itemAmount < 30)
					{
						handItems[secondHandNumber].itemAmount = handItems[secondHandNumber].itemAmount + compoundItems[firstInventoryNumber].itemAmount;
						if (handItems[secondHandNumber].itemAmount > 30)
						{
							compoundItems[firstInventoryNumber].itemAmount = handItems[secondHandNumber].itemAmount - 30;
							handItems[secondHandNumber].itemAmount = 30;
						}
						else
						{
							compoundItems[firstInventoryNumber] = new Item.Data();
						}
					}
				}
				else
				{
					// An empty hand slot with a different ID reaches this swap too, so the whole
					// compound stack moves into the hand without a cap check.
					switchingItem = compoundItems[firstInventoryNumber];
					compoundItems[firstInventoryNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.ingredients):
				// Same structure as compounds, with the ingredient type and a cap of 50.
				if (handItems[secondHandNumber].itemType == Item.itemTypes.ingredient || handItems[secondHandNumber].itemType == 0)
					if (ingredientItems[firstInventoryNumber].itemID == handItems[secondHandNumber].itemID)
				{
					if (handItems[secondHandNumber].itemAmount < 50)
					{
						handItems[secondHandNumber].itemAmount = handItems[secondHandNumber].itemAmount + ingredientItems[firstInventoryNumber].itemAmount;
						if (handItems[secondHandNumber].itemAmount > 50)
						{
							ingredientItems[firstInventoryNumber].itemAmount = handItems[secondHandNumber].itemAmount - 50;
							handItems[secondHandNumber].itemAmount = 50;
						}
						else
						{
							ingredientItems[firstInventoryNumber] = new Item.Data();
						}
					}
				}
				else
				{
					switchingItem = ingredientItems[firstInventoryNumber];
					ingredientItems[firstInventoryNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;
		}
		SortInventory ();
	}

	/// <summary>
	/// Moves a hand item into the opened category's grid. The hand item must already have that
	/// category's type, so a weapon can only go back while the weapons tab is open. The two slots
	/// trade places, except same-ID compounds and ingredients, which merge into the inventory
	/// stack.
	/// </summary>
	public void SwitchItemHandToInventory (int firstHandNumber, int secondInventoryNumber)
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		switch (openedCategory)
		{
			case (inventoryCategories.weapons):
				// An empty hand slot has type 0 and never passes these checks, so moving it
				// changes nothing.
				if (handItems [firstHandNumber].itemType == Item.itemTypes.weapon)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = weaponItems[secondInventoryNumber];
					weaponItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.armors):
				if (handItems [firstHandNumber].itemType == Item.itemTypes.armor)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = armorItems[secondInventoryNumber];
					armorItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.tools):
				if (handItems [firstHandNumber].itemType == Item.itemTypes.tool)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = toolItems[secondInventoryNumber];
					toolItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.compounds):
				// As in SwitchItemInventoryToHand, the else pairs with the ID check; a hand item
				// that is not a compound changes nothing.
				if (handItems [firstHandNumber].itemType == Item.itemTypes.compound)
					if (handItems[firstHandNumber].itemID == compoundItems[secondInventoryNumber].itemID)
				{
					if (compoundItems[secondInventoryNumber].itemAmount < 30)
					{
						compoundItems[secondInventoryNumber].itemAmount = compoundItems[secondInventoryNumber].itemAmount + handItems[firstHandNumber].itemAmount;
						if (compoundItems[secondInventoryNumber].itemAmount > 30)
						{
							handItems[firstHandNumber].itemAmount = compoundItems[secondInventoryNumber].itemAmount - 30;
							compoundItems[secondInventoryNumber].itemAmount = 30;
						}
						else
						{
							handItems[firstHandNumber] = new Item.Data();
						}
					}
				}
				else
				{
					// A different compound, or an empty inventory slot with a different ID, trades
					// places with the hand stack.
					switchingItem = handItems [firstHandNumber];
					handItems[firstHandNumber] = compoundItems[secondInventoryNumber];
					compoundItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.ingredients):
				if (handItems [firstHandNumber].itemType == Item.itemTypes.ingredient)
					if (handItems[firstHandNumber].itemID == ingredientItems[secondInventoryNumber].itemID)
				{
					if (ingredientItems[secondInventoryNumber].itemAmount < 50)
					{
						ingredientItems[secondInventoryNumber].itemAmount = ingredientItems[secondInventoryNumber].itemAmount + handItems[firstHandNumber].itemAmount;
						if (ingredientItems[secondInventoryNumber].itemAmount > 50)
						{
							handItems[firstHandNumber].itemAmount = ingredientItems[secondInventoryNumber].itemAmount - 50;
							ingredientItems[secondInventoryNumber].itemAmount = 50;
						}
						else
						{
							handItems[firstHandNumber] = new Item.Data();
						}
					}
				}
				else
				{
					switchingItem = handItems [firstHandNumber];
					handItems[firstHandNumber] = ingredientItems[secondInventoryNumber];
					ingredientItems[secondInventoryNumber] = switchingItem;
				}
				break;
		}
		SortInventory ();
	}

	/// <summary>
	/// Equips armor from the grid, only while the armors tab is open. Each worn slot index accepts
	/// one armorType: 0 head, 1 hand, 2 top, 3 bottom, 4 foot. The old piece, or the empty entry,
	/// goes back into the inventory slot; a piece for another part changes nothing.
	/// </summary>
	public void SwitchItemInventoryToArmor (int firstInventoryNumber, int secondArmorNumber) 
	{
		ResetShowItemInformation ();
		if (openedCategory == inventoryCategories.armors)
		{
			Item.Data switchingItem;
			// An index outside 0 to 4 matches no case and nothing moves.
			switch (secondArmorNumber)
			{
				case 0:
					if (armorItems[firstInventoryNumber].armorType == Item.armorTypes.head)
					{
						switchingItem = armorItems[firstInventoryNumber];
						armorItems[firstInventoryNumber] = wearingArmorItems[secondArmorNumber];
						wearingArmorItems[secondArmorNumber] = switchingItem;
					}
					break;

				case 1:
					if (armorItems[firstInventoryNumber].armorType == Item.armorTypes.hand)
					{
						switchingItem = armorItems[firstInventoryNumber];
						armorItems[firstInventoryNumber] = wearingArmorItems[secondArmorNumber];
						wearingArmorItems[secondArmorNumber] = switchingItem;
					}
					break;

				case 2:
					if (armorItems[firstInventoryNumber].armorType == Item.armorTypes.top)
					{
						switchingItem = armorItems[firstInventoryNumber];
						armorItems[firstInventoryNumber] = wearingArmorItems[secondArmorNumber];
						wearingArmorItems[secondArmorNumber] = switchingItem;
					}
					break;

				case 3:
					if (armorItems[firstInventoryNumber].armorType == Item.armorTypes.bottom)
					{
						switchingItem = armorItems[firstInventoryNumber];
						armorItems[firstInventoryNumber] = wearingArmorItems[secondArmorNumber];
						wearingArmorItems[secondArmorNumber] = switchingItem;
					}
					break;

				case 4:
					if (armorItems[firstInventoryNumber].armorType == Item.armorTypes.foot)
					{
						switchingItem = armorItems[firstInventoryNumber];
						armorItems[firstInventoryNumber] = wearingArmorItems[secondArmorNumber];
						wearingArmorItems[secondArmorNumber] = switchingItem;
					}
					break;
			}
		}
		SortInventory ();
	}
	
	/// <summary>
	/// Equips armor straight from a hand slot under the same part rule; no tab check is made
	/// because hand slots hold every type, and the check reads armorType only, not itemType.
	/// </summary>
	public void SwitchItemHandToArmor (int firstHandNumber, int secondArmorNumber)
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		switch (secondArmorNumber)
		{
			case 0:
				if (handItems[firstHandNumber].armorType == Item.armorTypes.head)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = wearingArmorItems[secondArmorNumber];
					wearingArmorItems[secondArmorNumber] = switchingItem;
				}
				break;

			case 1:
				if (handItems[firstHandNumber].armorType == Item.armorTypes.hand)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = wearingArmorItems[secondArmorNumber];
					wearingArmorItems[secondArmorNumber] = switchingItem;
				}
				break;

			case 2:
				if (handItems[firstHandNumber].armorType == Item.armorTypes.top)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = wearingArmorItems[secondArmorNumber];
					wearingArmorItems[secondArmorNumber] = switchingItem;
				}
				break;

			case 3:
				if (handItems[firstHandNumber].armorType == Item.armorTypes.bottom)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = wearingArmorItems[secondArmorNumber];
					wearingArmorItems[secondArmorNumber] = switchingItem;
				}
				break;

			case 4:
				if (handItems[firstHandNumber].armorType == Item.armorTypes.foot)
				{
					switchingItem = handItems[firstHandNumber];
					handItems[firstHandNumber] = wearingArmorItems[secondArmorNumber];
					wearingArmorItems[secondArmorNumber] = switchingItem;
				}
				break;
		}
		SortInventory ();
	}

	/// <summary>
	/// Unequips into the armors grid while that tab is open: the target slot must be empty (type 0)
	/// or hold a piece for the same part, and the two trade places.
	/// </summary>
	public void SwitchItemArmorToInventory (int firstArmorNumber, int secondInventoryNumber) 
	{
		ResetShowItemInformation ();
		if (openedCategory == inventoryCategories.armors)
		{
			Item.Data switchingItem;
			switch (firstArmorNumber)
			{
				case 0:
					// Allowing a same-part piece here means dropping onto it both unequips the
					// worn piece and equips the other in one move.
					if (armorItems[secondInventoryNumber].itemType == 0 || armorItems[secondInventoryNumber].armorType == Item.armorTypes.head)
					{
						switchingItem = wearingArmorItems[firstArmorNumber];
						wearingArmorItems[firstArmorNumber] = armorItems[secondInventoryNumber];
						armorItems[secondInventoryNumber] = switchingItem;
					}
					break;

				case 1:
					if (armorItems[secondInventoryNumber].itemType == 0 || armorItems[secondInventoryNumber].armorType == Item.armorTypes.hand)
					{
						switchingItem = wearingArmorItems[firstArmorNumber];
						wearingArmorItems[firstArmorNumber] = armorItems[secondInventoryNumber];
						armorItems[secondInventoryNumber] = switchingItem;
					}
					break;

				case 2:
					if (armorItems[secondInventoryNumber].itemType == 0 || armorItems[secondInventoryNumber].armorType == Item.armorTypes.top)
					{
						switchingItem = wearingArmorItems[firstArmorNumber];
						wearingArmorItems[firstArmorNumber] = armorItems[secondInventoryNumber];
						armorItems[secondInventoryNumber] = switchingItem;
					}
					break;

				case 3:
					if (armorItems[secondInventoryNumber].itemType == 0 || armorItems[secondInventoryNumber].armorType == Item.armorTypes.bottom)
					{
						switchingItem = wearingArmorItems[firstArmorNumber];
						wearingArmorItems[firstArmorNumber] = armorItems[secondInventoryNumber];
						armorItems[secondInventoryNumber] = switchingItem;
					}
					break;

				case 4:
					if (armorItems[secondInventoryNumber].itemType == 0 || armorItems[secondInventoryNumber].armorType == Item.armorTypes.foot)
					{
						switchingItem = wearingArmorItems[firstArmorNumber];
						wearingArmorItems[firstArmorNumber] = armorItems[secondInventoryNumber];
						armorItems[secondInventoryNumber] = switchingItem;
					}
					break;
			}
		}
		SortInventory ();
	}

	/// <summary>
	/// Unequips into a hand slot under the same rule: the hand slot must be empty or hold something
	/// whose armorType fits this part.
	/// </summary>
	public void SwitchItemArmorToHand (int firstArmorNumber, int secondHandNumber)
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		switch (firstArmorNumber)
		{
			case 0:
				// An empty hand slot lets the worn piece move out alone, leaving this armor slot
				// with the empty entry.
				if (handItems[secondHandNumber].itemType == 0 || handItems[secondHandNumber].armorType == Item.armorTypes.head)
				{
					switchingItem = wearingArmorItems[firstArmorNumber];
					wearingArmorItems[firstArmorNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;

			case 1:
				if (handItems[secondHandNumber].itemType == 0 || handItems[secondHandNumber].armorType == Item.armorTypes.hand)
				{
					switchingItem = wearingArmorItems[firstArmorNumber];
					wearingArmorItems[firstArmorNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;

			case 2:
				if (handItems[secondHandNumber].itemType == 0 || handItems[secondHandNumber].armorType == Item.armorTypes.top)
				{
					switchingItem = wearingArmorItems[firstArmorNumber];
					wearingArmorItems[firstArmorNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;

			case 3:
				if (handItems[secondHandNumber].itemType == 0 || handItems[secondHandNumber].armorType == Item.armorTypes.bottom)
				{
					switchingItem = wearingArmorItems[firstArmorNumber];
					wearingArmorItems[firstArmorNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;

			case 4:
				if (handItems[secondHandNumber].itemType == 0 || handItems[secondHandNumber].armorType == Item.armorTypes.foot)
				{
					switchingItem = wearingArmorItems[firstArmorNumber];
					wearingArmorItems[firstArmorNumber] = handItems[secondHandNumber];
					handItems[secondHandNumber] = switchingItem;
				}
				break;
		}
		SortInventory ();
	}

	/// <summary>
	/// Equips the weapon in an inventory slot, only while the weapons tab is open; the previously
	/// held weapon, or the empty entry, takes its place in the grid. No itemType check is made
	/// because the slot comes from the weapons array.
	/// </summary>
	public void SwitchItemInventoryToWeapon (int firstInventoryNumber)
	{
		ResetShowItemInformation ();
		if (openedCategory == inventoryCategories.weapons)
		{
			Item.Data switchingItem;
			switchingItem = weaponItems[firstInventoryNumber];
			weaponItems[firstInventoryNumber] = handedWeaponItem;
			handedWeaponItem = switchingItem;
		}
		// Repaint first so the stats use the new weapon, then rebuild the hand model and attack
		// range from it.
		SortInventory ();
		ParentWeaponToHand ();
	}

	/// <summary>
	/// Equips from a hand slot; only a hand item of weapon type is accepted, and the old weapon
	/// takes that hand slot.
	/// </summary>
	public void SwitchItemHandToWeapon (int firstHandNumber)
	{
		ResetShowItemInformation ();
		if (handItems[firstHandNumber].itemType == Item.itemTypes.weapon)
		{
			Item.Data switchingItem;
			switchingItem = handItems[firstHandNumber];
			handItems[firstHandNumber] = handedWeaponItem;
			handedWeaponItem = switchingItem;
		}
		SortInventory ();
		ParentWeaponToHand ();
	}

	/// <summary>
	/// Unequips into the weapons grid by trading with the target slot, so dropping onto another
	/// weapon equips that one instead.
	/// </summary>
	public void SwitchItemWeaponToInventory (int secondInventoryNumber) 
	{
		ResetShowItemInformation ();
		if (openedCategory == inventoryCategories.weapons)
		{
			Item.Data switchingItem;
			switchingItem = weaponItems[secondInventoryNumber];
			weaponItems[secondInventoryNumber] = handedWeaponItem;
			handedWeaponItem = switchingItem;
		}
		SortInventory ();
		ParentWeaponToHand ();
	}

	/// <summary>
	/// Unequips into a hand slot that is empty or holds a weapon; a weapon found there becomes the
	/// held one.
	/// </summary>
	public void SwitchItemWeaponToHand (int secondHandNumber) 
	{
		ResetShowItemInformation ();
		if (handItems[secondHandNumber].itemType == 0 || handItems[secondHandNumber].itemType == Item.itemTypes.weapon)
		{
			Item.Data switchingItem;
			switchingItem = handItems[secondHandNumber];
			handItems[secondHandNumber] = handedWeaponItem;
			handedWeaponItem = switchingItem;
		}
		SortInventory ();
		ParentWeaponToHand ();
	}

	/// <summary>
	/// Moves an inventory slot of the opened category into a chest slot under the same rules as
	/// SwitchItemInventoryToHand, with chestSystem.chestItems as the target, then repaints both the
	/// inventory and the chest.
	/// </summary>
	public void SwitchItemInventoryToChest (int firstInventoryNumber, int secondChestNumber) 
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		switch (openedCategory)
		{
			case (inventoryCategories.weapons):
				// The chest slot must be empty or hold the same item type as the opened tab.
				if (chestSystem.chestItems[secondChestNumber].itemType == Item.itemTypes.weapon || chestSystem.chestItems[secondChestNumber].itemType == 0)
				{
					switchingItem = weaponItems[firstInventoryNumber];
					weaponItems[firstInventoryNumber] = chestSystem.chestItems[secondChestNumber];
					chestSystem.chestItems[secondChestNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.armors):
				if (chestSystem.chestItems[secondChestNumber].itemType == Item.itemTypes.armor || chestSystem.chestItems[secondChestNumber].itemType == 0)
				{
					switchingItem = armorItems[firstInventoryNumber];
					armorItems[firstInventoryNumber] = chestSystem.chestItems[secondChestNumber];
					chestSystem.chestItems[secondChestNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.tools):
				if (chestSystem.chestItems[secondChestNumber].itemType == Item.itemTypes.tool || chestSystem.chestItems[secondChestNumber].itemType == 0)
				{
					switchingItem = toolItems[firstInventoryNumber];
					toolItems[firstInventoryNumber] = chestSystem.chestItems[secondChestNumber];
					chestSystem.chestItems[secondChestNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.compounds):
				// The else pairs with the ID check, so a chest slot holding another type leaves
				// both unchanged. In a same-ID merge, chest 28 plus 5 from the inventory gives 33,
				// so the chest keeps 30 and 3 stay in the inventory.
				if (chestSystem.chestItems[secondChestNumber].itemType == Item.itemTypes.compound || chestSystem.chestItems[secondChestNumber].itemType == 0)
					if (compoundItems[firstInventoryNumber].itemID == chestSystem.chestItems[secondChestNumber].itemID)
				{
					if (chestSystem.chestItems[secondChestNumber].itemAmount < 30)
					{
						chestSystem.chestItems[secondChestNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount + compoundItems[firstInventoryNumber].itemAmount;
						if (chestSystem.chestItems[secondChestNumber].itemAmount > 30)
						{
							compoundItems[firstInventoryNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount - 30;
							chestSystem.chestItems[secondChestNumber].itemAmount = 30;
						}
						else
						{
							compoundItems[firstInventoryNumber] = new Item.Data();
						}
					}
				}
				else
				{
					switchingItem = compoundItems[firstInventoryNumber];
					compoundItems[firstInventoryNumber] = chestSystem.chestItems[secondChestNumber];
					chestSystem.chestItems[secondChestNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.ingredients):
				if (chestSystem.chestItems[secondChestNumber].itemType == Item.itemTypes.ingredient || chestSystem.chestItems[secondChestNumber].itemType == 0)
					if (ingredientItems[firstInventoryNumber].itemID == chestSystem.chestItems[secondChestNumber].itemID)
				{
					if (chestSystem.chestItems[secondChestNumber].itemAmount < 50)
					{
						chestSystem.chestItems[secondChestNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount + ingredientItems[firstInventoryNumber].itemAmount;
						if (chestSystem.chestItems[secondChestNumber].itemAmount > 50)
						{
							ingredientItems[firstInventoryNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount - 50;
							chestSystem.chestItems[secondChestNumber].itemAmount = 50;
						}
						else
						{
							ingredientItems[firstInventoryNumber] = new Item.Data();
						}
					}
				}
				else
				{
					switchingItem = ingredientItems[firstInventoryNumber];
					ingredientItems[firstInventoryNumber] = chestSystem.chestItems[secondChestNumber];
					chestSystem.chestItems[secondChestNumber] = switchingItem;
				}
				break;
		}
		SortInventory ();
		// The chest keeps its own slot visuals, so it is redrawn separately after the inventory.
		chestSystem.SortChest ();
	}

	/// <summary>
	/// Moves between a hand slot and a chest slot with the hand-to-hand rules: same-ID compounds
	/// (cap 30) and ingredients (cap 50) merge into the chest stack, and anything else trades
	/// places with no type restriction.
	/// </summary>
	public void SwitchItemHandToChest (int firstHandNumber, int secondChestNumber) 
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		if (handItems[firstHandNumber].itemID == chestSystem.chestItems[secondChestNumber].itemID)
		{
			if (handItems[firstHandNumber].itemType == Item.itemTypes.compound)
			{
				if (chestSystem.chestItems [secondChestNumber].itemAmount < 30)
				{
					chestSystem.chestItems[secondChestNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount + handItems[firstHandNumber].itemAmount;
					if (chestSystem.chestItems [secondChestNumber].itemAmount > 30) 
					{
						handItems [firstHandNumber].itemAmount = chestSystem.chestItems [secondChestNumber].itemAmount - 30;
						chestSystem.chestItems [secondChestNumber].itemAmount = 30;
					} 
					else
					{
						handItems [firstHandNumber] = new Item.Data ();
					}
				}
			} 
			else if (handItems[firstHandNumber].itemType == Item.itemTypes.ingredient)
			{
				if (chestSystem.chestItems [secondChestNumber].itemAmount < 50)
				{
					chestSystem.chestItems[secondChestNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount + handItems[firstHandNumber].itemAmount;
					if (chestSystem.chestItems [secondChestNumber].itemAmount > 50) 
					{
						handItems [firstHandNumber].itemAmount = chestSystem.chestItems [secondChestNumber].itemAmount - 50;
						chestSystem.chestItems [secondChestNumber].itemAmount = 50;
					} 
					else
					{
						handItems [firstHandNumber] = new Item.Data ();
					}
				}
			}
			else
			{
				switchingItem = handItems [firstHandNumber];
				handItems [firstHandNumber] = chestSystem.chestItems [secondChestNumber];
				chestSystem.chestItems [secondChestNumber] = switchingItem;
			}
		}
		else
		{
			switchingItem = handItems [firstHandNumber];
			handItems [firstHandNumber] = chestSystem.chestItems [secondChestNumber];
			chestSystem.chestItems [secondChestNumber] = switchingItem;
		}
		SortInventory ();
		chestSystem.SortChest ();
	}

	/// <summary>
	/// Takes a chest item into the opened inventory tab. The chest item must already have that
	/// tab's type, mirroring SwitchItemHandToInventory, and same-ID compounds and ingredients merge
	/// into the inventory stack.
	/// </summary>
	public void SwitchItemChestToInventory (int firstChestNumber, int secondInventoryNumber) 
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		switch (openedCategory)
		{
			case (inventoryCategories.weapons):
				// An empty chest slot has type 0 and fails every check, so nothing moves.
				if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.weapon)
				{
					switchingItem = chestSystem.chestItems[firstChestNumber];
					chestSystem.chestItems[firstChestNumber] = weaponItems[secondInventoryNumber];
					weaponItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.armors):
				if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.armor)
				{
					switchingItem = chestSystem.chestItems[firstChestNumber];
					chestSystem.chestItems[firstChestNumber] = armorItems[secondInventoryNumber];
					armorItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.tools):
				if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.tool)
				{
					switchingItem = chestSystem.chestItems[firstChestNumber];
					chestSystem.chestItems[firstChestNumber] = toolItems[secondInventoryNumber];
					toolItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.compounds):
				// The else pairs with the ID check; a chest item of another type changes nothing.
				if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.compound)
					if (chestSystem.chestItems[firstChestNumber].itemID == compoundItems[secondInventoryNumber].itemID)
				{
					if (compoundItems[secondInventoryNumber].itemAmount < 30)
					{
						compoundItems[secondInventoryNumber].itemAmount = compoundItems[secondInventoryNumber].itemAmount + chestSystem.chestItems[firstChestNumber].itemAmount;
						if (compoundItems[secondInventoryNumber].itemAmount > 30)
						{
							chestSystem.chestItems[firstChestNumber].itemAmount = compoundItems[secondInventoryNumber].itemAmount - 30;
							compoundItems[secondInventoryNumber].itemAmount = 30;
						}
						else
						{
							chestSystem.chestItems[firstChestNumber] = new Item.Data();
						}
					}
				}
				else
				{
					switchingItem = chestSystem.chestItems[firstChestNumber];
					chestSystem.chestItems[firstChestNumber] = compoundItems[secondInventoryNumber];
					compoundItems[secondInventoryNumber] = switchingItem;
				}
				break;

			case (inventoryCategories.ingredients):
				if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.ingredient)
					if (chestSystem.chestItems[firstChestNumber].itemID == ingredientItems[secondInventoryNumber].itemID)
				{
					if (ingredientItems[secondInventoryNumber].itemAmount < 50)
					{
						ingredientItems[secondInventoryNumber].itemAmount = ingredientItems[secondInventoryNumber].itemAmount + chestSystem.chestItems[firstChestNumber].itemAmount;
						if (ingredientItems[secondInventoryNumber].itemAmount > 50)
						{
							chestSystem.chestItems[firstChestNumber].itemAmount = ingredientItems[secondInventoryNumber].itemAmount - 50;
							ingredientItems[secondInventoryNumber].itemAmount = 50;
						}
						else
						{
							chestSystem.chestItems[firstChestNumber] = new Item.Data();
						}
					}
				}
				else
				{
					switchingItem = chestSystem.chestItems[firstChestNumber];
					chestSystem.chestItems[firstChestNumber] = ingredientItems[secondInventoryNumber];
					ingredientItems[secondInventoryNumber] = switchingItem;
				}
				break;
		}
		SortInventory ();
		chestSystem.SortChest ();
	}

	/// <summary>
	/// Chest to hand with the hand-to-hand rules; a merge fills the hand stack, and anything above
	/// the cap stays in the chest slot.
	/// </summary>
	public void SwitchItemChestToHand (int firstChestNumber, int secondHandNumber) 
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		if (chestSystem.chestItems[firstChestNumber].itemID == handItems[secondHandNumber].itemID)
		{
			if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.compound)
			{
				if (handItems [secondHandNumber].itemAmount < 30)
				{
					handItems[secondHandNumber].itemAmount = handItems[secondHandNumber].itemAmount + chestSystem.chestItems[firstChestNumber].itemAmount;
					if (handItems [secondHandNumber].itemAmount > 30) 
					{
						chestSystem.chestItems [firstChestNumber].itemAmount = handItems [secondHandNumber].itemAmount - 30;
						handItems [secondHandNumber].itemAmount = 30;
					} 
					else
					{
						chestSystem.chestItems [firstChestNumber] = new Item.Data ();
					}
				}
			} 
			else if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.ingredient)
			{
				if (handItems [secondHandNumber].itemAmount < 50)
				{
					handItems[secondHandNumber].itemAmount = handItems[secondHandNumber].itemAmount + chestSystem.chestItems[firstChestNumber].itemAmount;
					if (handItems [secondHandNumber].itemAmount > 50) 
					{
						chestSystem.chestItems [firstChestNumber].itemAmount = handItems [secondHandNumber].itemAmount - 50;
						handItems [secondHandNumber].itemAmount = 50;
					} 
					else
					{
						chestSystem.chestItems [firstChestNumber] = new Item.Data ();
					}
				}
			}
			else
			{
				switchingItem = chestSystem.chestItems [firstChestNumber];
				chestSystem.chestItems [firstChestNumber] = handItems [secondHandNumber];
				handItems [secondHandNumber] = switchingItem;
			}
		}
		else
		{
			switchingItem = chestSystem.chestItems [firstChestNumber];
			chestSystem.chestItems [firstChestNumber] = handItems [secondHandNumber];
			handItems [secondHandNumber] = switchingItem;
		}
		SortInventory ();
		chestSystem.SortChest ();
	}

	/// <summary>
	/// Rearranges the chest itself under the same merge-or-swap rules, then repaints the inventory
	/// and the chest.
	/// </summary>
	public void SwitchItemChestToChest (int firstChestNumber, int secondChestNumber) 
	{
		ResetShowItemInformation ();
		Item.Data switchingItem;
		if (chestSystem.chestItems[firstChestNumber].itemID == chestSystem.chestItems[secondChestNumber].itemID)
		{
			if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.compound)
			{
				if (chestSystem.chestItems [secondChestNumber].itemAmount < 30)
				{
					chestSystem.chestItems[secondChestNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount + chestSystem.chestItems[firstChestNumber].itemAmount;
					if (chestSystem.chestItems [secondChestNumber].itemAmount > 30) 
					{
						chestSystem.chestItems [firstChestNumber].itemAmount = chestSystem.chestItems [secondChestNumber].itemAmount - 30;
						chestSystem.chestItems [secondChestNumber].itemAmount = 30;
					} 
					else
					{
						chestSystem.chestItems [firstChestNumber] = new Item.Data ();
					}
				}
			} 
			else if (chestSystem.chestItems[firstChestNumber].itemType == Item.itemTypes.ingredient)
			{
				if (chestSystem.chestItems [secondChestNumber].itemAmount < 50)
				{
					chestSystem.chestItems[secondChestNumber].itemAmount = chestSystem.chestItems[secondChestNumber].itemAmount + chestSystem.chestItems[firstChestNumber].itemAmount;
					if (chestSystem.chestItems [secondChestNumber].itemAmount > 50) 
					{
						chestSystem.chestItems [firstChestNumber].itemAmount = chestSystem.chestItems [secondChestNumber].itemAmount - 50;
						chestSystem.chestItems [secondChestNumber].itemAmount = 50;
					} 
					else
					{
						chestSystem.chestItems [firstChestNumber] = new Item.Data ();
					}
				}
			}
			else
			{
				switchingItem = chestSystem.chestItems[firstChestNumber];
				chestSystem.chestItems[firstChestNumber] = chestSystem.chestItems[secondChestNumber];
				chestSystem.chestItems[secondChestNumber] = switchingItem;
			}
		}
		else
		{
			switchingItem = chestSystem.chestItems [firstChestNumber];
			chestSystem.chestItems [firstChestNumber] = chestSystem.chestItems [secondChestNumber];
			chestSystem.chestItems [secondChestNumber] = switchingItem;
		}
		SortInventory ();
		chestSystem.SortChest ();
	}

	/// <summary>
	/// Puts an enchant from the tools tab onto the item whose details are open. It needs a viewed
	/// slot, the tools tab and an enchant-type tool in the source slot. secondEnchantNumber 0, 1 or
	/// 2 picks the first, second or third enchant field of the viewed item, overwriting any enchant
	/// already there. Afterwards the details are redrawn and the tool slot is emptied, using up the
	/// enchant item.
	/// </summary>
	public void EnchantfromInventory (int firstInventoryNumber, int secondEnchantNumber)
	{
		// In this class viewingItemSlot is set only by ShowItemInformationSlot and is cleared by
		// every Switch through the reset, so an enchant can only land on an item that was opened
		// and has not moved since.
		if (viewingItemSlot != string.Empty)
		{
			if (openedCategory == inventoryCategories.tools)
			{
				if (toolItems[firstInventoryNumber].toolType == Item.toolTypes.enchant)
				{
					// Routes by the viewed slot's kind; "Inventory Weapon" and "Inventory Armor"
					// index viewingItemSlotNumber into the weapon and armor arrays whatever tab is
					// open now, and kinds with no case leave every item unchanged.
					switch (viewingItemSlot)
					{
						case "Inventory Weapon":
							{
								// Values other than 0, 1 and 2 match no case.
								switch (secondEnchantNumber)
								{
									case 0:
										weaponItems [viewingItemSlotNumber].firstEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
									
									case 1:
										weaponItems [viewingItemSlotNumber].secondEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;

									case 2:
										weaponItems [viewingItemSlotNumber].thirdEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
								}
								break;
							}

						case "Inventory Armor":
							{
								switch (secondEnchantNumber)
								{
									case 0:
										armorItems [viewingItemSlotNumber].firstEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
									
									case 1:
										armorItems [viewingItemSlotNumber].secondEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;

									case 2:
										armorItems [viewingItemSlotNumber].thirdEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
								}
								break;
							}

						case "Hand":
							{
								switch (secondEnchantNumber)
								{
									case 0:
										handItems [viewingItemSlotNumber].firstEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
									
									case 1:
										handItems [viewingItemSlotNumber].secondEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;

									case 2:
										handItems [viewingItemSlotNumber].thirdEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
								}
								break;
							}

						case "Armor":
							{
								switch (secondEnchantNumber)
								{
									case 0:
										wearingArmorItems [viewingItemSlotNumber].firstEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
									
									case 1:
										wearingArmorItems [viewingItemSlotNumber].secondEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;

									case 2:
										wearingArmorItems [viewingItemSlotNumber].thirdEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
								}
								break;
							}

						case "Weapon":
							{
								switch (secondEnchantNumber)
								{
									case 0:
										handedWeaponItem.firstEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
									
									case 1:
										handedWeaponItem.secondEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;

									case 2:
										handedWeaponItem.thirdEnchantItem = toolItems [firstInventoryNumber].itemID;
										break;
								}
								break;
							}

						case "Chest":
							{
								switch (secondEnchantNumber)
								{
									case 0:
										chestSystem.chestItems[viewingItemSlotNumber].firstEnchantItem = toolItems[firstInventoryNumber].itemID;
										break;
									
									case 1:
										chestSystem.chestItems[viewingItemSlotNumber].secondEnchantItem = toolItems[firstInventoryNumber].itemID;
										break;

									case 2:
										chestSystem.chestItems[viewingItemSlotNumber].thirdEnchantItem = toolItems[firstInventoryNumber].itemID;
										break;
								}
								break;
							}
					}
					// The redraw gets the viewed slot's values as arguments;
					// ShowItemInformationSlot receives them before its reset clears the fields, so
					// the same slot is shown again with the new enchant.
					ShowItemInformationSlot (viewingItemSlot, viewingItemSlotNumber);
					// Emptied after the redraw; the repaint then shows the free tool slot and
					// recomputes stats for an enchanted worn item or held weapon.
					toolItems[firstInventoryNumber] = new Item.Data();
					SortInventory ();
				}
			}
		}
	}

	/// <summary>
	/// Same as EnchantfromInventory with the enchant taken from a hand slot; no tab check is needed
	/// because the source is not in the category grid.
	/// </summary>
	public void EnchantfromHand (int firstHandNumber, int secondEnchantNumber) 
	{
		if (viewingItemSlot != string.Empty)
		{
			// The source must be an enchant tool; the viewed target can be any of the six handled
			// kinds, including another hand slot.
			if (handItems[firstHandNumber].toolType == Item.toolTypes.enchant)
			{
				switch (viewingItemSlot)
				{
					case "Inventory Weapon":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								weaponItems [viewingItemSlotNumber].firstEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 1:
								weaponItems [viewingItemSlotNumber].secondEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 2:
								weaponItems [viewingItemSlotNumber].thirdEnchantItem = handItems [firstHandNumber].itemID;
								break;
						}
						break;
					}

					case "Inventory Armor":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								armorItems [viewingItemSlotNumber].firstEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 1:
								armorItems [viewingItemSlotNumber].secondEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 2:
								armorItems [viewingItemSlotNumber].thirdEnchantItem = handItems [firstHandNumber].itemID;
								break;
						}
						break;
					}

					case "Hand":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								handItems [viewingItemSlotNumber].firstEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 1:
								handItems [viewingItemSlotNumber].secondEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 2:
								handItems [viewingItemSlotNumber].thirdEnchantItem = handItems [firstHandNumber].itemID;
								break;
						}
						break;
					}

					case "Armor":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								wearingArmorItems [viewingItemSlotNumber].firstEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 1:
								wearingArmorItems [viewingItemSlotNumber].secondEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 2:
								wearingArmorItems [viewingItemSlotNumber].thirdEnchantItem = handItems [firstHandNumber].itemID;
								break;
						}
						break;
					}

					case "Weapon":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								handedWeaponItem.firstEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 1:
								handedWeaponItem.secondEnchantItem = handItems [firstHandNumber].itemID;
								break;

							case 2:
								handedWeaponItem.thirdEnchantItem = handItems [firstHandNumber].itemID;
								break;
						}
						break;
					}

					case "Chest":
						{
							switch (secondEnchantNumber)
							{
								case 0:
									chestSystem.chestItems[viewingItemSlotNumber].firstEnchantItem = handItems[firstHandNumber].itemID;
									break;

								case 1:
									chestSystem.chestItems[viewingItemSlotNumber].secondEnchantItem = handItems[firstHandNumber].itemID;
									break;

								case 2:
									chestSystem.chestItems[viewingItemSlotNumber].thirdEnchantItem = handItems[firstHandNumber].itemID;
									break;
							}
							break;
						}
				}
				ShowItemInformationSlot (viewingItemSlot, viewingItemSlotNumber);
				// The hand slot is emptied after the redraw; the controller's hand buttons are
				// redrawn later by CloseInventory.
				handItems[firstHandNumber] = new Item.Data ();
				SortInventory ();
			}
		}
	}

	/// <summary>
	/// Same, with the enchant taken from a chest slot.
	/// </summary>
	public void EnchantfromChest (int firstChestNumber, int secondEnchantNumber)
	{
		if (viewingItemSlot != string.Empty)
		{
			// The enchant item comes from chestItems, so it is the chest entry that is emptied
			// afterwards.
			if (chestSystem.chestItems[firstChestNumber].toolType == Item.toolTypes.enchant)
			{
				switch (viewingItemSlot)
				{
					case "Inventory Weapon":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								weaponItems [viewingItemSlotNumber].firstEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 1:
								weaponItems [viewingItemSlotNumber].secondEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 2:
								weaponItems [viewingItemSlotNumber].thirdEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;
						}
						break;
					}

					case "Inventory Armor":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								armorItems [viewingItemSlotNumber].firstEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 1:
								armorItems [viewingItemSlotNumber].secondEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 2:
								armorItems [viewingItemSlotNumber].thirdEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;
						}
						break;
					}

					case "Hand":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								handItems [viewingItemSlotNumber].firstEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 1:
								handItems [viewingItemSlotNumber].secondEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 2:
								handItems [viewingItemSlotNumber].thirdEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;
						}
						break;
					}

					case "Armor":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								wearingArmorItems [viewingItemSlotNumber].firstEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 1:
								wearingArmorItems [viewingItemSlotNumber].secondEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 2:
								wearingArmorItems [viewingItemSlotNumber].thirdEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;
						}
						break;
					}

					case "Weapon":
					{
						switch (secondEnchantNumber)
						{
							case 0:
								handedWeaponItem.firstEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 1:
								handedWeaponItem.secondEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;

							case 2:
								handedWeaponItem.thirdEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
								break;
						}
						break;
					}

					case "Chest":
						{
							switch (secondEnchantNumber)
							{
								case 0:
									chestSystem.chestItems[viewingItemSlotNumber].firstEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
									break;

								case 1:
									chestSystem.chestItems[viewingItemSlotNumber].secondEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
									break;

								case 2:
									chestSystem.chestItems[viewingItemSlotNumber].thirdEnchantItem = chestSystem.chestItems[firstChestNumber].itemID;
									break;
							}
							break;
						}
				}
				ShowItemInformationSlot (viewingItemSlot, viewingItemSlotNumber);
				chestSystem.chestItems[firstChestNumber] = new Item.Data();
				SortInventory ();
			}
		}
	}

	/// <summary>
	/// Ends a move: blanks the floating icon and repaints the inventory and the chest from data,
	/// which also restores any slot picture a Moving method blanked when the move changed no data.
	/// </summary>
	public void TransparentMovingItem ()
	{
		movingItemIcon.sprite = database.itemIcons[0];
		movingItemRarity.sprite = database.itemRarities[0];
		movingItemAmountText.text = string.Empty;
		SortInventory ();
		chestSystem.SortChest ();
	}

	/// <summary>
	/// Opens the details of the enchant shown in slot number 0 to 2 of the detail panel. The shop,
	/// crafting and farm flags are cleared for the call and then restored, so ShowItemInformationID
	/// shows the enchant without buy or recipe panels and without replacing the product held by
	/// shopSystem or craftingSystem.
	/// </summary>
	public void EnchantSlotClickNumber(int number)
	{
		if (!isInventoryBusy)
		{
			bool shopOpen = shopIsOpened;
			bool craftOpen = craftingIsOpened;
			bool farmOpen = farmIsOpened;

			shopIsOpened = false;
			craftingIsOpened = false;
			farmIsOpened = false;
			// ShowItemInformationID begins with a reset, so the item that was on show is replaced
			// and viewingItemSlot is cleared.
			ShowItemInformationID(enchantItemsID[number]);

			shopIsOpened = shopOpen;
			craftingIsOpened = craftOpen;
			farmIsOpened = farmOpen;
		}
	}

	/// <summary>
	/// Shows an item by ID from its prefab's ItemSystem in database.itemObjects rather than from a
	/// slot, so stack size and enchants are those of the prefab. viewingItemSlot stays empty, so
	/// nothing shown here can be enchanted. With the shop open, a positive buy price shows a "Buy"
	/// panel and becomes shopSystem.viewingProduct; with crafting open, the recipe panel shows and
	/// the item and its recipe go to craftingSystem.
	/// </summary>
	public void ShowItemInformationID (int itemID) 
	{
		ResetShowItemInformation ();
		// An ID of 0 or below leaves the panel closed after the reset.
		if (itemID > 0)
		{
			ItemSystem itemInformation = database.itemObjects [itemID].GetComponent<ItemSystem>();

			itemInformationPanel.SetActive (true);
			itemInformationIcon.sprite = database.itemIcons [itemID];
			itemInformationRarity.sprite = database.itemRarities [itemInformation.itemData.itemRarity];
			itemInformationNameText.text = itemInformation.itemData.itemName;
			menuSound.Play();
			// Rarity 1 to 5 maps to Common, Uncommon, Rare, Epic and Legendary with a matching
			// text colour; any other value leaves the text and colour of the last shown item,
			// since the reset does not touch them.
			switch (itemInformation.itemData.itemRarity)
			{
				case 1:
					itemInformationRarityText.text = "Common";
					itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
					break;

				case 2:
					itemInformationRarityText.text = "Uncommon";
					itemInformationRarityText.color = new Color(0f, 1f, 0f);
					break;

				case 3:
					itemInformationRarityText.text = "Rare";
					itemInformationRarityText.color = new Color(0f, 1f, 1f);
					break;

				case 4:
					itemInformationRarityText.text = "Epic";
					itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
					break;

				case 5:
					itemInformationRarityText.text = "Legendary";
					itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
					break;
			}
			// The description object opens only when there is text; weapons open it below anyway
			// to host their damage block.
			if (itemInformation.itemData.itemDescription != string.Empty)
			{
				itemDescriptionObject.SetActive (true);
				itemDescriptionText.text = itemInformation.itemData.itemDescription;
			}
			// Weapons, armor and enchant tools carry the four bonus stats; each is shown with "+"
			// when positive and as is otherwise, so 5 reads "+5", 0 reads "0" and -3 reads "-3".
			if (itemInformation.itemData.itemType == Item.itemTypes.weapon || itemInformation.itemData.itemType == Item.itemTypes.armor || itemInformation.itemData.toolType == Item.toolTypes.enchant)
			{
				itemStatsObject.SetActive (true);
				if (itemInformation.itemData.healthAmount > 0)
				{
					itemHealthStatsText.text = "+" + itemInformation.itemData.healthAmount;
				}
				else
				{
					itemHealthStatsText.text = itemInformation.itemData.healthAmount.ToString ();
				}
				if (itemInformation.itemData.attackAmount > 0)
				{
					itemAttackStatsText.text = "+" + itemInformation.itemData.attackAmount;
				}
				else
				{
					itemAttackStatsText.text = itemInformation.itemData.attackAmount.ToString ();
				}
				if (itemInformation.itemData.defenceAmount > 0)
				{
					itemDefenceStatsText.text = "+" + itemInformation.itemData.defenceAmount;
				}
				else
				{
					itemDefenceStatsText.text = itemInformation.itemData.defenceAmount.ToString ();
				}
				if (itemInformation.itemData.speedAmount > 0)
				{
					itemSpeedStatsText.text = "+" + itemInformation.itemData.speedAmount;
				}
				else
				{
					itemSpeedStatsText.text = itemInformation.itemData.speedAmount.ToString ();
				}
			}
			// Element and enchant slots apply to weapons and armor only.
			if (itemInformation.itemData.itemType == Item.itemTypes.weapon || itemInformation.itemData.itemType == Item.itemTypes.armor)
			{
				itemInformationElementObject.SetActive (true);
				switch (itemInformation.itemData.itemElement)
				{
					case Item.itemElements.fire:
						itemInformationElementText.text = "Fire";
						break;
					
					case Item.itemElements.water:
						itemInformationElementText.text = "Water";
						break;
					
					case Item.itemElements.earth:
						itemInformationElementText.text = "Earth";
						break;
					
					case Item.itemElements.dark:
						itemInformationElementText.text = "Dark";
						break;
					
					case Item.itemElements.light:
						itemInformationElementText.text = "Light";
						break;
				}

				// Any enchant ID of 0 or more opens the slot and draws that index's icon and its
				// prefab's rarity; the ID is kept in enchantItemsID for EnchantSlotClickNumber.
				if (itemInformation.itemData.firstEnchantItem >= 0)
				{
					itemEnchantSlotOneObject.SetActive(true);
					itemEnchantSlotOneIcon.sprite = database.itemIcons[itemInformation.itemData.firstEnchantItem];
					itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[itemInformation.itemData.firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
					enchantItemsID[0] = itemInformation.itemData.firstEnchantItem;
				}

				if (itemInformation.itemData.secondEnchantItem >= 0)
				{
					itemEnchantSlotTwoObject.SetActive(true);
					itemEnchantSlotTwoIcon.sprite = database.itemIcons[itemInformation.itemData.secondEnchantItem];
					itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[itemInformation.itemData.secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
					enchantItemsID[1] = itemInformation.itemData.secondEnchantItem;
				}

				if (itemInformation.itemData.thirdEnchantItem >= 0)
				{
					itemEnchantSlotThreeObject.SetActive(true);
					itemEnchantSlotThreeIcon.sprite = database.itemIcons[itemInformation.itemData.thirdEnchantItem];
					itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[itemInformation.itemData.thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
					enchantItemsID[2] = itemInformation.itemData.thirdEnchantItem;
				}

				if (itemInformation.itemData.itemType == Item.itemTypes.weapon)
				{
					itemDescriptionObject.SetActive (true);
					itemDescriptionWeaponObject.SetActive (true);
					itemDescriptionWeaponDamageText.text = itemInformation.itemData.itemDamageAmount.ToString ();
					itemDescriptionWeaponSpeedText.text = itemInformation.itemData.itemSpeedAmount.ToString ();
					itemDescriptionWeaponRangeText.text = itemInformation.itemData.itemRangeAmount.ToString ();
				}
			}
			// The buy panel shows only while the shop is open and the item's buy price is above 0.
			if (itemInformation.itemData.itemBuyPrice > 0 && shopIsOpened)
			{
				itemShopPanel.SetActive (true);
				itemShopText.text = "Buy";
				// "n0" formats with group separators and no decimals under the current culture,
				// for example 12500 as "12,500" in an English culture.
				itemShopPriceText.text = itemInformation.itemData.itemBuyPrice.ToString("n0");
				shopSystem.viewingProduct = itemInformation.itemData;
			} 
			// Crafting needs no price check; the recipe comes from the prefab's itemRecipe.
			if (craftingIsOpened)
			{
				itemRecipePanel.SetActive (true);
				craftingSystem.viewingProduct = itemInformation.itemData;
				craftingSystem.viewingProductRecipe = itemInformation.itemRecipe;
			}
		}
	}

	/// <summary>
	/// Shows the item in a slot and records it as the enchant target. slot is one of "Inventory
	/// Weapon", "Inventory Armor", "Inventory Compound", "Inventory Ingredient", "Inventory"
	/// (resolved through openedCategory), "Hand", "Armor", "Weapon" or "Chest", and number indexes
	/// the matching array. An empty slot (amount 0) or an unknown string leaves the panel closed
	/// and viewingItemSlot empty, which blocks the Enchant methods.
	/// </summary>
	public void ShowItemInformationSlot (string slot, int number) 
	{
		ResetShowItemInformation ();
		// Set before the switch, so it holds number even when the slot turns out empty; only
		// viewingItemSlot decides whether a target exists.
		viewingItemSlotNumber = number;
		switch (slot)
		{
			// Weapons always show element, stats, enchant slots and the damage, speed and range
			// block; with the shop open, a positive sell price adds a "Sell" panel.
			case "Inventory Weapon":
				if (weaponItems [number].itemAmount > 0)
				{
					// Recorded only after the non-empty check, so an empty slot never becomes an
					// enchant target.
					viewingItemSlot = "Inventory Weapon";
					itemInformationPanel.SetActive (true);
					itemStatsObject.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [weaponItems[number].itemID];
					itemInformationRarity.sprite = database.itemRarities [weaponItems[number].itemRarity];
					itemInformationNameText.text = weaponItems[number].itemName;
					itemInformationElementObject.SetActive (true);
					menuSound.Play();
					switch (weaponItems[number].itemElement)
					{
						case Item.itemElements.fire:
							itemInformationElementText.text = "Fire";
							break;
					
						case Item.itemElements.water:
							itemInformationElementText.text = "Water";
							break;
					
						case Item.itemElements.earth:
							itemInformationElementText.text = "Earth";
							break;
					
						case Item.itemElements.dark:
							itemInformationElementText.text = "Dark";
							break;
					
						case Item.itemElements.light:
							itemInformationElementText.text = "Light";
							break;
					}
					switch (weaponItems[number].itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					// The description object is opened to host the weapon block;
					// itemDescriptionText keeps the empty value the reset gave it.
					itemDescriptionObject.SetActive (true);
					itemDescriptionWeaponObject.SetActive (true);
					itemDescriptionWeaponDamageText.text = weaponItems[number].itemDamageAmount.ToString ();
					itemDescriptionWeaponSpeedText.text = weaponItems[number].itemSpeedAmount.ToString ();
					itemDescriptionWeaponRangeText.text = weaponItems[number].itemRangeAmount.ToString ();
					if (weaponItems[number].healthAmount > 0)
					{
						itemHealthStatsText.text = "+" + weaponItems[number].healthAmount;
					}
					else
					{
						itemHealthStatsText.text = weaponItems[number].healthAmount.ToString ();
					}
					if (weaponItems[number].attackAmount > 0)
					{
						itemAttackStatsText.text = "+" + weaponItems[number].attackAmount;
					}
					else
					{
						itemAttackStatsText.text = weaponItems[number].attackAmount.ToString ();
					}
					if (weaponItems[number].defenceAmount > 0)
					{
						itemDefenceStatsText.text = "+" + weaponItems[number].defenceAmount;
					}
					else
					{
						itemDefenceStatsText.text = weaponItems[number].defenceAmount.ToString ();
					}
					if (weaponItems[number].speedAmount > 0)
					{
						itemSpeedStatsText.text = "+" + weaponItems[number].speedAmount;
					}
					else
					{
						itemSpeedStatsText.text = weaponItems[number].speedAmount.ToString ();
					}

					// Same enchant-slot rule as in ShowItemInformationID: any ID from 0 up is
					// drawn.
					if (weaponItems[number].firstEnchantItem >= 0)
					{
						itemEnchantSlotOneObject.SetActive(true);
						itemEnchantSlotOneIcon.sprite = database.itemIcons[weaponItems[number].firstEnchantItem];
						itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[weaponItems[number].firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[0] = weaponItems[number].firstEnchantItem;
					}

					if (weaponItems[number].secondEnchantItem >= 0)
					{
						itemEnchantSlotTwoObject.SetActive(true);
						itemEnchantSlotTwoIcon.sprite = database.itemIcons[weaponItems[number].secondEnchantItem];
						itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[weaponItems[number].secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[1] = weaponItems[number].secondEnchantItem;
					}

					if (weaponItems[number].thirdEnchantItem >= 0)
					{
						itemEnchantSlotThreeObject.SetActive(true);
						itemEnchantSlotThreeIcon.sprite = database.itemIcons[weaponItems[number].thirdEnchantItem];
						itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[weaponItems[number].thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[2] = weaponItems[number].thirdEnchantItem;
					}
					// The sell panel shows itemSellPrice only; unlike the buy path, no product is
					// handed to shopSystem in this method.
					if (weaponItems[number].itemSellPrice > 0 && shopIsOpened)
					{
						itemShopPanel.SetActive (true);
						itemShopText.text = "Sell";
						itemShopPriceText.text = weaponItems[number].itemSellPrice.ToString("n0");
					} 
				}
				break;

			// Armor shows element, stats and enchant slots, but no weapon block and no description
			// text.
			case "Inventory Armor":
				if (armorItems [number].itemAmount > 0)
				{
					viewingItemSlot = "Inventory Armor";
					itemInformationPanel.SetActive (true);
					itemStatsObject.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [armorItems[number].itemID];
					itemInformationRarity.sprite = database.itemRarities [armorItems[number].itemRarity];
					itemInformationNameText.text = armorItems[number].itemName;
					itemInformationElementObject.SetActive (true);
					menuSound.Play();
					switch (armorItems[number].itemElement)
					{
						case Item.itemElements.fire:
							itemInformationElementText.text = "Fire";
							break;
					
						case Item.itemElements.water:
							itemInformationElementText.text = "Water";
							break;
					
						case Item.itemElements.earth:
							itemInformationElementText.text = "Earth";
							break;
					
						case Item.itemElements.dark:
							itemInformationElementText.text = "Dark";
							break;
					
						case Item.itemElements.light:
							itemInformationElementText.text = "Light";
							break;
					}
					switch (armorItems[number].itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					if (armorItems[number].healthAmount > 0)
					{
						itemHealthStatsText.text = "+" + armorItems[number].healthAmount;
					}
					else
					{
						itemHealthStatsText.text = armorItems[number].healthAmount.ToString ();
					}
					if (armorItems[number].attackAmount > 0)
					{
						itemAttackStatsText.text = "+" + armorItems[number].attackAmount;
					}
					else
					{
						itemAttackStatsText.text = armorItems[number].attackAmount.ToString ();
					}
					if (armorItems[number].defenceAmount > 0)
					{
						itemDefenceStatsText.text = "+" + armorItems[number].defenceAmount;
					}
					else
					{
						itemDefenceStatsText.text = armorItems[number].defenceAmount.ToString ();
					}
					if (armorItems[number].speedAmount > 0)
					{
						itemSpeedStatsText.text = "+" + armorItems[number].speedAmount;
					}
					else
					{
						itemSpeedStatsText.text = armorItems[number].speedAmount.ToString ();
					}

					if (armorItems[number].firstEnchantItem >= 0)
					{
						itemEnchantSlotOneObject.SetActive(true);
						itemEnchantSlotOneIcon.sprite = database.itemIcons[armorItems[number].firstEnchantItem];
						itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[armorItems[number].firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[0] = armorItems[number].firstEnchantItem;
					}

					if (armorItems[number].secondEnchantItem >= 0)
					{
						itemEnchantSlotTwoObject.SetActive(true);
						itemEnchantSlotTwoIcon.sprite = database.itemIcons[armorItems[number].secondEnchantItem];
						itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[armorItems[number].secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[1] = armorItems[number].secondEnchantItem;
					}

					if (armorItems[number].thirdEnchantItem >= 0)
					{
						itemEnchantSlotThreeObject.SetActive(true);
						itemEnchantSlotThreeIcon.sprite = database.itemIcons[armorItems[number].thirdEnchantItem];
						itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[armorItems[number].thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[2] = armorItems[number].thirdEnchantItem;
					}
					if (armorItems[number].itemSellPrice > 0 && shopIsOpened)
					{
						itemShopPanel.SetActive (true);
						itemShopText.text = "Sell";
						itemShopPriceText.text = armorItems[number].itemSellPrice.ToString("n0");
					} 
				}
				break;

			// Compounds show only name, rarity, description and sell price: no stats, element or
			// enchants.
			case "Inventory Compound":
				if (compoundItems [number].itemAmount > 0)
				{
					viewingItemSlot = "Inventory Compound";
					itemInformationPanel.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [compoundItems[number].itemID];
					itemInformationRarity.sprite = database.itemRarities [compoundItems[number].itemRarity];
					itemInformationNameText.text = compoundItems[number].itemName;
					menuSound.Play();
					switch (compoundItems[number].itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					if (compoundItems[number].itemDescription != string.Empty)
					{
						itemDescriptionObject.SetActive (true);
						itemDescriptionText.text = compoundItems[number].itemDescription;
					}
					if (compoundItems[number].itemSellPrice > 0 && shopIsOpened)
					{
						itemShopPanel.SetActive (true);
						itemShopText.text = "Sell";
						itemShopPriceText.text = compoundItems[number].itemSellPrice.ToString("n0");
					} 
				}
				break;

			// Ingredients also get a "Plant" panel when they are fruit and the farm is open.
			case "Inventory Ingredient":
				if (ingredientItems [number].itemAmount > 0)
				{
					viewingItemSlot = "Inventory Ingredient";
					itemInformationPanel.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [ingredientItems[number].itemID];
					itemInformationRarity.sprite = database.itemRarities [ingredientItems[number].itemRarity];
					itemInformationNameText.text = ingredientItems[number].itemName;
					menuSound.Play();
					switch (ingredientItems[number].itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					if (ingredientItems[number].itemDescription != string.Empty)
					{
						itemDescriptionObject.SetActive (true);
						itemDescriptionText.text = ingredientItems[number].itemDescription;
					}
					if (ingredientItems[number].itemSellPrice > 0 && shopIsOpened)
					{
						itemShopPanel.SetActive (true);
						itemShopText.text = "Sell";
						itemShopPriceText.text = ingredientItems[number].itemSellPrice.ToString("n0");
					}
					if (ingredientItems [number].ingredientType == Item.ingredientTypes.fruit && farmIsOpened)
					{
						itemFarmPanel.SetActive (true);
						itemFarmText.text = "Plant";
					}
				}
				break;

			// Picks the branch by the opened tab and records the kind for that category, such as
			// "Inventory Weapon", rather than "Inventory"; the Enchant methods match on these kind
			// names.
			case "Inventory":
				{
					// The bodies repeat the explicit-kind branches above for each category, plus a
					// tools branch that exists only here.
					switch (openedCategory)
					{
						case inventoryCategories.weapons:
							if (weaponItems[number].itemAmount > 0)
							{
								viewingItemSlot = "Inventory Weapon";
								itemInformationPanel.SetActive (true);
								itemStatsObject.SetActive (true);
								itemInformationIcon.sprite = database.itemIcons [weaponItems[number].itemID];
								itemInformationRarity.sprite = database.itemRarities [weaponItems[number].itemRarity];
								itemInformationNameText.text = weaponItems[number].itemName;
								itemInformationElementObject.SetActive (true);
								menuSound.Play();
								switch (weaponItems[number].itemElement)
								{
									case Item.itemElements.fire:
										itemInformationElementText.text = "Fire";
										break;
					
									case Item.itemElements.water:
										itemInformationElementText.text = "Water";
										break;
					
									case Item.itemElements.earth:
										itemInformationElementText.text = "Earth";
										break;
					
									case Item.itemElements.dark:
										itemInformationElementText.text = "Dark";
										break;
					
									case Item.itemElements.light:
										itemInformationElementText.text = "Light";
										break;
								}
								switch (weaponItems[number].itemRarity)
								{
									case 1:
										itemInformationRarityText.text = "Common";
										itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
										break;

									case 2:
										itemInformationRarityText.text = "Uncommon";
										itemInformationRarityText.color = new Color(0f, 1f, 0f);
										break;

									case 3:
										itemInformationRarityText.text = "Rare";
										itemInformationRarityText.color = new Color(0f, 1f, 1f);
										break;

									case 4:
										itemInformationRarityText.text = "Epic";
										itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
										break;

									case 5:
										itemInformationRarityText.text = "Legendary";
										itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
										break;
								}
								itemDescriptionObject.SetActive (true);
								itemDescriptionWeaponObject.SetActive (true);
								itemDescriptionWeaponDamageText.text = weaponItems[number].itemDamageAmount.ToString ();
								itemDescriptionWeaponSpeedText.text = weaponItems[number].itemSpeedAmount.ToString ();
								itemDescriptionWeaponRangeText.text = weaponItems[number].itemRangeAmount.ToString ();
								if (weaponItems[number].healthAmount > 0)
								{
									itemHealthStatsText.text = "+" + weaponItems[number].healthAmount;
								}
								else
								{
									itemHealthStatsText.text = weaponItems[number].healthAmount.ToString ();
								}
								if (weaponItems[number].attackAmount > 0)
								{
									itemAttackStatsText.text = "+" + weaponItems[number].attackAmount;
								}
								else
								{
									itemAttackStatsText.text = weaponItems[number].attackAmount.ToString ();
								}
								if (weaponItems[number].defenceAmount > 0)
								{
									itemDefenceStatsText.text = "+" + weaponItems[number].defenceAmount;
								}
								else
								{
									itemDefenceStatsText.text = weaponItems[number].defenceAmount.ToString ();
								}
								if (weaponItems[number].speedAmount > 0)
								{
									itemSpeedStatsText.text = "+" + weaponItems[number].speedAmount;
								}
								else
								{
									itemSpeedStatsText.text = weaponItems[number].speedAmount.ToString ();
								}

								if (weaponItems[number].firstEnchantItem >= 0)
								{
									itemEnchantSlotOneObject.SetActive(true);
									itemEnchantSlotOneIcon.sprite = database.itemIcons[weaponItems[number].firstEnchantItem];
									itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[weaponItems[number].firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
									enchantItemsID[0] = weaponItems[number].firstEnchantItem;
								}

								if (weaponItems[number].secondEnchantItem >= 0)
								{
									itemEnchantSlotTwoObject.SetActive(true);
									itemEnchantSlotTwoIcon.sprite = database.itemIcons[weaponItems[number].secondEnchantItem];
									itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[weaponItems[number].secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
									enchantItemsID[1] = weaponItems[number].secondEnchantItem;
								}

								if (weaponItems[number].thirdEnchantItem >= 0)
								{
									itemEnchantSlotThreeObject.SetActive(true);
									itemEnchantSlotThreeIcon.sprite = database.itemIcons[weaponItems[number].thirdEnchantItem];
									itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[weaponItems[number].thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
									enchantItemsID[2] = weaponItems[number].thirdEnchantItem;
								}
								if (weaponItems[number].itemSellPrice > 0 && shopIsOpened)
								{
									itemShopPanel.SetActive (true);
									itemShopText.text = "Sell";
									itemShopPriceText.text = weaponItems[number].itemSellPrice.ToString("n0");
								}
							}
							break;

						case inventoryCategories.armors:
							if (armorItems[number].itemAmount > 0)
							{
								viewingItemSlot = "Inventory Armor";
								itemInformationPanel.SetActive (true);
								itemStatsObject.SetActive (true);
								itemInformationIcon.sprite = database.itemIcons [armorItems[number].itemID];
								itemInformationRarity.sprite = database.itemRarities [armorItems[number].itemRarity];
								itemInformationNameText.text = armorItems[number].itemName;
								itemInformationElementObject.SetActive (true);
								menuSound.Play();
								switch (armorItems[number].itemElement)
								{
									case Item.itemElements.fire:
										itemInformationElementText.text = "Fire";
										break;
					
									case Item.itemElements.water:
										itemInformationElementText.text = "Water";
										break;
					
									case Item.itemElements.earth:
										itemInformationElementText.text = "Earth";
										break;
					
									case Item.itemElements.dark:
										itemInformationElementText.text = "Dark";
										break;
					
									case Item.itemElements.light:
										itemInformationElementText.text = "Light";
										break;
								}
								switch (armorItems[number].itemRarity)
								{
									case 1:
										itemInformationRarityText.text = "Common";
										itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
										break;

									case 2:
										itemInformationRarityText.text = "Uncommon";
										itemInformationRarityText.color = new Color(0f, 1f, 0f);
										break;

									case 3:
										itemInformationRarityText.text = "Rare";
										itemInformationRarityText.color = new Color(0f, 1f, 1f);
										break;

									case 4:
										itemInformationRarityText.text = "Epic";
										itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
										break;

									case 5:
										itemInformationRarityText.text = "Legendary";
										itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
										break;
								}
								if (armorItems[number].healthAmount > 0)
								{
									itemHealthStatsText.text = "+" + armorItems[number].healthAmount;
								}
								else
								{
									itemHealthStatsText.text = armorItems[number].healthAmount.ToString ();
								}
								if (armorItems[number].attackAmount > 0)
								{
									itemAttackStatsText.text = "+" + armorItems[number].attackAmount;
								}
								else
								{
									itemAttackStatsText.text = armorItems[number].attackAmount.ToString ();
								}
								if (armorItems[number].defenceAmount > 0)
								{
									itemDefenceStatsText.text = "+" + armorItems[number].defenceAmount;
								}
								else
								{
									itemDefenceStatsText.text = armorItems[number].defenceAmount.ToString ();
								}
								if (armorItems[number].speedAmount > 0)
								{
									itemSpeedStatsText.text = "+" + armorItems[number].speedAmount;
								}
								else
								{
									itemSpeedStatsText.text = armorItems[number].speedAmount.ToString ();
								}

								if (armorItems[number].firstEnchantItem >= 0)
								{
									itemEnchantSlotOneObject.SetActive(true);
									itemEnchantSlotOneIcon.sprite = database.itemIcons[armorItems[number].firstEnchantItem];
									itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[armorItems[number].firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
									enchantItemsID[0] = armorItems[number].firstEnchantItem;
								}

								if (armorItems[number].secondEnchantItem >= 0)
								{
									itemEnchantSlotTwoObject.SetActive(true);
									itemEnchantSlotTwoIcon.sprite = database.itemIcons[armorItems[number].secondEnchantItem];
									itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[armorItems[number].secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
									enchantItemsID[1] = armorItems[number].secondEnchantItem;
								}

								if (armorItems[number].thirdEnchantItem >= 0)
								{
									itemEnchantSlotThreeObject.SetActive(true);
									itemEnchantSlotThreeIcon.sprite = database.itemIcons[armorItems[number].thirdEnchantItem];
									itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[armorItems[number].thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
									enchantItemsID[2] = armorItems[number].thirdEnchantItem;
								}
								if (armorItems[number].itemSellPrice > 0 && shopIsOpened)
								{
									itemShopPanel.SetActive (true);
									itemShopText.text = "Sell";
									itemShopPriceText.text = armorItems[number].itemSellPrice.ToString("n0");
								}
							}
							break;

						case inventoryCategories.tools:
							if (toolItems[number].itemAmount > 0)
							{
								// No case of the Enchant switches matches "Inventory Tool", and
								// passing it back to this method matches no branch either.
								viewingItemSlot = "Inventory Tool";
								itemInformationPanel.SetActive (true);
								itemInformationIcon.sprite = database.itemIcons [toolItems[number].itemID];
								itemInformationRarity.sprite = database.itemRarities [toolItems[number].itemRarity];
								itemInformationNameText.text = toolItems[number].itemName;
								menuSound.Play();
								switch (toolItems[number].itemRarity)
								{
									case 1:
										itemInformationRarityText.text = "Common";
										itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
										break;

									case 2:
										itemInformationRarityText.text = "Uncommon";
										itemInformationRarityText.color = new Color(0f, 1f, 0f);
										break;

									case 3:
										itemInformationRarityText.text = "Rare";
										itemInformationRarityText.color = new Color(0f, 1f, 1f);
										break;

									case 4:
										itemInformationRarityText.text = "Epic";
										itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
										break;

									case 5:
										itemInformationRarityText.text = "Legendary";
										itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
										break;
								}
								if (toolItems[number].itemDescription != string.Empty)
								{
									itemDescriptionObject.SetActive (true);
									itemDescriptionText.text = toolItems[number].itemDescription;
								}
								// Enchant tools show their four bonuses, the values
								// CalculateStatsIncrease adds to the player for each worn armor
								// piece or held weapon carrying this enchant.
								if (toolItems[number].toolType == Item.toolTypes.enchant)
								{
									itemStatsObject.SetActive (true);
									if (toolItems[number].healthAmount > 0)
									{
										itemHealthStatsText.text = "+" + toolItems[number].healthAmount;
									}
									else
									{
										itemHealthStatsText.text = toolItems[number].healthAmount.ToString ();
									}
									if (toolItems[number].attackAmount > 0)
									{
										itemAttackStatsText.text = "+" + toolItems[number].attackAmount;
									}
									else
									{
										itemAttackStatsText.text = toolItems[number].attackAmount.ToString ();
									}
									if (toolItems[number].defenceAmount > 0)
									{
										itemDefenceStatsText.text = "+" + toolItems[number].defenceAmount;
									}
									else
									{
										itemDefenceStatsText.text = toolItems[number].defenceAmount.ToString ();
									}
									if (toolItems[number].speedAmount > 0)
									{
										itemSpeedStatsText.text = "+" + toolItems[number].speedAmount;
									}
									else
									{
										itemSpeedStatsText.text = toolItems[number].speedAmount.ToString ();
									}
								}
								if (toolItems[number].itemSellPrice > 0 && shopIsOpened)
								{
									itemShopPanel.SetActive (true);
									itemShopText.text = "Sell";
									itemShopPriceText.text = toolItems[number].itemSellPrice.ToString("n0");
								}
							}
							break;

						case inventoryCategories.compounds:
							if (compoundItems[number].itemAmount > 0)
							{
								viewingItemSlot = "Inventory Compound";
								itemInformationPanel.SetActive (true);
								itemInformationIcon.sprite = database.itemIcons [compoundItems[number].itemID];
								itemInformationRarity.sprite = database.itemRarities [compoundItems[number].itemRarity];
								itemInformationNameText.text = compoundItems[number].itemName;
								menuSound.Play();
								switch (compoundItems[number].itemRarity)
								{
									case 1:
										itemInformationRarityText.text = "Common";
										itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
										break;

									case 2:
										itemInformationRarityText.text = "Uncommon";
										itemInformationRarityText.color = new Color(0f, 1f, 0f);
										break;

									case 3:
										itemInformationRarityText.text = "Rare";
										itemInformationRarityText.color = new Color(0f, 1f, 1f);
										break;

									case 4:
										itemInformationRarityText.text = "Epic";
										itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
										break;

									case 5:
										itemInformationRarityText.text = "Legendary";
										itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
										break;
								}
								if (compoundItems[number].itemDescription != string.Empty)
								{
									itemDescriptionObject.SetActive (true);
									itemDescriptionText.text = compoundItems[number].itemDescription;
								}
								if (compoundItems[number].itemSellPrice > 0 && shopIsOpened)
								{
									itemShopPanel.SetActive (true);
									itemShopText.text = "Sell";
									itemShopPriceText.text = compoundItems[number].itemSellPrice.ToString("n0");
								}
							}
							break;

						case inventoryCategories.ingredients:
							if (ingredientItems[number].itemAmount > 0)
							{
								viewingItemSlot = "Inventory Ingredient";
								itemInformationPanel.SetActive (true);
								itemInformationIcon.sprite = database.itemIcons [ingredientItems[number].itemID];
								itemInformationRarity.sprite = database.itemRarities [ingredientItems[number].itemRarity];
								itemInformationNameText.text = ingredientItems[number].itemName;
								menuSound.Play();
								switch (ingredientItems[number].itemRarity)
								{
									case 1:
										itemInformationRarityText.text = "Common";
										itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
										break;

									case 2:
										itemInformationRarityText.text = "Uncommon";
										itemInformationRarityText.color = new Color(0f, 1f, 0f);
										break;

									case 3:
										itemInformationRarityText.text = "Rare";
										itemInformationRarityText.color = new Color(0f, 1f, 1f);
										break;

									case 4:
										itemInformationRarityText.text = "Epic";
										itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
										break;

									case 5:
										itemInformationRarityText.text = "Legendary";
										itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
										break;
								}
								if (ingredientItems[number].itemDescription != string.Empty)
								{
									itemDescriptionObject.SetActive (true);
									itemDescriptionText.text = ingredientItems[number].itemDescription;
								}
								if (ingredientItems[number].itemSellPrice > 0 && shopIsOpened)
								{
									itemShopPanel.SetActive (true);
									itemShopText.text = "Sell";
									itemShopPriceText.text = ingredientItems[number].itemSellPrice.ToString("n0");
								}
								if (ingredientItems [number].ingredientType == Item.ingredientTypes.fruit && farmIsOpened)
								{
									itemFarmPanel.SetActive (true);
									itemFarmText.text = "Plant";
								}
							}
							break;

					}
				break;
				}

			// A hand slot can hold any type, so the details follow the item's own type: stats for
			// weapons, armor and enchant tools; element and enchants for weapons and armor;
			// description text only for the other types.
			case "Hand":
				if (handItems [number].itemAmount > 0)
				{
					viewingItemSlot = "Hand";
					itemInformationPanel.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [handItems[number].itemID];
					itemInformationRarity.sprite = database.itemRarities [handItems[number].itemRarity];
					itemInformationNameText.text = handItems[number].itemName;
					menuSound.Play();
					switch (handItems[number].itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					if (handItems[number].itemType == Item.itemTypes.weapon || handItems[number].itemType == Item.itemTypes.armor || handItems[number].toolType == Item.toolTypes.enchant)
					{
						itemStatsObject.SetActive (true);
						if (handItems[number].healthAmount > 0)
						{
							itemHealthStatsText.text = "+" + handItems[number].healthAmount;
						}
						else
						{
							itemHealthStatsText.text = handItems[number].healthAmount.ToString ();
						}
						if (handItems[number].attackAmount > 0)
						{
							itemAttackStatsText.text = "+" + handItems[number].attackAmount;
						}
						else
						{
							itemAttackStatsText.text = handItems[number].attackAmount.ToString ();
						}
						if (handItems[number].defenceAmount > 0)
						{
							itemDefenceStatsText.text = "+" + handItems[number].defenceAmount;
						}
						else
						{
							itemDefenceStatsText.text = handItems[number].defenceAmount.ToString ();
						}
						if (handItems[number].speedAmount > 0)
						{
							itemSpeedStatsText.text = "+" + handItems[number].speedAmount;
						}
						else
						{
							itemSpeedStatsText.text = handItems[number].speedAmount.ToString ();
						}
					}
					// The damage, speed and range block appears only for weapons; armor in a hand
					// slot shows element and enchants without it.
					if (handItems[number].itemType == Item.itemTypes.weapon || handItems[number].itemType == Item.itemTypes.armor)
					{
						itemInformationElementObject.SetActive (true);
						switch (handItems[number].itemElement)
						{
							case Item.itemElements.fire:
								itemInformationElementText.text = "Fire";
								break;
					
							case Item.itemElements.water:
								itemInformationElementText.text = "Water";
								break;
					
							case Item.itemElements.earth:
								itemInformationElementText.text = "Earth";
								break;
					
							case Item.itemElements.dark:
								itemInformationElementText.text = "Dark";
								break;
					
							case Item.itemElements.light:
								itemInformationElementText.text = "Light";
								break;
						}

						if (handItems[number].firstEnchantItem >= 0)
						{
							itemEnchantSlotOneObject.SetActive(true);
							itemEnchantSlotOneIcon.sprite = database.itemIcons[handItems[number].firstEnchantItem];
							itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[handItems[number].firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
							enchantItemsID[0] = handItems[number].firstEnchantItem;
						}

						if (handItems[number].secondEnchantItem >= 0)
						{
							itemEnchantSlotTwoObject.SetActive(true);
							itemEnchantSlotTwoIcon.sprite = database.itemIcons[handItems[number].secondEnchantItem];
							itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[handItems[number].secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
							enchantItemsID[1] = handItems[number].secondEnchantItem;
						}

						if (handItems[number].thirdEnchantItem >= 0)
						{
							itemEnchantSlotThreeObject.SetActive(true);
							itemEnchantSlotThreeIcon.sprite = database.itemIcons[handItems[number].thirdEnchantItem];
							itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[handItems[number].thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
							enchantItemsID[2] = handItems[number].thirdEnchantItem;
						}

						if (handItems[number].itemType == Item.itemTypes.weapon)
						{
							itemDescriptionObject.SetActive (true);
							itemDescriptionWeaponObject.SetActive (true);
							itemDescriptionWeaponDamageText.text = handItems[number].itemDamageAmount.ToString ();
							itemDescriptionWeaponSpeedText.text = handItems[number].itemSpeedAmount.ToString ();
							itemDescriptionWeaponRangeText.text = handItems[number].itemRangeAmount.ToString ();
						}
					}
					else if (handItems[number].itemDescription != string.Empty)
					{
						itemDescriptionObject.SetActive (true);
						itemDescriptionText.text = handItems[number].itemDescription;
					}
					// Hand items can be sold; the worn-armor, held-weapon and chest branches below
					// show no sell panel.
					if (handItems[number].itemSellPrice > 0 && shopIsOpened)
					{
						itemShopPanel.SetActive (true);
						itemShopText.text = "Sell";
						itemShopPriceText.text = handItems[number].itemSellPrice.ToString("n0");
					}
					// Checked without an itemType test, so any hand item whose ingredientType is
					// fruit gets the plant panel while the farm is open.
					if (handItems [number].ingredientType == Item.ingredientTypes.fruit && farmIsOpened)
					{
						itemFarmPanel.SetActive (true);
						itemFarmText.text = "Plant";
					}
				}
				break;

			// Worn armor shows the same details as armor in the grid, with no sell panel.
			case "Armor":
				if (wearingArmorItems [number].itemAmount > 0)
				{
					viewingItemSlot = "Armor";
					itemInformationPanel.SetActive (true);
					itemStatsObject.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [wearingArmorItems[number].itemID];
					itemInformationRarity.sprite = database.itemRarities [wearingArmorItems[number].itemRarity];
					itemInformationNameText.text = wearingArmorItems[number].itemName;
					itemInformationElementObject.SetActive (true);
					menuSound.Play();
					switch (wearingArmorItems[number].itemElement)
					{
						case Item.itemElements.fire:
							itemInformationElementText.text = "Fire";
							break;
					
						case Item.itemElements.water:
							itemInformationElementText.text = "Water";
							break;
					
						case Item.itemElements.earth:
							itemInformationElementText.text = "Earth";
							break;
					
						case Item.itemElements.dark:
							itemInformationElementText.text = "Dark";
							break;
					
						case Item.itemElements.light:
							itemInformationElementText.text = "Light";
							break;
					}
					switch (wearingArmorItems[number].itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					if (wearingArmorItems[number].healthAmount > 0)
					{
						itemHealthStatsText.text = "+" + wearingArmorItems[number].healthAmount;
					}
					else
					{
						itemHealthStatsText.text = wearingArmorItems[number].healthAmount.ToString ();
					}
					if (wearingArmorItems[number].attackAmount > 0)
					{
						itemAttackStatsText.text = "+" + wearingArmorItems[number].attackAmount;
					}
					else
					{
						itemAttackStatsText.text = wearingArmorItems[number].attackAmount.ToString ();
					}
					if (wearingArmorItems[number].defenceAmount > 0)
					{
						itemDefenceStatsText.text = "+" + wearingArmorItems[number].defenceAmount;
					}
					else
					{
						itemDefenceStatsText.text = wearingArmorItems[number].defenceAmount.ToString ();
					}
					if (wearingArmorItems[number].speedAmount > 0)
					{
						itemSpeedStatsText.text = "+" + wearingArmorItems[number].speedAmount;
					}
					else
					{
						itemSpeedStatsText.text = wearingArmorItems[number].speedAmount.ToString ();
					}

					if (wearingArmorItems[number].firstEnchantItem >= 0)
					{
						itemEnchantSlotOneObject.SetActive(true);
						itemEnchantSlotOneIcon.sprite = database.itemIcons[wearingArmorItems[number].firstEnchantItem];
						itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[wearingArmorItems[number].firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[0] = wearingArmorItems[number].firstEnchantItem;
					}

					if (wearingArmorItems[number].secondEnchantItem >= 0)
					{
						itemEnchantSlotTwoObject.SetActive(true);
						itemEnchantSlotTwoIcon.sprite = database.itemIcons[wearingArmorItems[number].secondEnchantItem];
						itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[wearingArmorItems[number].secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[1] = wearingArmorItems[number].secondEnchantItem;
					}

					if (wearingArmorItems[number].thirdEnchantItem >= 0)
					{
						itemEnchantSlotThreeObject.SetActive(true);
						itemEnchantSlotThreeIcon.sprite = database.itemIcons[wearingArmorItems[number].thirdEnchantItem];
						itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[wearingArmorItems[number].thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[2] = wearingArmorItems[number].thirdEnchantItem;
					}
				}
				break;

			// The held weapon shows the full weapon details, with no sell panel.
			case "Weapon":
				if (handedWeaponItem.itemAmount > 0)
				{
					viewingItemSlot = "Weapon";
					itemInformationPanel.SetActive (true);
					itemStatsObject.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [handedWeaponItem.itemID];
					itemInformationRarity.sprite = database.itemRarities [handedWeaponItem.itemRarity];
					itemInformationNameText.text = handedWeaponItem.itemName;
					itemInformationElementObject.SetActive (true);
					menuSound.Play();
					switch (handedWeaponItem.itemElement)
					{
						case Item.itemElements.fire:
							itemInformationElementText.text = "Fire";
							break;
					
						case Item.itemElements.water:
							itemInformationElementText.text = "Water";
							break;
					
						case Item.itemElements.earth:
							itemInformationElementText.text = "Earth";
							break;
					
						case Item.itemElements.dark:
							itemInformationElementText.text = "Dark";
							break;
					
						case Item.itemElements.light:
							itemInformationElementText.text = "Light";
							break;
					}
					switch (handedWeaponItem.itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					itemDescriptionObject.SetActive (true);
					itemDescriptionWeaponObject.SetActive (true);
					itemDescriptionWeaponDamageText.text = handedWeaponItem.itemDamageAmount.ToString ();
					itemDescriptionWeaponSpeedText.text = handedWeaponItem.itemSpeedAmount.ToString ();
					itemDescriptionWeaponRangeText.text = handedWeaponItem.itemRangeAmount.ToString ();
					if (handedWeaponItem.healthAmount > 0)
					{
						itemHealthStatsText.text = "+" + handedWeaponItem.healthAmount;
					}
					else
					{
						itemHealthStatsText.text = handedWeaponItem.healthAmount.ToString ();
					}
					if (handedWeaponItem.attackAmount > 0)
					{
						itemAttackStatsText.text = "+" + handedWeaponItem.attackAmount;
					}
					else
					{
						itemAttackStatsText.text = handedWeaponItem.attackAmount.ToString ();
					}
					if (handedWeaponItem.defenceAmount > 0)
					{
						itemDefenceStatsText.text = "+" + handedWeaponItem.defenceAmount;
					}
					else
					{
						itemDefenceStatsText.text = handedWeaponItem.defenceAmount.ToString ();
					}
					if (handedWeaponItem.speedAmount > 0)
					{
						itemSpeedStatsText.text = "+" + handedWeaponItem.speedAmount;
					}
					else
					{
						itemSpeedStatsText.text = handedWeaponItem.speedAmount.ToString ();
					}

					if (handedWeaponItem.firstEnchantItem >= 0)
					{
						itemEnchantSlotOneObject.SetActive(true);
						itemEnchantSlotOneIcon.sprite = database.itemIcons[handedWeaponItem.firstEnchantItem];
						itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[handedWeaponItem.firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[0] = handedWeaponItem.firstEnchantItem;
					}

					if (handedWeaponItem.secondEnchantItem >= 0)
					{
						itemEnchantSlotTwoObject.SetActive(true);
						itemEnchantSlotTwoIcon.sprite = database.itemIcons[handedWeaponItem.secondEnchantItem];
						itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[handedWeaponItem.secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[1] = handedWeaponItem.secondEnchantItem;
					}

					if (handedWeaponItem.thirdEnchantItem >= 0)
					{
						itemEnchantSlotThreeObject.SetActive(true);
						itemEnchantSlotThreeIcon.sprite = database.itemIcons[handedWeaponItem.thirdEnchantItem];
						itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[handedWeaponItem.thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
						enchantItemsID[2] = handedWeaponItem.thirdEnchantItem;
					}
				}
				break;

			// Chest items follow the hand-slot rules by type but never show sell or plant panels.
			case "Chest":
				if (chestSystem.chestItems [number].itemAmount > 0)
				{
					viewingItemSlot = "Chest";
					itemInformationPanel.SetActive (true);
					itemInformationIcon.sprite = database.itemIcons [chestSystem.chestItems [number].itemID];
					itemInformationRarity.sprite = database.itemRarities [chestSystem.chestItems [number].itemRarity];
					itemInformationNameText.text = chestSystem.chestItems[number].itemName;
					menuSound.Play();
					switch (chestSystem.chestItems[number].itemRarity)
					{
						case 1:
							itemInformationRarityText.text = "Common";
							itemInformationRarityText.color = new Color(0.78f, 0.78f, 0.78f);
							break;

						case 2:
							itemInformationRarityText.text = "Uncommon";
							itemInformationRarityText.color = new Color(0f, 1f, 0f);
							break;

						case 3:
							itemInformationRarityText.text = "Rare";
							itemInformationRarityText.color = new Color(0f, 1f, 1f);
							break;

						case 4:
							itemInformationRarityText.text = "Epic";
							itemInformationRarityText.color = new Color(0.6f, 0f, 1f);
							break;

						case 5:
							itemInformationRarityText.text = "Legendary";
							itemInformationRarityText.color = new Color(1f, 0.78f, 0f);
							break;
					}
					if (chestSystem.chestItems[number].itemType == Item.itemTypes.weapon || chestSystem.chestItems[number].itemType == Item.itemTypes.armor || chestSystem.chestItems[number].toolType == Item.toolTypes.enchant)
					{
						itemStatsObject.SetActive(true);
						if (chestSystem.chestItems[number].healthAmount > 0)
						{
							itemHealthStatsText.text = "+" + chestSystem.chestItems[number].healthAmount;
						}
						else
						{
							itemHealthStatsText.text = chestSystem.chestItems[number].healthAmount.ToString();
						}
						if (chestSystem.chestItems[number].attackAmount > 0)
						{
							itemAttackStatsText.text = "+" + chestSystem.chestItems[number].attackAmount;
						}
						else
						{
							itemAttackStatsText.text = chestSystem.chestItems[number].attackAmount.ToString();
						}
						if (chestSystem.chestItems[number].defenceAmount > 0)
						{
							itemDefenceStatsText.text = "+" + chestSystem.chestItems[number].defenceAmount;
						}
						else
						{
							itemDefenceStatsText.text = chestSystem.chestItems[number].defenceAmount.ToString();
						}
						if (chestSystem.chestItems[number].speedAmount > 0)
						{
							itemSpeedStatsText.text = "+" + chestSystem.chestItems[number].speedAmount;
						}
						else
						{
							itemSpeedStatsText.text = chestSystem.chestItems[number].speedAmount.ToString();
						}
					}
					if (chestSystem.chestItems[number].itemType == Item.itemTypes.weapon || chestSystem.chestItems[number].itemType == Item.itemTypes.armor)
					{
						itemInformationElementObject.SetActive (true);
						switch (chestSystem.chestItems[number].itemElement)
						{
							case Item.itemElements.fire:
								itemInformationElementText.text = "Fire";
								break;

							case Item.itemElements.water:
								itemInformationElementText.text = "Water";
								break;

							case Item.itemElements.earth:
								itemInformationElementText.text = "Earth";
								break;

							case Item.itemElements.dark:
								itemInformationElementText.text = "Dark";
								break;

							case Item.itemElements.light:
								itemInformationElementText.text = "Light";
								break;
						}

						if (chestSystem.chestItems[number].firstEnchantItem >= 0)
						{
							itemEnchantSlotOneObject.SetActive(true);
							itemEnchantSlotOneIcon.sprite = database.itemIcons[chestSystem.chestItems[number].firstEnchantItem];
							itemEnchantSlotOneRarity.sprite = database.itemRarities[database.itemObjects[chestSystem.chestItems[number].firstEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
							enchantItemsID[0] = chestSystem.chestItems[number].firstEnchantItem;
						}

						if (chestSystem.chestItems[number].secondEnchantItem >= 0)
						{
							itemEnchantSlotTwoObject.SetActive(true);
							itemEnchantSlotTwoIcon.sprite = database.itemIcons[chestSystem.chestItems[number].secondEnchantItem];
							itemEnchantSlotTwoRarity.sprite = database.itemRarities[database.itemObjects[chestSystem.chestItems[number].secondEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
							enchantItemsID[1] = chestSystem.chestItems[number].secondEnchantItem;
						}

						if (chestSystem.chestItems[number].thirdEnchantItem >= 0)
						{
							itemEnchantSlotThreeObject.SetActive(true);
							itemEnchantSlotThreeIcon.sprite = database.itemIcons[chestSystem.chestItems[number].thirdEnchantItem];
							itemEnchantSlotThreeRarity.sprite = database.itemRarities[database.itemObjects[chestSystem.chestItems[number].thirdEnchantItem].GetComponent<ItemSystem>().itemData.itemRarity];
							enchantItemsID[2] = chestSystem.chestItems[number].thirdEnchantItem;
						}

						if (chestSystem.chestItems[number].itemType == Item.itemTypes.weapon)
						{
							itemDescriptionObject.SetActive (true);
							itemDescriptionWeaponObject.SetActive (true);
							itemDescriptionWeaponDamageText.text = chestSystem.chestItems[number].itemDamageAmount.ToString ();
							itemDescriptionWeaponSpeedText.text = chestSystem.chestItems[number].itemSpeedAmount.ToString ();
							itemDescriptionWeaponRangeText.text = chestSystem.chestItems[number].itemRangeAmount.ToString ();
						}
					}
					else if (chestSystem.chestItems [number].itemDescription != string.Empty)
					{
						// Description text only for items that are not weapons or armor, as in the
						// hand branch.
						itemDescriptionObject.SetActive (true);
						itemDescriptionText.text = chestSystem.chestItems[number].itemDescription;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Closes the detail panel and each part of it, including the recipe panel owned by
	/// craftingSystem, and clears the viewed slot so the Enchant methods stop. Called at the start
	/// of every Switch, Show and Trash method and by CloseInventory.
	/// </summary>
	public void ResetShowItemInformation () 
	{
		// The number goes to 0 while the kind goes empty; the Enchant methods test only the kind.
		viewingItemSlotNumber = 0;
		viewingItemSlot = string.Empty;
		itemDescriptionText.text = string.Empty;
		itemDescriptionObject.SetActive (false);
		itemInformationPanel.SetActive (false);
		itemInformationElementObject.SetActive (false);
		itemDescriptionWeaponObject.SetActive (false);
		itemStatsObject.SetActive (false);
		itemEnchantSlotOneObject.SetActive (false);
		itemEnchantSlotTwoObject.SetActive (false);
		itemEnchantSlotThreeObject.SetActive (false);
		itemShopPanel.SetActive (false);
		itemRecipePanel.SetActive (false);
		itemFarmPanel.SetActive (false);
		itemRecoursePanel.SetActive (false);
		craftingSystem.itemRecipePanel.SetActive (false);
	}

	/// <summary>
	/// Stores a new item and returns how much could not be stored: 0 means all of it fitted, and
	/// the full itemAmount comes back when the inventory is busy or no slot took any. Weapons,
	/// armor and tools take one empty slot, first in their category array and then among the hand
	/// slots. Compounds (cap 30) and ingredients (cap 50) first top up same-ID stacks in the
	/// category array and the hand slots, then fill empty slots in the same order, carrying the
	/// remainder from slot to slot.
	/// </summary>
	public int AddItem(Item.Data addingItem)
	{
		int originalAmount = addingItem.itemAmount;
		// Checked before anything changes, so a busy inventory rejects the whole item.
		if (isInventoryBusy)
		{
			return (addingItem.itemAmount);
		}
		// Any type outside the five cases, including 0, falls through to the end with nothing
		// stored.
		switch (addingItem.itemType)
		{
			case (Item.itemTypes.weapon):
				// A slot with itemType 0 is free; the item is placed whole, since these types do
				// not stack.
				for (int i = 0; i < 24; i++)
				{
					if (weaponItems[i].itemType == 0)
					{
						weaponItems[i] = addingItem;
						if (!shopIsOpened)
						{
							inventorySound.Play();
						}
						// Each successful store repaints the controller's hand buttons and the
						// inventory; the pickup sound is skipped while the shop is open.
						playerController.SortController();
						SortInventory ();
						return 0;
					}
				}
				for (int i = 0; i < 6; i++)
				{
					if (handItems[i].itemType == 0)
					{
						handItems[i] = addingItem;
						if (!shopIsOpened)
						{
							inventorySound.Play();
						}
						playerController.SortController();
						SortInventory ();
						return 0;
					}
				}
				// Category and hand slots are all taken: the loops end and the full amount is
				// returned below.
				break;

			case (Item.itemTypes.armor):
				for (int i = 0; i < 24; i++)
				{
					if (armorItems[i].itemType == 0)
					{
						armorItems[i] = addingItem;
						if (!shopIsOpened)
						{
							inventorySound.Play();
						}
						playerController.SortController();
						SortInventory ();
						return 0;
					}
				}
				for (int i = 0; i < 6; i++)
				{
					if (handItems[i].itemType == 0)
					{
						handItems[i] = addingItem;
						if (!shopIsOpened)
						{
							inventorySound.Play();
						}
						playerController.SortController();
						SortInventory ();
						return 0;
					}
				}
				break;

			case (Item.itemTypes.tool):
				for (int i = 0; i < 24; i++)
				{
					if (toolItems[i].itemType == 0)
					{
						toolItems[i] = addingItem;
						if (!shopIsOpened)
						{
							inventorySound.Play();
						}
						playerController.SortController();
						SortInventory ();
						return 0;
					}
				}
				for (int i = 0; i < 6; i++)
				{
					if (handItems[i].itemType == 0)
					{
						handItems[i] = addingItem;
						if (!shopIsOpened)
						{
							inventorySound.Play();
						}
						playerController.SortController();
						SortInventory ();
						return 0;
					}
				}
				break;

			case (Item.itemTypes.compound):
				for (int i = 0; i < 24; i++)
				{
					// Pass 1: only stacks of the same item below the cap take more; a full stack
					// of 30 is skipped.
					if (compoundItems[i].itemID == addingItem.itemID && compoundItems[i].itemAmount < 30)
					{
						// Example: a stack of 20 and an incoming 15 make 35, so the stack is set
						// to 30 and the remaining 5 go on to the next matching stack or an empty
						// slot; 20 plus 8 makes 28 and returns 0 at once.
						compoundItems[i].itemAmount = compoundItems[i].itemAmount + addingItem.itemAmount;
						if (compoundItems[i].itemAmount > 30)
						{
							addingItem.itemAmount = compoundItems[i].itemAmount - 30;
							compoundItems[i].itemAmount = 30;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				// Pass 2: the same top-up over the hand slots, after every category stack has been
				// tried.
				for (int i = 0; i < 6; i++)
				{
					if (handItems[i].itemID == addingItem.itemID && handItems[i].itemAmount < 30)
					{
						handItems[i].itemAmount = handItems[i].itemAmount + addingItem.itemAmount;
						if (handItems[i].itemAmount > 30)
						{
							addingItem.itemAmount = handItems[i].itemAmount - 30;
							handItems[i].itemAmount = 30;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				// Pass 3: an empty category slot takes what is left, up to 30, and any excess goes
				// on to the next empty slot.
				for (int i = 0; i < 24; i++)
				{
					if (compoundItems[i].itemType == 0)
					{
						compoundItems[i] = addingItem;
						if (compoundItems[i].itemAmount > 30)
						{
							addingItem.itemAmount = compoundItems[i].itemAmount - 30;
							compoundItems[i].itemAmount = 30;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				// Pass 4: empty hand slots as a last resort, with the same cap.
				for (int i = 0; i < 6; i++)
				{
					if (handItems[i].itemType == 0)
					{
						handItems[i] = addingItem;
						if (handItems[i].itemAmount > 30)
						{
							addingItem.itemAmount = handItems[i].itemAmount - 30;
							handItems[i].itemAmount = 30;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				break;

			// Same four passes as compounds, with a cap of 50.
			case (Item.itemTypes.ingredient):
				for (int i = 0; i < 24; i++)
				{
					if (ingredientItems[i].itemID == addingItem.itemID && ingredientItems[i].itemAmount < 50)
					{
						ingredientItems[i].itemAmount = ingredientItems[i].itemAmount + addingItem.itemAmount;
						if (ingredientItems[i].itemAmount > 50)
						{
							addingItem.itemAmount = ingredientItems[i].itemAmount - 50;
							ingredientItems[i].itemAmount = 50;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				for (int i = 0; i < 6; i++)
				{
					if (handItems[i].itemID == addingItem.itemID && handItems[i].itemAmount < 50)
					{
						handItems[i].itemAmount = handItems[i].itemAmount + addingItem.itemAmount;
						if (handItems[i].itemAmount > 50)
						{
							addingItem.itemAmount = handItems[i].itemAmount - 50;
							handItems[i].itemAmount = 50;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				for (int i = 0; i < 24; i++)
				{
					if (ingredientItems[i].itemType == 0)
					{
						ingredientItems[i] = addingItem;
						if (ingredientItems[i].itemAmount > 50)
						{
							addingItem.itemAmount = ingredientItems[i].itemAmount - 50;
							ingredientItems[i].itemAmount = 50;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				for (int i = 0; i < 6; i++)
				{
					if (handItems[i].itemType == 0)
					{
						handItems[i] = addingItem;
						if (handItems[i].itemAmount > 50)
						{
							addingItem.itemAmount = handItems[i].itemAmount - 50;
							handItems[i].itemAmount = 50;
						}
						else
						{
							if (!shopIsOpened)
							{
								inventorySound.Play();
							}
							playerController.SortController();
							SortInventory ();
							return 0;
						}
					}
				}
				break;
		}
		// Reached when the item was not fully stored. If part of it was stored, the sound and
		// repaints happen once here; with the shop open they are skipped, and the remaining amount
		// is returned below either way.
		if (!shopIsOpened && originalAmount != addingItem.itemAmount)
		{
			inventorySound.Play();
			playerController.SortController();
			SortInventory ();
		}
		return addingItem.itemAmount;
	}

	/// <summary>
	/// Drops the item from a slot into the world and empties the slot. The item's prefab from
	/// database.itemObjects is created 3 units above the player, given the slot's full data (stack
	/// size and enchants included), marked as a drop and pushed forward. "Inventory" uses the
	/// opened tab, and "Hand", "Armor", "Weapon" and "Chest" name their own slots; an unknown slot
	/// string drops nothing but still repaints.
	/// </summary>
	public void TrashItemFrom (string slot, int number)
	{
		ResetShowItemInformation ();
		GameObject itemObject;
		ItemSystem itemSystem;
		switch (slot)
		{
			case "Inventory":
				{
					switch (openedCategory)
					{
						case(inventoryCategories.weapons):
							itemObject = database.itemObjects [weaponItems [number].itemID];
							// The prefab reference is replaced by the new instance in the same
							// variable before its components are used.
							itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
							itemSystem = itemObject.GetComponent<ItemSystem> ();
							itemSystem.itemData = weaponItems [number];
							itemSystem.isThisItemDrop = true;
							// The prefab must carry a Rigidbody; a force of 80 along the player's
							// forward direction pushes the dropped copy away from the player.
							itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
							// The slot is cleared only after the dropped copy holds its data.
							weaponItems[number] = new Item.Data();
							break;

						case(inventoryCategories.armors):
							itemObject = database.itemObjects [armorItems [number].itemID];
							itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
							itemSystem = itemObject.GetComponent<ItemSystem> ();
							itemSystem.itemData = armorItems [number];
							itemSystem.isThisItemDrop = true;
							itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
							armorItems[number] = new Item.Data();
							break;

						case(inventoryCategories.tools):
							itemObject = database.itemObjects [toolItems [number].itemID];
							itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
							itemSystem = itemObject.GetComponent<ItemSystem> ();
							itemSystem.itemData = toolItems [number];
							itemSystem.isThisItemDrop = true;
							itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
							toolItems[number] = new Item.Data();
							break;

						case(inventoryCategories.compounds):
							itemObject = database.itemObjects [compoundItems [number].itemID];
							itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
							itemSystem = itemObject.GetComponent<ItemSystem> ();
							itemSystem.itemData = compoundItems [number];
							itemSystem.isThisItemDrop = true;
							itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
							compoundItems[number] = new Item.Data();
							break;

						case(inventoryCategories.ingredients):
							itemObject = database.itemObjects [ingredientItems [number].itemID];
							itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
							itemSystem = itemObject.GetComponent<ItemSystem> ();
							itemSystem.itemData = ingredientItems [number];
							itemSystem.isThisItemDrop = true;
							itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
							ingredientItems[number] = new Item.Data();
							break;
					}
					break;
				}

			case "Hand":
				itemObject = database.itemObjects [handItems [number].itemID];
				itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
				itemSystem = itemObject.GetComponent<ItemSystem> ();
				itemSystem.itemData = handItems [number];
				itemSystem.isThisItemDrop = true;
				itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
				handItems[number] = new Item.Data();
				break;

			case "Armor":
				itemObject = database.itemObjects [wearingArmorItems [number].itemID];
				itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
				itemSystem = itemObject.GetComponent<ItemSystem> ();
				itemSystem.itemData = wearingArmorItems [number];
				itemSystem.isThisItemDrop = true;
				itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
				wearingArmorItems[number] = new Item.Data();
				break;

			case "Weapon":
				itemObject = database.itemObjects [handedWeaponItem.itemID];
				itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
				itemSystem = itemObject.GetComponent<ItemSystem> ();
				itemSystem.itemData = handedWeaponItem;
				itemSystem.isThisItemDrop = true;
				itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
				handedWeaponItem = new Item.Data();
				// The hand model is rebuilt so it disappears along with the emptied weapon slot.
				ParentWeaponToHand ();
				break;

			case "Chest":
				itemObject = database.itemObjects [chestSystem.chestItems [number].itemID];
				itemObject = Instantiate (itemObject, new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z), transform.rotation);
				itemSystem = itemObject.GetComponent<ItemSystem> ();
				itemSystem.itemData = chestSystem.chestItems [number];
				itemSystem.isThisItemDrop = true;
				itemObject.GetComponent<Rigidbody> ().AddForce (transform.forward * 80.0f);
				chestSystem.chestItems[number] = new Item.Data();
				ParentWeaponToHand ();
				break;
		}
		// The repaint redraws the grid and recomputes stats, which changes them when worn armor or
		// the held weapon was dropped.
		SortInventory ();
	}
}

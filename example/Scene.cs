// The host's scene: it does what a loaded Unity scene does for the game scripts. Inside the
// stand-in's Engine.LoadScene it makes the objects that the scripts find by name or tag or are
// handed in the inspector, and the prefabs with a small item catalogue. Art and sound are blank
// placeholders.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code. Build wires every scripted component to its objects and the
/// catalogue, and FillBlanks gives blank objects to any fields still unset. The helpers share the
/// static fields below, so the order of steps inside Build matters.
/// </summary>
public static class Scene
{
	/// <summary>
	/// World point that anchors the scene. The player, the camera offset, the ground, the villager,
	/// the farm plots, chests, quest NPCs and most spawners are all placed as offsets from it.
	/// </summary>
	public static readonly Vector3 Town1 = new Vector3(477f, 47f, 537f);

	// Item IDs of the catalogue.
	public const int WoodenSword = 1, WaterDagger = 2, IronAxe = 3, StoneHammer = 4, HuntingBow = 5, FireSpear = 6, WoodClub = 7;
	/// <summary>
	/// Item IDs are used directly as indexes into database.itemObjects and database.itemIcons.
	/// Prefabs fills both lists up to IceArrowItem, so any ID from 0 to 261 is a valid index, and
	/// unused IDs in the gaps keep a null object.
	/// </summary>
	public const int LeatherCap = 10, LeatherBoots = 11, PowerStone = 20, LumberKit = 21, SummoningHorn = 22;
	public const int HealthPotion = 30, StrengthElixir = 31, LuckyCharm = 32, TeleportScroll = 33, BombItem = 34;
	public const int AppleSeed = 40, Wood = 41, SlimeJelly = 42, Stone = 43, ArrowItem = 259, FireArrowItem = 260, IceArrowItem = 261;

	/// <summary>
	/// Parents for blank objects made by Blank: Text and Image blanks go under canvas, all others
	/// under blanks. Build sets both before FillBlanks runs.
	/// </summary>
	static Transform canvas, blanks;
	/// <summary>
	/// The one Database component, shared by PlayerSystem, PlayerInventory and PlayerController and
	/// filled by Prefabs and Build.
	/// </summary>
	static Database database;
	/// <summary>
	/// Set by Build (player) and by Prefabs (the rest), then read by later helpers. For example,
	/// EnemyObject needs floatingText and deathParticle, and BombPrefab needs explosion, so Prefabs
	/// must run before those are wired.
	/// </summary>
	static GameObject player, floatingText, deathParticle, explosion, shot;

	/// <summary>A fresh engine with the scene loaded: the game at its start menu.</summary>
	public static void Load()
	{
		// The reset comes before LoadScene, so each Load starts from a fresh engine, and Build
		// overwrites every static field above.
		Engine.Reset();
		Engine.LoadScene(Build);
	}

	/// <summary>
	/// Order matters here. blanks and the database come first, because Prefabs and Blank use them.
	/// player is made before Prefabs, Character and Slot, which parent to it or reference it.
	/// FillBlanks runs last, so only fields still null after all explicit wiring get blank objects.
	/// </summary>
	static void Build()
	{
		blanks = Make("Blanks").transform;
		GameObject databaseObject = Make("Database Object");
		database = databaseObject.AddComponent<Database>();
		BreakableSpawner breakableSpawner = databaseObject.AddComponent<BreakableSpawner>();
		canvas = Make("Canvas").transform;
		// Make's fourth argument is the tag, so the player object is tagged "Player" and placed at
		// Town1.
		player = Make("Player", null, Town1, "Player");
		// Prefabs must run here. The player wiring below reads floatingText, and BombPrefab reads
		// explosion, both of which Prefabs sets.
		Prefabs();

		// The start menu.
		GameObject startMenu = Make("Start Menu Panel", canvas);
		Menu menu = player.AddComponent<Menu>();
		menu.startMenuPanel = startMenu;
		menu.menuPanel = Make("Menu Panel", startMenu.transform);
		// The final false makes the panel start inactive. Confirm, links and the female player
		// follow the same pattern.
		menu.confirmPanel = Make("Confirm Panel", startMenu.transform, null, null, false);
		menu.linksPanel = Make("Links Panel", startMenu.transform, null, null, false);
		menu.malePlayer = Make("Male Player");
		menu.femalePlayer = Make("Female Player", null, null, null, false);
		menu.menuCamera = Make("Menu Camera");
		// The main camera starts inactive, 25 units above and 12 behind Town1, at (477, 72, 525).
		menu.mainCamera = Make("Main Camera", null, Town1 + new Vector3(0f, 25f, -12f), null, false);
		menu.mainCamera.AddComponent<CameraMovement>().player = player;
		menu.blackBackground = Make("Black Background", canvas);
		// Both background images are children of the black background panel; lanbevioBackground is
		// used as it stands.
		menu.lanbevioBackground = Make("Studio Background", menu.blackBackground.transform).AddComponent<Image>();
		menu.gameBackground = Make("Game Background", menu.blackBackground.transform, null, null, false).AddComponent<Image>();
		// The chained assignment sets both background images to black.
		menu.lanbevioBackground.color = menu.gameBackground.color = Color.black;
		menu.maleIcon = new Sprite { name = "Male icon" };
		menu.femaleIcon = new Sprite { name = "Female icon" };
		menu.optionsPanel = Make("Options Panel", canvas, null, null, false);
		menu.mapPanel = Make("Map Panel", menu.optionsPanel.transform, null, null, false);
		// AddComponent<Image>().gameObject leads back to the marker object, so MapSystem sits on
		// the same object as its Image.
		Make("Map Marker", menu.mapPanel.transform).AddComponent<Image>().gameObject.AddComponent<MapSystem>().player = player;

		// The player: a character for each sex, each with its chest bone and hand.
		PlayerSystem playerSystem = player.AddComponent<PlayerSystem>();
		PlayerInventory inventory = player.AddComponent<PlayerInventory>();
		PlayerUse playerUse = player.AddComponent<PlayerUse>();
		PlayerController controller = player.AddComponent<PlayerController>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		player.AddComponent<BuffSystem>();
		CraftingSystem crafting = player.AddComponent<CraftingSystem>();
		ChestSystem chestSystem = player.AddComponent<ChestSystem>();
		FarmingSystem farming = player.AddComponent<FarmingSystem>();
		ShopSystem shop = player.AddComponent<ShopSystem>();
		player.AddComponent<RecourseSystem>();
		player.AddComponent<Quests>();
		SaveLoad saveLoad = player.AddComponent<SaveLoad>();
		player.AddComponent<GraphicsControl>();
		player.AddComponent<NavMeshAgent>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		// The male body is active and the female body inactive. This matches malePlayer being
		// active and femalePlayer inactive above.
		menu.maleObject = Character("Male", true);
		menu.femaleObject = Character("Female", false);
		// Make sets the position in world space after parenting, so the attack range sits one unit
		// up and one forward of Town1 however the player moves later.
		GameObject attackRange = Make("Attack Range", player.transform, Town1 + new Vector3(0f, 1f, 1f));
		attackRange.AddComponent<CapsuleCollider>().isTrigger = true;
		attackRange.AddComponent<AttackRange>();
		// GetComponent<Collider> finds the trigger CapsuleCollider added two lines above.
		playerUse.attackRange = attackRange.GetComponent<Collider>();
		// The array order (plain, fire, ice) follows the item ID order ArrowItem, FireArrowItem,
		// IceArrowItem.
		playerUse.arrows = new[] { ArrowPrefab("Arrow"), ArrowPrefab("Fire Arrow"), ArrowPrefab("Ice Arrow") };
		playerUse.buffParticle = Particle("Buff Particle");
		playerUse.teleportParticle = Particle("Teleport Particle");
		playerUse.bomb = BombPrefab();
		movement.movementDirection = Make("Movement Direction").transform;
		// A single database instance is shared by all three scripts.
		playerSystem.database = inventory.database = controller.database = database;
		playerSystem.floatingText = floatingText;
		playerSystem.earnedGoldPanel = EarningsPanel("Earned Gold Panel");
		playerSystem.earnedExperiencePanel = EarningsPanel("Earned Experience Panel");
		playerSystem.controllerPanel = Make("Controller Panel", canvas, null, null, false);
		playerSystem.playerExperiencePanel = Make("Experience Panel", playerSystem.controllerPanel.transform);
		controller.handfistIcon = new Sprite { name = "Fist icon" };
		farming.farmIcons = new[] { new Sprite { name = "Empty farm icon" }, new Sprite { name = "Growing farm icon" }, new Sprite { name = "Ripe farm icon" } };
		// Only the first entry is written: Wood Club (ID 7), whose two-ingredient recipe is built
		// in Prefabs.
		crafting.openedCraftingItems[0] = WoodClub;
		// Shop stock is listed by catalogue IDs, so each entry indexes database.itemObjects.
		shop.openedShopItems = new[] { WoodenSword, LumberKit, IronAxe, StoneHammer, HuntingBow, LeatherCap, HealthPotion, StrengthElixir, TeleportScroll, BombItem, AppleSeed, ArrowItem };

		// The controller: joystick, attack button, hand buttons.
		GameObject joystickObject = Make("Joystick", playerSystem.controllerPanel.transform);
		// The Image is added first, so joystick.circle below can fetch it from the same object.
		joystickObject.AddComponent<Image>().rectTransform.position = new Vector3(200f, 200f, 0f);
		Joystick joystick = joystickObject.AddComponent<Joystick>();
		joystick.player = player;
		joystick.stick = Make("Stick", joystickObject.transform);
		joystick.stick.AddComponent<Image>();
		joystick.circle = joystickObject.GetComponent<Image>();
		inventory.joystick = joystick;
		Make("Attack Button", playerSystem.controllerPanel.transform).AddComponent<AttackJoystick>().player = player;
		// Six hand buttons, matching the six hand slots made in the inventory below.
		for (int i = 0; i < 6; i++)
		{
			controller.handIcons[i] = Make("Hand Button " + i, playerSystem.controllerPanel.transform).AddComponent<Image>();
		}

		// The inventory: slots that take drags, and the item panel's enchant slots.
		inventory.inventoryPanel = Make("Inventory Panel", canvas, null, null, false);
		Transform panel = inventory.inventoryPanel.transform;
		// Slot places each icon at x = 100 + 60 × number, y = 600. Slot 23 lands at x 1480.
		// Numbering restarts at 0 for each group, so slots of different groups share positions.
		for (int i = 0; i < 24; i++)
		{
			inventory.inventoryIcons[i] = Slot("Inventory Slot " + i, panel, "Inventory Slot", i);
		}
		for (int i = 0; i < 6; i++)
		{
			inventory.handIcons[i] = Slot("Hand Slot " + i, panel, "Hand Slot", i);
		}
		for (int i = 0; i < 5; i++)
		{
			inventory.wearingArmorIcons[i] = Slot("Armor Slot " + i, panel, "Armor Slot", i);
		}
		inventory.handedWeaponIcon = Slot("Weapon Slot", panel, "Weapon Slot", 0);
		// The trash slot is not stored in any field; it exists only as a tagged object in the
		// inventory panel.
		Slot("Trash Slot", panel, "Trash Slot", 0);
		inventory.itemInformationPanel = Make("Item Information Panel", panel, null, null, false);
		GameObject[] enchantSlots = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Enchant slots start inactive inside the item information panel. Each carries its
			// index 0 to 2 in EnchantSlot.slotNumber.
			enchantSlots[i] = Make("Enchant Slot " + i, inventory.itemInformationPanel.transform, null, "Enchant Slot", false);
			enchantSlots[i].AddComponent<Image>();
			enchantSlots[i].AddComponent<EnchantSlot>().slotNumber = i;
		}
		inventory.itemEnchantSlotOneObject = enchantSlots[0];
		inventory.itemEnchantSlotTwoObject = enchantSlots[1];
		inventory.itemEnchantSlotThreeObject = enchantSlots[2];
		inventory.itemEnchantSlotOneIcon = enchantSlots[0].GetComponent<Image>();
		inventory.itemEnchantSlotTwoIcon = enchantSlots[1].GetComponent<Image>();
		inventory.itemEnchantSlotThreeIcon = enchantSlots[2].GetComponent<Image>();
		for (int i = 0; i < 5; i++)
		{
			// Only category 0 starts active, because the active argument is i == 0.
			inventory.inventoryCategorySelectionObject[i] = Make("Category Selection " + i, panel, null, null, i == 0);
		}
		chestSystem.chestPanel = Make("Chest Panel", panel, null, null, false);
		// Chest slots are children of the chest panel, which itself sits inside the inventory
		// panel.
		for (int i = 0; i < 12; i++)
		{
			chestSystem.chestIcons[i] = Slot("Chest Slot " + i, chestSystem.chestPanel.transform, "Chest Slot", i);
		}

		// The teleport panel: Town1's button is always there, the others appear with their triggers.
		inventory.teleportPanel = Make("Teleport Panel", canvas, null, null, false);
		Make("Town1 Button", inventory.teleportPanel.transform);
		// Four more towns, for Town2 to Town5. Index i builds "Town(i+2)".
		Vector3[] towns = { new Vector3(124f, 47f, 481f), new Vector3(382f, 47f, 245f), new Vector3(343f, 47f, 720f), new Vector3(437f, 52f, 906f) };
		for (int i = 0; i < 4; i++)
		{
			// Each entrance trigger sits 20 units along +z from its town. For i = 0 that gives
			// "Town2 Entrance" at (124, 47, 501).
			GameObject trigger = Make("Town" + (i + 2) + " Entrance", null, towns[i] + new Vector3(0f, 0f, 20f));
			trigger.AddComponent<SphereCollider>().isTrigger = true;
			// Each town button starts inactive, and its trigger holds it in townPanel. The same
			// triggers go into saveLoad.teleportTriggers in order 0 to 3.
			trigger.AddComponent<TeleportTrigger>().townPanel = Make("Town" + (i + 2) + " Button", inventory.teleportPanel.transform, null, null, false);
			saveLoad.teleportTriggers[i] = trigger.GetComponent<TeleportTrigger>();
		}

		GameObject savingPanel = Make("Saving Panel", canvas, null, null, false);
		savingPanel.AddComponent<SavingTimer>();
		saveLoad.savingPanel = savingPanel;

		// The database: icons and objects by item ID, enemies, bosses, tools, music.
		for (int i = 0; i < 6; i++)
		{
			database.itemRarities.Add(new Sprite { name = "Rarity " + i });
		}
		for (int i = 0; i < 8; i++)
		{
			// Eight soundtracks are added. The source starts on track 0 at volume 0.3.
			database.soundTracks.Add(new AudioClip { name = "Soundtrack " + i });
		}
		database.soundTrackSource = Make("Soundtrack Source", databaseObject.transform).AddComponent<AudioSource>();
		database.soundTrackSource.clip = database.soundTracks[0];
		database.soundTrackSource.volume = 0.3f;
		database.soundTrackSource.Play();
		database.Npcs.Add(Villager());

		// The ground object sits one unit below Town1.
		Make("Ground", null, Town1 - new Vector3(0f, 1f, 0f)).AddComponent<Collider>();
		// World runs after the player and database are wired, because it fills arrays of saveLoad
		// and breakableSpawner and uses floatingText, shot and the item IDs.
		World(saveLoad, breakableSpawner);
		// Only these three roots are scanned. Parentless objects such as Main Camera, the world
		// objects and the enemies from World keep any null fields they have.
		FillBlanks(player);
		FillBlanks(databaseObject);
		FillBlanks(canvas.gameObject);
	}

	/// <summary>A character model (tag Character) with the clips PlayerMovement names, its chest bone and hand.</summary>
	static GameObject Character(string sex, bool active)
	{
		// The body is parented to the player, and its active flag decides which sex is shown at
		// start.
		GameObject body = Make(sex, player.transform, null, null, active);
		// The model child carries the Character tag and the Animation that holds the clips.
		GameObject model = Make(sex + " Character", body.transform, null, "Character");
		Animation animation = model.AddComponent<Animation>();
		// Idle (1 s) and Run (0.8 s) loop. The five attack clips below last 0.5 s and play once.
		Clip(animation, "Idle", 1f, true);
		Clip(animation, "Run", 0.8f, true);
		foreach (string attack in new[] { "Swing One", "Swing Two", "Punch One", "Punch Two", "Shot" })
		{
			Clip(animation, attack, 0.5f, false);
		}
		// The chest bone is tagged Chest, 1.4 above Town1. The hand under it is tagged Weapon.
		// Both positions are world coordinates.
		GameObject chest = Make(sex + " Chest", model.transform, Town1 + new Vector3(0f, 1.4f, 0f), "Chest");
		Make(sex + " Hand", chest.transform, Town1 + new Vector3(0.5f, 1.2f, 0.3f), "Weapon");
		return body;
	}

	static void Clip(Animation animation, string name, float length, bool loop)
	{
		// The clip is registered under the same string as its name, so lookups by name find it.
		animation.AddClip(new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once }, name);
	}

	/// <summary>
	/// Makes a tagged inventory-style slot: an Image plus a MovingItems that knows the player and
	/// its slot index. It returns the Image, which the caller stores in the matching icon array.
	/// </summary>
	static Image Slot(string name, Transform parent, string tag, int number)
	{
		GameObject slot = Make(name, parent, null, tag);
		Image icon = slot.AddComponent<Image>();
		MovingItems movingItems = slot.AddComponent<MovingItems>();
		movingItems.player = player;
		movingItems.slotNumber = number;
		icon.rectTransform.position = new Vector3(100f + 60f * number, 600f, 0f);
		return icon;
	}

	/// <summary>The items, enemies, bosses, tools and effects that the scripts instantiate.</summary>
	static void Prefabs()
	{
		// Fills indexes 0 to IceArrowItem (262 entries) with a generic icon and a null object.
		// ItemPrefab can then assign by ID, and IDs with no item keep null.
		for (int i = 0; i <= IceArrowItem; i++)
		{
			database.itemIcons.Add(new Sprite { name = "Icon " + i });
			database.itemObjects.Add(null);
		}
		// floatingText, deathParticle, explosion and shot are made before any enemy, bomb or boss,
		// because those prefabs store references to them.
		floatingText = Engine.Prefab("Floating Text");
		floatingText.AddComponent<FloatingText>();
		Make("Floating Text Label", floatingText.transform).AddComponent<Text>();
		deathParticle = Particle("Death Particle");
		explosion = Particle("Explosion");
		shot = Engine.Prefab("Shot");
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<SphereCollider>().isTrigger = true;
		Shot shotScript = shot.AddComponent<Shot>();
		shotScript.explosionObject = explosion;
		shotScript.shotSpeed = 500;
		Make("Shot Model", shot.transform);

		// ID 0 is the empty item. Its amount stays 0, because ItemPrefab raises the amount only
		// for positive IDs, and its prefab is named "Empty Item".
		ItemPrefab(new Item.Data { itemID = 0, itemAmount = 0 });
		Weapon(WoodenSword, "Wooden Sword", Item.weaponTypes.sword, Item.itemElements.none, 10, 100);
		Weapon(WaterDagger, "Water Dagger", Item.weaponTypes.dagger, Item.itemElements.water, 8, 150);
		Weapon(IronAxe, "Iron Axe", Item.weaponTypes.axe, Item.itemElements.none, 12, 120);
		Weapon(StoneHammer, "Stone Hammer", Item.weaponTypes.hammer, Item.itemElements.earth, 14, 120);
		// The bow's shotID names ArrowItem, the ammunition item ID.
		Weapon(HuntingBow, "Hunting Bow", Item.weaponTypes.bow, Item.itemElements.none, 9, 200, ArrowItem);
		Weapon(FireSpear, "Fire Spear", Item.weaponTypes.spear, Item.itemElements.fire, 11, 250);
		// Twelve entries, the same length ItemPrefab gives by default. Only the first two are set
		// (Wood ×2, Slime Jelly ×1) and the rest stay default.
		Item.Recipe[] clubRecipe = new Item.Recipe[12];
		clubRecipe[0] = new Item.Recipe { itemID = Wood, itemAmount = 2 };
		clubRecipe[1] = new Item.Recipe { itemID = SlimeJelly, itemAmount = 1 };
		// A price of 0 gives a sell price of 0, and rarity is 1 + 7 % 5 = 3.
		Weapon(WoodClub, "Wood Club", Item.weaponTypes.hammer, Item.itemElements.none, 13, 0, 0, clubRecipe);
		ItemPrefab(new Item.Data { itemID = LeatherCap, itemName = "Leather Cap", itemType = Item.itemTypes.armor, armorType = Item.armorTypes.head, healthAmount = 10, defenceAmount = 5, itemBuyPrice = 80, itemSellPrice = 40 });
		ItemPrefab(new Item.Data { itemID = LeatherBoots, itemName = "Leather Boots", itemType = Item.itemTypes.armor, armorType = Item.armorTypes.foot, speedAmount = 10, defenceAmount = 3, itemSellPrice = 30 });
		ItemPrefab(new Item.Data { itemID = PowerStone, itemName = "Power Stone", itemType = Item.itemTypes.tool, toolType = Item.toolTypes.enchant, itemRarity = 3, attackAmount = 4, itemSellPrice = 60 });
		ItemPrefab(new Item.Data { itemID = LumberKit, itemName = "Lumber Kit", itemType = Item.itemTypes.tool, toolType = Item.toolTypes.placeable, itemBuyPrice = 60, itemSellPrice = 20 });
		ItemPrefab(new Item.Data { itemID = SummoningHorn, itemName = "Summoning Horn", itemType = Item.itemTypes.tool, toolType = Item.toolTypes.placeable, itemRarity = 4 });
		ItemPrefab(new Item.Data { itemID = HealthPotion, itemName = "Health Potion", itemType = Item.itemTypes.compound, healAmount = 20, itemBuyPrice = 30, itemSellPrice = 10 });
		ItemPrefab(new Item.Data { itemID = StrengthElixir, itemName = "Strength Elixir", itemType = Item.itemTypes.compound, attackAmount = 10, itemBuyPrice = 60, itemSellPrice = 20 });
		ItemPrefab(new Item.Data { itemID = LuckyCharm, itemName = "Lucky Charm", itemType = Item.itemTypes.compound, experiencePercent = 50, goldPercent = 50, itemSellPrice = 20 });
		ItemPrefab(new Item.Data { itemID = TeleportScroll, itemName = "Teleport Scroll", itemType = Item.itemTypes.compound, compundType = Item.compundTypes.teleport, itemBuyPrice = 40, itemSellPrice = 10 });
		ItemPrefab(new Item.Data { itemID = BombItem, itemName = "Bomb", itemType = Item.itemTypes.compound, compundType = Item.compundTypes.bomb, itemDamageAmount = 25, itemBuyPrice = 50, itemSellPrice = 10 });
		ItemPrefab(new Item.Data { itemID = AppleSeed, itemName = "Apple Seed", itemType = Item.itemTypes.ingredient, ingredientType = Item.ingredientTypes.fruit, growSpeed = 20, itemBuyPrice = 10, itemSellPrice = 5 });
		ItemPrefab(new Item.Data { itemID = Wood, itemName = "Wood", itemType = Item.itemTypes.ingredient, itemSellPrice = 2 });
		ItemPrefab(new Item.Data { itemID = SlimeJelly, itemName = "Slime Jelly", itemType = Item.itemTypes.ingredient, itemSellPrice = 3 });
		ItemPrefab(new Item.Data { itemID = Stone, itemName = "Stone", itemType = Item.itemTypes.ingredient, itemSellPrice = 2 });
		foreach (int arrow in new[] { ArrowItem, FireArrowItem, IceArrowItem })
		{
			// itemAmount 10 is kept, because ItemPrefab replaces only an amount of 0.
			ItemPrefab(new Item.Data { itemID = arrow, itemName = arrow == ArrowItem ? "Arrow" : arrow == FireArrowItem ? "Fire Arrow" : "Ice Arrow", itemType = Item.itemTypes.compound, itemAmount = 10, itemBuyPrice = 20, itemSellPrice = 1 });
		}

		// enemies[0] close, enemies[1] ranged, enemies[2] the mushroom's helper.
		database.enemies.Add(EnemyObject(true, "Slime", 19, Enemy.enemyTypes.close, Enemy.enemyElements.water, 2f, SlimeJelly, Attack("Attack", 10)));
		database.enemies.Add(EnemyObject(true, "Archer", 0, Enemy.enemyTypes.range, Enemy.enemyElements.fire, 10f, PowerStone, Attack("Attack", 12, shot)));
		database.enemies.Add(EnemyObject(true, "Bouncing Mushroom", 0, Enemy.enemyTypes.close, Enemy.enemyElements.earth, 2f, SlimeJelly, Attack("Attack", 8)));

		// Bosses[bossID]: enemyID is the bossID, so bosses 1 to 8 light a candle when they die.
		database.Bosses.Add(null);
		// The summon attack has chance 0.4, and the melee attack keeps the default chance of 1.
		Boss(1, "Gaint Mushroom", Enemy.enemyTypes.close, false, Attack("Summon", 0, null, 0.4f), Attack("Attack", 20));
		Boss(2, "Dual Cannon", Enemy.enemyTypes.range, false, Attack("Attack", 32, shot));
		Boss(3, "Tower King", Enemy.enemyTypes.range, true, Attack("Attack", 52, shot, 0.5f), Attack("Attack", 40));
		Boss(4, "Ocean Dragon", Enemy.enemyTypes.range, false, Attack("Attack", 30, shot));
		Boss(5, "Mutant Cactus", Enemy.enemyTypes.range, false, Attack("Attack", 15, shot));
		Boss(6, "Moon flower", Enemy.enemyTypes.range, false, Attack("Attack", 27, shot, 0.3f), Attack("Attack", 24, shot, 0.6f), Attack("Attack", 25, shot));
		Boss(7, "Reaper", Enemy.enemyTypes.range, false, Attack("Attack", 36, shot));
		Boss(8, "Falling Hammer", Enemy.enemyTypes.close, false, Attack("Attack", 30));
		Boss(9, "Volcano King", Enemy.enemyTypes.close, true, Attack("Attack", 35, null, 0.5f), Attack("Attack", 30, shot));
		Boss(10, "Shadow Sythe", Enemy.enemyTypes.close, false, Attack("Attack", 36));

		// toolObjects[1] is the resource tool, toolObjects[56] the open fence.
		for (int i = 0; i <= 56; i++)
		{
			database.toolObjects.Add(null);
		}
		GameObject lumberTool = Engine.Prefab("Lumber Tool");
		lumberTool.AddComponent<SphereCollider>();
		RecourseTool recourseTool = lumberTool.AddComponent<RecourseTool>();
		recourseTool.growTime = 10f;
		// The resource tool's item is taken from the Wood prefab's item data, and its amount is
		// then set to 0.
		recourseTool.recourseItem = database.itemObjects[Wood].GetComponent<ItemSystem>().itemData;
		recourseTool.recourseItem.itemAmount = 0;
		database.toolObjects[1] = lumberTool;
		database.toolObjects[56] = Engine.Prefab("Open Fence");
	}

	static void Weapon(int id, string name, Item.weaponTypes type, Item.itemElements element, int damage, int price, int shotID = 0, Item.Recipe[] recipe = null)
	{
		// Shared weapon stats: speed 2 and range 10. Attack is damage / 2 with integer division,
		// sell price is half the buy price, and rarity is 1 + id % 5. For Hunting Bow (id 5,
		// damage 9, price 200) that gives attack 4, sell 100 and rarity 1.
		ItemPrefab(new Item.Data { itemID = id, itemName = name, itemType = Item.itemTypes.weapon, weaponType = type, itemElement = element, itemDamageAmount = damage, itemSpeedAmount = 2, itemRangeAmount = 10, attackAmount = damage / 2, shotID = shotID, itemBuyPrice = price, itemSellPrice = price / 2, itemRarity = 1 + id % 5 }, recipe);
	}

	/// <summary>A world item: the pickup, the held model and the catalogue entry of its ID.</summary>
	static void ItemPrefab(Item.Data data, Item.Recipe[] recipe = null)
	{
		// Positive IDs with no amount get 1. ID 0 keeps 0, and preset amounts such as the arrows'
		// 10 are kept.
		if (data.itemID > 0 && data.itemAmount == 0)
		{
			data.itemAmount = 1;
		}
		// A missing name becomes empty, and every description is emptied.
		data.itemName = data.itemName ?? string.Empty;
		data.itemDescription = string.Empty;
		GameObject prefab = Engine.Prefab(data.itemID > 0 ? data.itemName : "Empty Item");
		ItemSystem itemSystem = prefab.AddComponent<ItemSystem>();
		itemSystem.itemData = data;
		// Without a recipe, the item gets 12 default entries, so every item has a recipe array of
		// the same length.
		itemSystem.itemRecipe = recipe ?? new Item.Recipe[12];
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<SphereCollider>();
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<ParticleSystem>();
		// Both lists are indexed by itemID, so the ID must be at most IceArrowItem, the last index
		// Prefabs filled.
		database.itemObjects[data.itemID] = prefab;
		database.itemIcons[data.itemID] = new Sprite { name = (data.itemID > 0 ? data.itemName : "Empty") + " icon" };
	}

	static Enemy.Attacks Attack(string animation, int damage, GameObject shotObject = null, float chance = 1f)
	{
		// Every attack lasts 1.5 s. The chance defaults to 1, and a null shotObject means no
		// projectile.
		return new Enemy.Attacks { attackAnimation = animation, damageAmount = damage, shotObject = shotObject, attackTime = 1.5f, attackChanceRate = chance };
	}

	static GameObject EnemyObject(bool prefab, string name, int questID, Enemy.enemyTypes type, Enemy.enemyElements element, float range, int drop, params Enemy.Attacks[] attacks)
	{
		// With prefab true, the enemy comes from Engine.Prefab as a catalogue entry. With false,
		// it is a scene object, which World uses to place live enemies.
		GameObject enemy = prefab ? Engine.Prefab(name) : Make(name);
		enemy.tag = "Enemy";
		EnemySystem system = enemy.AddComponent<EnemySystem>();
		system.floatingText = floatingText;
		system.deathParticle = deathParticle;
		// All enemies start with these stats. Boss overwrites ID, level, health, experience, gold
		// and reflect afterwards.
		system.enemyData = new Enemy.Data { questID = questID, enemyName = name, enemyType = type, enemyElement = element, enemyLevel = 2, enemyHealthAmount = 40, enemyHealthLimit = 40, enemyAttackAmount = 26, enemyDefenceAmount = 20, enemyExperienceAmount = 30, enemyGoldAmount = 25 };
		EnemyMovement movement = enemy.AddComponent<EnemyMovement>();
		movement.attackRange = range;
		movement.enemySound = enemy.AddComponent<AudioSource>();
		EnemyAttack enemyAttack = enemy.AddComponent<EnemyAttack>();
		// One Shot Position child is made per enemy and shared by all its attacks.
		Transform shotPosition = Make("Shot Position", enemy.transform, new Vector3(0f, 1.5f, 1f)).transform;
		foreach (Enemy.Attacks attack in attacks)
		{
			// Each attack gets the shared shot position through a local copy before it is added to
			// the list.
			Enemy.Attacks withPosition = attack;
			withPosition.shotPosition = shotPosition;
			enemyAttack.enemyAttacks.Add(withPosition);
		}
		DropSystem drops = enemy.AddComponent<DropSystem>();
		// A single drop with chance 1: the given item ×1.
		drops.dropItems.Add(new Item.DropItems { itemID = drop, itemAmount = 1, dropChanceRate = 1f });
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<CapsuleCollider>();
		// Two colliders: a solid capsule and a trigger sphere.
		enemy.AddComponent<SphereCollider>().isTrigger = true;
		// Clip names match the attackAnimation strings passed to Attack ("Attack", "Summon").
		Animation animation = enemy.AddComponent<Animation>();
		Clip(animation, "Idle", 1f, true);
		Clip(animation, "Move", 1f, true);
		Clip(animation, "Attack", 1f, false);
		Clip(animation, "Summon", 1f, false);
		return enemy;
	}

	static void Boss(int id, string name, Enemy.enemyTypes type, bool switchAttack, params Enemy.Attacks[] attacks)
	{
		// Every boss is dark, has range 4, drops Lucky Charm and has quest ID 0. The stats below
		// replace the common enemy stats.
		GameObject boss = EnemyObject(true, name, 0, type, Enemy.enemyElements.dark, 4f, LuckyCharm, attacks);
		EnemySystem system = boss.GetComponent<EnemySystem>();
		system.enemyData.enemyID = id;
		// Level grows with the ID: boss 3 is level 13 and boss 10 is level 20. Health is 300 of
		// 300 for all bosses.
		system.enemyData.enemyLevel = 10 + id;
		system.enemyData.enemyHealthAmount = system.enemyData.enemyHealthLimit = 300;
		system.enemyData.enemyExperienceAmount = 200;
		system.enemyData.enemyGoldAmount = 150;
		// Only boss 10 reflects, at 20 percent.
		system.enemyData.enemyReflectPercent = id == 10 ? 20 : 0;
		// Only Tower King and Volcano King pass true and get BossSwitchAttack.
		if (switchAttack)
		{
			boss.AddComponent<BossSwitchAttack>();
		}
		database.Bosses.Add(boss);
	}

	static GameObject ArrowPrefab(string name)
	{
		GameObject arrow = Engine.Prefab(name);
		arrow.AddComponent<Rigidbody>();
		arrow.AddComponent<CapsuleCollider>().isTrigger = true;
		arrow.AddComponent<MeshRenderer>();
		Arrow script = arrow.AddComponent<Arrow>();
		// Arrow speed 800, compared with 500 for the enemy shot and 300 for the bomb.
		script.shotSpeed = 800;
		script.hitSound = arrow.AddComponent<AudioSource>();
		return arrow;
	}

	static GameObject BombPrefab()
	{
		GameObject bomb = Engine.Prefab("Bomb");
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<SphereCollider>().isTrigger = true;
		Bomb script = bomb.AddComponent<Bomb>();
		script.shotSpeed = 300;
		script.explosionObject = explosion;
		Make("Bomb Model", bomb.transform);
		return bomb;
	}

	/// <summary>An effect that removes itself after 2 seconds.</summary>
	static GameObject Particle(string name)
	{
		GameObject particle = Engine.Prefab(name);
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<SphereCollider>();
		particle.AddComponent<DestroyAfterTime>();
		return particle;
	}

	static GameObject EarningsPanel(string name)
	{
		// The label child carries both the Text and its EarningsMovement.
		GameObject earnings = Engine.Prefab(name);
		GameObject label = Make(name + " Label", earnings.transform);
		label.AddComponent<Text>();
		label.AddComponent<EarningsMovement>();
		return earnings;
	}

	static GameObject Villager()
	{
		// The villager is a scene object 8 units west and 8 north of Town1, added to database.Npcs
		// by Build.
		GameObject villager = Make("Villager", null, Town1 + new Vector3(-8f, 0f, 8f));
		villager.AddComponent<NavMeshAgent>();
		Animation animation = villager.AddComponent<Animation>();
		Clip(animation, "Idle", 1f, true);
		Clip(animation, "Run", 1f, true);
		villager.AddComponent<NpcMovement>();
		return villager;
	}

	/// <summary>Everything SaveLoad's arrays name, the breakables, and enemies near Town1.</summary>
	static void World(SaveLoad saveLoad, BreakableSpawner breakableSpawner)
	{
		for (int i = 0; i < 16; i++)
		{
			// A 4×4 grid with x = 2 + (i % 4) × 2 and z = −3 − (i / 4) × 2. For i = 5 that gives
			// offset (4, 0, −5).
			saveLoad.farmingTools[i] = Make("Farm Plot " + i, null, Town1 + new Vector3(2f + i % 4 * 2f, 0f, -3f - i / 4 * 2f)).AddComponent<FarmingTool>();
			saveLoad.farmingTools[i].gameObject.AddComponent<SphereCollider>();
		}
		for (int i = 0; i < 5; i++)
		{
			// Chests stand in a row at x offsets −3, −5, …, −11.
			saveLoad.chestTools[i] = Make("Chest " + i, null, Town1 + new Vector3(-3f - i * 2f, 0f, 0f)).AddComponent<ChestTool>();
			saveLoad.chestTools[i].gameObject.AddComponent<SphereCollider>();
		}
		for (int i = 0; i < 14; i++)
		{
			// Spots run at x offsets −2 to −41 in steps of 3. toolObjectID 1 is the Lumber Tool
			// placed in toolObjects[1].
			GameObject spot = Make("Resource Spot " + i, null, Town1 + new Vector3(-2f - i * 3f, 0f, -4f), "Placeable");
			spot.AddComponent<SphereCollider>();
			ToolSystem tool = spot.AddComponent<ToolSystem>();
			tool.toolID = LumberKit;
			tool.toolObjectID = 1;
			tool.spotNumber = i;
			saveLoad.recourceSpots[i] = tool;
		}

		// Boss spawners: 0 by a placed item, 1 by a kill count, 2, 5 and 6 by offered items, 3, 4,
		// 7 and 8 kept up by a BossSpawner, 9 by eight candles; each spawns its boss at its child 0.
		GameObject candleSpawner = BossSpot(9, Town1 + new Vector3(0f, 0f, 300f));
		ToolSystem shadowSythe = candleSpawner.GetComponent<ToolSystem>();
		shadowSythe.blueFlame = Engine.Prefab("Blue Flame");
		shadowSythe.blueFlame.AddComponent<ParticleSystem>();
		for (int i = 0; i < 8; i++)
		{
			// Eight candles at x offsets −4 to 3 and 3 units along +z from the spawner.
			shadowSythe.candlesTransforms[i] = Make("Candle " + i, candleSpawner.transform, candleSpawner.transform.position + new Vector3(i - 4f, 0f, 3f)).transform;
		}
		for (int i = 0; i < 10; i++)
		{
			// Spots 0 to 2 sit by Town1 at x offsets 4, 0 and −4. Spots 3 to 8 sit at (−300 + 40i,
			// 0, 300), so spot 3 is at −180 and spot 8 at 20. BossSpot gives each spot bossID i +
			// 1, which matches the Bosses list.
			GameObject spot = i == 9 ? candleSpawner : BossSpot(i, i < 3 ? Town1 + new Vector3(4f - i * 4f, 0f, 4f) : Town1 + new Vector3(-300f + i * 40f, 0f, 300f));
			spot.GetComponent<ToolSystem>().shadowSytheSpawner = shadowSythe;
			saveLoad.bossSpawners[i] = spot.GetComponent<ToolSystem>();
		}
		saveLoad.bossSpawners[0].toolID = SummoningHorn;
		// Spawner 1 needs two counted kills. The Kill Count Spawner below reports to this object.
		saveLoad.bossSpawners[1].TotalAmountNeeded = 2;
		saveLoad.bossSpawners[2].sacrificedItemNeededID = SlimeJelly;
		saveLoad.bossSpawners[2].TotalAmountNeeded = 5;
		saveLoad.bossSpawners[3].gameObject.AddComponent<BossSpawner>().bossType = BossSpawner.bossTypes.oceanDragon;
		saveLoad.bossSpawners[4].gameObject.AddComponent<BossSpawner>().bossType = BossSpawner.bossTypes.mutantCactus;
		saveLoad.bossSpawners[5].sacrificedItemNeededID = AppleSeed;
		saveLoad.bossSpawners[5].TotalAmountNeeded = 5;
		saveLoad.bossSpawners[6].sacrificedItemNeededID = Wood;
		saveLoad.bossSpawners[6].TotalAmountNeeded = 5;
		saveLoad.bossSpawners[7].gameObject.AddComponent<BossSpawner>().bossType = BossSpawner.bossTypes.fallingHammer;
		saveLoad.bossSpawners[8].gameObject.AddComponent<BossSpawner>().bossType = BossSpawner.bossTypes.volcanoKing;

		// Enemy spawners well away from Town1 (they spawn only while the player is over 40 units away).
		EnemySpawner spawner = Make("Enemy Spawner", null, Town1 + new Vector3(0f, 0f, 60f)).AddComponent<EnemySpawner>();
		spawner.gameObject.AddComponent<MeshRenderer>();
		spawner.maxEnemyAmount = 2;
		// Enemy 0 (Slime) has chance 0.6, and enemy 1 (Archer) has chance 1.
		spawner.enemySpawns.Add(new Enemy.Spawns { enemyID = 0, enemyChanceRate = 0.6f });
		spawner.enemySpawns.Add(new Enemy.Spawns { enemyID = 1, enemyChanceRate = 1f });
		EnemySpawner killCounter = Make("Kill Count Spawner", null, Town1 + new Vector3(60f, 0f, 0f)).AddComponent<EnemySpawner>();
		killCounter.gameObject.AddComponent<MeshRenderer>();
		killCounter.maxEnemyAmount = 2;
		killCounter.enemySpawns.Add(new Enemy.Spawns { enemyID = 2, enemyChanceRate = 1f });
		killCounter.killedAmountCounter = saveLoad.bossSpawners[1].gameObject;

		// Quest NPCs 19 to 26: 19 a kill quest behind a fence, 20 a collect quest.
		for (int i = 0; i < 8; i++)
		{
			GameObject npc = Make("Quest NPC " + (19 + i), null, Town1 + new Vector3(-2f + i * 2f, 0f, 3f));
			npc.AddComponent<SphereCollider>();
			NpcQuest quest = npc.AddComponent<NpcQuest>();
			quest.questID = 19 + i;
			quest.questObjective = "Defeat 2 slimes";
			quest.questAmountNeeded = 2;
			quest.questGold = 100;
			quest.questExperience = 40;
			saveLoad.npcQuests[i] = quest;
		}
		NpcQuest killQuest = saveLoad.npcQuests[0];
		killQuest.questItem = LeatherBoots;
		killQuest.closedFence[0] = Make("Fence 19 West", null, Town1 + new Vector3(-10f, 0f, 30f));
		killQuest.closedFence[1] = Make("Fence 19 East", null, Town1 + new Vector3(10f, 0f, 30f));
		NpcQuest collectQuest = saveLoad.npcQuests[1];
		collectQuest.questObjective = "Bring 3 slime jellies";
		// checkPlayerInvenroty is used as it stands; this quest checks the inventory for three
		// Slime Jelly.
		collectQuest.checkPlayerInvenroty = true;
		collectQuest.questItems = new Item.Recipe { itemID = SlimeJelly, itemAmount = 3 };
		collectQuest.questItem = SummoningHorn;
		collectQuest.closedFence[0] = Make("Fence 20", null, Town1 + new Vector3(0f, 0f, -30f));

		// Breakables: every third needs no weapon, the others an axe or a hammer.
		for (int i = 0; i < 197; i++)
		{
			GameObject spawn = Make("Breakable Spawn " + i, null, i < 3 ? Town1 + new Vector3(1f + i, 0f, 1.5f) : Town1 + new Vector3(-100f - i, 0f, -100f));
			GameObject breakable = Make("Breakable " + i, spawn.transform, spawn.transform.position, "Breakable");
			breakable.AddComponent<SphereCollider>();
			BreakableTool tool = breakable.AddComponent<BreakableTool>();
			// i % 3 picks both the weapon and the drop: 0 needs no weapon and drops Apple Seed, 1
			// needs an axe and drops Wood, 2 needs a hammer and drops Stone.
			tool.neededWeaponType = i % 3 == 0 ? Item.weaponTypes.none : i % 3 == 1 ? Item.weaponTypes.axe : Item.weaponTypes.hammer;
			tool.healthAmount = 20;
			breakable.AddComponent<DropSystem>().dropItems.Add(new Item.DropItems { itemID = i % 3 == 0 ? AppleSeed : i % 3 == 1 ? Wood : Stone, itemAmount = 2, dropChanceRate = 1f });
			// The spawn point, not the breakable itself, goes into breakablesSpawns; the breakable
			// is its child.
			breakableSpawner.breakablesSpawns[i] = spawn;
		}

		// Live enemies made as scene objects: two slimes 13 units east and west of Town1, and an
		// archer 15 along +z.
		EnemyObject(false, "Slime", 19, Enemy.enemyTypes.close, Enemy.enemyElements.water, 2f, SlimeJelly, Attack("Attack", 10)).transform.position = Town1 + new Vector3(13f, 0f, 0f);
		EnemyObject(false, "Slime 2", 19, Enemy.enemyTypes.close, Enemy.enemyElements.water, 2f, SlimeJelly, Attack("Attack", 10)).transform.position = Town1 + new Vector3(-13f, 0f, 0f);
		EnemyObject(false, "Archer", 0, Enemy.enemyTypes.range, Enemy.enemyElements.fire, 10f, PowerStone, Attack("Attack", 12, shot)).transform.position = Town1 + new Vector3(0f, 0f, 15f);
	}

	/// <summary>
	/// A boss spot is tagged Placeable and has bossID index + 1. Its first child is the spawn
	/// point, 5 units along +z.
	/// </summary>
	static GameObject BossSpot(int index, Vector3 position)
	{
		GameObject spot = Make("Boss Spawner " + index, null, position, "Placeable");
		spot.AddComponent<SphereCollider>();
		ToolSystem tool = spot.AddComponent<ToolSystem>();
		tool.bossID = index + 1;
		Make("Boss Spawn Point " + index, spot.transform, position + new Vector3(0f, 0f, 5f));
		return spot;
	}

	/// <summary>
	/// The parent is set with worldPositionStays false, then the position is applied in world
	/// space. The active flag comes last, after tag, parent and position are in place.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3? position = null, string tag = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		if (tag != null)
		{
			gameObject.tag = tag;
		}
		if (parent != null)
		{
			gameObject.transform.SetParent(parent, false);
		}
		if (position != null)
		{
			gameObject.transform.position = position.Value;
		}
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// A null Text, Image, GameObject, AudioSource or Transform field (or array element) of a
	/// component in this hierarchy gets a blank object named after the field: graphics and sounds
	/// active, other objects inactive, as hidden panels.
	/// </summary>
	static void FillBlanks(GameObject root)
	{
		// Passing true includes inactive objects; many panels and slots start inactive and still
		// need their fields filled.
		foreach (Component component in root.GetComponentsInChildren<Component>(true))
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// An array field is judged by its element type, so an Image[] qualifies the same
				// as a single Image.
				Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
				if (type != typeof(Text) && type != typeof(Image) && type != typeof(GameObject) && type != typeof(AudioSource) && type != typeof(Transform))
				{
					continue;
				}
				if (field.FieldType.IsArray)
				{
					// Array elements are replaced in place, so the length comes from the
					// component's own array.
					IList array = (IList)field.GetValue(component);
					for (int i = 0; i < array.Count; i++)
					{
						if (array[i] == null)
						{
							// Blanks are named after the field and index, for example
							// "handIcons[2]".
							array[i] = Blank(field.Name + "[" + i + "]", type);
						}
					}
				}
				else if (field.GetValue(component) == null)
				{
					field.SetValue(component, Blank(field.Name, type));
				}
			}
		}
	}

	static object Blank(string name, Type type)
	{
		bool graphic = type == typeof(Text) || type == typeof(Image);
		// Only a GameObject blank starts inactive. Text, Image, AudioSource and Transform blanks
		// are active.
		GameObject blank = Make(name, graphic ? canvas : blanks, null, null, type != typeof(GameObject));
		if (type == typeof(GameObject))
		{
			return blank;
		}
		// A Transform field gets the blank's own transform. Text, Image and AudioSource fields get
		// a new component of that type on the blank.
		return type == typeof(Transform) ? blank.transform : blank.AddComponent(type);
	}
}

/*
 * Scripted play sessions exercise the game's combat, progress, inventory, enchant, quest, save and
 * world rules, and assert on the state they leave behind. Each test starts with NewGame so that no
 * test sees state from another one. The tests then reach objects through Of and Object, put items
 * in place with Give or Catalogue, and drive the game through Do command strings or direct calls.
 * Every expected number is written as the arithmetic that produces it, so a change to a rule shows
 * up as a changed term in that expression.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Damage between the player and enemies.</summary>
public class DamageRules : GameTest
{
	[Fact]
	public void EnemiesTakeAttackOverDefenceTimesTheItem_ScaledByTheirElement()
	{
		NewGame();
		EnemySystem archer = Of<EnemySystem>("Archer");
		// The archer's health is raised so that none of the four hits below can bring it to zero,
		// and each hit is measured from the health it had just before.
		archer.enemyData.enemyHealthAmount = 1000f;
		float Hit(int id)
		{
			float before = archer.enemyData.enemyHealthAmount;
			// An id of 0 sends an empty Item.Data, which gives the bare attack-over-defence hit
			// with no weapon factor: 32 / 20 = 1.6.
			archer.DecreaseHealth(id == 0 ? new Item.Data() : Catalogue(id));
			return before - archer.enemyData.enemyHealthAmount;
		}
		// The element factor multiplies the hit. Against the archer the dagger gives 1.6 × 8 × 1.5
		// = 19.2, the hammer gives 1.6 × 14 × 0.75 = 16.8, and the sword gives the unscaled 16.
		Assert.Equal(32f / 20f * 8f * 1.5f, Hit(Scene.WaterDagger), 3);
		Assert.Equal(32f / 20f * 14f * 0.75f, Hit(Scene.StoneHammer), 3);
		Assert.Equal(32f / 20f * 10f, Hit(Scene.WoodenSword), 3);
		Assert.Equal(32f / 20f, Hit(0), 3);
	}

	[Fact]
	public void ReflectHurtsTheAttacker_AndDrainHealsUpToTheHealthThatWasLeft()
	{
		NewGame();
		Of<ToolSystem>("Boss Spawner 9").SpawnBoss();
		Of<EnemySystem>("Shadow Sythe(Clone)").DecreaseHealth(Catalogue(Scene.WoodenSword));
		// Hitting the boss costs the player 20% of the 16 damage dealt, so health goes from 60 to
		// 56.8.
		Assert.Equal(60f - 32f / 20f * 10f * 0.2f, Stats.playerHealthAmount, 3);

		Stats.playerHealthAmount = 30f;
		Inventory.handedWeaponItem = Catalogue(Scene.WoodenSword);
		Inventory.handedWeaponItem.drainPercent = 25;
		EnemySystem slime = Of<EnemySystem>("Slime");
		slime.DecreaseHealth(Inventory.handedWeaponItem);
		// Each sword hit deals 16, and a drain of 25% heals 4, which takes health from 30 to 34.
		Assert.Equal(30f + 16f * 0.25f, Stats.playerHealthAmount, 3);
		slime.enemyData.enemyHealthAmount = 4f;
		// The slime has only 4 health left, so the drain is taken from those 4 and not from the
		// full 16 hit. Health goes from 34 to 35.
		slime.DecreaseHealth(Inventory.handedWeaponItem);
		Assert.Equal(34f + 4f * 0.25f, Stats.playerHealthAmount, 3);

		Item.Data thorns = Catalogue(Scene.LuckyCharm);
		thorns.reflectPercent = 50;
		Of<BuffSystem>().BuffPlayer(thorns);
		EnemySystem archer = Of<EnemySystem>("Archer");
		// With a reflect of 50%, an incoming hit of 20 (52 / 26 × 10) lowers the player from 35 to
		// 15 and sends 10 back to the archer, whose health goes from 40 to 30.
		Stats.DecreaseHealth(archer.gameObject, 52, 10);
		Assert.Equal(35f - 52f / 26f * 10f, Stats.playerHealthAmount, 3);
		Assert.Equal(40f - 10f, archer.enemyData.enemyHealthAmount, 3);
	}
}

/// <summary>Experience, levels and gold.</summary>
public class ProgressRules : GameTest
{
	[Fact]
	public void ExperienceCarriesAcrossLevels_GetsTheBuffsBonusFloored_AndStopsAtLevel95()
	{
		NewGame();
		// The 200 experience carries across two level-ups and leaves 50 toward a limit of 150 at
		// level 3, and the default stats rise with the level.
		Stats.IncreaseExperience(200);
		Assert.Equal(3, Stats.playerLevel);
		Assert.Equal(50, Stats.playerExperienceAmount);
		Assert.Equal(150, Stats.playerExperienceLimit);
		Assert.Equal(80, Stats.playerHealthLimitDefault);
		Assert.Equal(38, Stats.playerAttackAmountDefault);

		Of<BuffSystem>().BuffPlayer(Catalogue(Scene.LuckyCharm));
		// The buff raises 15 experience to 22, dropping the fraction.
		Stats.IncreaseExperience(15);
		Assert.Equal(50 + 22, Stats.playerExperienceAmount);

		Stats.playerLevel = 94;
		// Reaching level 95 sets the limit to 0 and hides the experience panel. The 500 added
		// afterwards changes neither the level nor the amount.
		Stats.IncreaseExperience(100);
		Assert.Equal(95, Stats.playerLevel);
		Assert.Equal(0, Stats.playerExperienceLimit);
		Assert.False(Stats.playerExperiencePanel.activeSelf);
		Stats.IncreaseExperience(500);
		Assert.Equal(95, Stats.playerLevel);
		Assert.Equal(0, Stats.playerExperienceAmount);
	}

	[Fact]
	public void GoldGetsNoBonusInTheShop_IsCappedAt20Million_AndTheDeathPenaltyStopsAtZero()
	{
		NewGame();
		Of<BuffSystem>().BuffPlayer(Catalogue(Scene.LuckyCharm));
		// Outside the shop the charm raises 100 gold to 150, so the total goes from 650 to 800.
		// With the shop open the same 100 arrives unchanged, giving 900.
		Stats.IncreaseGold(100);
		Assert.Equal(650 + 150, Stats.playerGoldAmount);
		Do("click Player ShopSystem.OpenShop");
		Stats.IncreaseGold(100);
		Assert.Equal(900, Stats.playerGoldAmount);
		// The sum passes the cap, so the amount is clamped to 20,000,000, and the label shows it
		// with thousands separators.
		Stats.IncreaseGold(30000000);
		Assert.Equal(20000000, Stats.playerGoldAmount);
		Assert.Equal("20,000,000", Stats.playerGoldText.text);

		Stats.playerGoldAmount = 30;
		// The death penalty is larger than the 30 gold held, and the amount stops at 0 rather than
		// going negative.
		Do("click Player PlayerSystem.Suicide");
		Assert.Equal(0, Stats.playerGoldAmount);
	}
}

/// <summary>Bags, hand slots, chests, crafting and the shop.</summary>
public class InventoryRules : GameTest
{
	[Fact]
	public void StacksStopAt30ForCompoundsAnd50ForIngredients_BetweenBagHandAndChest()
	{
		NewGame();
		Inventory.compoundItems[0] = Catalogue(Scene.HealthPotion, 20);
		Inventory.compoundItems[1] = Catalogue(Scene.HealthPotion, 25);
		Inventory.compoundItems[2] = Catalogue(Scene.HealthPotion, 30);
		Inventory.ingredientItems[0] = Catalogue(Scene.Wood, 40);
		Inventory.handItems[0] = Catalogue(Scene.Wood, 30);
		Inventory.handItems[1] = Catalogue(Scene.HealthPotion, 10);
		Of<ChestTool>("Chest 0").chestItems[0] = Catalogue(Scene.HealthPotion, 25);
		Do("tap \"Chest 0\"", "click Player PlayerInventory.OpenCategory compounds");

		// The first drag moves 10 potions from slot 0 into slot 1 (20 + 25 meets the cap of 30),
		// leaving 15 behind. Slot 2 is already at 30, so the second drag moves nothing.
		Do("drag \"Inventory Slot 0\" \"Inventory Slot 1\"", "drag \"Inventory Slot 0\" \"Inventory Slot 2\"");
		Assert.Equal(new[] { 15, 30, 30 }, Inventory.compoundItems.Take(3).Select(i => i.itemAmount));
		// Wood caps at 50, so only 20 of the bag's 40 join the 30 in hand, and 20 stay in the bag.
		Do("click Player PlayerInventory.OpenCategory ingredients", "drag \"Inventory Slot 0\" \"Hand Slot 0\"");
		Assert.Equal(20, Inventory.ingredientItems[0].itemAmount);
		Assert.Equal(50, Inventory.handItems[0].itemAmount);
		// The chest's 25 potions take 5 of the hand's 10, reaching the cap of 30.
		Do("drag \"Hand Slot 1\" \"Chest Slot 0\"");
		Assert.Equal(30, Of<ChestTool>("Chest 0").chestItems[0].itemAmount);
		Assert.Equal(5, Inventory.handItems[1].itemAmount);
		// Dropping the 5 potions onto the 50 wood of a different item makes the two slots trade
		// places instead of merging.
		Do("drag \"Hand Slot 1\" \"Hand Slot 0\"");
		Assert.Equal(Scene.HealthPotion, Inventory.handItems[0].itemID);
		Assert.Equal(50, Inventory.handItems[1].itemAmount);
	}

	[Fact]
	public void AddItemFillsTheBagThenTheHand_AndReturnsWhatDidNotFit()
	{
		NewGame();
		for (int i = 0; i < 30; i++)
		{
			Give(Scene.WoodenSword);
		}
		// Thirty swords leave no room for another one, so AddItem returns the whole amount of 1 as
		// not placed.
		Assert.Equal(1, Inventory.AddItem(Catalogue(Scene.WoodenSword)));
		Give(Scene.Wood, 70);
		Assert.Equal(50, Inventory.ingredientItems[0].itemAmount);
		Assert.Equal(20, Inventory.ingredientItems[1].itemAmount);
		// Slots 0 and 1 already hold wood, so the stone fills 22 slots, 2 through 23, at 50 each.
		// The 5 left over are returned.
		Assert.Equal(5, Inventory.AddItem(Catalogue(Scene.Stone, 22 * 50 + 5)));
		Assert.Equal(50, Inventory.ingredientItems[23].itemAmount);
		// A busy inventory refuses the item outright: AddItem returns the full amount and no slot
		// changes.
		Inventory.isInventoryBusy = true;
		Assert.Equal(1, Inventory.AddItem(Catalogue(Scene.HealthPotion)));
		Assert.Equal(0, Inventory.compoundItems[0].itemAmount);
	}

	[Fact]
	public void CraftingCountsBagAndHand_DrainsTheBagFirst_AndConsumesNothingWhenItCannot()
	{
		NewGame();
		Give(Scene.Wood);
		Give(Scene.SlimeJelly);
		Inventory.handItems[0] = Catalogue(Scene.Wood, 3);
		// The recipe takes its wood from the bag first. It uses up the single bag wood, then takes
		// one from the three in hand, which leaves 2.
		Do("click Player CraftingSystem.OpenCrafting", "click Player CraftingSystem.CraftingSlotClickNumber 0", "click Player CraftingSystem.CraftClick");
		Assert.Equal("Wood Club", Inventory.weaponItems[0].itemName);
		Assert.Equal(0, Inventory.ingredientItems[0].itemAmount);
		Assert.Equal(2, Inventory.handItems[0].itemAmount);

		// No jelly is left, so this craft produces nothing and no weapon slot is filled.
		Do("click Player CraftingSystem.CraftClick");
		Assert.Equal(0, Inventory.weaponItems[1].itemAmount);
		Give(Scene.SlimeJelly);
		for (int i = 0; i < 28; i++)
		{
			Give(Scene.WoodenSword);
		}
		// The weapon slots are now full. The craft fails without consuming anything: the hand
		// keeps its 2 wood and the bag keeps its single jelly.
		Do("click Player CraftingSystem.CraftClick");
		Assert.Equal(2, Inventory.handItems[0].itemAmount);
		Assert.Equal(1, Inventory.ingredientItems[0].itemAmount);
	}

	[Fact]
	public void TheShopRefusesAPurchaseWithoutTheGoldOrTheRoom()
	{
		NewGame();
		Stats.playerGoldAmount = 50;
		// Shop slot 0 costs more than 50 gold, so the purchase leaves both the gold and the weapon
		// bag unchanged.
		Do("click Player ShopSystem.OpenShop", "click Player ShopSystem.ShopSlotClickNumber 0", "click Player ShopSystem.ShopClick");
		Assert.Equal(50, Stats.playerGoldAmount);
		Assert.Equal(0, Inventory.weaponItems[0].itemAmount);

		Stats.playerGoldAmount = 1000;
		for (int i = 0; i < 30; i++)
		{
			Give(Scene.WaterDagger);
		}
		// With thirty daggers filling the bags, the purchase is refused even though 1000 gold is
		// enough, and the gold is not charged.
		Do("click Player ShopSystem.ShopClick");
		Assert.Equal(1000, Stats.playerGoldAmount);
		Assert.DoesNotContain(Inventory.weaponItems.Concat(Inventory.handItems), i => i.itemID == Scene.WoodenSword);
	}

	[Fact]
	public void AHandItemIsUsedOnlyByASecondTapWithin0_3Seconds()
	{
		NewGame();
		Inventory.handItems[0] = Catalogue(Scene.HealthPotion, 2);
		Stats.playerHealthAmount = 10f;
		// The 0.35-second wait goes past the 0.3-second window, so the second click counts as a
		// new first tap and nothing is used.
		Do("click Player PlayerUse.PlayerHandClick 0", "wait 0.35", "click Player PlayerUse.PlayerHandClick 0");
		Assert.Equal(2, Inventory.handItems[0].itemAmount);
		// This click follows the previous one within the window, so one potion is used, healing
		// the player from 10 to 30.
		Do("click Player PlayerUse.PlayerHandClick 0");
		Assert.Equal(1, Inventory.handItems[0].itemAmount);
		Assert.Equal(30f, Stats.playerHealthAmount);
	}
}

/// <summary>Enchants on gear, and buffs.</summary>
public class EnchantAndBuffRules : GameTest
{
	[Fact]
	public void AnEnchantAddsItsStonesStats_AndAnEnchantUsedAsABuffGivesFiveTimes_For30Seconds()
	{
		NewGame();
		Give(Scene.LeatherCap);
		Give(Scene.PowerStone);
		Give(Scene.PowerStone);
		// Tapping the cap selects it as the item that the enchant slots apply to.
		Do("click Player PlayerInventory.OpenInventory", "click Player PlayerInventory.OpenCategory armors", "tap \"Inventory Slot 0\"");
		Do("click Player PlayerInventory.OpenCategory tools", "drag \"Inventory Slot 0\" \"Enchant Slot 0\"");
		// Each stone sits in its own tool slot. Enchanting consumes the stone in slot 0, while
		// slot 1 keeps the second stone for use below.
		Assert.Equal(Scene.PowerStone, Inventory.armorItems[0].firstEnchantItem);
		Assert.Equal(0, Inventory.toolItems[0].itemAmount);
		Do("click Player PlayerInventory.OpenCategory armors", "drag \"Inventory Slot 0\" \"Armor Slot 0\"");
		// Wearing the enchanted cap adds the stone's 4 attack on top of the base 32.
		Assert.Equal(32 + 4, Stats.playerAttackAmount);
		Assert.Equal(70, Stats.playerHealthLimit);

		Do("click Player PlayerInventory.OpenCategory tools", "drag \"Inventory Slot 1\" \"Hand Slot 0\"", "click Player PlayerInventory.CloseInventory");
		UseHand(0);
		// Used from the hand as a buff, the stone gives five times its attack (4 × 5 = 20) on top
		// of the 36 already held.
		Assert.Equal(36 + 4 * 5, Stats.playerAttackAmount);
		Assert.Equal("Power Stone icon", Of<BuffSystem>().buffIcon.sprite.name);
		// At 29.9 seconds the buff still holds at 56. After a further 0.2 seconds it has expired,
		// so attack returns to 36 and the icon is cleared.
		Do("wait 29.9");
		Assert.Equal(56, Stats.playerAttackAmount);
		Do("wait 0.2");
		Assert.Equal(36, Stats.playerAttackAmount);
		Assert.Equal("Empty icon", Of<BuffSystem>().buffIcon.sprite.name);

		// From a chest, onto the cap being worn.
		Of<ChestTool>("Chest 0").chestItems[0] = Catalogue(Scene.PowerStone);
		// Tapping a worn armor slot selects the cap directly, and a stone from an open chest can
		// enchant it. Its second slot adds another 4, so attack rises from 36 to 40.
		Do("tap \"Chest 0\"", "tap \"Armor Slot 0\"", "drag \"Chest Slot 0\" \"Enchant Slot 1\"");
		Assert.Equal(Scene.PowerStone, Inventory.wearingArmorItems[0].secondEnchantItem);
		Assert.Equal(40, Stats.playerAttackAmount);
	}
}

/// <summary>Quest progress.</summary>
public class QuestRules : GameTest
{
	[Fact]
	public void KillsCountOnlyForAStartedQuest_AndACollectQuestTakesTheItemsFromBagAndHand()
	{
		NewGame();
		Quests quests = Of<Quests>();
		// The slime dies before quest 19 has been started, so its kill is not counted.
		Do("click Slime EnemySystem.DecreaseHealthByAmount 100");
		Assert.Equal(0, quests.questAmount[19]);
		// The first click on the NPC's quest button shows the quest and the second one starts it,
		// after which a kill counts.
		Do("tap \"Quest NPC 19\"", "click Player Quests.QuestClick", "click Player Quests.QuestClick");
		Do("click \"Slime 2\" EnemySystem.DecreaseHealthByAmount 100");
		Assert.Equal(1, quests.questAmount[19]);
		Assert.False(quests.finishedQuest[19]);

		Give(Scene.SlimeJelly, 2);
		Do("tap \"Quest NPC 20\"", "click Player Quests.QuestClick");
		// Only 2 of the 3 jellies are held, so the quest is not yet complete and the button offers
		// only Close.
		Assert.Equal("2 / 3", quests.questAmountText.text);
		Assert.Equal("Close", quests.questButtonText.text);
		Do("click Player Quests.QuestClick");
		Inventory.handItems[0] = Catalogue(Scene.SlimeJelly, 1);
		// The third jelly is in the hand. Talking to the NPC again completes the quest and removes
		// the jellies from both the bag and the hand.
		Do("tap \"Quest NPC 20\"");
		Assert.True(quests.finishedQuest[20]);
		Assert.Equal("Reward", quests.questButtonText.text);
		Assert.Equal(0, Inventory.ingredientItems[0].itemID);
		Assert.Equal(0, Inventory.handItems[0].itemID);
		// Claiming the reward gives a tool and removes the quest's fence.
		Do("click Player Quests.QuestClick");
		Assert.Equal("Summoning Horn", Inventory.toolItems[0].itemName);
		Assert.Null(Object("Fence 20"));
	}
}

/// <summary>The save file.</summary>
public class SaveRules : GameTest
{
	[Fact]
	public void TheSaveFileBringsBackThePlayerAndTheWorld()
	{
		NewGame();
		Do("click Player Menu.FemaleSelect", "click Player GraphicsControl.ChangeGraphics", "click \"Database Object\" Database.TurnSoundTrackControl");
		Do("drag Joystick 200,300 0.5", "touch Player \"Town3 Entrance\"");
		Stats.IncreaseExperience(60);
		Give(Scene.WoodenSword);
		Inventory.handItems[2] = Catalogue(Scene.Wood, 7);
		Of<ChestTool>("Chest 2").chestItems[4] = Catalogue(Scene.Stone, 9);
		FarmingTool plot = Of<FarmingTool>("Farm Plot 3");
		plot.seedItemID = Scene.AppleSeed;
		plot.plantedFruit = Catalogue(Scene.AppleSeed, 0);
		plot.growTime = 20f;
		plot.growTimer = 30f;
		Of<ToolSystem>("Resource Spot 2").PlaceTool();
		Do("touch \"Attack Range\" \"Breakable 0\"", "click \"Attack Button\" AttackJoystick.Attack");
		Of<ToolSystem>("Boss Spawner 1").CheckKilledAmount();
		Of<ToolSystem>("Boss Spawner 9").FlameCandle(5);
		Quests quests = Of<Quests>();
		quests.startedQuest[19] = true;
		quests.questAmount[19] = 1;
		quests.questAmountNeeded[19] = 2;
		quests.startedQuest[20] = quests.finishedQuest[20] = true;
		// During the 12-second wait before saving, the plot's grow timer falls from 30 to about
		// 18, and that value is what the save stores.
		Do("wait 12", "click Player SaveLoad.SaveGame");
		Vector3 position = PlayerPosition;

		// Reloading the scene discards every live object, so each object checked after loading is
		// fetched again.
		Scene.Load();
		Do("click Player SaveLoad.LoadGame");
		Assert.Equal(position, PlayerPosition);
		Assert.Equal(2, Stats.playerLevel);
		// The 60 experience gained earlier reaches level 2 with 10 left over, and the load
		// restores both.
		Assert.Equal(10, Stats.playerExperienceAmount);
		Assert.Equal("Wooden Sword", Inventory.weaponItems[0].itemName);
		Assert.Equal(7, Inventory.handItems[2].itemAmount);
		Assert.Equal(9, Of<ChestTool>("Chest 2").chestItems[4].itemAmount);
		plot = Of<FarmingTool>("Farm Plot 3");
		Assert.Equal(Scene.AppleSeed, plot.seedItemID);
		Assert.Equal(20f, plot.growTime);
		Assert.InRange(plot.growTimer, 17.9f, 18f);
		Assert.True(Object("Town3 Button").activeSelf);
		Assert.False(Of<SphereCollider>("Town3 Entrance").enabled);
		Assert.Equal(1, Of<SaveLoad>().recourceTools[2].recourseItem.itemAmount);
		Assert.Equal(0, Object("Breakable Spawn 0").transform.childCount);
		Assert.Equal(1, Object("Breakable Spawn 1").transform.childCount);
		Assert.Equal(1, Of<ToolSystem>("Boss Spawner 1").totalAmount);
		Assert.True(Of<ToolSystem>("Boss Spawner 9").candles[5]);
		quests = Of<Quests>();
		Assert.Equal(1, quests.questAmount[19]);
		Assert.Equal(2, quests.questAmountNeeded[19]);
		Assert.Null(Object("Fence 20"));
		Assert.Equal("Female", Of<Menu>().selectedPlayer);
		Assert.Equal("Quality: Medium", Of<GraphicsControl>().graphicsText.text);
		Assert.Equal("Music : Off", Of<Database>("Database Object").soundTrackText.text);
	}
}

/// <summary>Bosses, and what full bags leave behind.</summary>
public class WorldRules : GameTest
{
	[Fact]
	public void ABossComesAtTheKillCount_AndFromTheOfferedItemOnly()
	{
		// Both slimes are pointed at one counter, so their kills add up in the same place.
		NewGame();
		ToolSystem killCount = Of<ToolSystem>("Boss Spawner 1");
		Of<EnemySystem>("Slime").killedAmountCounter = killCount.gameObject;
		Of<EnemySystem>("Slime 2").killedAmountCounter = killCount.gameObject;
		Do("click Slime EnemySystem.DecreaseHealthByAmount 100");
		Assert.Equal(1, killCount.totalAmount);
		Assert.False(killCount.spawnedBoss);
		// The second kill reaches the count, so the boss spawns and the counter resets to 0.
		Do("click \"Slime 2\" EnemySystem.DecreaseHealthByAmount 100");
		Assert.True(killCount.spawnedBoss);
		Assert.Equal(0, killCount.totalAmount);
		Assert.NotNull(Object("Dual Cannon(Clone)"));

		Inventory.handItems[0] = Catalogue(Scene.Stone, 5);
		Inventory.handItems[1] = Catalogue(Scene.SlimeJelly, 3);
		Inventory.handItems[2] = Catalogue(Scene.SlimeJelly, 2);
		Do("touch \"Attack Range\" \"Boss Spawner 2\"");
		// The spawner ignores stone and keeps none of it. It takes all three jellies, which is not
		// enough yet, and the two more from hand slot 2 are what spawn the boss.
		UseHand(0);
		UseHand(1);
		ToolSystem offering = Of<ToolSystem>("Boss Spawner 2");
		Assert.Equal(5, Inventory.handItems[0].itemAmount);
		Assert.Equal(0, Inventory.handItems[1].itemAmount);
		Assert.Equal(3, offering.totalAmount);
		Assert.False(offering.spawnedBoss);
		UseHand(2);
		Assert.True(offering.spawnedBoss);
		Do("wait 0.1");
		Assert.Equal(Enemy.enemyTypes.range, Of<EnemySystem>("Tower King(Clone)").enemyData.enemyType);
		// The boss switches from ranged to close attacks once it is next to the player.
		Object("Tower King(Clone)").transform.position = PlayerPosition + Vector3.right;
		Do("wait 0.1");
		Assert.Equal(Enemy.enemyTypes.close, Of<EnemySystem>("Tower King(Clone)").enemyData.enemyType);
	}

	[Fact]
	public void BreakablesTakeOnlyTheirWeaponType_AndArrowsBreakOnlyThoseThatNeedNone()
	{
		NewGame();
		BreakableTool wood = Of<BreakableTool>("Breakable 1");
		Do("touch \"Attack Range\" \"Breakable 1\"");
		Inventory.handedWeaponItem = Catalogue(Scene.StoneHammer);
		Do("click \"Attack Button\" AttackJoystick.Attack");
		// The hammer does not match this breakable's weapon type, so its health stays at 20. The
		// axe then lowers it to 8.
		Assert.Equal(20f, wood.healthAmount);
		Inventory.handedWeaponItem = Catalogue(Scene.IronAxe);
		Do("wait 0.6", "click \"Attack Button\" AttackJoystick.Attack");
		Assert.Equal(8f, wood.healthAmount);

		Inventory.handedWeaponItem = Catalogue(Scene.HuntingBow);
		Inventory.handItems[0] = Catalogue(Scene.ArrowItem, 10);
		// An arrow hit leaves this breakable's health unchanged, but it destroys Breakable 3.
		Do("wait 0.6", "click \"Attack Button\" AttackJoystick.Attack", "wait 0.1", "hit Arrow(Clone) \"Breakable 1\"");
		Assert.Equal(8f, wood.healthAmount);
		Do("wait 1", "click \"Attack Button\" AttackJoystick.Attack", "wait 0.1", "hit Arrow(Clone) \"Breakable 3\"");
		Assert.Equal(0, Object("Breakable Spawn 3").transform.childCount);
	}

	[Fact]
	public void FullBagsLeaveFruitOnThePlot_DropItOnRemove_AndLeaveResourcesOnTheTool()
	{
		NewGame();
		// Filling every ingredient slot with stone and every weapon slot with swords leaves no
		// room for the fruit or the resource.
		Give(Scene.Stone, 24 * 50);
		for (int i = 0; i < 30; i++)
		{
			Give(Scene.WoodenSword);
		}
		FarmingTool plot = Of<FarmingTool>("Farm Plot 0");
		plot.seedItemID = Scene.AppleSeed;
		plot.plantedFruit = Catalogue(Scene.AppleSeed, 1);
		// The harvest finds no room, so the fruit stays on the plot.
		Do("tap \"Farm Plot 0\"", "click Player FarmingSystem.FruitClick", "click Player FarmingSystem.FarmClick");
		Assert.Equal(1, plot.plantedFruit.itemAmount);
		// Removing the seed clears the plot even though the bags are full, and drops the seed into
		// the world as an item.
		Do("click Player FarmingSystem.SeedClick", "click Player FarmingSystem.FarmClick");
		Assert.Equal(0, plot.seedItemID);
		Assert.True(Of<ItemSystem>("Apple Seed(Clone)").isThisItemDrop);
		Do("click Player FarmingSystem.CloseFarm", "click Player PlayerInventory.CloseInventory");

		Of<ToolSystem>("Resource Spot 0").PlaceTool();
		RecourseTool tool = Of<SaveLoad>().recourceTools[0];
		tool.recourseItem.itemAmount = 3;
		// With no room in the bags, collecting leaves all 3 resources on the tool.
		Do("tap \"Lumber Tool(Clone)\"", "click Player RecourseSystem.CollectClick");
		Assert.Equal(3, tool.recourseItem.itemAmount);
	}
}

/*
 * Plays the game end to end, one test per feature, by passing command strings such as wait, click,
 * drag, touch, tap and hit to Do. It then checks component fields, object states and the player's
 * position. host.Run runs a single command and returns its reply, which these tests expect to
 * start with error when the command cannot be carried out. The gold figures agree across tests: a
 * new game holds 650, a Wooden Sword costs 100 and sells for 50, each slime pays 25, and dying or
 * suicide costs 50.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, driven as a player drives it.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Menu_FadesTheIntro_SelectsTheCharacter_OpensLinks_StartsInTown1_AndExits()
	{
		Do("wait 3");
		// Three seconds in, the intro background's red channel is already above 0.9.
		Assert.True(Of<Menu>().lanbevioBackground.color.r > 0.9f);
		Do("wait 4");
		Assert.True(Object("Game Background").activeSelf);
		Do("wait 4.5");
		// This is compared with == rather than Assert.Null. The field still holds the destroyed
		// object, and only UnityEngine.Object's operator counts a destroyed object as null.
		Assert.True(Of<Menu>().blackBackground == null);

		Do("click Player Menu.FemaleSelect");
		Assert.Equal("Female", Of<Menu>().selectedPlayer);
		Assert.Equal("Female icon", Of<Menu>().playerProfileIcon.sprite.name);
		Assert.True(Object("Female").activeSelf && !Object("Male").activeSelf);

		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured so that the line printed when a link is opened can be
		// checked. The previous writer is put back before asserting.
		Console.SetOut(printed);
		Do("click Player Menu.LinksPanel", "click Player Menu.Website");
		Console.SetOut(console);
		Assert.Contains("open URL: http://examplestudio.example", printed.ToString());

		Do("click Player Menu.Back", "click Player Menu.NewGame");
		Assert.True(Object("Confirm Panel").activeSelf);
		Do("click Player Menu.StartNewGame");
		Assert.Null(Object("Start Menu Panel"));
		Assert.True(Object("Controller Panel").activeSelf && Object("Main Camera").activeSelf);
		Assert.Equal(Scene.Town1, PlayerPosition);
		Assert.Equal("Female Hand", Inventory.playerHand.name);

		Do("click Player Menu.ExitGame");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SaveAndContinue_WritesTheFile_ShowsTheSavingPanel_AndLoadsIntoTheGame()
	{
		Do("click Player Menu.FemaleSelect");
		NewGame();
		Do("click Player ShopSystem.OpenShop", "click Player ShopSystem.ShopSlotClickNumber 0", "click Player ShopSystem.ShopClick");
		Do("drag \"Inventory Slot 0\" \"Weapon Slot\"", "click Player SaveLoad.SaveGame");
		Assert.True(File.Exists(Path.Combine(dataPath, "puppet.sav")));
		Assert.True(Object("Saving Panel").activeSelf);
		Do("wait 2");
		Assert.False(Object("Saving Panel").activeSelf);

		Scene.Load();
		Do("click Player SaveLoad.LoadGame");
		// 650 − 100 for the bought sword gives 550, so this value and the equipped sword can only
		// have come back through LoadGame.
		Assert.Equal(550, Stats.playerGoldAmount);
		Assert.Equal("Wooden Sword", Inventory.handedWeaponItem.itemName);
		// The sword is placed under the female hand only, matching the character selected at the
		// start.
		Assert.Equal(1, Object("Female Hand").transform.childCount);
		Assert.Equal(0, Object("Male Hand").transform.childCount);
		Assert.Null(Object("Start Menu Panel"));
		Assert.True(Object("Controller Panel").activeSelf);
	}

	[Fact]
	public void Options_OpenAndClose_ShowTheMap_CycleQuality_SwitchMusic_AndSuicideRespawnsInTown1()
	{
		NewGame();
		Do("click Player Menu.OpenMenu");
		Assert.True(Object("Options Panel").activeSelf);
		Assert.False(Inventory.canOpenPanels);
		Do("click Player GraphicsControl.ChangeGraphics");
		Assert.Equal("Quality: Medium", Of<GraphicsControl>().graphicsText.text);
		// The Medium step also sets the screen width to 960.
		Assert.Equal(960, Screen.width);
		// Two more clicks bring the cycle round to High.
		Do("click Player GraphicsControl.ChangeGraphics", "click Player GraphicsControl.ChangeGraphics");
		Assert.Equal("Quality: High", Of<GraphicsControl>().graphicsText.text);
		Do("click \"Database Object\" Database.TurnSoundTrackControl");
		Assert.Equal("Music : Off", Of<Database>("Database Object").soundTrackText.text);
		Assert.False(Of<Database>("Database Object").soundTrackSource.isPlaying);
		Do("click Player Menu.CloseMenu");
		Assert.False(Object("Options Panel").activeSelf);
		Assert.True(Object("Controller Panel").activeSelf);

		Do("drag Joystick 200,300 1", "click Player Menu.OpenMap");
		// The marker's y is half the player's z, checked to two decimal places after a drag that
		// moved the player away from the start.
		Assert.Equal(PlayerPosition.z / 2f, Of<MapSystem>("Map Marker").GetComponent<UnityEngine.UI.Image>().rectTransform.anchoredPosition.y, 2);
		Do("click Player Menu.CloseMenu", "click Player Menu.OpenMenu", "click Player Menu.OpenSuicide", "click Player PlayerSystem.Suicide");
		Assert.Equal(Scene.Town1, PlayerPosition);
		// Suicide leaves the player in Town1 with 30 health and 650 − 50 = 600 gold.
		Assert.Equal(30f, Stats.playerHealthAmount);
		Assert.Equal(600, Stats.playerGoldAmount);
	}

	[Fact]
	public void Joystick_MovesThePlayerAtItsSpeed_AndTheCameraFollows()
	{
		NewGame();
		Do("drag Joystick 200,300 1");
		// Dragging to 200,300 for one second moves the player 12 along z. Dragging to 300,200 for
		// half a second then moves it 6 along x, so both drags work out at 12 units a second.
		Assert.True(Vector3.Distance(Scene.Town1 + new Vector3(0f, 0f, 12f), PlayerPosition) < 0.01f);
		Do("drag Joystick 300,200 0.5");
		Assert.True(Vector3.Distance(Scene.Town1 + new Vector3(6f, 0f, 12f), PlayerPosition) < 0.01f);
		// The camera stays about 25 above the player and 12 behind it, within one unit.
		Assert.True(Vector3.Distance(Object("Main Camera").transform.position, PlayerPosition + new Vector3(0f, 25f, -12f)) < 1f);
		Do("click Player PlayerInventory.OpenInventory");
		// While the inventory is open the joystick is hidden, so the drag is refused with this
		// reply.
		Assert.Equal("error: Joystick is hidden", host.Run("drag Joystick 200,300 1"));
	}

	[Fact]
	public void Attack_PunchesWithoutAWeapon_AndABowSpendsAnArrowThatHitsOnce()
	{
		NewGame();
		Do("touch \"Attack Range\" Slime", "click \"Attack Button\" AttackJoystick.Attack");
		// The punch takes 32 / 20 = 1.6 from the slime's 40, leaving 38.4.
		Assert.Equal(40f - 32f / 20f, Of<EnemySystem>("Slime").enemyData.enemyHealthAmount, 3);

		Give(Scene.HuntingBow);
		Give(Scene.ArrowItem, 10);
		ToHand("compounds", 0);
		Do("click Player PlayerInventory.OpenInventory", "click Player PlayerInventory.OpenCategory weapons", "drag \"Inventory Slot 0\" \"Weapon Slot\"", "click Player PlayerInventory.CloseInventory");
		Do("click \"Attack Button\" AttackJoystick.Attack");
		// The shot spends one of the 10 arrows given above.
		Assert.Equal(9, Inventory.handItems[0].itemAmount);
		// The hit is refused both before the 0.1-second wait and after the first hit, so the arrow
		// lands once.
		Assert.StartsWith("error", host.Run("hit Arrow(Clone) Slime"));
		Do("wait 0.1", "hit Arrow(Clone) Slime");
		Assert.StartsWith("error", host.Run("hit Arrow(Clone) Slime"));
		// 38.4 − 36 / 20 × 9 = 22.2. The arrow's damage is counted from 38.4, the health left
		// after the punch.
		Assert.Equal(38.4f - 36f / 20f * 9f, Of<EnemySystem>("Slime").enemyData.enemyHealthAmount, 3);
	}

	[Fact]
	public void HandSlots_DoubleTapHeals_Equips_OpensTeleport_AndThrowsABomb()
	{
		NewGame();
		Give(Scene.HealthPotion);
		Give(Scene.TeleportScroll);
		Give(Scene.BombItem);
		Give(Scene.WoodenSword);
		ToHand("compounds", 0, 1, 2);
		ToHand("weapons", 3);
		Assert.Equal("Health Potion icon", Of<PlayerController>().handIcons[0].sprite.name);
		Stats.DecreaseHealthByAmount(30f);

		UseHand(0);
		// After the 30 damage above, the only potion brings health to 50 and empties its slot to
		// item ID 0.
		Assert.Equal(50f, Stats.playerHealthAmount);
		Assert.Equal(0, Inventory.handItems[0].itemID);
		UseHand(3);
		Assert.Equal("Wooden Sword", Inventory.handedWeaponItem.itemName);
		Assert.Equal(0, Inventory.handItems[3].itemAmount);
		// The scroll only opens the panel here. It is spent, going from 1 to 0, when the teleport
		// starts.
		UseHand(1);
		Assert.True(Object("Teleport Panel").activeSelf);
		Assert.Equal(1, Inventory.handItems[1].itemAmount);
		Do("click Player PlayerUse.StartTeleporting Town2");
		Assert.Equal(new Vector3(124f, 47f, 481f), PlayerPosition);
		Assert.Equal(0, Inventory.handItems[1].itemAmount);
		UseHand(2);
		Assert.Equal(25, Of<Bomb>("Bomb(Clone)").damageAmount);
		// An enemy in the bomb's reach that dies and is gone before it lands is passed over.
		Do("touch Bomb(Clone) Slime", "touch Bomb(Clone) \"Slime 2\"", "click Slime EnemySystem.DecreaseHealthByAmount 100");
		// Gold is read after the kill, so this check shows that the bomb pays nothing for the
		// slime already gone.
		int gold = Stats.playerGoldAmount;
		float health = Of<EnemySystem>("Slime 2").enemyData.enemyHealthAmount;
		Do("wait 0.3", "hit Bomb(Clone) Ground");
		Assert.Equal(gold, Stats.playerGoldAmount);
		// Slime 2 loses exactly the bomb's 25.
		Assert.Equal(health - 25f, Of<EnemySystem>("Slime 2").enemyData.enemyHealthAmount);
		Assert.NotNull(Object("Explosion(Clone)"));

		// A stat buff that also gives a percent is one use.
		Inventory.handItems[4] = Catalogue(Scene.StrengthElixir, 2);
		Inventory.handItems[4].goldPercent = 50;
		UseHand(4);
		Assert.Equal(1, Inventory.handItems[4].itemAmount);
	}

	[Fact]
	public void Inventory_ShowsCategoriesAndDetails_EquipsArmorAndWeapon_AndTrashesToTheGround()
	{
		NewGame();
		Give(Scene.LeatherCap);
		Give(Scene.WoodenSword);
		Do("click Player PlayerInventory.OpenInventory", "click Player PlayerInventory.OpenCategory armors");
		Assert.True(Inventory.inventoryCategorySelectionObject[1].activeSelf);
		Assert.Equal("Leather Cap icon", Inventory.inventoryIcons[0].sprite.name);
		Do("tap \"Inventory Slot 0\"");
		Assert.Equal("Leather Cap", Inventory.itemInformationNameText.text);
		Do("drag \"Inventory Slot 0\" \"Armor Slot 0\"");
		// The cap lifts the health limit to 70 and defence to 31.
		Assert.Equal(70, Stats.playerHealthLimit);
		Assert.Equal(31, Stats.playerDefenceAmount);

		Do("click Player PlayerInventory.OpenCategory weapons", "drag \"Inventory Slot 0\" \"Weapon Slot\"");
		// The sword raises attack from 32 to 37 and puts one child under the player's hand.
		// Trashing it undoes both and leaves a drop on the ground.
		Assert.Equal(37, Stats.playerAttackAmount);
		Assert.Equal(1, Inventory.playerHand.childCount);
		Do("drag \"Weapon Slot\" \"Trash Slot\"");
		Assert.Equal(32, Stats.playerAttackAmount);
		Assert.Equal(0, Inventory.playerHand.childCount);
		Assert.True(Of<ItemSystem>("Wooden Sword(Clone)").isThisItemDrop);
	}

	[Fact]
	public void Drops_SettleAndFlyToThePlayerNearby()
	{
		NewGame();
		Do("touch \"Attack Range\" \"Breakable 0\"", "click \"Attack Button\" AttackJoystick.Attack");
		// Breaking it empties its spawn point and leaves an Apple Seed drop. A second later the
		// drop has become two seeds in the inventory and the drop object is gone.
		Assert.Equal(0, Object("Breakable Spawn 0").transform.childCount);
		Assert.NotNull(Object("Apple Seed(Clone)"));
		Do("wait 1");
		Assert.Equal("Apple Seed", Inventory.ingredientItems[0].itemName);
		Assert.Equal(2, Inventory.ingredientItems[0].itemAmount);
		Assert.Null(Object("Apple Seed(Clone)"));
	}

	[Fact]
	public void Chest_KeepsWhatIsPutInIt_AndGivesItBack()
	{
		NewGame();
		Give(Scene.WoodenSword);
		Do("tap \"Chest 0\"", "drag \"Inventory Slot 0\" \"Chest Slot 5\"");
		Assert.Equal("Wooden Sword", Of<ChestTool>("Chest 0").chestItems[5].itemName);
		// Moving the sword into the chest empties its inventory slot.
		Assert.Equal(0, Inventory.weaponItems[0].itemAmount);
		Do("click Player ChestSystem.CloseChest", "click Player PlayerInventory.CloseInventory", "tap \"Chest 0\"");
		// After closing and reopening, the chest still shows the sword in slot 5.
		Assert.Equal("Wooden Sword icon", Of<ChestSystem>().chestIcons[5].sprite.name);
		Do("drag \"Chest Slot 5\" \"Inventory Slot 2\"");
		Assert.Equal("Wooden Sword", Inventory.weaponItems[2].itemName);
		Assert.Equal(0, Of<ChestTool>("Chest 0").chestItems[5].itemAmount);
	}

	[Fact]
	public void Crafting_ShowsTheRecipe_AndMakesTheProductFromTheIngredients()
	{
		NewGame();
		Give(Scene.Wood, 2);
		Give(Scene.SlimeJelly);
		Do("click Player CraftingSystem.OpenCrafting", "click Player CraftingSystem.CraftingSlotClickNumber 0", "click Player CraftingSystem.RecipeClick");
		// The recipe asks for 2 of its first ingredient. Crafting then uses up both stacks given
		// above, the 2 Wood and the 1 Slime Jelly.
		Assert.Equal("2", Of<CraftingSystem>().itemRecipeAmount[0].text);
		Do("click Player CraftingSystem.CraftClick");
		Assert.Equal("Wood Club", Inventory.weaponItems[0].itemName);
		Assert.Equal(0, Inventory.ingredientItems[0].itemAmount);
		Assert.Equal(0, Inventory.ingredientItems[1].itemAmount);
	}

	[Fact]
	public void Farming_PlantsASeed_ThatRipens_IsCollected_AndIsRemoved()
	{
		NewGame();
		Give(Scene.AppleSeed, 2);
		Do("tap \"Farm Plot 0\"", "click Player PlayerInventory.OpenCategory ingredients", "tap \"Inventory Slot 0\"");
		Assert.Equal("Plant", Inventory.itemFarmText.text);
		Do("click Player FarmingSystem.FarmClick");
		FarmingTool plot = Of<FarmingTool>("Farm Plot 0");
		Assert.Equal(Scene.AppleSeed, plot.seedItemID);
		Assert.Equal(1, plot.farmingLevel);
		// Planting spends one of the two seeds and sets the plot to level 1. Twenty seconds later
		// it reaches level 2.
		Assert.Equal(1, Inventory.ingredientItems[0].itemAmount);
		Do("wait 20");
		Assert.Equal(2, plot.farmingLevel);
		Do("click Player FarmingSystem.FruitClick", "click Player FarmingSystem.FarmClick");
		// Collecting the fruit brings the seed stack from 1 back to 2.
		Assert.Equal(2, Inventory.ingredientItems[0].itemAmount);
		Do("click Player FarmingSystem.SeedClick");
		// With the seed selected, the button offers Remove, which returns the plot to seed 0 and
		// level 0.
		Assert.Equal("Remove", Inventory.itemFarmText.text);
		Do("click Player FarmingSystem.FarmClick");
		Assert.Equal(0, plot.seedItemID);
		Assert.Equal(0, plot.farmingLevel);
	}

	[Fact]
	public void Shop_BuysWithGold_AndSellsOneUnitBack()
	{
		NewGame();
		Do("click Player ShopSystem.OpenShop", "click Player ShopSystem.ShopSlotClickNumber 0");
		Assert.Equal("Buy", Inventory.itemShopText.text);
		Do("click Player ShopSystem.ShopClick");
		Assert.Equal(550, Stats.playerGoldAmount);
		Assert.Equal("Wooden Sword", Inventory.weaponItems[0].itemName);
		Do("tap \"Inventory Slot 0\"");
		Assert.Equal("Sell", Inventory.itemShopText.text);
		Do("click Player ShopSystem.ShopClick");
		// Selling one unit back returns 50, so gold goes from 550 to 600.
		Assert.Equal(600, Stats.playerGoldAmount);
		Assert.Equal(0, Inventory.weaponItems[0].itemAmount);
	}

	[Fact]
	public void Resources_APlacedToolGrowsWood_ThatIsCollected()
	{
		NewGame();
		Give(Scene.LumberKit);
		ToHand("tools", 0);
		Do("touch \"Attack Range\" \"Resource Spot 0\"", "touch \"Attack Range\" \"Resource Spot 1\"");
		UseHand(0);
		// Both resource spots are in reach, but placing the kit uses up only spot 0.
		Assert.Null(Object("Resource Spot 0"));
		Assert.NotNull(Object("Resource Spot 1"));
		Assert.Equal(0, Inventory.handItems[0].itemID);
		RecourseTool tool = Of<SaveLoad>().recourceTools[0];
		Assert.Equal("Lumber Tool(Clone)", tool.name);
		Do("wait 20");
		// After 20 seconds the tool holds 2 Wood. All of it fits in the inventory, which leaves 0
		// on the tool.
		Assert.Equal(2, tool.recourseItem.itemAmount);
		Do("tap \"Lumber Tool(Clone)\"", "click Player RecourseSystem.RecourseClick", "click Player RecourseSystem.CollectClick");
		Assert.Equal("Wood", Inventory.ingredientItems[0].itemName);
		Assert.Equal(2, Inventory.ingredientItems[0].itemAmount);
		Assert.Equal(0, tool.recourseItem.itemAmount);
	}

	[Fact]
	public void Quest_IsAccepted_FinishedByKills_Rewarded_AndOpensTheFence()
	{
		NewGame();
		Do("tap \"Quest NPC 19\"");
		Assert.Equal("Accept", Of<Quests>().questButtonText.text);
		Do("click Player Quests.QuestClick", "click Player Quests.QuestClick");
		// After the second click canOpenPanels is true again, so other panels can open.
		Assert.True(Inventory.canOpenPanels);
		Do("click Slime EnemySystem.DecreaseHealthByAmount 100", "click \"Slime 2\" EnemySystem.DecreaseHealthByAmount 100");
		Do("tap \"Quest NPC 19\"");
		Assert.Equal("2 / 2", Of<Quests>().questAmountText.text);
		Assert.Equal("Reward", Of<Quests>().questButtonText.text);
		Do("click Player Quests.QuestClick");
		// 650 starting gold, plus 25 for each of the two slimes and 100 as the quest reward, makes
		// 800.
		Assert.Equal(650 + 25 + 25 + 100, Stats.playerGoldAmount);
		Assert.Equal("Leather Boots", Inventory.armorItems[0].itemName);
		Assert.True(Of<Quests>().questIsDone[19]);
		Assert.Null(Object("Fence 19 West"));
		// Fence 19 West is gone, and two Open Fence clones stand in the scene.
		Assert.Equal(2, Engine.SceneObjects().Count(o => o.name == "Open Fence(Clone)"));
		Do("tap \"Quest NPC 19\"");
		// Tapping the NPC after the reward no longer opens the quest panel.
		Assert.False(Of<Quests>().questPanel.activeSelf);
	}

	[Fact]
	public void Enemies_Spawn_Chase_HitThePlayerInReach_AndDieWithRewards()
	{
		NewGame();
		float distance = Vector3.Distance(Object("Slime").transform.position, PlayerPosition);
		Do("touch Player Slime", "wait 5");
		// Within 5 seconds the slime has come closer and has taken health from the player.
		Assert.True(Vector3.Distance(Object("Slime").transform.position, PlayerPosition) < distance);
		Assert.True(Stats.playerHealthAmount < 60f);
		Do("click Slime EnemySystem.DecreaseHealthByAmount 100");
		Assert.Equal("30", Stats.playerExperienceText.text);
		// Killing the slime gives 30 experience and 25 gold, taking gold from 650 to 675, and it
		// drops Slime Jelly. Fifteen seconds later the spawner holds one enemy again.
		Assert.Equal(675, Stats.playerGoldAmount);
		Assert.NotNull(Object("Slime Jelly(Clone)"));
		Do("wait 15");
		Assert.Single(Of<EnemySpawner>("Enemy Spawner").enemyObjects);
	}

	[Fact]
	public void Bosses_AreSummonedByPlay_AndTheirEightCandlesBringTheShadowSythe_WhoseDeathPutsThemOut()
	{
		NewGame();
		// Spot 1 counts kills, 0 takes the horn, 2, 5 and 6 offerings, 3, 4, 7 and 8 keep their boss up.
		Do("wait 20.1", "click \"Bouncing Mushroom(Clone)\" EnemySystem.DecreaseHealthByAmount 100");
		Do("wait 20.1", "click \"Bouncing Mushroom(Clone)\" EnemySystem.DecreaseHealthByAmount 100");
		Give(Scene.SummoningHorn);
		ToHand("tools", 0);
		Give(Scene.SlimeJelly, 5);
		Give(Scene.AppleSeed, 5);
		Give(Scene.Wood, 5);
		ToHand("ingredients", 1, 2, 3);
		foreach (int spot in new[] { 0, 2, 5, 6 })
		{
			Do($"touch \"Attack Range\" \"Boss Spawner {spot}\"");
		}
		// Hand slots 0 to 3 hold the horn and the three offerings and are used in that order.
		for (int hand = 0; hand < 4; hand++)
		{
			UseHand(hand);
		}
		// The horn raises the Gaint Mushroom at Boss Spawn Point 0 and is used up.
		Assert.True(Vector3.Distance(Object("Boss Spawn Point 0").transform.position, Object("Gaint Mushroom(Clone)").transform.position) < 1f);
		Assert.Equal(0, Inventory.handItems[0].itemAmount);

		ToolSystem candles = Of<ToolSystem>("Boss Spawner 9");
		// Killing boss i + 1 of the database's Bosses lights candle i of Boss Spawner 9. That
		// spawner raises its own boss only after all eight candles are lit.
		for (int i = 0; i < 8; i++)
		{
			Assert.True(Of<ToolSystem>("Boss Spawner " + i).spawnedBoss, "spot " + i);
			Assert.False(candles.spawnedBoss);
			Do($"click \"{Of<Database>("Database Object").Bosses[i + 1].name}(Clone)\" EnemySystem.DecreaseHealthByAmount 1000");
			Assert.True(candles.candles[i]);
		}
		Assert.True(candles.spawnedBoss);
		Assert.Equal(8, Engine.SceneObjects().Count(o => o.name == "Blue Flame(Clone)"));
		Assert.Equal(1, Engine.SceneObjects().Count(o => o.name == "Ocean Dragon(Clone)"));

		Do("click \"Shadow Sythe(Clone)\" EnemySystem.DecreaseHealthByAmount 1000");
		// Killing the Shadow Sythe puts out every candle and removes the Blue Flame clones.
		Assert.DoesNotContain(true, candles.candles);
		Assert.Null(Object("Blue Flame(Clone)"));
	}

	[Fact]
	public void TownEntrance_UnlocksItsTown_AndTeleportingThereChangesTheMusic()
	{
		NewGame();
		Do("touch Player \"Town2 Entrance\"");
		Assert.True(Object("Town2 Button").activeSelf);
		// Reaching the entrance shows the Town2 button and turns off the entrance's collider.
		Assert.False(Of<SphereCollider>("Town2 Entrance").enabled);
		Do("click Player PlayerUse.StartTeleporting Town2", "wait 1");
		Assert.Equal(new Vector3(124f, 47f, 481f), PlayerPosition);
		Assert.Equal("Soundtrack 1", Of<Database>("Database Object").soundTrackSource.clip.name);
	}

	[Fact]
	public void Death_TeleportsToTown1_With30HealthAnd50GoldLess_AndKeepsACancelledScroll()
	{
		NewGame();
		Give(Scene.TeleportScroll);
		ToHand("compounds", 0);
		UseHand(0);
		Do("click Player PlayerInventory.CloseTeleport");
		Do("drag Joystick 200,300 1", "touch Player Slime");
		// This allows up to 40 half-second waits, 20 seconds in all. The loop stops once the
		// player's z is back at Town1's after dying.
		for (int i = 0; i < 40 && PlayerPosition.z > Scene.Town1.z; i++)
		{
			Do("wait 0.5");
		}
		Assert.Equal(Scene.Town1, PlayerPosition);
		Assert.Equal(30f, Stats.playerHealthAmount);
		Assert.Equal(600, Stats.playerGoldAmount);
		// The scroll whose teleport was cancelled is still in its hand slot.
		Assert.Equal(1, Inventory.handItems[0].itemAmount);
	}
}

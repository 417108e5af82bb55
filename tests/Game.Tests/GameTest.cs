using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is global to the engine stand-in, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh from the scene of example/, at its start menu, and drives it
/// through the host's commands; its save file goes to a folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly Host host = new Host();
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		Scene.Load();
	}

	public void Dispose()
	{
		if (Directory.Exists(dataPath))
		{
			Directory.Delete(dataPath, true);
		}
	}

	/// <summary>Runs host commands, none of which may fail.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			string result = host.Run(command);
			Assert.False(result.StartsWith("error"), command + " -> " + result);
		}
	}

	protected static GameObject Object(string name) => Engine.SceneObjects().FirstOrDefault(o => o.name == name);

	protected static T Of<T>(string name = "Player") => Object(name).GetComponent<T>();

	protected static PlayerSystem Stats => Of<PlayerSystem>();

	protected static PlayerInventory Inventory => Of<PlayerInventory>();

	protected static Vector3 PlayerPosition => Object("Player").transform.position;

	protected void NewGame() => Do("click Player Menu.NewGame", "click Player Menu.StartNewGame");

	/// <summary>The catalogue's data of an item, as a pickup of it holds.</summary>
	protected static Item.Data Catalogue(int id, int amount = 1)
	{
		Item.Data data = Of<Database>("Database Object").itemObjects[id].GetComponent<ItemSystem>().itemData;
		data.itemAmount = amount;
		return data;
	}

	/// <summary>Puts items into the bags as a pickup does; all must fit.</summary>
	protected static void Give(int id, int amount = 1) => Assert.Equal(0, Inventory.AddItem(Catalogue(id, amount)));

	/// <summary>Moves the open bag page's first slots onto the hand slots, in order.</summary>
	protected void ToHand(string category, params int[] handSlots)
	{
		Do("click Player PlayerInventory.OpenInventory", "click Player PlayerInventory.OpenCategory " + category);
		for (int i = 0; i < handSlots.Length; i++)
		{
			Do($"drag \"Inventory Slot {i}\" \"Hand Slot {handSlots[i]}\"");
		}
		Do("click Player PlayerInventory.CloseInventory");
	}

	/// <summary>Two taps on a hand button within 0.3 seconds use its item.</summary>
	protected void UseHand(int slot) => Do("click Player PlayerUse.PlayerHandClick " + slot, "click Player PlayerUse.PlayerHandClick " + slot);
}

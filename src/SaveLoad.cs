/*
 * Saves and restores one game session in a single binary file, puppet.sav, under the persistent
 * data path. SaveGame copies the player's stats, inventory, quests, graphics level, farm plots,
 * chests, teleport unlocks, resource spots, soundtrack, breakables, boss spawners, candles and
 * chosen character into a SaveManager and serializes it with BinaryFormatter. LoadGame reads the
 * file back into the same components and then calls their refresh methods. The fixed loop counts
 * must match both the inspector arrays and the SaveManager array sizes. After a save, savingTimer
 * keeps the saving panel visible for 2 s until Update hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveLoad : MonoBehaviour {
	private Database database;
	private BreakableSpawner breakableSpawner;
	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;
	private PlayerController playerController;
	private Quests quests;
	private GraphicsControl graphicControl;
	private Menu menu;
	/// <summary>
	/// Scene objects are matched to save entries by array position, so their inspector order must
	/// stay the same between a save and a load.
	/// </summary>
	public FarmingTool[] farmingTools = new FarmingTool[16];
	public ChestTool[] chestTools = new ChestTool[5];
	public TeleportTrigger[] teleportTriggers = new TeleportTrigger[4];
	public ToolSystem[] recourceSpots = new ToolSystem[14];
	public RecourseTool[] recourceTools = new RecourseTool[14];
	public ToolSystem[] bossSpawners = new ToolSystem[10];
	public NpcQuest[] npcQuests = new NpcQuest[8];
	public GameObject savingPanel;
	float savingTimer;
	/// <summary>
	/// Database and BreakableSpawner live on the object named Database Object; the rest sit on the
	/// player object this script is attached to, and that object's position is the one saved.
	/// </summary>
	void Awake () {
		database = GameObject.Find("Database Object").GetComponent<Database>();
		breakableSpawner = GameObject.Find("Database Object").GetComponent<BreakableSpawner>();
		playerSystem = gameObject.GetComponent<PlayerSystem>();
		playerInventory = gameObject.GetComponent<PlayerInventory>();
		playerController = gameObject.GetComponent<PlayerController>();
		quests = gameObject.GetComponent<Quests>();
		graphicControl = gameObject.GetComponent<GraphicsControl>();
		menu = gameObject.GetComponent<Menu>();
	}
	void Update () {
		// The positive check means the panel is hidden and the sound played once per save rather
		// than every frame.
		if(savingTimer>0){
			savingTimer-=Time.deltaTime;	
			if(savingTimer<=0){
				savingPanel.SetActive(false);
				playerInventory.menuSound.Play();
			}
		}
	}
	public void LoadGame () {
		// With no save file nothing is loaded and the current state stays as it is.
		if(File.Exists(Application.persistentDataPath+"/puppet.sav")){
			BinaryFormatter bf = new BinaryFormatter();
			using FileStream file = File.Open(Application.persistentDataPath+"/puppet.sav",FileMode.Open);
			
			// The cast needs the file to hold a SaveManager written by SaveGame.
			SaveManager data = (SaveManager)bf.Deserialize(file);
			
			playerInventory.canOpenPanels = true;
			// The NavMeshAgent is switched off while the position is set, so the agent does not
			// hold the player at its old spot on the navmesh.
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			gameObject.transform.position = new Vector3(data.playerPositionX,data.playerPositionY,data.playerPositionZ);
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
			playerInventory.canOpenPanels = true;
			playerSystem.playerHealthAmount = data.playerHealthAmount;
			playerSystem.playerHealthLimitDefault= data.playerHealthLimitDefault;
			playerSystem.playerExperienceAmount = data.playerExperienceAmount;
			playerSystem.playerExperienceLimit = data.playerExperienceLimit;
			playerSystem.playerAttackAmountDefault = data.playerAttackAmountDefault;
			playerSystem.playerDefenceAmountDefault = data.playerDefenceAmountDefault;
			playerSystem.playerGoldAmount = data.playerGoldAmount;
			playerSystem.playerLevel = data.playerLevel;
			// The inventory, quest and chest arrays are taken over by reference, so their lengths
			// are whatever was saved rather than the SaveManager defaults.
			playerInventory.weaponItems = data.weaponItems;
			playerInventory.armorItems = data.armorItems;
			playerInventory.toolItems = data.toolItems;
			playerInventory.compoundItems = data.compoundItems;
			playerInventory.ingredientItems = data.ingredientItems;
			playerInventory.handItems = data.handItems;
			playerInventory.wearingArmorItems = data.wearingArmorItems;
			playerInventory.handedWeaponItem = data.handedWeaponItem;
			quests.startedQuest = data.startedQuest;
			quests.finishedQuest = data.finishedQuest;
			quests.questIsDone = data.questIsDone;
			quests.questAmount = data.questAmount;
			quests.questAmountNeeded = data.questAmountNeeded;
			graphicControl.graphicsType = data.graphicType;

			for(int i = 0;i<16;i++){
				farmingTools[i].growTime = data.farmGrowTimes[i];
				farmingTools[i].growTimer = data.farmGrowTimers[i];
				farmingTools[i].seedItemID = data.seedITemIDs[i];
				farmingTools[i].plantedFruit = data.plantedFruits[i];
				// SortFarm runs after all four fields are set, so it works from the restored plot.
				farmingTools[i].SortFarm();
			}
			chestTools[0].chestItems = data.firstChestItems;
			chestTools[1].chestItems = data.secondChestItems;
			chestTools[2].chestItems = data.thirdChestItems;
			chestTools[3].chestItems = data.forthChestItems;
			chestTools[4].chestItems = data.fifthChestItems;
			for(int i = 0;i<4;i++){
				teleportTriggers[i].townPanel.SetActive(data.townPanels[i]);
				teleportTriggers[i].gameObject.GetComponent<SphereCollider>().enabled = data.sphereColliders[i];
			}
			for(int i = 0;i<14;i++){
				// A grow time of 0 marks a spot that had no tool when saved; only the other spots
				// get PlaceTool before their fields are filled.
				if(data.recourseGrowTimes[i] != 0){
					recourceSpots[i].PlaceTool();
					recourceTools[i].growTime = data.recourseGrowTimes[i];
					recourceTools[i].growTimer = data.recourseGrowTimers[i];
					recourceTools[i].recourseItem = data.recourseItems[i];
				}
			}
			database.soundTrackNumber = data.soundTrackNumber;
			database.soundTrackControl = data.soundTrackControl;
			for(int i = 0;i<197;i++){
				// A count of 0 means the breakable under that spawner was gone at save time, so
				// its first child is removed; any other count leaves the spawner as placed.
				if(data.breakableSpawns[i] == 0){
					Destroy(breakableSpawner.breakablesSpawns[i].transform.GetChild(0).gameObject);
				}
			}
			for(int i = 0;i<10;i++){
				bossSpawners[i].totalAmount = data.bossSpawnersTotalAmount[i];
				bossSpawners[i].spawnedBoss = data.spawnedBoss[i];
				// A boss flagged as spawned is spawned again, after its counters are restored.
				if(data.spawnedBoss[i] == true){
					bossSpawners[i].SpawnBoss();
				}
			}
			for(int i = 0;i<8;i++){
				// Candles belong to boss spawner 9; each lit candle at index i is replayed through
				// CheckShadowSytheSpawn(i).
				if(data.candles[i] == true){
					bossSpawners[9].CheckShadowSytheSpawn(i);
				}
			}
			// These refresh calls come after every field is assigned, so they work from the loaded
			// values.
			playerInventory.CalculateStatsIncrease();
			playerSystem.IncreaseExperience(0);
			playerSystem.IncreaseGold(0);
			playerController.SortController();
			graphicControl.CheckGraphics();
			database.CheckSoundTrackControl();
			// Any value other than Male or Female selects neither character.
			if(data.selectedPlayer == "Male"){
				menu.MaleSelect();
			}
			else if(data.selectedPlayer == "Female"){
				menu.FemaleSelect();
			}
			// Quests 19 to 26 map to npcQuests 0 to 7. For example, a finished quest 21 updates
			// npcQuests[2], replacing each remaining closed fence with toolObjects[56] at the same
			// position and rotation.
			for(int i = 19;i<27;i++){
				if(data.finishedQuest[i] == true){
					if(npcQuests[i-19].closedFence[0] != null){
						Instantiate(playerInventory.database.toolObjects[56],npcQuests[i-19].closedFence[0].transform.position,npcQuests[i-19].closedFence[0].transform.rotation);
						Destroy(npcQuests[i-19].closedFence[0]);
					}
					if(npcQuests[i-19].closedFence[1] != null){
						Instantiate(playerInventory.database.toolObjects[56],npcQuests[i-19].closedFence[1].transform.position,npcQuests[i-19].closedFence[1].transform.rotation);
						Destroy(npcQuests[i-19].closedFence[1]);
					}
				}
			}
			// ContinueGame and ParentWeaponToHand run last, after the character and inventory are
			// in place.
			menu.ContinueGame();
			playerInventory.ParentWeaponToHand();
			file.Close();	
		}
	}

	/// <summary>
	/// Writes every field that LoadGame reads, then shows the saving panel until savingTimer runs out.
	/// </summary>
	public void SaveGame () {
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create replaces any earlier save.
		FileStream file = File.Create(Application.persistentDataPath+"/puppet.sav");
		SaveManager data = new SaveManager();
		data.playerPositionX = gameObject.transform.position.x;
		data.playerPositionY = gameObject.transform.position.y;
		data.playerPositionZ = gameObject.transform.position.z;
		data.playerHealthAmount = playerSystem.playerHealthAmount;
		data.playerHealthLimitDefault = playerSystem.playerHealthLimitDefault;
		data.playerExperienceAmount = playerSystem.playerExperienceAmount;
		data.playerExperienceLimit = playerSystem.playerExperienceLimit;
		data.playerAttackAmountDefault = playerSystem.playerAttackAmountDefault;
		data.playerDefenceAmountDefault = playerSystem.playerDefenceAmountDefault;
		data.playerGoldAmount = playerSystem.playerGoldAmount;
		data.playerLevel = playerSystem.playerLevel;
		// These are the live component arrays rather than copies, so they are written with
		// whatever length they have.
		data.weaponItems = playerInventory.weaponItems;
		data.armorItems = playerInventory.armorItems;
		data.toolItems = playerInventory.toolItems;
		data.compoundItems = playerInventory.compoundItems;
		data.ingredientItems = playerInventory.ingredientItems;
		data.handItems = playerInventory.handItems;
		data.wearingArmorItems = playerInventory.wearingArmorItems;
		data.handedWeaponItem = playerInventory.handedWeaponItem;
		data.startedQuest = quests.startedQuest;
		data.finishedQuest = quests.finishedQuest;
		data.questIsDone = quests.questIsDone;
		data.questAmount = quests.questAmount;
		data.questAmountNeeded = quests.questAmountNeeded;
		data.graphicType = graphicControl.graphicsType;
		for(int i = 0;i<16;i++){
			data.farmGrowTimes[i] = farmingTools[i].growTime;
			data.farmGrowTimers[i] = farmingTools[i].growTimer;
			data.seedITemIDs[i] = farmingTools[i].seedItemID;
			data.plantedFruits[i] = farmingTools[i].plantedFruit;
		}
		data.firstChestItems = chestTools[0].chestItems;
		data.secondChestItems = chestTools[1].chestItems;
		data.thirdChestItems = chestTools[2].chestItems;
		data.forthChestItems = chestTools[3].chestItems;
		data.fifthChestItems = chestTools[4].chestItems;
		for(int i = 0;i<4;i++){
			data.townPanels[i] = teleportTriggers[i].townPanel.activeSelf;
			data.sphereColliders[i] = teleportTriggers[i].gameObject.GetComponent<SphereCollider>().enabled;
		}
		// An empty resource spot keeps the default grow time of 0, which LoadGame reads as no
		// tool.
		for(int i = 0;i<14;i++){
			if(recourceTools[i] != null){
				data.recourseGrowTimes[i] = recourceTools[i].growTime;
				data.recourseGrowTimers[i] = recourceTools[i].growTimer;
				data.recourseItems[i] = recourceTools[i].recourseItem;
			}
		}
		data.soundTrackNumber = database.soundTrackNumber;
		data.soundTrackControl = database.soundTrackControl;
		for(int i = 0;i<197;i++){
			// Only the child count is stored, and LoadGame only tells 0 apart from any other
			// value.
			data.breakableSpawns[i] = breakableSpawner.breakablesSpawns[i].transform.childCount;
		}
		for(int i = 0;i<10;i++){
			data.bossSpawnersTotalAmount[i] = bossSpawners[i].totalAmount;
			data.spawnedBoss[i] = bossSpawners[i].spawnedBoss;
		}
		// The candle array is taken whole from spawner 9 and needs at least 8 entries for
		// LoadGame's loop.
		data.candles = bossSpawners[9].candles;
		data.selectedPlayer = menu.selectedPlayer;
		bf.Serialize(file, data);
		file.Close();
		savingPanel.SetActive(true);
		// Update counts this down and hides the panel after 2 s.
		savingTimer = 2f;
	}


	/// <summary>
	/// BinaryFormatter needs this attribute, and every stored type such as Item.Data must be
	/// serializable too. The sizes set here are the slots that SaveGame's index loops write into,
	/// such as 197 breakable counts and 16 farm plots.
	/// </summary>
	[System.Serializable]
	class SaveManager {
		public float playerPositionX;
		public float playerPositionY;
		public float playerPositionZ;
		public float playerHealthAmount;
		public int playerHealthLimitDefault;
		public int playerExperienceAmount;
		public int playerExperienceLimit;
		public int playerAttackAmountDefault;
		public int playerDefenceAmountDefault;
		public int playerGoldAmount;
		public int playerLevel;
		public Item.Data[] weaponItems = new Item.Data[24];
		public Item.Data[] armorItems = new Item.Data[24];
		public Item.Data[] toolItems = new Item.Data[24];
		public Item.Data[] compoundItems = new Item.Data[24];
		public Item.Data[] ingredientItems = new Item.Data[24];
		public Item.Data[] handItems = new Item.Data[6];
		public Item.Data[] wearingArmorItems = new Item.Data[5];
		public Item.Data handedWeaponItem;
		public bool[] startedQuest = new bool[30];
		public bool[] finishedQuest = new bool[30];
		public bool[] questIsDone = new bool[30];
		public int[] questAmount = new int[30];
		public int[] questAmountNeeded = new int[30];
		public GraphicsControl.graphicsTypes graphicType;
		public float[] farmGrowTimes = new float[16];
		public float[] farmGrowTimers = new float[16];
		public int[] seedITemIDs = new int[16];
		public Item.Data[] plantedFruits = new Item.Data[16];
		public Item.Data[] firstChestItems = new Item.Data[12];
		public Item.Data[] secondChestItems = new Item.Data[12];
		public Item.Data[] thirdChestItems = new Item.Data[12];
		public Item.Data[] forthChestItems = new Item.Data[12];
		public Item.Data[] fifthChestItems = new Item.Data[12];
		public bool[] townPanels = new bool[4];
		public bool[] sphereColliders = new bool[4];
		public float[] recourseGrowTimes = new float[14];
		public float[] recourseGrowTimers = new float[14];
		public Item.Data[] recourseItems = new Item.Data[14];
		public int soundTrackNumber;
		public bool soundTrackControl;
		public int[] breakableSpawns = new int[197];
		public int[] bossSpawnersTotalAmount = new int[10];
		public bool[] spawnedBoss = new bool[10];
		public bool[] candles = new bool[8];
		public string selectedPlayer;
	}
}

/*
 * Turns a placement spot into either a resource tool or a boss encounter. PlaceTool replaces this
 * object with a tool prefab from the database and records the tool under spotNumber in the
 * player's save data, or spawns the boss when no tool object is set. Boss triggers come from kills
 * or matching sacrifices counted in totalAmount, or from lighting all eight candles on the
 * shadowSytheSpawner object.
 */
using UnityEngine;

public class ToolSystem : MonoBehaviour
{

    private Database database;
    private SaveLoad saveLoad;

    public int toolID;
    public int toolObjectID;
    public int bossID;
    private Transform bossSpawningTransform;

    public bool spawnedBoss;

    public ToolSystem shadowSytheSpawner;

    //gathering boss parameter
    public int sacrificedItemNeededID;
    public int totalAmount; //sacrificed item amount or killed enemies amount
    public int TotalAmountNeeded;
    

    //shadowSythes
    public bool[] candles = new bool[8];
    public Transform[] candlesTransforms = new Transform[8];
    private GameObject[] candlesObjects = new GameObject[8];
    public GameObject blueFlame;


    public int spotNumber;

    void Awake()
    {
        database = GameObject.Find("Database Object").GetComponent<Database>();
        saveLoad = GameObject.Find("Player").GetComponent<SaveLoad>();
        // The spawn point is the first child and is only looked up when bossID is above zero, so
        // SpawnBoss needs a positive bossID.
        if (bossID > 0)
        {
            bossSpawningTransform = transform.GetChild(0).GetComponent<Transform>();
        }
    }


    public void PlaceTool()
    {
        if (toolObjectID != 0)
        {
            GameObject toot = Instantiate(database.toolObjects[toolObjectID], transform.position, transform.rotation);
            RecourseTool recourseTool = toot.GetComponent<RecourseTool>();
            recourseTool.toolID = toolID;

            // Registering the tool at spotNumber keeps it reachable from the save data after this
            // spot object is destroyed.
            saveLoad.recourceTools[spotNumber] = recourseTool;

            Destroy(gameObject);
        }
        else if (!spawnedBoss)
        {
            SpawnBoss();
        }


    }

    public void CheckKilledAmount()
    {
        totalAmount += 1;
        if(totalAmount >= TotalAmountNeeded)
        {
            SpawnBoss();
        }
    }

    public void CheckShadowSytheSpawn(int ID)
    {
        // Candle lighting goes to the shared spawner and is ignored once that spawner's boss
        // exists.
        if (!shadowSytheSpawner.spawnedBoss)
        {
            shadowSytheSpawner.FlameCandle(ID);
        }
    }

    public void FlameCandle(int number)
    {
        if (!candles[number])
        {
            candles[number] = true;
            candlesObjects[number] = Instantiate(blueFlame, candlesTransforms[number].transform.position, transform.rotation);
        }
        // This runs even when the candle was already lit, so the boss spawns as soon as all eight
        // flags are true.
        if (CheckCandles())
        {
            SpawnBoss();
        }
    }

    public bool CheckCandles()
    {
        foreach(bool candle in candles)
        {
            if(candle == false)
            {
                return false;
            }
        }
        return true;
    }

    public void ShutCandlesDown()
    {
        for (int i = 0; i < 8; i++)
        {
            candles[i] = false;
            Destroy(candlesObjects[i]);
        }
    }

    public void CheckSacrificedAmount(Item.Data sacrificedItem)
    {
        
        if (sacrificedItem.itemID == sacrificedItemNeededID && !spawnedBoss)
        {
            totalAmount += sacrificedItem.itemAmount;
            // With TotalAmountNeeded 10, sacrificing 4 and then 7 gives 4 and then 11, which
            // spawns the boss; SpawnBoss then resets totalAmount to 0.
            if (totalAmount >= TotalAmountNeeded)
            {
                SpawnBoss();
            }

        }
    }

    public void SpawnBoss()
    {
        GameObject bossObject = Instantiate(database.Bosses[bossID], bossSpawningTransform.position, bossSpawningTransform.rotation);
        EnemySystem enemyBoss = bossObject.GetComponent<EnemySystem>();
        // Gives the boss a reference back to this spawner object.
        enemyBoss.bossSpawner = gameObject;
        spawnedBoss = true;
        totalAmount = 0;
    }

}

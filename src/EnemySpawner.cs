using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Keeps up to maxEnemyAmount enemies alive, adding one every 20 seconds, but only while the player
/// is over 40 units away.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    private Database database;
    //Max amount of enemies can be spawn
    public int maxEnemyAmount;
    //Gameobject display indicator for one item quests. Indicates how many of these enemies killed so far.
    public GameObject killedAmountCounter;
    private GameObject player;
    //Checks if it can spawn continuously
    private float spawnTimer = 20;
    public List<Enemy.Spawns> enemySpawns = new List<Enemy.Spawns>();
    public List<GameObject> enemyObjects = new List<GameObject>();

    void Awake()
    {
        database = GameObject.Find("Database Object").GetComponent<Database>();
        player = GameObject.Find("Player");
        // The spawner is only a marker, so its mesh is hidden in play.
        gameObject.GetComponent<Renderer>().enabled = false;
    }

    void Update()
    {
        //Checks the max amount of enemies
        if (maxEnemyAmount > enemyObjects.Count && Vector3.Distance(transform.position, player.transform.position) > 40)
        {
            SpawnEnemies();
        }
    }

    private void SpawnEnemies()
    {
        //Checks the timer of spawn delay
        if(spawnTimer > 0)
        {
            // The delay counts down only while spawning is allowed, so it stops while the player
            // is near or the spawner is full.
            spawnTimer -= Time.deltaTime;
        }
        else
        {
            //Gets a random percent to get an enemy from the list
            float chanceRate = Random.value;

            //Finds the enemy based on the random percent
            foreach(Enemy.Spawns spawns in enemySpawns)
            {
                // If the roll is above every rate, nothing spawns and the 20 second wait still
                // restarts.
                if(chanceRate < spawns.enemyChanceRate)
                {
                    //Clones and store the enemy gameObject for spawner
                    GameObject clone = Instantiate(database.enemies[spawns.enemyID], new Vector3(transform.position.x + Random.Range(-10f, 10f), transform.position.y, transform.position.z + Random.Range(-10f, 10f)), transform.rotation);
                    enemyObjects.Add(clone);

                    EnemySystem cloneEnemySystem = clone.GetComponent<EnemySystem>();

                    //Puts this gameObject spawner to the enemy gameObject.
                    cloneEnemySystem.spawner = this.gameObject;
                    
                    //Checks if killedAmountCounter is null or not.
                    //If it is active, puts this gameObject to the enemy gameObject.
                    if (killedAmountCounter != null)
                    {
                        cloneEnemySystem.killedAmountCounter = killedAmountCounter;
                    }
                    break;
                }
            }

            //Resets the timer
            spawnTimer = 20;
        }
    }
}

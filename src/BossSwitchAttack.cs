/*
 * Switches an enemy between ranged and close attacks by its distance to the player: the
 * attackRange read in Awake is the switch distance, beyond which the enemy turns range with a
 * range of 10, and within which it turns close with that range restored.
 */
using UnityEngine;
using UnityEngine.AI;

public class BossSwitchAttack : MonoBehaviour
{
    private EnemySystem enemySystem;
    private EnemyMovement enemyMovement;
    private float distanceChange;

    void Awake()
    {
        enemySystem = GetComponent<EnemySystem>();
        enemyMovement = GetComponent<EnemyMovement>();
        distanceChange = enemyMovement.attackRange;
    }

    void Update()
    {
        if (Vector3.Distance(transform.position, enemySystem.player.transform.position) > distanceChange)
        {
            enemySystem.enemyData.enemyType = Enemy.enemyTypes.range;
            enemyMovement.attackRange = 10;
        }
        else
        {
            enemySystem.enemyData.enemyType = Enemy.enemyTypes.close;
            enemyMovement.attackRange = distanceChange;
        }
    }
}

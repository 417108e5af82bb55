using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Wanders around the spawn point, chases the player inside 30 units, and attacks inside
/// attackRange. All decisions wait until attackTimer runs out.
/// </summary>
public class EnemyMovement : MonoBehaviour
{
    private EnemySystem enemySystem;
    private EnemyAttack enemyAttack;
    private NavMeshAgent navMeshAgent;
    private Vector3 spawnPosition;
    private Vector3 newPosition;
    private float changePositionTimer = 5;
    public float attackRange;
    public float attackTimer;
    public AudioSource enemySound;
    public AudioSource enemyMovingSound;
    private float movingSoundTimer = 1;
    private bool stopEnemySound;

    void Awake()
    {
        enemySystem = GetComponent<EnemySystem>();
        enemyAttack = GetComponent<EnemyAttack>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        // The spawn point is where the object first woke; wandering targets are picked within 5
        // units of it.
        spawnPosition = transform.position;
        newPosition = spawnPosition;
    }

    void Update()
    {
        //Checks the timer if the enemy has not attacked lately
        if (attackTimer < 0)
        {
            //If player is not in range or out of the spawn position, it moves back to spawn position
            if(Vector3.Distance(transform.position, enemySystem.player.transform.position) > 30 || Vector3.Distance(transform.position, newPosition) > 50)
            {
                //Checks the change position timer not to move in one second, moves slowly
                changePositionTimer -= Time.deltaTime;
                if(changePositionTimer < 0)
                {
                    // A new random target every 5 seconds, up to 5 units from spawn on x and z, at
                    // the spawn height.
                    newPosition = new Vector3(spawnPosition.x + Random.Range(-5f, 5f), spawnPosition.y, spawnPosition.z + Random.Range(-5f, 5f));
                    stopEnemySound = false;
                    changePositionTimer = 5;
                }

                // Guards SetDestination, which can only be called on an active agent.
                if(navMeshAgent.isActiveAndEnabled)
                {
                    navMeshAgent.SetDestination(newPosition);
                }

                //Checks if it is near the destination or not, if it is close, stops the animation and the sound
                if (Vector3.Distance(transform.position, newPosition) > 0.6f)
                {
                    GetComponent<Animation>().Play("Move");
                    PlayMovingSound();
                }
                else
                {
                    GetComponent<Animation>().Play("Idle");
                }
            }
            //If character is close to the player depending on the attack range, it attacks
            else if (Vector3.Distance(transform.position, enemySystem.player.transform.position) < attackRange)
            {
                GetComponent<Animation>().Play("Idle");
                enemySound.Play();
                enemyAttack.Attack();
                if (navMeshAgent.isActiveAndEnabled)
                {
                    // Sets its own position as the destination, so it stays put while attacking.
                    navMeshAgent.SetDestination(transform.position);
                }
            }
            //Enemy is moving to the player, plays the moving animation
            else
            {
                if(navMeshAgent.isActiveAndEnabled)
                {
                    navMeshAgent.SetDestination(enemySystem.player.transform.position);
                    // The alert sound plays once per chase; it is re-armed only when a new wander
                    // target is picked.
                    if(!stopEnemySound)
                    {
                        enemySound.Play();
                        stopEnemySound = true;
                    }
                }

                Quaternion finalRotation = Quaternion.LookRotation(enemySystem.player.transform.position - transform.position);
                // Keeps only the yaw, so the enemy never tilts toward a player above or below it.
                finalRotation.eulerAngles = new Vector3(0, finalRotation.eulerAngles.y, 0);
                // Turns smoothly toward the player; the 3 * deltaTime factor makes the turn rate
                // depend on the frame rate.
                transform.rotation = Quaternion.Lerp(transform.rotation, finalRotation, 3 * Time.deltaTime);

                GetComponent<Animation>().Play("Move");
                PlayMovingSound();
            }
        }
        else //Timer is not finished, it faces to the player
        {
            attackTimer -= Time.deltaTime;
            Quaternion finalRotation = Quaternion.LookRotation(enemySystem.player.transform.position - transform.position);
            finalRotation.eulerAngles = new Vector3(0, finalRotation.eulerAngles.y, 0);
            transform.rotation = Quaternion.Lerp(transform.rotation, finalRotation, 3 * Time.deltaTime);
            // Lets the attack animation finish before falling back to Idle.
            if(!GetComponent<Animation>().isPlaying)
            {
                GetComponent<Animation>().Play("Idle");
            }
        }
    }

    //Some enemies have moving around sound effects, play their sounds.
    private void PlayMovingSound()
    {
        if(enemyMovingSound != null)
        {
            movingSoundTimer -= Time.deltaTime;

            if(movingSoundTimer < 0)
            {
                enemyMovingSound.Play();
                // Limits the moving sound to at most once per second.
                movingSoundTimer = 1;
            }
        }
    }
}

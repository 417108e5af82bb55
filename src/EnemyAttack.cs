/*
 * Chooses and carries out one attack when EnemyMovement finds the player in range. Attack rolls
 * once against the attackChanceRate thresholds of enemyAttacks and sets EnemyMovement's
 * attackTimer so that no further attack starts until it runs down. It then plays the animation and
 * sound and either schedules a melee hit check or spawns Shot objects. Name-specific extra shots
 * come from helper methods run through Invoke, which passes no arguments, so Attack first copies
 * the chosen attack's damage, shot position and prefab into fields that the helpers read when they
 * run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyAttack : MonoBehaviour
{
    private EnemySystem enemySystem;
    private EnemyMovement enemyMovement;
    /// <summary>
    /// The first entry whose attackChanceRate exceeds the roll wins, so a later entry with a lower
    /// rate than an earlier one is never reached.
    /// </summary>
    public List<Enemy.Attacks> enemyAttacks = new List<Enemy.Attacks>();
    /// <summary>
    /// Holds the chosen attack's values for the delayed hit check and the extra-shot helpers; a
    /// later Attack call overwrites them, and a pending helper uses whatever is stored when it
    /// runs.
    /// </summary>
    private int damageAmount;
    private Transform shotPosition;
    private GameObject shotObject;

    /// <summary>
    /// One slot per summoned enemy; a slot is refilled only when its object is null or destroyed,
    /// so at most three from this enemy exist at once.
    /// </summary>
    private GameObject[] bouncingMushrooms = new GameObject[3];

    void Awake()
    {
        enemySystem = GetComponent<EnemySystem>();
        enemyMovement = GetComponent<EnemyMovement>();
    }

    //Checks for the attack chance rate and process the attack.
    public void Attack()
    {
        // One roll covers the whole call; with rates 0.3, 0.7 and 1.0, a roll of 0.5 skips the
        // first entry and takes the second.
        float chanceRate = Random.value;

        foreach (Enemy.Attacks attackNumber in enemyAttacks)
        {
            if (chanceRate < attackNumber.attackChanceRate)
            {
                //Checks the attack type. Then finds an attack that has a shot gameObject or not based on whether the enemy character type is close or range.
                if (enemySystem.enemyData.enemyType == Enemy.enemyTypes.close)
                {
                    if (attackNumber.shotObject != null)
                    {
                        // A close enemy whose roll lands on a shot entry leaves the loop without
                        // attacking; attackTimer is unchanged, so EnemyMovement can call Attack
                        // again next frame with a new roll.
                        break;
                    }
                }
                else if (enemySystem.enemyData.enemyType == Enemy.enemyTypes.range)
                {
                    if (attackNumber.shotObject == null)
                    {
                        // In the same way, a range enemy landing on an entry without a shotObject
                        // does not attack on this call.
                        break;
                    }
                }

                // While this timer is above zero, EnemyMovement only turns toward the player,
                // which spaces attacks attackTime seconds apart.
                enemyMovement.attackTimer = attackNumber.attackTime;

                GetComponent<Animation>().Play(attackNumber.attackAnimation);

                if (attackNumber.attackSound != null)
                {
                    attackNumber.attackSound.Play();
                }

                //For the close characters, it starts a timer for the damage and range check before process it.
                //For some characters, it has a special attack behaviors.
                if (enemySystem.enemyData.enemyType == Enemy.enemyTypes.close)
                {
                    // Matched by name and a zero damage value: this entry summons helpers instead
                    // of dealing damage.
                    if (enemySystem.enemyData.enemyName == "Gaint Mushroom" && attackNumber.damageAmount == 0)
                    {
                        if (bouncingMushrooms[0] == null)
                        {
                            // The slots sit 3 units to the right, 3 to the left and 3 behind the
                            // enemy, all cloned from index 2 of the database enemy list.
                            bouncingMushrooms[0] = Instantiate(enemySystem.playerSystem.database.enemies[2], transform.position + (transform.right * 3), transform.rotation);
                        }
                        if(bouncingMushrooms[1] == null)
                        {
                            bouncingMushrooms[1] = Instantiate(enemySystem.playerSystem.database.enemies[2], transform.position + (transform.right * -3), transform.rotation);
                        }
                        if(bouncingMushrooms[2] == null)
                        {
                            bouncingMushrooms[2] = Instantiate(enemySystem.playerSystem.database.enemies[2], transform.position + (transform.forward * -3), transform.rotation);
                        }
                    }
                    else
                    {
                        damageAmount = attackNumber.damageAmount;
                        // The hit lands midway through the animation, and only if the player is
                        // still in range at that moment; the method is named by string, so
                        // renaming it breaks this call without a compile error.
                        Invoke("CheckIfPlayerInRange", GetComponent<Animation>().GetClip(attackNumber.attackAnimation).length * 0.5f);

                        if (enemySystem.enemyData.enemyName == "Shadow Sythe" && attackNumber.damageAmount == 36)
                        {
                            // Adds a second hit check at three quarters of the clip; both checks
                            // use the same stored damageAmount.
                            Invoke("CheckIfPlayerInRange", GetComponent<Animation>().GetClip(attackNumber.attackAnimation).length * 0.75f);
                        }
                    }
                }
                //For the range characters, it takes the shot object from the database and simply spawn it.
                //For some characters, it has a special attack behaviors.
                else if (enemySystem.enemyData.enemyType == Enemy.enemyTypes.range)
                {
                    // Every range attack fires this first shot from shotPosition with the enemy's
                    // rotation; the name checks below only add more shots.
                    GameObject shot = Instantiate(attackNumber.shotObject, attackNumber.shotPosition.position, transform.rotation);
                    Shot shotObjectCode = shot.GetComponent<Shot>();
                    shotObjectCode.damageAmount = attackNumber.damageAmount;
                    shotObjectCode.enemy = this.gameObject;
                    shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;

                    // Extra patterns are keyed by enemy name plus the attack's damage value, so
                    // changing either in the data turns the pattern off.
                    if (enemySystem.enemyData.enemyName == "Dual Cannon" && attackNumber.damageAmount == 32)
                    {
                        damageAmount = attackNumber.damageAmount;
                        shotPosition = attackNumber.shotPosition;
                        shotObject = attackNumber.shotObject;
                        // The second shot comes half a second later, 1.5 units to the enemy's left
                        // of where shotPosition is at that moment.
                        Invoke("DualCannonSecondShot", 0.5f);
                    }
                    else if (enemySystem.enemyData.enemyName == "Reaper" && attackNumber.damageAmount == 36)
                    {
                        damageAmount = attackNumber.damageAmount;
                        shotPosition = attackNumber.shotPosition;
                        shotObject = attackNumber.shotObject;
                        // Called directly, so this second shot appears in the same frame, 3 units
                        // to the left.
                        ReaperShot();
                    }
                    else if (enemySystem.enemyData.enemyName == "Mutant Cactus" && attackNumber.damageAmount == 15)
                    {
                        damageAmount = attackNumber.damageAmount;
                        shotPosition = attackNumber.shotPosition;
                        shotObject = attackNumber.shotObject;
                        Invoke("MutantCactusShot", 0.5f);
                    }
                    else if (enemySystem.enemyData.enemyName == "Ocean Dragon")
                    {
                        damageAmount = attackNumber.damageAmount;
                        shotPosition = attackNumber.shotPosition;
                        shotObject = attackNumber.shotObject;
                        // Any Ocean Dragon attack adds eight delayed shots: four 0.2 seconds
                        // apart, a 0.4 second gap, then four more, for nine shots in all.
                        Invoke("OceanDragonShot", 0.2f);
                        Invoke("OceanDragonShot", 0.4f);
                        Invoke("OceanDragonShot", 0.6f);
                        Invoke("OceanDragonShot", 0.8f);
                        Invoke("OceanDragonShot", 1.2f);
                        Invoke("OceanDragonShot", 1.4f);
                        Invoke("OceanDragonShot", 1.6f);
                        Invoke("OceanDragonShot", 1.8f);
                    }
                    else if (enemySystem.enemyData.enemyName == "Moon flower")
                    {
                        // The damage value picks the pattern: 27 gives two shots, 24 gives three,
                        // and 25 gives four, counting the first shot.
                        if (attackNumber.damageAmount == 27)
                        {
                            damageAmount = attackNumber.damageAmount;
                            shotPosition = attackNumber.shotPosition;
                            shotObject = attackNumber.shotObject;
                            Invoke("MoonFlowerShotOne", 0.3f);
                        }
                        else if (attackNumber.damageAmount == 24)
                        {
                            damageAmount = attackNumber.damageAmount;
                            shotPosition = attackNumber.shotPosition;
                            shotObject = attackNumber.shotObject;
                            MoonFlowerShotTwo();
                        }
                        else if(attackNumber.damageAmount == 25)
                        {
                            // Adds an immediate shot 2 units left; MoonFlowerShotThree later fires
                            // at the center and left positions again.
                            GameObject newShot = Instantiate(attackNumber.shotObject, attackNumber.shotPosition.position + transform.right * -2, transform.rotation);
                            Shot newShotObjectCode = newShot.GetComponent<Shot>();
                            newShotObjectCode.damageAmount = attackNumber.damageAmount;
                            newShotObjectCode.enemy = this.gameObject;
                            newShotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;

                            damageAmount = attackNumber.damageAmount;
                            shotPosition = attackNumber.shotPosition;
                            shotObject = attackNumber.shotObject;
                            Invoke("MoonFlowerShotThree", 0.3f);
                        }
                    }
                    else if(enemySystem.enemyData.enemyName == "Tower King" && attackNumber.damageAmount == 52)
                    {
                        damageAmount = attackNumber.damageAmount;
                        shotPosition = attackNumber.shotPosition;
                        shotObject = attackNumber.shotObject;
                        Invoke("TowerKingShot", 0.3f);
                    }
                }

                // Only the first entry under the roll is used; a roll at or above every rate
                // leaves the enemy without an attack on this call.
                break;
            }
        }
    }

    //Dual Cannon special two second fire.
    //It makes a copy of same parameters.
    public void DualCannonSecondShot()
    {
        // Reads shotPosition and transform.right when it runs, so a moved or turned enemy fires
        // from its new spot.
        GameObject shot = Instantiate(shotObject, shotPosition.position + transform.right * -1.5f, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }

    //Reaper special two second fire.
    //It makes a copy of same parameters.
    public void ReaperShot()
    {
        // Three units to the enemy's left of shotPosition, with the same damage and owner as the
        // first shot.
        GameObject shot = Instantiate(shotObject, shotPosition.position + transform.right * -3, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }
    
    //Mutant Cactus special two second fire.
    //It makes a copy of same parameters.
    public void MutantCactusShot()
    {
        // Same spot as the first shot, so the two are separated only by the 0.5 second delay.
        GameObject shot = Instantiate(shotObject, shotPosition.position, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }

    //Ocean Dragon special multiple fires on the attack time.
    //It makes a copy of same parameters.
    public void OceanDragonShot()
    {
        // Each of the eight scheduled calls spawns one shot from shotPosition's current position.
        GameObject shot = Instantiate(shotObject, shotPosition.position, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }

    //Moon Flower special multiple fires on the attack time.
    //First fires on a delay for the center -3
    //Then fires without delay for the left -2 and right 2
    //At last fires on a delay for the center and left -2
    //It makes a copy of same parameters.
    public void MoonFlowerShotOne()
    {
        // Runs 0.3 seconds after the 27-damage attack, 3 units left of shotPosition.
        GameObject shot = Instantiate(shotObject, shotPosition.position + transform.right * -3, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }

    public void MoonFlowerShotTwo()
    {
        // Fires to both sides, 2 units left and 2 units right, in the same frame as the first
        // shot.
        GameObject shot = Instantiate(shotObject, shotPosition.position + transform.right * -2, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;

        shot = Instantiate(shotObject, shotPosition.position + transform.right * 2, transform.rotation);
        shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }

    public void MoonFlowerShotThree()
    {
        // Runs 0.3 seconds after the 25-damage attack: one shot at shotPosition and one 2 units
        // left.
        GameObject shot = Instantiate(shotObject, shotPosition.position, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;

        shot = Instantiate(shotObject, shotPosition.position + transform.right * -2, transform.rotation);
        shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }

    //Tower King special delayed fire.
    //It makes a copy of same parameters.
    public void TowerKingShot()
    {
        // Repeats the first shot from the same spot 0.3 seconds later.
        GameObject shot = Instantiate(shotObject, shotPosition.position, transform.rotation);
        Shot shotObjectCode = shot.GetComponent<Shot>();
        shotObjectCode.damageAmount = damageAmount;
        shotObjectCode.enemy = this.gameObject;
        shotObjectCode.enemyAttackAmount = enemySystem.enemyData.enemyAttackAmount;
    }

    //Checks the range of the player.
    //If player is still near to the enemy, process the damage.
    //Add force to the player.
    private void CheckIfPlayerInRange()
    {
        // isPlayerInRange is read when the delayed check runs, not when the attack started, so a
        // player who moves away before mid-animation takes no damage.
        if (enemySystem.isPlayerInRange)
        {
            enemySystem.playerSystem.DecreaseHealth(this.gameObject, enemySystem.enemyData.enemyAttackAmount, damageAmount);
            // Pushes the player along the enemy's forward axis with a one-off force of 500 in the
            // default force mode.
            enemySystem.player.GetComponent<Rigidbody>().AddForce(transform.forward * 500f);
        }
    }
}

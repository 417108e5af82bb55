/*
 * Tracks one enemy's health and reacts to the player. Trigger callbacks set a range flag, and
 * three public methods raise or lower health. Each of those methods spawns a floating text copy
 * above the enemy showing the amount, rounded down to one decimal. Weapon hits scale item damage
 * by the player's attack over the enemy's defence and by an element table, report the damage to
 * PlayerSystem, and may reflect a share back. Both damage paths end in CheckIfEnemyIsDead, which
 * at zero health updates quests and kill counters, pays rewards, notifies the owning spawner and
 * triggers drops. Awake must run first, because it resolves the player components and the drop
 * system.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemySystem : MonoBehaviour {

    // ---- ---- ---- Objects ---- ---- ---- //
    public GameObject spawner, player, floatingText;
    public PlayerSystem playerSystem;
    public Quests quests; 
    public GameObject deathParticle;
    private DropSystem dropSystem;
    public Enemy.Data enemyData;
    //Boss
    public GameObject bossSpawner, killedAmountCounter;
    // ---- ---- ---- Variables ---- ---- ---- //
    public bool isPlayerInRange;

    // ---- ---- ---- ---- Awake ---- ---- ---- ---- //
    void Awake()
    {
        // Finds the player by object name, so the scene needs an object named "Player" that
        // carries both PlayerSystem and Quests, or the next lines fail.
        player = GameObject.Find("Player");
        playerSystem = player.GetComponent<PlayerSystem>();
        quests = player.GetComponent<Quests>();
        // DropSystem is read from this same object, and CheckIfEnemyIsDead calls Drop on it
        // unconditionally.
        dropSystem = GetComponent<DropSystem>();
    }

    // ---- ---- ---- ---- CollisionFunctions ---- ---- ---- ---- //
    void OnTriggerEnter(Collider colliderObject)
    {
        // Only colliders tagged Player affect the flag: entering sets it and OnTriggerExit clears
        // it.
        if (colliderObject.tag == "Player")
        {
            isPlayerInRange = true;
        }
    }
    void OnTriggerExit(Collider colliderObject)
    {
        if (colliderObject.tag == "Player")
        {
            isPlayerInRange = false;
        }
    }
    // ---- ---- ---- ---- Health Increase ---- ---- ---- ---- //
    public void IncreaseHealth(float healAmount)
    {
        // Heal is added first and clamped afterward, so the text shows the requested amount rather
        // than what was restored: 80 of 100 healed by 30 shows 30 but ends at 100.
        enemyData.enemyHealthAmount = enemyData.enemyHealthAmount + healAmount;

        GameObject newText = Instantiate(floatingText, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z),
            floatingText.transform.rotation);
        newText.transform.GetChild(0).GetComponent<Text>().color = Color.red;
        // Multiplying by 10, flooring and dividing by 10 truncates to one decimal, so 12.37
        // becomes 123 and then 12.3.
        newText.transform.GetChild(0).GetComponent<Text>().text = (Mathf.FloorToInt(healAmount * 10f) / 10f).ToString();

        if (enemyData.enemyHealthAmount > enemyData.enemyHealthLimit)
        {
            enemyData.enemyHealthAmount = enemyData.enemyHealthLimit;
        }
    }
    // ---- ---- ---- Decrease Health (in fixed amount) ---- ---- ---- //
    public void DecreaseHealthByAmount(float decreaseAmount)
    {
        // Unlike DecreaseHealth, this reports nothing to PlayerSystem and reflects nothing; a
        // negative result is reset to zero only inside the death check.
        enemyData.enemyHealthAmount = enemyData.enemyHealthAmount - decreaseAmount;

        GameObject newText = Instantiate(floatingText, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z),
            floatingText.transform.rotation);
        newText.transform.GetChild(0).GetComponent<Text>().color = Color.red;
        newText.transform.GetChild(0).GetComponent<Text>().text = (Mathf.FloorToInt(decreaseAmount * 10f) / 10f).ToString();

        CheckIfEnemyIsDead();
    }
    // ---- ---- ---- Decrease Health Function ---- ---- ---- //
    public void DecreaseHealth(Item.Data item)
    {
        float totalDamage;
        // The float cast makes this a fractional ratio; for example, attack 30 against defence 20
        // gives 1.5.
        float damageMultiplier = (float)playerSystem.playerAttackAmount / enemyData.enemyDefenceAmount;

        // Gets damage multiplier and damage amount 
        if (item.itemID > 0)
        {
            // Items with an ID of 0 or less skip this and the element table and deal just the
            // ratio. Otherwise, the ratio 1.5 with item damage 10 gives 15 before the element
            // factor.
            totalDamage = damageMultiplier * item.itemDamageAmount;

            // Element check
            switch (enemyData.enemyElement)
            {
                // Each enemy element takes 1.5 times damage from one item element and 0.75 times
                // from another, and 1 times from the rest; fire is hurt by water and resists
                // earth.
                case Enemy.enemyElements.fire:
                    if (item.itemElement == Item.itemElements.fire)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.water)
                        totalDamage *= 1.5f;
                    else if (item.itemElement == Item.itemElements.earth)
                        totalDamage *= 0.75f;
                    else if (item.itemElement == Item.itemElements.dark)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.light)
                        totalDamage *= 1f;
                    break;
                // Water is hurt by earth and resists fire.
                case Enemy.enemyElements.water:
                    if (item.itemElement == Item.itemElements.fire)
                        totalDamage *= 0.75f;
                    else if (item.itemElement == Item.itemElements.water)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.earth)
                        totalDamage *= 1.5f;
                    else if (item.itemElement == Item.itemElements.dark)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.light)
                        totalDamage *= 1f;
                    break;
                // Earth is hurt by fire and resists water.
                case Enemy.enemyElements.earth:
                    if (item.itemElement == Item.itemElements.fire)
                        totalDamage *= 1.5f;
                    else if (item.itemElement == Item.itemElements.water)
                        totalDamage *= 0.75f;
                    else if (item.itemElement == Item.itemElements.earth)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.dark)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.light)
                        totalDamage *= 1f;
                    break;
                // Dark and light each take 1.5 times from the other and 0.75 times from their own
                // element.
                case Enemy.enemyElements.dark:
                    if (item.itemElement == Item.itemElements.fire)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.water)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.earth)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.dark)
                        totalDamage *= 0.75f;
                    else if (item.itemElement == Item.itemElements.light)
                        totalDamage *= 1.5f;
                    break;
                case Enemy.enemyElements.light:
                    if (item.itemElement == Item.itemElements.fire)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.water)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.earth)
                        totalDamage *= 1f;
                    else if (item.itemElement == Item.itemElements.dark)
                        totalDamage *= 1.5f;
                    else if (item.itemElement == Item.itemElements.light)
                        totalDamage *= 0.75f;
                    break;
            }

        }
        else
            totalDamage = damageMultiplier * 1f;

        // Statistics 
        if(enemyData.enemyHealthAmount > totalDamage)
            playerSystem.CausedEnemyDamage(totalDamage);
        else
            playerSystem.CausedEnemyDamage(enemyData.enemyHealthAmount); //if cant remove full damage. it needs to remove that remaining amount only..

        // Enemy health decreases
        enemyData.enemyHealthAmount = enemyData.enemyHealthAmount - totalDamage;

        // The statistics above cap the reported damage at the remaining health, but reflection
        // uses the full totalDamage: 15 damage with 20 percent reflect costs the player 3.
        if (enemyData.enemyReflectPercent > 0)
        {
            playerSystem.DecreaseHealthByAmount(totalDamage * (enemyData.enemyReflectPercent / 100f));
        }

        // Damage amount appears
        GameObject newText = Instantiate(floatingText, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z),
            floatingText.transform.rotation);
        newText.transform.GetChild(0).GetComponent<Text>().color = Color.red;
        newText.transform.GetChild(0).GetComponent<Text>().text = (Mathf.FloorToInt(totalDamage * 10f)/10f).ToString();
        CheckIfEnemyIsDead();

    }

    // ---- ---- ---- Check If Enemy Dead ---- ---- ---- //
    private void CheckIfEnemyIsDead()
    {
        // Runs at zero or below, so exact lethal damage counts as a kill; nothing here destroys or
        // disables this object.
        if (enemyData.enemyHealthAmount <= 0f)
        {
            // Checks Quest
            CheckQuests();

            // Enemy health set to zero
            enemyData.enemyHealthAmount = 0f;

            // Rewards come from the enemy's own data after quests are checked and health is
            // zeroed.
            playerSystem.IncreaseExperience(enemyData.enemyExperienceAmount);
            playerSystem.IncreaseGold(enemyData.enemyGoldAmount);

            // Spawns Death Particle
            Instantiate(deathParticle, new Vector3(transform.position.x, transform.position.y+2f, transform.position.z),
    transform.rotation);

            // A regular spawner takes precedence, and the boss spawner is consulted only when no
            // regular spawner is set.
            if (spawner != null)
            {
                EnemySpawner enemySpawnerScript = spawner.GetComponent<EnemySpawner>();
                // Drops this enemy from the spawner's tracked enemy list.
                enemySpawnerScript.enemyObjects.Remove(gameObject);
            }
            else if (bossSpawner!=null)
            {
                ToolSystem bossSpawnerScript = bossSpawner.GetComponent<ToolSystem>();
                // Clearing spawnedBoss also lets the kill counter in CheckQuests advance again.
                bossSpawnerScript.spawnedBoss = false;

                // IDs up to 8 pass ID minus 1, so ID 3 passes 2. ID 10 calls ShutCandlesDown, and
                // ID 9 or any ID above 10 does neither.
                if (enemyData.enemyID <= 8) //Specific for shadowsythe boss. if killed, spawn sythe
                    bossSpawnerScript.CheckShadowSytheSpawn(enemyData.enemyID-1);
                else if (enemyData.enemyID == 10) //10 is Sythe of Shadow boss. if this boss killed, it turns candles down.
                    bossSpawnerScript.ShutCandlesDown();

            }

            dropSystem.Drop();


        }
    }
    // ---- ---- ---- CheckQuests ---- ---- ---- //
    private void CheckQuests()
    {
        // A questID of 0 means no quest; a kill only counts for a quest that is started and not
        // yet finished.
        if(enemyData.questID!=0 && quests.startedQuest[enemyData.questID] && !quests.finishedQuest[enemyData.questID])
        {
            quests.CheckQuest(enemyData.questID);
        }
        // Kills advance the counter only while its ToolSystem has no boss spawned, so kills made
        // during a boss fight don't count.
        if (killedAmountCounter != null && !killedAmountCounter.GetComponent<ToolSystem>().spawnedBoss)
        {
            killedAmountCounter.GetComponent<ToolSystem>().CheckKilledAmount();
        }
    }
}

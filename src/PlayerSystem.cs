/*
 * Holds the player's stats, health, experience, level and gold, and mirrors them to the UI
 * whenever they change. Each frame it picks up new tagged enemies, hides the far ones and shows
 * the nearest one in range on the enemy panel. Damage, heal and gain methods change a value, spawn
 * a floating number or earned panel, then refresh through UpdatePlayerStats. At zero health that
 * method hands the player to PlayerUse for a death teleport. BuffSystem, PlayerInventory and
 * PlayerUse on the same object supply bonus percentages and the teleport.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSystem : MonoBehaviour
{
    public Database database;
    private EnemySystem enemySystem;
    private PlayerInventory playerInventory;
    private BuffSystem buffSystem;
    private PlayerUse playeruse;
    public Image playerHealthBar;
    public Text playerHealthText;
    public Image playerExperienceBar;
    public Text playerExperienceText;
    public Text playerGoldText;
    public Text playerGoldInventoryText;
    public Text playerLevelText;
    public Text playerLevelStatsText;
    public Text playerHealthStatsText;
    public Text playerAttackStatsText;
    public Text playerDefenceStatsText;
    public Text playerSpeedStatsText;
    public Text enemyNameText;
    public Image enemyHealthBar;
    public Text enemyHealthText;
    public Text enemyLevelText;
    public Text enemyElementText;
    public GameObject controllerPanel;
    public GameObject playerExperiencePanel;
    public GameObject enemyPanel;
    public GameObject floatingText;
    public GameObject earnedGoldPanel;
    public GameObject earnedExperiencePanel;
    /// <summary>
    /// Current health is a float, so fractional damage and drain add up; the int limit is what the
    /// bar divides by.
    /// </summary>
    public float playerHealthAmount = 60f;
    public int playerHealthLimit = 60;
    public int playerHealthLimitDefault = 60;
    public int playerLevel = 1;
    public int playerExperienceAmount;
    /// <summary>
    /// Experience needed for the next level. It starts at 50, grows by 50 per level and is set to 0
    /// at the level cap.
    /// </summary>
    public int playerExperienceLimit = 50;
    public int playerAttackAmount = 32;
    public int playerAttackAmountDefault = 32;
    public int playerDefenceAmount = 26;
    public int playerDefenceAmountDefault = 26;
    public int playerSpeedAmount = 120;
    public int playerSpeedAmountDefault = 120;
    public int playerGoldAmount = 650;
    /// <summary>
    /// Scratch list that collects destroyed enemies during the sweep, since removing from enemies
    /// while iterating over it would throw.
    /// </summary>
    public List<GameObject> temporaryObjects = new List<GameObject>();
    public List<GameObject> breakables = new List<GameObject>();
    public List<GameObject> placeables = new List<GameObject>();
    public List<GameObject> enemies = new List<GameObject>();
    public List<GameObject> houses = new List<GameObject>();
    public List<GameObject> NPCs = new List<GameObject>();
    public AudioSource hitSound;

    private void Awake()
    {
        playerInventory = gameObject.GetComponent<PlayerInventory>();
        buffSystem = gameObject.GetComponent<BuffSystem>();
        playeruse = gameObject.GetComponent<PlayerUse>();
    }

    private void Update()
    {
        HideFarObjects();
        TargetNearestEnemy();
    }

    private void HideFarObjects()
    {
		// A destroyed enemy stays in the list but compares equal to null in Unity. It is collected
		// first and removed afterwards.
		foreach(GameObject proj in enemies)
        {
            if(proj == null)
            {
                temporaryObjects.Add(proj);
            }
        }

        foreach(GameObject proj in temporaryObjects)
        {
            enemies.Remove(proj);
        }

        temporaryObjects.Clear();

        // FindGameObjectsWithTag returns only active objects, so enemies hidden below are still
        // reached through this list. Contains keeps each enemy listed once.
        foreach(GameObject proj in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if(!enemies.Contains(proj))
            {
                enemies.Add(proj);
            }
        }

        foreach(GameObject proj in enemies)
        {
            // Enemies more than 40 units away are deactivated each frame and reactivated as soon
            // as the player is back within range.
            if(Vector3.Distance(transform.position, proj.transform.position) > 40)
            {
                proj.SetActive(false);
            }
            else
            {
                proj.SetActive(true);
            }
        }
    }

    private void TargetNearestEnemy()
    {
        GameObject targetEnemy = null;
        // Starting at 15 limits targeting to enemies closer than 15 units and keeps the nearest
        // one found: enemies at 12 and 8 leave the one at 8.
        float targetDistance = 15f;

        foreach(GameObject enemy in enemies)
        {
            if(Vector3.Distance(transform.position, enemy.transform.position) < targetDistance)
            {
                targetDistance = Vector3.Distance(transform.position, enemy.transform.position);
                targetEnemy = enemy;
            }
        }

        if (targetEnemy != null)
        {
            enemySystem = targetEnemy.GetComponent<EnemySystem>();
            enemyNameText.text = enemySystem.enemyData.enemyName;

            switch (enemySystem.enemyData.enemyElement)
            {
                case Enemy.enemyElements.fire:
                    enemyElementText.text = "Fire";
                    break;
                case Enemy.enemyElements.water:
                    enemyElementText.text = "Water";
                    break;
                case Enemy.enemyElements.earth:
                    enemyElementText.text = "Earth";
                    break;
                case Enemy.enemyElements.dark:
                    enemyElementText.text = "Dark";
                    break;
                case Enemy.enemyElements.light:
                    enemyElementText.text = "Light";
                    break;
            }

            float fillAmount = enemySystem.enemyData.enemyHealthAmount / enemySystem.enemyData.enemyHealthLimit;
            enemyHealthBar.fillAmount = fillAmount;
            // The bar shows the target's share of health, while the text rounds up, so 0.4 health
            // still shows as 1.
            enemyHealthText.text = Mathf.CeilToInt(enemySystem.enemyData.enemyHealthAmount).ToString();
            enemyLevelText.text = (enemySystem.enemyData.enemyLevel).ToString();

            enemyPanel.SetActive(true);
        }
        else
        {
            enemyPanel.SetActive(false);
        }
    }

    public void CausedEnemyDamage(float damageAmount)
    {
        // Drain from the buff and from the held weapon adds up and heals a share of the damage
        // dealt: 40 damage with 5 and 10 percent heals 40 × 0.15 = 6.
        if (buffSystem.buffItem.drainPercent > 0 || playerInventory.handedWeaponItem.drainPercent > 0)
        {
            float drainAmount = buffSystem.buffItem.drainPercent + playerInventory.handedWeaponItem.drainPercent;

            IncreaseHealth(damageAmount * (drainAmount / 100f));
        }
    }

    public void IncreaseHealth(float healAmount)
    {
        playerHealthAmount += healAmount;
		
		// The floating number spawns 4 units above the player with the prefab's own rotation; its
		// first child holds the Text.
		GameObject obj = Instantiate(floatingText, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), floatingText.transform.rotation);
		obj.transform.GetChild(0).GetComponent<Text>().color = Color.green;
		// Multiplying by ten, flooring and dividing cuts the value to one decimal: 12.37 shows as
		// 12.3.
		obj.transform.GetChild(0).GetComponent<Text>().text = (Mathf.FloorToInt(healAmount * 10f) / 10f).ToString();

		UpdatePlayerStats();
    }

    public void DecreaseHealthByAmount(float decreaseAmount)
    {
        playerHealthAmount -= decreaseAmount;

        GameObject obj = Instantiate(floatingText, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), floatingText.transform.rotation);
        obj.transform.GetChild(0).GetComponent<Text>().color = Color.red;
        obj.transform.GetChild(0).GetComponent<Text>().text = (Mathf.FloorToInt(decreaseAmount * 10f) / 10f).ToString();

        UpdatePlayerStats();
    }

    public void DecreaseHealth(GameObject enemy, int enemyAttackAmount, int enemyDamageAmount)
    {
        // Ignored while a death teleport is running, so no further hits land before the player is
        // moved.
        if (!playeruse.deathTeleport)
        {
            // Damage scales with the enemy's attack over the player's defence: attack 52 against
            // defence 26 with damage 10 takes 2 × 10 = 20 health.
            float attackAmount = (float)enemyAttackAmount / (float)playerDefenceAmount;
            float damageAmount = attackAmount * enemyDamageAmount;
			
            playerHealthAmount -= damageAmount;

            // With a reflect buff, a share of the damage taken goes back to the attacker: 20
            // damage at 25 percent deals 5 to the enemy.
            if (buffSystem.buffItem.reflectPercent > 0 && enemy.gameObject != null)
            {
                EnemySystem enemyS = enemy.GetComponent<EnemySystem>();
                enemyS.DecreaseHealthByAmount(damageAmount * (buffSystem.buffItem.reflectPercent / 100f));
            }

            GameObject obj = Instantiate(floatingText, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), floatingText.transform.rotation);
            obj.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            obj.transform.GetChild(0).GetComponent<Text>().text = (Mathf.FloorToInt(damageAmount * 10f) / 10f).ToString();

            hitSound.Play();

            UpdatePlayerStats();
        }
    }

    public void IncreaseExperience(int experienceAmount)
    {
        // Level 95 is the cap; at or above it, experience and its bar are zeroed and the panel is
        // hidden.
        if (playerLevel < 95)
        {
            if (buffSystem.buffItem.experiencePercent > 0 && experienceAmount > 0)
            {
                // The bonus is floored: 20 experience with a 25 percent buff gains 5, for 25. The
                // refresh call with 0 skips it.
                experienceAmount += Mathf.FloorToInt(experienceAmount * (buffSystem.buffItem.experiencePercent / 100f));
            }

            playerExperienceAmount += experienceAmount;

            // No earned panel appears for the zero-amount call that redraws the bar after a level
            // up.
            if (experienceAmount != 0)
            {
                GameObject panel = Instantiate(earnedExperiencePanel, earnedExperiencePanel.transform.position, earnedExperiencePanel.transform.rotation);
                panel.transform.GetChild(0).GetComponent<Text>().text = "+" + experienceAmount.ToString();
            }

            if (playerExperienceAmount < playerExperienceLimit)
            {
                float fillAmount = (float)playerExperienceAmount / (float)playerExperienceLimit;
                playerExperienceBar.fillAmount = fillAmount;
                playerExperienceText.text = playerExperienceAmount.ToString();
            }
            else
            {
                // Overflow carries into the next level. At 45 of 50, gaining 20 gives 65, which
                // leaves 15 after the level up. The call with 0 then draws 15 of 100, or levels up
                // again if the carry still reaches the new limit.
                playerExperienceAmount -= playerExperienceLimit;
                IncreaseLevel();

                if (playerLevel < 95)
                {
                    IncreaseExperience(0);
                }
                else
                {
                    playerExperienceAmount = 0;
                    playerExperienceLimit = 0;
                    playerExperienceBar.fillAmount = 0;
                    playerExperienceText.text = "0";

                    playerExperiencePanel.SetActive(false);
                }
            }
        }
        else
        {
            playerExperienceAmount = 0;
            playerExperienceLimit = 0;
            playerExperienceBar.fillAmount = 0;
            playerExperienceText.text = "0";

            playerExperiencePanel.SetActive(false);
        }
    }

    public void IncreaseGold(int goldAmount)
    {
        // Gold received while the shop is open gets no bonus; otherwise the buff and held-weapon
        // percentages add up.
        if (playerInventory.shopIsOpened == false)
        {
            if (buffSystem.buffItem.goldPercent > 0 || playerInventory.handedWeaponItem.goldPercent > 0)
            {
                float gold = buffSystem.buffItem.goldPercent + playerInventory.handedWeaponItem.goldPercent;

                // The bonus is floored: 100 gold with 10 and 5 percent becomes 100 + 15 = 115.
                goldAmount += Mathf.FloorToInt(goldAmount * (gold / 100f));
            }
        }

        playerGoldAmount += goldAmount;

        if (goldAmount != 0)
        {
            GameObject panel = Instantiate(earnedGoldPanel, earnedGoldPanel.transform.position, earnedGoldPanel.transform.rotation);
            // The "n0" format gives whole numbers with group separators in the current culture,
            // such as 1,250.
            panel.transform.GetChild(0).GetComponent<Text>().text = "+" + goldAmount.ToString("n0");
        }

        // The cap is applied after the earned panel is shown, so the panel can show more than the
        // player keeps.
        if (playerGoldAmount > 20000000)
        {
            playerGoldAmount = 20000000;
        }

        playerGoldText.text = playerGoldAmount.ToString("n0");
        playerGoldInventoryText.text = playerGoldAmount.ToString("n0");
    }

    public void DecreaseGold(int goldAmount)
    {
        playerGoldAmount -= goldAmount;

        // Gold never goes below zero; taking more than the player holds just empties it.
        if(playerGoldAmount < 0)
        {
            playerGoldAmount = 0;
        }

        playerGoldText.text = playerGoldAmount.ToString("n0");
        playerGoldInventoryText.text = playerGoldAmount.ToString("n0");
    }

    private void IncreaseLevel()
    {
        // Each level adds 10 to the health limit and restores 10 health at once. It adds 3 to live
        // and default attack and defence, and 50 to the experience limit.
        playerLevel += 1;
        playerHealthAmount += 10f;
        playerHealthLimit += 10;
        playerHealthLimitDefault += 10;
        playerExperienceLimit += 50;
        playerAttackAmount += 3;
        playerAttackAmountDefault += 3;
        playerDefenceAmount += 3;
        playerDefenceAmountDefault += 3;

        UpdatePlayerStats();
    }

    public void Suicide()
    {
        // Zero health goes through UpdatePlayerStats, which starts the death teleport.
        playerHealthAmount = 0;
        UpdatePlayerStats();
    }

    public void UpdatePlayerStats()
    {
        playerLevelStatsText.text = playerLevel.ToString();
        playerHealthStatsText.text = playerHealthLimit.ToString();
        playerAttackStatsText.text = playerAttackAmount.ToString();
        playerDefenceStatsText.text = playerDefenceAmount.ToString();
        playerSpeedStatsText.text = playerSpeedAmount.ToString();
        playerLevelText.text = playerLevel.ToString();

        // Overheal is clamped to the limit, so heals never raise health past it.
        if (playerHealthAmount > playerHealthLimit)
        {
            playerHealthAmount = playerHealthLimit;
            playerHealthBar.fillAmount = 1;
            playerHealthText.text = playerHealthLimit.ToString();
        }
        else if (playerHealthAmount <= 0)
        {
            // Setting deathTeleport before teleporting makes StartTeleporting charge no scroll and
            // blocks further damage; TeleportPlayer clears it on arrival. Clearing objectsInRange
            // drops what was in reach at the death spot.
            playeruse.deathTeleport = true;
            playerHealthAmount = 0f;
            playerHealthBar.fillAmount = 0;
            playerHealthText.text = "0";
            playeruse.StartTeleporting("Town1");
            playeruse.attackRangeScript.objectsInRange.Clear();
        }
        else
        {
            float fillAmount = playerHealthAmount / playerHealthLimit;
            playerHealthBar.fillAmount = fillAmount;
            playerHealthText.text = Mathf.CeilToInt(playerHealthAmount).ToString();
        }
    }
}

/*
 * Turns attack and hand-slot input into actions: swings, punches and bow shots, item use on double
 * click, placing and offering items to nearby spots, bombs and teleports. Three countdowns in
 * Update gate it. busyHandTimer blocks attacks and item use until the last action's delay ends,
 * clickTimer holds the double-click window, and attackTimer ends attack clips when it expires.
 * Targets come from AttackRange's objectsInRange and items from PlayerInventory's hand slots; each
 * slot change is followed by a controller resort. Teleporting closes every panel and moves the
 * player to a named town; after a death it also heals and takes a fee.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class PlayerUse : MonoBehaviour
{
    private PlayerSystem playerSystem;
    private PlayerInventory playerInventory;
    private PlayerController playerController;
    private BuffSystem buffSystem;
    private PlayerMovement playerMovement;
    public AttackRange attackRangeScript;
    /// <summary>
    /// Arrow prefabs, indexed in the order the ammo IDs are tested in Attack.
    /// </summary>
    public GameObject[] arrows = new GameObject[3];
    public GameObject buffParticle;
    public GameObject teleportParticle;
    public GameObject bomb;
    public Collider attackRange;
    public MovingItems movingItems;
    /// <summary>
    /// Hand slot of a teleport item waiting to be charged once a town is picked; -1 while none is
    /// pending.
    /// </summary>
    private int clickedNumber = -1;
    /// <summary>
    /// Slot of the last hand click, compared with the next click to detect a double click.
    /// </summary>
    public int playerHandSlotClicked = -1;
    public PointerEventData touchEventData;
    public float clickTimer;
    public float busyHandTimer;
    public float attackTimer;
    /// <summary>
    /// True from death until arrival in town; it blocks incoming damage and scroll charging.
    /// </summary>
    public bool deathTeleport;
    public AudioSource swingSound;
    public AudioSource hitSound;
    public AudioSource woodSound;
    public AudioSource stoneSound;

    private void Awake()
    {
        playerSystem = GetComponent<PlayerSystem>();
        playerInventory = GetComponent<PlayerInventory>();
        playerController = GetComponent<PlayerController>();
        buffSystem = GetComponent<BuffSystem>();
        playerMovement = GetComponent<PlayerMovement>();
        attackRangeScript = attackRange.gameObject.GetComponent<AttackRange>();
    }

    private void Update()
    {
        // Each timer counts down only while positive, so it rests at or just below zero until an
        // action sets it again.
        if(busyHandTimer > 0)
        {
            busyHandTimer -= Time.deltaTime;
        }

        if(attackTimer > 0)
        {
            attackTimer -= Time.deltaTime;

            // This fires only on the frame the timer crosses zero, so attack clips are cut off
            // once and not on every later frame.
            if(attackTimer <= 0)
            {
                playerMovement.StopAttack();
            }
        }

        if(clickTimer > 0)
        {
            clickTimer -= Time.deltaTime;
        }
    }

    public void Attack()
    {
        if(busyHandTimer <= 0)
        {
            // An itemID above zero means a weapon is held; otherwise the attack is an unarmed
            // punch.
            if (playerInventory.handedWeaponItem.itemID > 0)
            {
                if (playerInventory.handedWeaponItem.weaponType == Item.weaponTypes.bow)
                {
                    // The shot animation plays once when a hand slot holds the matching ammo, as
                    // the loop below spends ammo from only the first one.
                    for (int i = 0; i < 6; i++)
                    {
                        if (playerInventory.handItems[i].itemID == playerInventory.handedWeaponItem.shotID)
                        {
                            playerMovement.Shot();
                            swingSound.Play();
                            break;
                        }
                    }
                }
                else
                {
                    playerMovement.Swing();
                    swingSound.Play();
                }

                // Weapon speed sets the delay before the next action: speed 2 gives 0.5 seconds. A
                // bow sets it even when no ammo was found and nothing fired.
                busyHandTimer = 1f / playerInventory.handedWeaponItem.itemSpeedAmount;
            }
            else
            {
                playerMovement.Punch();
                swingSound.Play();
                busyHandTimer = 0.1f;
            }            

            // The effect follows the animation: a bow fires and spends ammo, and anything else
            // hits whatever is in reach.
            if (playerInventory.handedWeaponItem.weaponType == Item.weaponTypes.bow)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (playerInventory.handItems[i].itemID == playerInventory.handedWeaponItem.shotID)
                    {
                        if (playerInventory.handedWeaponItem.shotID == 259)
                        {
                            // The three ammo IDs select arrows[0], [1] and [2], and each arrow is
                            // given the held bow item.
                            GameObject arrowObject = Instantiate(arrows[0], new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), transform.rotation);

                            Arrow arrow = arrowObject.gameObject.GetComponent<Arrow>();
                            arrow.weapon = playerInventory.handedWeaponItem;
                        }

                        if (playerInventory.handedWeaponItem.shotID == 260)
                        {
                            GameObject arrowObject = Instantiate(arrows[1], new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), transform.rotation);

                            Arrow arrow = arrowObject.gameObject.GetComponent<Arrow>();
                            arrow.weapon = playerInventory.handedWeaponItem;
                        }

                        if (playerInventory.handedWeaponItem.shotID == 261)
                        {
                            GameObject arrowObject = Instantiate(arrows[2], new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), transform.rotation);

                            Arrow arrow = arrowObject.gameObject.GetComponent<Arrow>();
                            arrow.weapon = playerInventory.handedWeaponItem;
                        }

                        // One ammo is spent from the first matching slot. An emptied slot becomes
                        // a new empty Item.Data, so it no longer matches.
                        playerInventory.handItems[i].itemAmount -= 1;

                        if (playerInventory.handItems[i].itemAmount == 0)
                        {
                            playerInventory.handItems[i] = new Item.Data();
                        }
                        // Resorting after the count changes keeps the hand controller in step with
                        // the new stack.
                        playerController.SortController();
                        break;
                    }
                }
            }
            else
            {
                foreach (Collider obj in attackRangeScript.objectsInRange)
                {
                    if (obj != null)
                    {
                        // Every enemy in reach takes the weapon's damage and is pushed with a
                        // force of 500 along the player's facing, so one swing can hit several
                        // enemies.
                        if (obj.tag == "Enemy")
                        {
                            EnemySystem enemyS = obj.gameObject.GetComponent<EnemySystem>();
                            enemyS.DecreaseHealth(playerInventory.handedWeaponItem);
                            hitSound.Play();
                            obj.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 500f);
                        }
                        else if (obj.tag == "Breakable")
                        {
                            BreakableTool breakableS = obj.gameObject.GetComponent<BreakableTool>();

                            // A breakable that needs no tool breaks at once. Others take damage
                            // only from the matching weapon type, with a wood sound for axes and a
                            // stone sound for hammers, and ignore other weapons.
                            if (breakableS.neededWeaponType == Item.weaponTypes.none)
                            {
                                breakableS.Break();
                            }
                            else if (breakableS.neededWeaponType == playerInventory.handedWeaponItem.weaponType)
                            {
                                breakableS.DecreaseHealth(playerInventory.handedWeaponItem);

                                if (breakableS.neededWeaponType == Item.weaponTypes.axe)
                                {
                                    woodSound.Play();
                                }

                                if (breakableS.neededWeaponType == Item.weaponTypes.hammer)
                                {
                                    stoneSound.Play();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void PlayerHandClick(int number)
    {
        // Clicks are ignored while the hand is still busy from the last attack.
        if(busyHandTimer <= 0)
        {
            // The first click on a slot opens a 0.3 second window. A second click on the same slot
            // inside it uses the item; a click after it just reopens the window.
            if (playerHandSlotClicked == number)
            {
                if (clickTimer > 0)
                {
                    // An empty slot does nothing, even on a double click.
                    if (playerInventory.handItems[number].itemAmount > 0)
                    {
                        if (playerInventory.handItems[number].itemType == Item.itemTypes.weapon)
                        {
                            playerInventory.SwitchItemHandToWeapon(number);
                        }

                        if (playerInventory.handItems[number].itemType == Item.itemTypes.tool || playerInventory.handItems[number].itemType == Item.itemTypes.compound || playerInventory.handItems[number].itemType == Item.itemTypes.ingredient)
                        {
                            // Items with any base-stat bonus buff the player. If they also heal,
                            // the heal step below charges the use, so the item is spent only once.
                            if (playerInventory.handItems[number].healthAmount > 0 || playerInventory.handItems[number].attackAmount > 0 || playerInventory.handItems[number].defenceAmount > 0 || playerInventory.handItems[number].speedAmount > 0)
                            {
                                buffSystem.BuffPlayer(playerInventory.handItems[number]);

                                if (playerInventory.handItems[number].healAmount == 0)
                                {
                                    GameObject particles = Instantiate(buffParticle, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), transform.rotation);
                                    particles.transform.parent = this.transform;

                                    playerInventory.handItems[number].itemAmount -= 1;
                                    // Resetting clickTimer marks the use as charged. The next
                                    // click then opens a new window instead of using the item
                                    // again.
                                    clickTimer = 0;
                                }
                            }

                            if (playerInventory.handItems[number].healAmount > 0)
                            {                    
                                playerSystem.IncreaseHealth(playerInventory.handItems[number].healAmount);

                                GameObject particles = Instantiate(buffParticle, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), transform.rotation);
                                particles.transform.parent = this.transform;

                                playerInventory.handItems[number].itemAmount -= 1;
                                clickTimer = 0;
                            }

                            if (playerInventory.handItems[number].drainPercent > 0 || playerInventory.handItems[number].reflectPercent > 0 || playerInventory.handItems[number].experiencePercent > 0 || playerInventory.handItems[number].goldPercent > 0)
                            {
                                buffSystem.BuffPlayer(playerInventory.handItems[number]);

                                // A use already charged above has reset clickTimer, and is not
                                // charged twice.
                                if (clickTimer > 0)
                                {
                                    GameObject particles = Instantiate(buffParticle, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), transform.rotation);
                                    particles.transform.parent = this.transform;

                                    playerInventory.handItems[number].itemAmount -= 1;
                                    clickTimer = 0;
                                }
                            }
                        }


                        // A placeable item goes into the first spot in reach with the same tool ID
                        // that has not spawned its boss, and one item is spent.
                        if (playerInventory.handItems[number].toolType == Item.toolTypes.placeable)
                        {
                            foreach (Collider obj in attackRangeScript.objectsInRange)
                            {
                                if (obj != null)
                                {
                                    if (obj.tag == "Placeable")
                                    {
                                        ToolSystem toolS = obj.gameObject.GetComponent<ToolSystem>();

                                        if (toolS.toolID == playerInventory.handItems[number].itemID && toolS.spawnedBoss == false)
                                        {
                                            toolS.PlaceTool();
                                            playerInventory.handItems[number].itemAmount -= 1;
                                            clickTimer = 0;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // A gathering spot in reach that asks for this item takes the whole stack.
                        foreach (Collider obj in attackRangeScript.objectsInRange)
                        {
                            if (obj != null && obj.tag == "Placeable")
                            {
                                ToolSystem toolS = obj.gameObject.GetComponent<ToolSystem>();

                                if (toolS.sacrificedItemNeededID == playerInventory.handItems[number].itemID && toolS.spawnedBoss == false)
                                {
                                    toolS.CheckSacrificedAmount(playerInventory.handItems[number]);
                                    playerInventory.handItems[number].itemAmount = 0;
                                    clickTimer = 0;
                                }
                            }
                        }

                        if (playerInventory.handItems[number].compundType == Item.compundTypes.teleport)
                        {
                            // Teleport items only open the town picker here. The slot is
                            // remembered and charged in StartTeleporting once a town is chosen.
                            playerInventory.OpenTeleport();

                            clickedNumber = number;
                            clickTimer = 0f;
                        }

                        if (playerInventory.handItems[number].compundType == Item.compundTypes.bomb)
                        {
                            // The bomb spawns 4 units above the player and takes its damage from
                            // the item.
                            GameObject bombs = Instantiate(bomb, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), transform.rotation);
                            Bomb bombS = bombs.GetComponent<Bomb>();
                            bombS.damageAmount = playerInventory.handItems[number].itemDamageAmount;
                            
                            playerInventory.handItems[number].itemAmount -= 1;                            
                            clickTimer = 0;
                        }

                        // Any use that empties the stack leaves an empty Item.Data in the slot,
                        // before stats are recomputed and the controller is resorted.
                        if (playerInventory.handItems[number].itemAmount == 0)
                        {
                            playerInventory.handItems[number] = new Item.Data();
                        }

                        playerInventory.CalculateStatsIncrease();
                        playerController.SortController();
                    }
                }
                else
                {
                    // Same slot clicked after the window ran out: the window reopens instead of
                    // the item being used.
                    clickTimer = 0.3f;
                }
            }
            else
            {
                playerHandSlotClicked = number;
                clickTimer = 0.3f;
            }
        }
    }

    public void StartTeleporting(string town)
    {       
        // A negative slot means no scroll is being spent; death teleports spend none either.
        if (clickedNumber >= 0 && !deathTeleport)
        {
            playerInventory.handItems[clickedNumber].itemAmount -= 1;

            if (playerInventory.handItems[clickedNumber].itemAmount == 0)
            {
                playerInventory.handItems[clickedNumber] = new Item.Data();
            }

            playerInventory.CalculateStatsIncrease();
            playerController.SortController();
            clickedNumber = -1;
        }

        // Panels are locked while the player moves and unlocked at the end of TeleportPlayer.
        // Every panel is closed so none stays open after arrival.
        playerInventory.canOpenPanels = false;
        playerInventory.isInventoryBusy = false;
        playerInventory.CloseInventory();
        playerInventory.CloseTeleport();
        GetComponent<Menu>().CloseMenu();
        GetComponent<FarmingSystem>().CloseFarm();
        GetComponent<ChestSystem>().CloseChest();
        GetComponent<CraftingSystem>().CloseCrafting();
        GetComponent<ShopSystem>().CloseShop();
        GetComponent<RecourseSystem>().CloseRecourse();
        GetComponent<Quests>().CloseQuest();

        // Resets the moving-item display to the database's first icon and rarity with no amount
        // text.
        playerInventory.movingItemIcon.sprite = playerInventory.database.itemIcons[0];
        playerInventory.movingItemRarity.sprite = playerInventory.database.itemRarities[0];
        playerInventory.movingItemAmountText.text = string.Empty;

        TeleportPlayer(town);
    }

    private void TeleportPlayer(string town)
    {
        GameObject particles = Instantiate(teleportParticle, new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z), transform.rotation);
        particles.transform.parent = this.transform;

        // The agent is turned off while the position is set, since an enabled NavMeshAgent keeps
        // control of the transform. Turning it back on places it at the new spot.
        gameObject.GetComponent<NavMeshAgent>().enabled = false;

        // Each known town name sets a fixed position and soundtrack. Any other string leaves the
        // player in place but still runs the rest.
        switch (town)
        {
            case "Town1":
                transform.position = new Vector3(477f, 47f, 537f);
                playerInventory.database.PlaySoundTrack(0);
                break;
            case "Town2":
                transform.position = new Vector3(124, 47, 481);
                playerInventory.database.PlaySoundTrack(1);
                break;
            case "Town3":
                transform.position = new Vector3(382, 47, 245);
                playerInventory.database.PlaySoundTrack(0);
                break;
            case "Town4":
                transform.position = new Vector3(343, 47, 720);
                playerInventory.database.PlaySoundTrack(5);
                break;
            case "Town5":
                transform.position = new Vector3(437, 52, 906);
                playerInventory.database.PlaySoundTrack(7);
                break;
        }

        gameObject.GetComponent<NavMeshAgent>().enabled = true;

        // After a death the player arrives with 30 health and pays 50 gold, floored at zero by
        // DecreaseGold. The flag is cleared first so IncreaseHealth refreshes health normally.
        if(deathTeleport)
        {
            deathTeleport = false;
            playerSystem.IncreaseHealth(30f);
            playerSystem.DecreaseGold(50);
        }

        playerInventory.canOpenPanels = true;
    }
}

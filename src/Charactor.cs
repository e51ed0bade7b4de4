/*
 * Runs an animal character's combat life cycle: setup, taking damage, spare lives, slow healing,
 * death, respawn and recruiting into the player's clan. Start passes the inspector values into the
 * Animal base through its setters, finds the player and level manager, and wires behaviour-tree
 * variables. gethit and getPowerhit lower the current health; once it reaches zero they spend a
 * health pack or run the death path. FixedUpdate adds a little health back on a timer that
 * Start_Helath restarts on each hit. A dead character can later be respawned by name through
 * initNewAndDestroyOld, or turned into a clan partner by JoinClan.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Charactor : Animal
{

    /// <summary>
    /// Amount added to current health on each regeneration tick, when HealthTimeRecord reports that
    /// the delay has passed.
    /// </summary>
    [SerializeField] private float HealthIncreaseby = 0.01f;
    public bool Human;
    public int speed;
    public int damge;
    /// <summary>
    /// Full health. Start stores it as the current health, revival after a health pack resets to
    /// it, and regeneration is capped at it.
    /// </summary>
    public float Health;

    /// <summary>
    /// The code spends one pack each time health reaches zero. With HealthPack = 2, the character
    /// refills twice and dies on the third emptying.
    /// </summary>
    [Tooltip("How many Lifes Avilable : If you have 2 Health packs then there would be 3 charactor: first one will be withiout damage and the last one will get replicated same way as 2 charactor")]
    public int HealthPack;
    public int DeadPack;
    public bool IsDeath;
    public bool IsAiActive;
    /// <summary>
    /// Gate for gethit. While this is true, further normal hits are ignored. ResetHit clears it one
    /// second after a hit.
    /// </summary>
    public bool ishit;
    public bool isAttacked;
    public Vector3 HealthBarDisplayHeight;
    public GameObject Follower;

    [Header("WalkAreaName : Make Sure there should specefic Area Game Object in the scene")]
    public string WalkAreaName;
    public SharedGameObjectList AreaList;
    Controller Player;
    GameObject HealthSystem;
    [Header("Partner or Follower")]
    [Tooltip("To Make It Partner or Follower in a Clan")]
    SharedGameObjectList PlayerList;
    public GameObject HitObject;

    [Header("Reference of Level Manager script")]
    LevelManager levelManager;

    [Header("BehaviourTree References")]
    public BehaviorTree PartnerAI;
    public BehaviorTree EnemeyAI;
    public bool MenuObject;

    float HealthStartTime;
    float Healthdelay;
    float HealthcurrentTime;
    float storeSpeed;
    // Use this for initialization
     void Start()
    {
        setHealthPack(HealthPack);
        setSpeed(speed);
        setHealth(Health);
        setDamageAmount(damge);
        // Current health is set through the base class before any AI lookups, so later code can
        // read it right away.
        CharactorAnimator = GetComponent<Animator>();
        
        if (!MenuObject)
        {
            // Non-menu characters need an object tagged Player with a Controller, because both
            // branches below give it to a behaviour tree as PlayerTarget.
            Player = GameObject.FindWithTag("Player").GetComponent<Controller>();
            if (GameObject.FindWithTag("LevelManager"))
            {
                levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
            }
            // A character that has its own Controller sends the target to the tree in EnemeyAI.
            // Any other character uses the BehaviorTree on this object.
            if (GetComponent<Controller>())
            {
                EnemeyAI.SetVariableValue("PlayerTarget", Player.gameObject);
            }
            else
                transform.GetComponent<BehaviorTree>().SetVariableValue("PlayerTarget", Player.gameObject);
        }

        if (WalkAreaName != string.Empty)
        {
            // GetComponentsInChildren also returns the area object's own Transform, so the area
            // root is added to AreaList as well as each child point. AreaList.Value must already
            // hold a list.
            foreach (Transform item in GameObject.Find(WalkAreaName).transform.GetComponentsInChildren<Transform>())
            {
                AreaList.Value.Add(item.gameObject);
            }
            transform.GetComponent<BehaviorTree>().SetVariable("WalkArea", AreaList);
        }
        if (Follower)
        {
            transform.GetComponent<BehaviorTree>().SetVariableValue("Leader", Follower);
        }
        if (MenuObject) return;
        // Non-menu characters start with AI, animation and navigation switched off. Menu objects
        // return before this point and keep them on.
        GetComponent<BehaviorTree>().enabled = false;
        GetComponent<Animator>().enabled = false;
        GetComponent<NavMeshAgent>().enabled = false;
    }
    /// <summary>
    /// Kills at once, with no health-pack check. ishit stays true with no ResetHit scheduled, so
    /// later gethit calls are ignored unless a ResetHit from an earlier hit is still pending.
    /// Respawn runs after four seconds.
    /// </summary>
    public void QuickDeath()
    {
        SingletonForScripts<SoundManager>.Instance.playAnimalSound("Roar");
        setHealth(0);

        ishit = true;
        IsDeath = true;
        QuestKillDataSend();
        Invoke("initNewAndDestroyOld",4);
        GetComponent<CapsuleCollider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = true;
        if (UserPrefs.isBlood)
        {
            GameObject B = Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity) as GameObject;
            B.transform.parent = gameObject.transform;
        }
    }

    /// <summary>
    /// Normal damage, at most one hit per second. The order matters: the health bar is created and
    /// current health lowered before the bar is refreshed, so the bar shows the new value. Only
    /// after that is zero health turned into a pack use or a death.
    /// </summary>
    public void gethit(float damageAmount)
    {
        
        
        if (!ishit)
        {
            Start_Helath();
            PlaySound();
            // Humans get no floating bar. The bar for others is destroyed after two seconds, and
            // the next hit creates a new one.
            if (HealthSystem == null && !Human)
            {

                HealthSystem = Instantiate(Resources.Load("UIPrefabs/EnemyHealthBar"), Vector3.zero, Quaternion.identity) as GameObject;
                Invoke("DestroyHealthSystem", 2f);
            }
            ishit = true;
            isAttacked = true;
            setHealth(getHealth() - damageAmount);
           

            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.AdventureMode && !Human && levelManager)
            {
                // Random.Range with ints leaves out the upper bound, so each hit gives 3 to 6 XP.
                levelManager.IncreaseInXp(Random.Range(3, 7));
            }
            Invoke("ResetHit", 1f);
            if (HealthSystem)
            {
                HealthSystem.transform.GetChild(0).GetComponent<HealthSystem>().SetReferanceHealth(Health, getHealth(), HealthPack, getHealthPack());
            }
            if (getHealth() <= 0)
            {
                // Health 100 with 2 packs: a hit that takes it to -5 sets the packs to 1 and the
                // health back to 100, so the character goes on fighting.
                if (getHealthPack() > 0)
                {
                    setHealthPack(getHealthPack() - 1);
                    setHealth(Health);
                }
                else
                    if (!IsDeath)
                {
                    IsDeath = true;
                    if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.AdventureMode)
                    {
                        if (levelManager)
                            levelManager.IncreaseInXp(Constants.XpKillAnimal);
                        QuestKillDataSend();
                    }
                    if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                    {
                        // In CareerMode, only the fight level whose type matches the name of the
                        // dead animal is checked for completion. Each check needs a
                        // LevelSystemManager in the scene.
                        if(transform.name.Contains("BullDog") &&FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightBullDog)
                        {
                            FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                        }
                        if (transform.name.Contains("Cat") && FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightCat)
                        {
                            FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                        }
                        if (transform.name.Contains("Dalmatian") && FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightDalimationDog)
                        {
                            FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                        }
                        if (transform.name.Contains("GermanShephard") && FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightGermansphared)
                        {
                            FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                        }
                    }
                    Destroy(HealthSystem);
                    // Objects that carry FindObject are not destroyed here. Unlike the power-hit
                    // path, this path schedules no respawn.
                    if (!GetComponent<FindObject>())
                        Destroy(gameObject, 8);
                    if (GetComponent<Controller>())
                    {
                        // A dead character with a Controller stays in the scene tagged JoinClan,
                        // which marks it as one JoinClan can recruit. Other characters get their
                        // collider on and a kinematic body, so physics stops moving the body.
                        gameObject.tag = "JoinClan";
                    }
                    else
                    {
                        GetComponent<CapsuleCollider>().enabled = true;
                        GetComponent<Rigidbody>().isKinematic = true;
                    }

                }

            }
        }
    }

    #region power hit
    /// <summary>
    /// Heavier damage that skips the ishit gate, so it always applies and never starts the
    /// one-second block. The bar it creates is removed after 0.05 seconds.
    /// </summary>
    public void getPowerhit(float damageAmount)
    {
        if (HealthSystem == null)
        {
            HealthSystem = Instantiate(Resources.Load("UIPrefabs/EnemyHealthBar"), Vector3.zero, Quaternion.identity) as GameObject;
            Invoke("DestroyHealthSystem", 0.05f);
        }
        PlaySound();
        Start_Helath();
        setHealth(getHealth() - damageAmount);
        // As with a normal hit, XP is paid only in AdventureMode, for a non-human, with a level manager.
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.AdventureMode && !Human && levelManager)
            levelManager.IncreaseInXp(Random.Range(3, 7));

        if (HealthSystem)
        {
            HealthSystem.transform.GetChild(0).GetComponent<HealthSystem>().SetReferanceHealth(Health, getHealth(), HealthPack, getHealthPack());
        }
        if (getHealth() <= 0)
        {
            if (getHealthPack() > 0)
            {
                setHealthPack(getHealthPack() - 1);
                setHealth(Health);
            }
            else
            if (!IsDeath)
            {
                IsDeath = true;
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.AdventureMode && levelManager)
                    levelManager.IncreaseInXp(Constants.XpKillAnimal);
                QuestKillDataSend();
                // This death path always queues the respawn and quest report, in every game mode.
                Invoke("initNewAndDestroyOld", 4);
                Destroy(HealthSystem);
                if (GetComponent<Controller>())
                {
                    gameObject.tag = "JoinClan";
                }
                else
                {
                    GetComponent<CapsuleCollider>().enabled = true;
                    GetComponent<Rigidbody>().isKinematic = true;
                    if (UserPrefs.isBlood)
                    {
                        GameObject B = Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity) as GameObject;
                        B.transform.parent = gameObject.transform;
                    }
                }

            }

        }
    }
    #endregion

    /// <summary>
    /// This respawns by name, then destroys the dead one. After "(Clone)" is stripped, the name must
    /// match both a scene object "&lt;name&gt;Area" and a prefab under WolfPrefabsRagdoll. If there is
    /// no such area, nothing spawns.
    /// </summary>
    void initNewAndDestroyOld()
    {
      
        // The name is needed twice, once for the area lookup and once for the prefab path, so
        // "(Clone)" is stripped each time. The new object gets the stripped name so later respawns
        // find the same prefab.
        if(GameObject.Find(gameObject.name.Replace("(Clone)", string.Empty) + "Area"))
        {
            // Integer Random.Range puts the spawn point -20 to 19 units away on x and -40 to 39
            // units away on z from the area's position.
            GameObject GO = Instantiate(Resources.Load("WolfPrefabsRagdoll/" + gameObject.name.Replace("(Clone)", string.Empty)), GameObject.Find(gameObject.name.Replace("(Clone)", string.Empty) + "Area").transform.position + new Vector3(Random.Range(-20, 20), 0, Random.Range(-40, 40)), Quaternion.identity) as GameObject;
            GO.gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
        }
        Destroy(gameObject);
    }
   public void ResetHit()
    {
        ishit = false;
    }

    public void DestroyHealthSystem()
    {
        Destroy(HealthSystem);
    }



    /// <summary>
    /// Looks up the player again on every call, so nothing happens if no object is tagged Player.
    /// The damage goes to the player's own gethit.
    /// </summary>
    public void Attack()
    {
        if (GameObject.FindWithTag("Player"))
        {
            PlaySound();
            Player = GameObject.FindWithTag("Player").GetComponent<Controller>();
            HitObject = Player.gameObject;
            Player.gethit(damge); 
        }
    }
    /// <summary>
    /// Regeneration stops for good once IsDeath is set, but it still runs between a zero-health hit
    /// and the revival that follows it.
    /// </summary>
    private void FixedUpdate()
    {
        if (IsDeath)
            return;
        Update_IncreaseHelath();
    }
    public void Start_Helath()
    {
        // Until this first runs, Healthdelay and HealthStartTime are both zero, so any positive
        // time passes the check and health grows by HealthIncreaseby on every fixed step.
        Healthdelay = Constants.IncreaseEnemyHealthBy / 10;

        HealthStartTime = Time.time;
    }
    public void Update_IncreaseHelath()
    {
        HealthcurrentTime = Time.time - HealthStartTime;
        IncreseInHealth(HealthTimeRecord());
    }

    /// <summary>
    /// Returns the tick amount once each time the delay passes and restarts the timer. It returns 0
    /// on the steps in between, so IncreseInHealth can be called every step.
    /// </summary>
    public float HealthTimeRecord()
    {
        
        if (HealthcurrentTime > Healthdelay)
        {
            HealthcurrentTime = 0;
            HealthStartTime = Time.time;
            return HealthIncreaseby;
        }
        else
            return 0;
    }


    public void IncreseInHealth(float Value)
    {
        // A character at zero or below never regenerates, so it cannot come back this way.
        if (getHealth() > 0)
        {

            setHealth(getHealth() + Value);
            // Health 100 and current 99.995: adding 0.01 gives 100.005, which is cut back to 100.
            if (getHealth() >= Health)
            {
                setHealth(Health);
            }
        }
    }
    #region Join Clan
    /// <summary>
    /// Needs a Controller on this object. A random name from Lion_Names becomes the new partner's
    /// Name and object name. The partner is saved before the player, and this object is destroyed
    /// last.
    /// </summary>
    public void JoinClan()
    {
        string CharactorName = Constants.Lion_Names[UnityEngine.Random.Range(0, Constants.Lion_Names.Length)];

        if (!GetComponent<Controller>().isFemale)
        {
            GameObject GO = Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfMalePartner"), transform.position, transform.rotation) as GameObject;
            GO.GetComponent<Controller>().Name = CharactorName;
            GO.gameObject.name = CharactorName;
            // The key is the old object's name plus a unique suffix, so recruits of the same name keep
            // their own records.
            GO.GetComponent<Controller>().DataKey = gameObject.name + System.Guid.NewGuid().ToString("N");
            GO.GetComponent<Controller>().SaveData();
        }
        else if (GetComponent<Controller>().isFemale)
        {
            GameObject GO = Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfFemalePartner"), transform.position, transform.rotation) as GameObject;
            GO.GetComponent<Controller>().Name = CharactorName;
            GO.gameObject.name = CharactorName;
            GO.GetComponent<Controller>().DataKey = gameObject.name + System.Guid.NewGuid().ToString("N");
            GO.GetComponent<Controller>().SaveData();
        }
        GameObject.FindWithTag("Player").GetComponent<Controller>().SaveData();
        Destroy(gameObject);
    }
    #endregion
    void QuestKillDataSend()
    {
        // The quest check receives the full object name, including any "(Clone)" suffix.
        SingletonForScripts<QuestManager>.Instance.KillQuestCheck(this.gameObject.name);
    }
    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }
    /// <summary>
    /// The checks are not exclusive, so a name that matches several of them plays several sounds.
    /// "PetDogMale" plays both "dog" and "Male". Contains is case-sensitive, so "Female" does not
    /// match "Male".
    /// </summary>
    public void PlaySound()
    {
        if (gameObject.name.Contains("SheepDog"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("dog");
        }
        if (gameObject.name.Contains("BullDog"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("dog");
        }
        if (gameObject.name.Contains("Dalmatian"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("dog");
        }
        if (gameObject.name.Contains("PetDog"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("dog");
        }
        if (gameObject.name.Contains("GermanShephard"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("dog");
        }
        if (gameObject.name.Contains("Cat"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("Cat");
        }
        if (gameObject.name.Contains("Male"))
        {
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Male");

        }
        if (gameObject.name.Contains("Female"))
        {
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Female");
        }
    }
    public void FightEffectSound()
    { 
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("FightEffect");

        
    }

}

/*
 * Keeps an animal's stamina, hunger and thirst, drains hunger and thirst on timers, and pushes the
 * values to a HUD card it creates for itself. Awake instantiates the card under the current mode's
 * PlayerStatsArea. For non-cub, non-enemy animals it also loads starting maxima from saved
 * vitality. FixedUpdate then runs the timers, forwards the values to PlayerHealthSystem and checks
 * for starvation. Cubs get a card but skip the saved values and all FixedUpdate work.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsSystem : MonoBehaviour
{
    public float CurrentSpeedStamina;
    public float MaxSpeedStamina;

    public float CurrentHunger;
    public float MaxHunger;

    public float CurrentThirst;
    public float MaxThirst;

    public bool isActivePlayer;
    public bool isCub;


    public PlayerHealthSystem PlayerStatsHandler;

    private GameObject tempObj;

    float ThirstStartTime;    //record the start time
    float Thirstdelay;        //record the delay time
    float ThirstcurrentTime;  //record the current time

    float HungerStartTime;    //record the start time
    float Hungerdelay;        //record the delay time
    float HungercurrentTime;  //record the current time

    /// <summary>
    /// Base amounts removed per elapsed delay. The timers double them when the other stat is low.
    /// </summary>
    float ThirstDescreaseby = 0.01f;
    float HungerDescreaseby = 0.01f;

    public void Awake()
    {
        if (isCub)
        {
            // A cub gets its HUD card and returns before the enemy check and the saved values.
            InstanciatePlayerHud();
            return;
        }
        if (!GetComponent<Controller>().IsEnemy)
        {
            InstanciatePlayerHud();
            if (!isCub)
            {
                getSavedValues();
            }
        }
    }
    /// <summary>
    /// The timers measure Time.time themselves, so the drain rate does not depend on the fixed step
    /// length.
    /// </summary>
    void FixedUpdate()
    {
        if (!isCub)
        {
            Update_descreaseThirst();
            Update_descreaseHunger();
            PlayerStatsHandler.setSpeed(CurrentSpeedStamina, MaxSpeedStamina);
            PlayerStatsHandler.setHunger(CurrentHunger, MaxHunger);
            PlayerStatsHandler.setThirst(CurrentThirst, MaxThirst);
            // A dog already dead is not checked again, so its death offers one Revive.
            if (!GetComponent<Controller>().IsDeath)
            {
                CheckDeath();
            }
        }
    }

    void CheckDeath()
    {
        // Only hunger at 0 or below kills. The Death animation plays and the card's health is set
        // to 0 out of the Controller's Health. A partner also loses its NavMeshAgent and behaviour
        // tree and is untagged, so partner counts skip it.
        if (CurrentHunger <= 0)
        {
            Controller Player_Controller = GetComponent<Controller>();
            Player_Controller.IsDeath = true;
            Player_Controller.PlayAnimation("Death");
            PlayerStatsHandler.setHealth(0f, Player_Controller.Health);
            if (this.gameObject.tag == "PlayerPartner")
            {
                GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
                GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
                this.gameObject.tag = "Untagged";

            }
            // The Revive prefab is loaded only when no PlayerPartner is left. The untagging above
            // runs first, so a dying partner does not count itself.
            if (GameObject.FindGameObjectsWithTag("PlayerPartner").Length < 1)
            {
                Instantiate(Resources.Load("UI/Revive"));
            }
        }
    }
    public void getSavedValues()
    {
        // Each maximum is Constants.PlayerStart_Vitality plus saved vitality above 4. For example,
        // a start value of 10 with vitality 6 gives a maximum of 12 for all three stats.
        MaxSpeedStamina = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
        MaxHunger = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
        MaxThirst = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);

        // On the first run, hunger and thirst start at two thirds of their maximum (a max of 12
        // gives 8). Later runs start every stat full.
        if (!UserPrefs.FirstTimeGameRun)
        {
            setCurrentStatusForStats(MaxSpeedStamina, MaxHunger, MaxThirst);
        }
        else
        {
            setCurrentStatusForStats(MaxSpeedStamina, MaxHunger * 2f / 3f, MaxThirst * 2f / 3f);
        }
    }
    /// <summary>
    /// PlayerStatsHandler must be set before this runs, because the values go straight to the card.
    /// It also restarts both drain timers.
    /// </summary>
    public void setCurrentStatusForStats(float Speed_Value, float Hunger_Value, float Thirst_Value)
    {
        CurrentSpeedStamina = Speed_Value;
        CurrentHunger = Hunger_Value;
        CurrentThirst = Thirst_Value;
        PlayerStatsHandler.setSpeed(CurrentSpeedStamina, MaxSpeedStamina);
        PlayerStatsHandler.setHunger(CurrentHunger, MaxHunger);
        PlayerStatsHandler.setThirst(CurrentThirst, MaxThirst);
        Start_Thirst();
        Start_Hunger();
    }

    public float getCurrentStamina()
    {
        return CurrentSpeedStamina;
    }
    public float getCurrentThirst()
    {
        return CurrentThirst;
    }
    public float getCurrentHunger()
    {
        return CurrentHunger;
    }
    public void DescreaseInSpeedStamina(float Value)
    {
        // A Value of zero or less changes nothing. Stamina at or below 0 is only clamped to
        // exactly 0, so one call can push it below 0 (1 minus 3 gives -2) and the next call clamps
        // it.
        if (CurrentSpeedStamina > 0)
        {
            if (Value > 0)
                CurrentSpeedStamina = CurrentSpeedStamina - Value;
            else
                CurrentSpeedStamina = CurrentSpeedStamina;

        }
        else if (CurrentSpeedStamina <= 0)
        {
            CurrentSpeedStamina = 0f;
        }
    }
    public void IncreaseInSpeedStamina(float Value)
    {
        // Adds Value only while below the maximum, then caps the result at MaxSpeedStamina.
        if (CurrentSpeedStamina < MaxSpeedStamina)
        {
            CurrentSpeedStamina = CurrentSpeedStamina + Value;
        }
        if (CurrentSpeedStamina >= MaxSpeedStamina)
        {
            CurrentSpeedStamina = MaxSpeedStamina;
        }
    }
    public void DescreaseInHunger(float Value)
    {
        // One step can take hunger below 0 (0.005 minus 0.01). CheckDeath treats any value at or
        // below 0 as starved.
        if (CurrentHunger > 0)
        {
            CurrentHunger = CurrentHunger - Value;
        }
    }
    public void IncreaseInHunger(float Value)
    {
        if (CurrentHunger < MaxHunger)
        {
            CurrentHunger = CurrentHunger + Value;
            if (CurrentHunger >= MaxHunger)
            {
                CurrentHunger = MaxHunger;
            }
        }
    }

    public void DescreaseInThirst(float Value)
    {
        if (CurrentThirst > 0)
        {
            CurrentThirst = CurrentThirst - Value;
        }
    }
    public void IncreaseInThirst(float Value)
    {
        if (CurrentThirst < MaxThirst)
        {
            CurrentThirst = CurrentThirst + Value;
            if (CurrentThirst >= MaxThirst)
            {
                CurrentThirst = MaxThirst;
            }
        }
    }

    #region Thirst time recorder

    public void Start_Thirst()
    {
        // The drain period is the level's entry in Constants.ThirstDescreaseLevel, measured in
        // seconds of Time.time. UserPrefs.CurrentLevel must index inside that array.
        Thirstdelay = Constants.ThirstDescreaseLevel[UserPrefs.CurrentLevel];
        ThirstStartTime = Time.time;
    }
    public void Update_descreaseThirst()
    {
        ThirstcurrentTime = (Time.time - ThirstStartTime);
        DescreaseInThirst(ThirstTimeRecord());
    }

    public float ThirstTimeRecord()
    {
        // Each elapsed period removes 0.01 thirst, or 0.02 while stamina is under half its
        // maximum. For example, a max of 12 with stamina 5 gives 0.02.
        if (ThirstcurrentTime > Thirstdelay) //and the currentTime is bigger than the delay
        {
            ThirstcurrentTime = 0f;            //reset the current time variable to zero
            ThirstStartTime = Time.time;      //reset the startTime to the new time

            if (getCurrentStamina() < MaxSpeedStamina / 2)
            {
                return (ThirstDescreaseby * 2f);

            }
            else
            {
                return (ThirstDescreaseby);
            }
        }

        return 0f;
    }
    #endregion
    #region Hunger time recorder
    public void Start_Hunger()
    {
        Hungerdelay = Constants.HungerDescreaseLevel[UserPrefs.CurrentLevel];
        HungerStartTime = Time.time;
    }
    public void Update_descreaseHunger()
    {
        HungercurrentTime = (Time.time - HungerStartTime);
        DescreaseInHunger(HungerTimeRecord());
    }

    public float HungerTimeRecord()
    {
        // Hunger follows the same timing, but the amount doubles while thirst is under half its
        // maximum, so low thirst speeds up starving.
        if (HungercurrentTime > Hungerdelay) //and the currentTime is bigger than the delay
        {
            HungercurrentTime = 0f;            //reset the current time variable to zero
            HungerStartTime = Time.time;      //reset the startTime to the new time

            if (getCurrentThirst() < MaxThirst / 2)
            {
                return (HungerDescreaseby * 2f);
            }
            else
            {
                return (HungerDescreaseby);
            }
        }

        return 0f;
    }
    #endregion

    //To set the activeplayer top icons
    public void setActivePlayerAtTop()
    {
        // Only the Player's card is moved. The card and its parent both become the first sibling,
        // as long as the parent has more than one child. tempObj is the card made in Awake.
        if (this.gameObject.tag == "Player")
        {
            if (tempObj.transform.parent.childCount > 1)
            {
                tempObj.transform.parent.SetSiblingIndex(0);
                tempObj.transform.SetSiblingIndex(0);
            }
        }

    }

    private void InstanciatePlayerHud()
    {
        // Free mode places the card under FreeModeUI's PlayerStatsArea, using the Cub prefab for
        // cubs, and links the handler only for non-cubs. If that area is missing, no card is made.
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode)
        {
            Debug.Log("Inside free mode init player");
            if (GameObject.Find("ModeSelection").GetComponent<ModeSelectionManager>().FreeModeUI.transform.FindChild("PlayerStatsArea"))
            {
                if (!isCub)
                    tempObj = (GameObject)Instantiate(Resources.Load("UIPrefabs/Player1"));
                if (isCub)
                    tempObj = (GameObject)Instantiate(Resources.Load("UIPrefabs/Cub"));

                tempObj.transform.SetParent(GameObject.Find("ModeSelection").GetComponent<ModeSelectionManager>().FreeModeUI.transform.FindChild("PlayerStatsArea").transform);
                // SetParent keeps the world scale by default, so the local scale is reset to 1
                // under the new parent.
                tempObj.transform.localScale = new Vector3(1, 1, 1);

                if (!isCub)
                {
                    PlayerStatsHandler = tempObj.GetComponent<PlayerHealthSystem>();
                    PlayerStatsHandler.StatsOf = gameObject;
                }
            }
        }
        // Career mode uses the Player1 prefab for cubs too and always links the handler. The mode
        // checks are separate, but at most one mode can match.
        if ((SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            && GameObject.Find("ModeSelection").GetComponent<ModeSelectionManager>().CareerModeUI.transform.FindChild("PlayerStatsArea"))
        {
            Debug.Log("Inside carreer mode init player");

            tempObj = (GameObject)Instantiate(Resources.Load("UIPrefabs/Player1"));
            tempObj.transform.SetParent(GameObject.Find("ModeSelection").GetComponent<ModeSelectionManager>().CareerModeUI.transform.FindChild("PlayerStatsArea").transform);
            tempObj.transform.localScale = new Vector3(1, 1, 1);

            PlayerStatsHandler = tempObj.GetComponent<PlayerHealthSystem>();
            PlayerStatsHandler.StatsOf = gameObject;
        }
    }
}

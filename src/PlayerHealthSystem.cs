/*
 * Drives one animal's HUD card. It holds the speed, health, hunger and thirst values that
 * PlayerStatsSystem pushes in, and copies them to the top bar while the card belongs to the
 * Player. While the animal is dead, it shows a resurrection countdown. StatsOf links the card to
 * its animal and must be set before Start; when pride is set, the object tagged Player is used
 * instead. The card also lets the user switch the active animal, rename or recolor it, save it, or
 * drop a partner from the clan.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerHealthSystem : MonoBehaviour {

    [System.Serializable]
	public class InternalHealthSystem
	{
		public Image Speed;
		public Image Health;
		public Image Hunger;
		public Image Thirst;
	
	}
	
	public float CurrentSpeed;
	public float MaxSpeed;
		
	public float CurrentHealth;
	public float MaxHealth;
	
	public float CurrentHunger;
	public float MaxHunger;
	
	public float CurrentThirst;
	public float MaxThirst;
	
	public Text DeathTimerText;
	public Text LionName;
    Image Face;
    Color FaceColor;

    public InternalHealthSystem TopStats;
	public InternalHealthSystem PlayerOwnStats;

    public GameObject StatsOf;

    private float HealthStartTime;    //record the start time
    private float Healthdelay;        //record the delay time
    private float HealthcurrentTime;  //record the current time
    private float deathTimmerStart;
    private bool deathTimerStarted;
    private float currentDeathTimerTime;

    public string Lion_Name = string.Empty;
    /// <summary>
    /// Health gained each time one delay period has passed in Update_IncreaseHelath.
    /// </summary>
    float HealthIncreaseby = 0.01f;

    public bool pride;
    Color finalColor;
    void Start()
	{
        if (pride)
        {
            StatsOf = GameObject.FindWithTag("Player");
        }
		// StatsOf is already set here, because PlayerStatsSystem assigns it right after
		// instantiating this card and Start runs later.
		LionName.text = StatsOf.name;
        SetSystem();
		Start_Helath();
	}

    void LateUpdate()
    {
        // The countdown runs only while the animal is dead; otherwise the text is cleared and the
        // next death starts a new countdown.
        if (StatsOf.GetComponent<Controller>().IsDeath)
        {
            Start_DeathTimer();
            Update_DeathTimer();
        }
        else
        {
            DeathTimerText.text = string.Empty;
            deathTimerStarted = false;
        }
    }
    public void SetSystem()
    {
        // Only a non-pride card whose animal is tagged Player writes to the top bar. The
        // PlayerSelectionSystem is looked up under this card's grandparent. SetTopStats then also
        // requires the Player to be the active player.
        if (StatsOf.tag == "Player" && !pride)
        {
            transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().SetTopStats(CurrentSpeed, MaxSpeed, CurrentHealth, MaxHealth, CurrentHunger, MaxHunger, CurrentThirst, MaxThirst);            
        }

        // Health below 1 counts as empty, so a fraction does not leave a sliver on the top bar; only
        // the player's own card empties it.
        if (CurrentHealth < 1 && StatsOf.tag == "Player" && !pride)
        {
            transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().Health.fillAmount = 0;
        }       
    }

    public void setSpeed(float _CurrentValue, float _MaxValue)
    {
        CurrentSpeed = _CurrentValue;
        MaxSpeed = _MaxValue;
    }

    /// <summary>
    /// Unlike the other setters, setHealth refreshes the top bar at once. Speed, hunger and thirst
    /// reach the bar only on the next setHealth or SetSystem call.
    /// </summary>
    public void setHealth(float _CurrentValue, float _MaxValue)
    {
        CurrentHealth = _CurrentValue;
        MaxHealth = _MaxValue;
        SetSystem();
    }

    public void setHunger(float _CurrentValue, float _MaxValue)
    {
        CurrentHunger = _CurrentValue;
        MaxHunger = _MaxValue;
    }
    public void setThirst(float _CurrentValue, float _MaxValue)
    {
        CurrentThirst = _CurrentValue;
        MaxThirst = _MaxValue;
    }
    #region IncreaseHealth

    public void Start_Helath()
    {
        // The delay is the level's entry in Constants.IncresePlayerHealthBy divided by 100. An
        // entry of 50 gives one step every 0.5 seconds. UserPrefs.CurrentLevel must index inside
        // that array.
        Healthdelay = Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel] / 100f;
        HealthStartTime = Time.time;
    }
    public void Update_IncreaseHelath()
    {
       
        // Nothing in this class calls this method, so health grows only while some caller invokes
        // it repeatedly.
        HealthcurrentTime = (Time.time - HealthStartTime);
       
        IncreseInHealth(HealthTimeRecord());
    }

    public float HealthTimeRecord()
    {
        
        // Returns HealthIncreaseby once per elapsed delay and 0 otherwise, restarting the period
        // each time it pays out. For example, with a 0.5 s delay and a call every frame, health
        // rises by 0.01 about twice a second.
        if (HealthcurrentTime > Healthdelay) //and the currentTime is bigger than the delay
        {
            HealthcurrentTime = 0f;            //reset the current time variable to zero
            HealthStartTime = Time.time;      //reset the startTime to the new time
         
            return (HealthIncreaseby);
        }
        return 0f;
    }

    public void IncreseInHealth(float Value)
    {
        // An animal at 0 health or below does not regain health, and any gain is capped at
        // MaxHealth.
        if (CurrentHealth > 0)
        {
            CurrentHealth = CurrentHealth + Value;
            if (CurrentHealth >= MaxHealth)
            {
                CurrentHealth = MaxHealth;
            }
        }
    }

    #endregion
    #region RessurectionTimmer
    public void Start_DeathTimer()
    {
        // The start time is recorded only once per countdown. LateUpdate clears deathTimerStarted
        // when the animal is alive again.
        if (!deathTimerStarted)
        {
            deathTimmerStart = Time.time;
            deathTimerStarted = true;
        }
    }
    public void Update_DeathTimer()
    {
        if (deathTimerStarted)
        {
            // Shows 15 minus the whole seconds elapsed. For example, 0.4 s shows 15 and 12.7 s
            // shows 3. From 13 s on the value is 2 or less, so the text is blanked. At 14 s
            // deathTimerStarted clears, so the next LateUpdate while still dead starts a new count
            // from 15.
            currentDeathTimerTime = (Time.time - deathTimmerStart);
            DeathTimerText.text = (15 - ((int)currentDeathTimerTime)).ToString();
            if ((15 - ((int)currentDeathTimerTime)) <= 2)
                DeathTimerText.text = string.Empty;

            if (currentDeathTimerTime >= 14)
            {
                deathTimerStarted = false;
            }
        }
       
    }
    #endregion
    public void OnButtonPress()
    {
        // A dead animal cannot be switched to. Otherwise the current Player and every partner are
        // set as partners, this animal is set as the player, its card moves to the top, and the
        // selection system looks up the Player again.
        if (!StatsOf.GetComponent<Controller>().IsDeath)
        {
            if (GameObject.FindWithTag("Player"))
                GameObject.FindWithTag("Player").GetComponent<Controller>().setPartnerOrPlayer(false);
            StatsOf.GetComponent<Controller>().setPartnerOrPlayer(true);
            StatsOf.GetComponent<PlayerStatsSystem>().setActivePlayerAtTop();

            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("PlayerPartner"))
            {
                obj.GetComponent<Controller>().setPartnerOrPlayer(false);
            }
            transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().setActivePlayer();
        }
    }

    public Color color
    {
        get
        {
            // Both the getter and the setter find the child named wolf_Wolf_polySurface1 on each
            // use. Reading renderer.material gives that renderer its own material instance, so the
            // tint affects only this animal.
            return StatsOf.transform.FindChild("wolf_Wolf_polySurface1").GetComponent<SkinnedMeshRenderer>().material.color;
        }
        set
        {
            finalColor = value;

            StatsOf.transform.FindChild("wolf_Wolf_polySurface1").GetComponent<SkinnedMeshRenderer>().material.color = finalColor;
        }
    }
    public void RemoveFromClan()
    {
        // Only a non-Player animal can be removed. Its behaviour tree and stats are switched off,
        // it goes idle, it becomes an enemy, and it is retagged PlayerPartnerUnJoined, which
        // PlayerCollisionSystem offers to join again. This card is then destroyed.
        if (StatsOf && StatsOf.gameObject.tag != "Player")
        {
            StatsOf.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
            StatsOf.GetComponent<Controller>().PlayAnimation("Idle");
            StatsOf.GetComponent<PlayerStatsSystem>().enabled = false;
            StatsOf.GetComponent<Controller>().IsEnemy = true;
            StatsOf.gameObject.tag = "PlayerPartnerUnJoined";
            Destroy(this.gameObject);
        }



    }
    public void SaveData()
    {
        StatsOf.GetComponent<Controller>().SaveData();
    }
    /// <summary>
    /// The typed name is copied to the label, the GameObject's name and the Controller's Name.
    /// </summary>
    public void ChangeName(InputField field)
    {
        LionName.text = field.text;
        StatsOf.name = LionName.text;
        StatsOf.GetComponent<Controller>().Name = LionName.text;

    }

}

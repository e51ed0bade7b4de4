/*
 * Drives one animal that can be the input-controlled leader, an AI-driven partner or an enemy,
 * switching roles through flags, tags and component toggles. Each physics step, FixedUpdate runs
 * any electric-attack approach, the eat and dig progress bars, a chain of busy-state gates,
 * stamina, joystick input, movement and the idle-to-rest timers, in that order. UI buttons arrive
 * through UIButtonPress, which sets state flags and schedules follow-up methods by name with
 * Invoke, so most actions are timed chains of a start step and a Reset step. These chains share
 * flags such as isAttacking, isPee, eating, Diging and down, plus WalkSpeed and StoreWalkSpeed,
 * and read targets from the PlayerCollisionSystem on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using BehaviorDesigner.Runtime;

/// <summary>
/// Objects with IsEnemy set leave Start and FixedUpdate right away, so none of their cached
/// references are filled; isActive decides whether an instance reads input or is steered by
/// PartnerAI. Many methods here are started only through Invoke with their name as a string, so
/// renaming one silently breaks its chain.
/// </summary>
public class Controller : Animal
{    

	//All Value Set In Our games
	public int speed;
	public int damge;
	/// <summary>
	/// Maximum health. Start passes it to setHealth, each health-card update passes it beside the
	/// current value from getHealth, and both revive paths refill to it.
	/// </summary>
	public int Health;
	public bool IsDeath;
	public bool IsEnemy;
    /// <summary>
    /// Set in Start from agility, where an Agility of 4 adds nothing: 6 gives
    /// Constants.PlayerRunSpeed + 2. AttackButtonPress overwrites it with StoreWalkSpeed.
    /// </summary>
    public float RunSpeed;
    
    public GameObject SpeedEffect;
    public GameObject PeeEffect;
    public GameObject MateEffect;
    public GameObject FlyEffect;
    public SmoothFollow CameraSmoothFollow;
    public AudioClip RoarSound;

    private float StoreWalkSpeed;

    /// <summary>
    /// Distance to LockedObject, measured again on every physics step while the electric approach
    /// runs, and compared with a strike radius chosen from StarDistance.
    /// </summary>
    private float ElectricObjDistance;

    /// <summary>
    /// Upward impulse that PlayerJump applies after it clears vertical velocity.
    /// </summary>
    [SerializeField] public float JumpForce = 5f;
    public float WalkSpeed = 3f;
    /// <summary>
    /// Copied into WalkSpeed while sprinting is on; StoreWalkSpeed brings back the walking value.
    /// </summary>
    public float SprintSpeed = 3f;
	


    public float stickToGroundHelperDistance = 0.5f; // stops the character
    public float groundCheckDistance = 0.01f;
    public bool canRun = true; // Determines if running is possible
    
    public bool m_Jumping;// Determines if we are jumping
	public bool m_IsGrounded; //For deteminig if we are in air
    private float runtime;

    public bool isSleeping;
    public bool isWakeUp;
    public bool isPee;
    public bool isMate;
    public bool isResting;
    public bool isElectricAttack;

    /// <summary>
    /// True while carrying a grabbed object: WalkSpeed is held at 2, the run effect stays hidden
    /// and the Sprint and Eat buttons are hidden.
    /// </summary>
    public bool isGrabed;

    /// <summary>
    /// Enemy chosen by the electric or power attack. ResetSpecialAttack and ResetPounceAttack read
    /// it and then set it to null.
    /// </summary>
    public GameObject LockedObject;
    /// <summary>
    /// Set when an electric target is locked and cleared once the leader is close enough to strike;
    /// while true, FixedUpdate steers the agent and skips normal movement.
    /// </summary>
    private bool measureDistance;
	/// <summary>
	/// Makes sure the tutorial joystick event is logged at most once per instance.
	/// </summary>
	private bool FirstTimeMove;
    public bool eating;
    private bool drinking;
    private bool Diging;
    /// <summary>
    /// One progress counter shared by eating and digging; each fills from 0 up to maxEatUnits,
    /// which both set to 2.
    /// </summary>
    public float CurrentEatUnits;
    public float maxEatUnits;

    public BehaviorTree PartnerAI; //Getting Partner AI so that we can disable them in player mode
    public BehaviorTree EnemeyAI; //Getting AI for enemy so that we can disable them while asce

    public bool isActive;
    public bool isAIActive;
    /// <summary>
    /// Flipped by each ElectricAttack press; while true, target markers are on the HUD.
    /// </summary>
    public bool activeElectricAttack;
    private bool isAttacking;
    //Components to Attach in following script
    private Rigidbody PlayerRigidbody;
    private CapsuleCollider m_Capsule;
    private Vector3 PlayerPosition;
    private Vector3 m_GroundContactNormal;
    private GameObject RunEffect;
    private GameObject FootEffect;
    /// <summary>
    /// True while sprinting or dashing at an electric target; smoothTransition widens the camera
    /// view while it is true and narrows it back otherwise.
    /// </summary>
    private bool down;
    /// <summary>
    /// x holds horizontal input and y holds vertical input; y above zero means forward, and most
    /// animation and speed choices test y.
    /// </summary>
    private Vector2 _Move;
    /// <summary>
    /// While true and the leader moves forward, stamina drains.
    /// </summary>
    private bool staminaRecord = false;
    /// <summary>
    /// Seconds between stamina steps, read per level from Constants.StaminaDescreaseLevel.
    /// </summary>
    private float delay = 0f;
    private float currentTime = 0f;
    /// <summary>
    /// Start of the current timing window. The stamina timers and EatTimeChange all reset it, so
    /// eating or digging also restarts the stamina window.
    /// </summary>
    private float startTime = 0f;

    private LevelManager levelManager;
    private PlayerHealthSystem PlayerHealth;
    private PlayerStatsSystem PlayerStats;

    //Getting Other information from different component
    private PlayerCollisionSystem _collisionSystem;

    //Variable for saving states
    public string DataKey;
    /// <summary>
    /// Save record separated by '|': key, an unread field, gender, position as "(x, y, z)", tint.
    /// SetData reads it.
    /// </summary>
    public string Data;
    public string Name;
    string Gender;
    Vector3 StartPosition;
    string TintColor;
    float offset; //For change in rotation
    /// <summary>
    /// Distance to the electric target when it was locked. It picks the strike radius (25, 18 or 9)
    /// that FixedUpdate waits for.
    /// </summary>
    private float StarDistance; //Distance of player and star to reach 
    /// <summary>
    /// 1 to 3; picks which ClawSplash button is shown and which DisableClaw hides two seconds
    /// later.
    /// </summary>
    private int ClawNumber; // number to show while attack
    //Eating start time
    private float eatStartTime = 0f;
    /// <summary>
    /// Time since startTime, measured while eating or digging; EatTimeChange turns it into progress
    /// steps.
    /// </summary>
    private float eatCurrentTime = 0f;



    /// <summary>
    /// Must run before FixedUpdate, which uses _collisionSystem and PlayerStats. JoinClanAgain also
    /// calls it by hand after clearing IsEnemy, so the setup runs at that later point.
    /// </summary>
    public void Start()
	{
		if(IsEnemy)
				return;

        _collisionSystem = GetComponent<PlayerCollisionSystem>();
        PlayerStats = GetComponent<PlayerStatsSystem>();
     
        if(GameObject.FindWithTag("LevelManager"))
        {
           levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
           levelManager.GetComponent<PlyerSaveData>().SetPride();
        }
		 
        // The dust effect is made a child so it follows the body; it stays hidden until
        // ShowRunEffect sees more than half forward input.
        RunEffect = (GameObject)Instantiate(Resources.Load("Effects/RunEffect"), transform.position,new Quaternion(180,0,0,1));
        RunEffect.transform.parent = gameObject.transform;
        RunEffect.SetActive(false);

        if (gameObject.transform.FindChild("foot"))
        {
            FootEffect = gameObject.transform.FindChild("foot").gameObject;
        }

        CharactorAnimator = GetComponent<Animator>();

        // Uses the first CapsuleCollider only, which setPartnerOrPlayer turns on again when this
        // animal becomes the leader.
        m_Capsule = GetComponents<CapsuleCollider>()[0];
        PlayerRigidbody = GetComponent<Rigidbody>();
        CameraSmoothFollow = Camera.main.GetComponent<SmoothFollow>();
      
       
        setSpeed(speed);
        setHealth(Health);
        // Dexterity 4 is the baseline: dexterity 7 adds 3 to Constants.PlayerMakeDamage.
        setDamageAmount(Constants.PlayerMakeDamage + (UserPrefs.dexterity - 4));
        RunSpeed = Constants.PlayerRunSpeed + (UserPrefs.Agility - 4);
		PlayerPosition = transform.position;
         // StoreWalkSpeed keeps the walk speed from startup so it can be restored after sprinting
         // or grabbing change WalkSpeed.
         StoreWalkSpeed = WalkSpeed;
		runtime = 2;

        // UserPrefs.CurrentLevel indexes the table, so the level must be inside its range.
        delay = Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel];

		isSleeping = false;
        isMate = false;
        isPee = false;
        isWakeUp = true;

		 // Partners get their behaviour-tree variables Self and MainPlayer. The leader gets a
		 // NavMeshObstacle instead, so partner agents path around it.
		 if(!isActive)
        {
            PartnerAI.SetVariableValue("Self",gameObject);
            PartnerAI.SetVariableValue("MainPlayer",GameObject.FindWithTag("Player"));
		}
        else
        {
            GetComponent<NavMeshObstacle>().enabled = true;   
        }

        PlayerStats.setActivePlayerAtTop();
        // PlayerHealth is assigned only by this delayed call, and gethit, revives and finishing a
        // meal all use it.
        Invoke("setHelathForAll", 1.1f);

    }

    public void SetData()
    {
        // Fields 0, 2, 3 and 4 are read, so a record with fewer than five parts throws.
        string[] dataList = Data.Split('|');
        DataKey = dataList[0];

        Gender = dataList[2];

        StartPosition = getVector3(dataList[3]);

        TintColor = dataList[4];

        // Both tests run in order, so a gender value holding both letters ends female, and one
        // holding neither leaves isFemale unchanged.
        if (Gender.Contains("M"))
        {
            isFemale = false;
        }

        if (Gender.Contains("F"))
        {
            isFemale = true;
        }

        gameObject.transform.position = StartPosition;

    }


    public void SaveData()
    {
        // Only career mode saves. A missing key becomes the object name plus a number from 1 to
        // 14, because the int Range excludes its upper bound.
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            if (DataKey == null)
            {
                DataKey = gameObject.name + UnityEngine.Random.Range(1, 15);
            }
            if (isFemale)
            {
                Gender = "F";
            }
            else
            {
                Gender = "M";
            }

            GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>().SaveUnit(DataKey, Name, Gender, transform.position, string.Empty);
        }
    }

    public Vector3 getVector3(string rString)
    {
        // Drops the first and last characters and splits on commas: "(1.5, 2, 3)" becomes 1.5, 2
        // and 3. float.Parse follows the current culture's number format, and fewer than three
        // parts throws.
        string[] temp = rString.Substring(1, rString.Length - 2).Split(',');
        float x = float.Parse(temp[0]);
        float y = float.Parse(temp[1]);
        float z = float.Parse(temp[2]);
        Vector3 rValue = new Vector3(x, y, z);

        return rValue;
    }

    //When we are changing player or sacling then we need to just chenge that ai access verible
    public void StartCallWhenPlayerChange()
    {
        // Only a partner whose tree is running gets its variables refreshed; the cached Rigidbody
        // and collision system are fetched again with them.
        if (PartnerAI.enabled)
        {
            PartnerAI.SetVariableValue("Self", gameObject);
            PartnerAI.SetVariableValue("MainPlayer", GameObject.FindWithTag("Player"));
            PlayerRigidbody = GetComponent<Rigidbody>();
            _collisionSystem = GetComponent<PlayerCollisionSystem>();
           
        }
    }
		
	//Setting health for all player after every seting
	void setHelathForAll()
	{
        // The handler comes from the PlayerStatsSystem on this object and gets current and maximum
        // health.
        PlayerHealth = PlayerStats.PlayerStatsHandler;
        // A free-mode cub's card is not bound to it.
        if (PlayerHealth)
            PlayerHealth.setHealth(getHealth(),Health);
	}

    void FixedUpdate()
    {
        if (IsEnemy)
            return;
		//Ignore if not active
        if(!isActive)
            return;

        // isElectricAttack stays true until disableNavMesh runs, but measureDistance is cleared
        // sooner, so normal movement resumes in between.
        if (isElectricAttack)
        {
            // While the leader is closing in on the target, each physics step re-aims the agent at
            // the target.
            if (measureDistance)
            {
                //Measuring Distance from player to the locked enemy
                ElectricObjDistance = Vector3.Distance(transform.position, (LockedObject.transform.position));
                GetComponent<NavMeshAgent>().SetDestination(LockedObject.transform.position);

                // The strike radius depends on the starting distance: above 80 the leader strikes
                // within 25, from 30 to 80 within 18, and at 30 or less within 9. Starting 50
                // away, it strikes once it is closer than 18.
                if (StarDistance > 80 && ElectricObjDistance < 25)
                {
                    measureDistance = false;
                    ElectricJumpEffect();
                }
                if (StarDistance <= 80 && StarDistance > 30 && ElectricObjDistance < 18)
                {
                    measureDistance = false;
                    ElectricJumpEffect();
                }
                // The else belongs only to this last test, so with StarDistance above 30 the step
                // always returns here, and normal movement starts only on a later step after
                // measureDistance is cleared.
                if (StarDistance <= 30 && ElectricObjDistance < 9)
                {
                    measureDistance = false;
                    ElectricJumpEffect();
                }
                else
                {
                    return;
                }
            }
        }

        // The ground push and the eat and dig bars run before the gates below, so they keep going
        // while the leader is sleeping, peeing or eating.
        GroundCheck();
        EatingProgress();
        DiggingProgress();
		//If sleeping then stop activity
		if(!isWakeUp || isSleeping || isPee || isMate || Diging ||eating || _collisionSystem.ishitRagdoll)
            return;
        //Ignoring every thing due to attack going on
        if (isAttacking)
            return;

        // Drains only while sprinting and moving forward; standing still lets
        // IncreasePlayerStamina run.
        if (staminaRecord)
        {
            if (_Move.y > 0)
            {
                DescreasePlayerStamina();
            }
        }
        // Empty stamina turns sprint off and restores walking speed, whatever triggered the drain.
        if (PlayerStats.getCurrentStamina() <= 0)
        {
            ResetStamina();
        }

        //Avoid Disturbance in movement due to attack key press
        if(Input.GetKey(KeyCode.Space))
        {
            // Keyboard attack is checked every physics step, so holding Space attacks on each
            // step.
            AttackButtonPress();
        }

        // read inputs
        if(!isResting)
        {     
            // While resting, horizontal input is not refreshed, but vertical input still is, so
            // pushing forward can end the rest.
            _Move.x = CrossPlatformInputManager.GetAxis("Horizontal");
        } 
      
            _Move.y = CrossPlatformInputManager.GetAxis("Vertical");
        
        // pass all parameters to the character control script
        if (isActive && !IsDeath && !isResting)
            PlayerMovement(_Move);
		//Smooth function Called
		smoothTransition();
		
		//Showing player in resting mode
		if(isPee || _collisionSystem.isSwim || isMate || IsDeath || eating || isAttacking || _collisionSystem.TargetObject != null)
		{
            // Any busy state stops a rest that is pending and ends one already running, after a
            // 0.1 second delay.
            CancelInvoke("GoToRestMode");
			if(isResting && !IsInvoking("ResetResting"))
				Invoke("ResetResting",0.1f);
		}


        // By precedence this reads as (sprinting and not moving) or not sprinting, so stamina
        // recovers except while sprinting forward.
        if (_collisionSystem.isSprint && _Move.y == 0f || !_collisionSystem.isSprint)
        {
            IncreasePlayerStamina();
        }

        //Rest mode
		if(_Move.y== 0)
		{       
            // The IsInvoking check keeps the timer from restarting each step, so the 10 seconds
            // count from the first idle step.
            if (!isResting && !isPee && !_collisionSystem.isSwim && !isMate && !IsDeath && !eating && !isAttacking && _collisionSystem.TargetObject == null && !IsInvoking("GoToRestMode"))
				Invoke("GoToRestMode",10f);	 
		}
		else
		{
            CancelInvoke("GoToRestMode");
			if(isResting && !IsInvoking("ResetResting"))
				Invoke("ResetResting",0.1f);
		}

    }

    /// <summary>
    /// Turns sprint off with all of its side state: recording, speed, camera widening and the
    /// button sprite.
    /// </summary>
    public void ResetStamina()
    {
        _collisionSystem.isSprint = false;
        staminaRecord = false;
        WalkSpeed = StoreWalkSpeed;
        down = false;
        SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Sprint", "sprint-up");
    }

	//Smooth transition in screen while running
	void smoothTransition()
	{
		//Charging while going
		if(down && Camera.main.fieldOfView <= 60)
		{
		    // The view widens and narrows by 20 degrees per second between about 50 and 60; skyCam
		    // is set one step ahead of the main camera.
		    Camera.main.fieldOfView = Camera.main.fieldOfView + Time.deltaTime * 20;
			GameObject.Find("skyCam").GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView + Time.deltaTime * 20;
		}
		//removing while not going
		if(!down && Camera.main.fieldOfView > 50)
		{
			Camera.main.fieldOfView = Camera.main.fieldOfView - Time.deltaTime * 20;
			GameObject.Find("skyCam").GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView - Time.deltaTime * 20;
		}
	}

    void JumpForword()
    {
        // Eases along world z, not the facing direction: with deltaTime 0.02 each call covers 6%
        // of the 40 units, or 2.4 units.
        Vector3 p = transform.position;
        p.z = p.z + 40;
        transform.position = Vector3.Lerp(transform.position, p, 3 * Time.deltaTime);
    }

	//Reset camera rotaion when player press move key
	void ResetCameraRotationOnMove()
	{
		// The camera yaw is eased back toward zero by 25 degrees per second, and snapped to zero
		// once it is within one degree of it.
		if(CameraSmoothFollow.RotationY >= 1)
		{
            // Runs only while moving forward, because PlayerMovement turns TouchCamera off then
            // and this eases the yaw back.
            CameraSmoothFollow.RotationY -= 25*Time.deltaTime;
		}
		else if(CameraSmoothFollow.RotationY <= -1)
		{
            CameraSmoothFollow.RotationY += 25 * Time.deltaTime;
		}
		else if(CameraSmoothFollow.RotationY < 1 && CameraSmoothFollow.RotationY > -1)
		{
            CameraSmoothFollow.RotationY = 0;
		}
	}

	//Going in resting mode
	void GoToRestMode()
	{
		// Checked again because movement or an attack may have started during the 10 second wait.
		if(_Move.y == 0 && !isAttacking)
		{
			isResting = true;
			PlayAnimation("Rest");
		}
	}

    void ResetHit()
    {
        SingletonForScripts<UIReferenceManager>.Instance.HideButton("BloodSplash");
    }

    void ResetAttack()
    {
        isAttacking = false;
    }

    /// <summary>
    /// Second step of the sleep chain: every partner sleeps, and EndTimeTravel runs 6 seconds
    /// later. It grants sleep XP and plays Wakeup, and ResetWakeup a second after that restores the
    /// HUD and wakes the partners.
    /// </summary>
    void StartTimeTravel()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("PlayerPartner");

        foreach (GameObject child in list)
        {
            // Every object tagged PlayerPartner must carry a Controller, or this loop throws.
            child.GetComponent<Controller>().SleepPlayerPartner(true);
        }

        SingletonForScripts<GameManager>.Instance.Start_TimeTravel();
        Invoke("EndTimeTravel",6.0f);     
    }

    void EndTimeTravel()
    {
        levelManager.IncreaseInXp(Constants.XpSleep);
        Invoke("ResetWakeup",1);
        PlayAnimation("Wakeup");
    }

    void ResetWakeup()
    {
        isWakeUp = true;
		SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
		SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sleep");

        GameObject[] list = GameObject.FindGameObjectsWithTag("PlayerPartner");

        foreach (GameObject child in list)
        {
            child.GetComponent<Controller>().SleepPlayerPartner(false);
        }
	
    }
	
	void ResetEating()
	{
        eating = false;
	}

    /// <summary>
    /// Finishes a dig. It tells the dig spot that its object was found, then clears the digging
    /// flag.
    /// </summary>
    void ResetDigging()
    {
        if (_collisionSystem.CanDigObject)
            _collisionSystem.CanDigObject.GetComponent<FindObject>().ObjectFound();

        Diging = false;
    }

    void Startpee()
    {
        PeeEffect.SetActive(true);
    }

	/// <summary>
	/// Roar borrows isPee to lock movement, so this only releases that lock.
	/// </summary>
	void ResetRoar()
	{
        isPee = false;
	}
	/// <summary>
	/// Ends the marking action 3 seconds after it began: grants XP, swaps the Pee button for Sleep
	/// and hides the effect.
	/// </summary>
	void ResetPee()
	{
        levelManager.IncreaseInXp(Constants.XpMarkArea);
		SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
		SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sleep");
		PeeEffect.SetActive (false);
        isPee = false;
	}

	/// <summary>
	/// Undoes MateScene on the mate three seconds later. The mate's AI, collider and physics are
	/// turned back on and the camera goes back to distance 8. Everything hangs on MateEffect being
	/// assigned.
	/// </summary>
	void ResetMate()
	{
		if(MateEffect)
		{
			isMate = false;
            _collisionSystem.MateObject.GetComponent<Controller>().PartnerAI.enabled = true;
            _collisionSystem.MateObject.GetComponent<CapsuleCollider>().enabled = true;
            _collisionSystem.MateObject.GetComponent<Rigidbody>().isKinematic = false;
			MateEffect.SetActive (false);
            SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
            Camera.main.GetComponent<SmoothFollow>().RotationY = 0;
            Camera.main.GetComponent<SmoothFollow>().distance = 8;
		}
	}

	void ResetResting()
	{
		isResting = false;
	}

    private void PlayerMovement(Vector2 Direction)
    {
        // PlayerPosition is refreshed to 10 units below the body here but only written in this
        // file.
        PlayerPosition = transform.position;
        PlayerPosition.y = PlayerPosition.y - 10;
        ShowRunEffect(Direction.y);

		// Only forward input plays the run or water sound and hands camera yaw to
		// ResetCameraRotationOnMove; zero or backward input gives control back to TouchCamera.
		if(Direction.y > 0)
		{
            if (_collisionSystem.isSwim)
            {
                SingletonForScripts<SoundManager>.Instance.playAnimalSound("Water");
            }
            else
            {
                SingletonForScripts<SoundManager>.Instance.playAnimalSound("Run");
            }
                Camera.main.GetComponent<TouchCamera>().enabled = false;
            ResetCameraRotationOnMove();
		 
		     if(!FirstTimeMove)
		     {
		         FirstTimeMove = true;
			     SingletonForScripts<GAManager>.Instance.LogDesignEvent("Tutorial:JoystickMove");
		     }
		}
		else
		{
            Camera.main.GetComponent<TouchCamera>().enabled = true;
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("Stop");
		}
        // Speed bands with WalkSpeed 3 and full input 1: walking gives 3.9 units per second,
        // sneaking or swimming gives 1.875, and input 0.4 gives 1.2. Zero or negative input goes
        // to the last branch, which backs up at a sixth of the input, so input -1 gives 0.5 and 0
        // gives no motion.
        if (Direction.y > 0 && Direction.y < 0.5f)
        {
            PlayerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * WalkSpeed * (Mathf.Abs(Direction.y)));
        }
        else if (Direction.y >= 0.5f && !_collisionSystem.isSneak && !_collisionSystem.isSwim)
            PlayerRigidbody.MovePosition(transform.position + transform.forward * (Time.deltaTime * WalkSpeed * (Mathf.Abs(Direction.y) * 1.3f)));
        else if ((Direction.y >= 0.5f && _collisionSystem.isSneak) || (Direction.y >= 0.5f && _collisionSystem.isSwim))
            PlayerRigidbody.MovePosition(transform.position + transform.forward * (Time.deltaTime * WalkSpeed * (Mathf.Abs(Direction.y / 1.6f))));
        else
            PlayerRigidbody.MovePosition(transform.position + -transform.forward * (Time.deltaTime * WalkSpeed * (Mathf.Abs(Direction.y / 6))));
        // Turning, animation and the ground push run even when the input is zero.
        PlayerRotation();
        PlayAnimationWalk(Direction.y);
        StickToGroundHelper();

    }

    /// <summary>
    /// The dust effect needs RunEffect, so instances that skipped Start never touch their foot
    /// particles here either.
    /// </summary>
    void ShowRunEffect(float value)
    {
        if (RunEffect == null)
            return;

        if (FootEffect)
            offset = transform.eulerAngles.y - FootEffect.GetComponent<ParticleSystem>().startRotation * Mathf.Rad2Deg;
        if (FootEffect)
        {
            // Foot particles are turned to the body's yaw, converted to radians, so prints line up
            // with the heading.
            if (value > 0)
            {
                FootEffect.SetActive(true);

                FootEffect.GetComponent<ParticleSystem>().startRotation = transform.eulerAngles.y * Mathf.Deg2Rad;
                FootEffect.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = transform.eulerAngles.y * Mathf.Deg2Rad;
            }
            else
            {
                FootEffect.SetActive(false);
            }
        }
        if (value > 0.5f && !isGrabed)
        {
            RunEffect.SetActive(true);
        }
        else
        {
            RunEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Vertical velocity is zeroed first so the impulse gives the same lift whether the body was
    /// rising or falling.
    /// </summary>
    void PlayerJump()
    {
        PlayerRigidbody.drag = 0f;
        PlayerRigidbody.velocity = new Vector3(PlayerRigidbody.velocity.x, 0, PlayerRigidbody.velocity.z);
        PlayerRigidbody.AddForce(new Vector3(0f, JumpForce, 0f), ForceMode.Impulse);
    }

    void StickToGroundHelper()
    {
        RaycastHit hitInfo;

        // Anything within one unit below the pivot pins vertical velocity to -5 and keeps
        // horizontal velocity.
        if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), out hitInfo))
        {
            PlayerRigidbody.velocity = new Vector3(PlayerRigidbody.velocity.x, -5f, PlayerRigidbody.velocity.z);
        }
    }

	void GroundCheck()
	{
       StickToGroundHelper();
	}

    /// <summary>
    /// Reads the axis directly instead of _Move.x and turns at 70 degrees per second at full input:
    /// 1.4 degrees per 0.02 second step.
    /// </summary>
    void PlayerRotation()
    {
        transform.rotation = Quaternion.Euler(
        transform.rotation.eulerAngles.x,
        transform.rotation.eulerAngles.y + 70 * Time.deltaTime * CrossPlatformInputManager.GetAxis("Horizontal"),
        transform.rotation.eulerAngles.z
        );
    }

    public void PlayAnimationWalk(float value)
    {
        // Outside sprint the Walk value is capped at 0.5, so values above it reach the animator
        // only while sprinting.
        if (_collisionSystem.isSprint)
        {
            CharactorAnimator.SetFloat("Walk", value);
        }
        else if (!_collisionSystem.isSprint)
        {
            if (value > 0.5f)
            {
                CharactorAnimator.SetFloat("Walk", 0.5f);
            }
            else
            {
                CharactorAnimator.SetFloat("Walk", value);
            }
        }

        // Sneak gets ±0.5 by direction while sneaking, 1 while swimming and 0 otherwise; swimming
        // and sneaking together give the sneak values.
        if (_collisionSystem.isSneak)
        {
            if (value > 0.0f)
            {
                CharactorAnimator.SetFloat("Sneak", 0.5f);
            }
            else if (value < 0.0f)
            {
                CharactorAnimator.SetFloat("Sneak", -0.5f);
            }
            else if (value == 0.0f)
            {
                CharactorAnimator.SetFloat("Sneak", 0.0f);
            }
        }
        else if (_collisionSystem.isSwim)
        {
            CharactorAnimator.SetFloat("Sneak", 1f);
        }
        else
            CharactorAnimator.SetFloat("Sneak", 0f);
        PlayWaterEffect(value);
    }

    void PlayWaterEffect(float value)
    {
        if (gameObject.transform.FindChild("WaterEffect") == false)
            return;
        // The water splash shows only while moving forward where the collision system reports
        // drinkable water.
        if (value > 0 && _collisionSystem.canDrink)
        {
            gameObject.transform.FindChild("WaterEffect").gameObject.SetActive(true);
        }
        else
            gameObject.transform.FindChild("WaterEffect").gameObject.SetActive(false);
    }

    /// <summary>
    /// Spawns the fight effect at the BloodPoint child and parents it to the target, so
    /// TargetObject must already be set.
    /// </summary>
    public void Attack(float damageAmount)
    {
        GameObject m = (GameObject)Instantiate(Resources.Load("Effects/FightEffect"), transform.FindChild("BloodPoint").position, Quaternion.identity);
        m.transform.parent = _collisionSystem.TargetObject.transform;

        //Showing Hit Efffect 
        if (_collisionSystem.TargetObject)
        {
            // Damage lands only while isAttacking is set and the target is alive. ResetAttack
            // clears the flag 0.1 seconds later, which also opens FixedUpdate's attack gate.
            if (isAttacking && !_collisionSystem.TargetObject.GetComponent<Charactor>().IsDeath)
                _collisionSystem.TargetObject.GetComponent<Charactor>().gethit(damageAmount);
            Invoke("ResetAttack", 0.1f);
        }
    }

 //Player getting hit
    public void gethit(float amount)
    {
        // Any hit ends resting at once, then health drops and the health card is updated.
        ResetResting();
        setHealth(getHealth() - amount);
        PlayerHealth.setHealth(getHealth(),Health);
        // The hit animation plays only when vertical input is below 0.3.
        if (_Move.y < 0.3f)
        {
            PlayAnimation("Hit");
        }
        Invoke("ResetHit", 0.5f);
        // In career mode the corpse loses the Player tag so lookups by that tag skip it;
        // setOtherLeader then hands control to a partner or schedules the revive prompt.
        if (getHealth() <= 0)
        {         
            IsDeath =  true;
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("Roar");
            PlayAnimation("Death");
            if(SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode ) 
               gameObject.tag = "Untagged";          
			setOtherLeader();
        }
    }

    /// <summary>
    /// Worked example with delay 0.5: while sprinting forward, each step takes no stamina until
    /// more than 0.5 seconds have passed, then takes 0.1 and restarts the window.
    /// </summary>
    public void DescreasePlayerStamina()
    {
        currentTime = Time.time - startTime;

        if (PlayerStats.getCurrentStamina() > 0)
        {
            PlayerStats.DescreaseInSpeedStamina(TimeChange(delay));
        }       
    }

    /// <summary>
    /// Recovery uses the same window and delay but returns 0.2 per elapsed window, twice the drain.
    /// </summary>
    public void IncreasePlayerStamina()
    {
        currentTime = Time.time - startTime;

        PlayerStats.IncreaseInSpeedStamina(TimeChangeIncrease(delay));
    }

    /// <summary>
    /// Returns one step only after more than _delay seconds and restarts the window; otherwise 0,
    /// so calling it every physics step gives a steady rate.
    /// </summary>
    public float TimeChange(float _delay)
    {
        if (currentTime > _delay)
        {	
            currentTime = 0;
            startTime = Time.time;
            return 0.1f;
        }
        return 0f;       
    }
    public float TimeChangeIncrease(float _delay)
    {
        if (currentTime > _delay)
        {
            currentTime = 0;
            startTime = Time.time;
            return 0.2f;
        }
        return 0f;       
    }

    private void SneakToggal(bool currentSneak)
    {
        _collisionSystem.isSneak = !currentSneak;
    }

    private void SleepToggal()
    {
        isSleeping =!isSleeping;
    }

    /// <summary>
    /// Matching uses Contains and each test is a separate if, so a source holding several keywords
    /// fires each matching action. "JumpAttack" and "PowerAttack" do not contain each other.
    /// </summary>
    public void UIButtonPress(string source)
    {
        if (source.Contains("Sneak"))
        {
            SneakToggal(_collisionSystem.isSneak);
        }
        // The animation starts now, and PounceAttack checks for an enemy and deals damage half a
        // second later.
        if (source.Contains("JumpAttack"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
            Invoke("PounceAttack", 0.5f);
            PlayAnimation("JumpAttack");
        }
        if (source.Contains("PowerAttack") )
        {
           
            //Getting HUD to set inside watch
            GameObject HUD = GameObject.FindWithTag("InGameHud");
            // Only the first Enemy found within 3 units is used, because the loop breaks after it.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, 3f);
            foreach (var hitCollider in hitColliders)
            {
                if (hitCollider.gameObject.tag == "Enemy")
                {
                    // A charge is spent only if one is left, and reaching zero refreshes the
                    // special-attack buttons; with no charges left the attack still runs.
                    if (UserPrefs.PowerAttack > 0)
                    {
                        UserPrefs.PowerAttack -= 1;
                        UserPrefs.Save();
                    }

                    if (UserPrefs.PowerAttack == 0)
                    {
                        UserPrefs.Save();
                        SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
                    }
                    // Each call also sets LockedObject to this enemy, which ResetPounceAttack
                    // later jumps to.
                    placePointonBody(HUD, hitCollider.gameObject,"p1");
                    placePointonBody(HUD, hitCollider.gameObject,"p2");
                    placePointonBody(HUD, hitCollider.gameObject,"p3");

                    //Reseting Movemnt
                    _Move.y = 0;

                    Camera.main.GetComponent<SmoothFollow>().target = hitCollider.transform;
                    Camera.main.GetComponent<SmoothFollow>().RotationY = 120;
                    Camera.main.GetComponent<SmoothFollow>().distance = 8;
                    // Input is zeroed and PlayerMovement is run with no input, so the run effects
                    // and animation stop before the slow-motion strike.
                    PlayerMovement(Vector2.zero);
                    _Move = Vector2.zero;
                    CrossPlatformInputManager.SetAxis("Horizontal", 0);
                    CrossPlatformInputManager.SetAxis("Vertical", 0);

                    SingletonForScripts<UIReferenceManager>.Instance.HideSpecificHud("Controlls");
                    Invoke("SpecialPounceAttackForPowerAttack", 0.2f);
                    PlayAnimation("JumpAttack");

                    break;
                }
            }
        }
        if (source.Contains("ElectricAttack"))
        {
            if (!activeElectricAttack)
            {
                activeElectricAttack = true;
            }
            else
            {
                activeElectricAttack = false;
            }

            // Activation marks up to 10 enemies within 100 units with HUD target markers;
            // deactivation destroys every marker.
            if (activeElectricAttack)
            {
                SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("ElectricAttack", "electric-attack-p");

                //Getting HUD to set inside watch
                GameObject HUD = GameObject.FindWithTag("InGameHud");
                Collider[] hitColliders = Physics.OverlapSphere(transform.position, 100f);
                // The count only limits markers; the loop still walks every collider found.
                int i = 0;
                foreach (var hitCollider in hitColliders)
                {
                    if (hitCollider.gameObject.tag == "Enemy" && i < 10)
                    {
                        i++;
                        GameObject targetObj = (GameObject)Instantiate(Resources.Load("UIPrefabs/ElectricTarget"));
                        targetObj.transform.parent = HUD.transform;
                        targetObj.transform.localScale = new Vector3(1f, 1f, 1f);
                        targetObj.GetComponent<ElectricAttakMarkTarget>().Target = hitCollider.transform;

                    }
                }
            }
            else
            {
                HideTargetButton();
            }
        }
        // Standing in a den claims and saves it. isPee locks movement until ResetPee at 3 seconds,
        // and the effect starts at half a second.
        if (source.Contains("Pee"))
        {
            if (_collisionSystem.DenObject)
            {
                _collisionSystem.DenObject.GetComponent<DenScript>().OwnDen = true;
                _collisionSystem.DenObject.GetComponent<DenScript>().saveRecord();
                _collisionSystem.DenObject.GetComponent<DenScript>().DisplayStats();
            }
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("Pee");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
            PlayAnimation("Pee");
            Invoke("Startpee", 0.5f);
            isPee = true;
            Invoke("ResetPee",3.0f);          
        }

        // A partner that left the clan is adopted again with JoinClanAgain; any other clan target
        // joins through its own Charactor.
        if (source.Contains("JoinClan") && _collisionSystem.ClanObject != null)
        {
            if (_collisionSystem.ClanObject.tag == "PlayerPartnerUnJoined")
            {
                JoinClanAgain();
            }
            else
            {
                SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("Lion");
                _collisionSystem.ClanObject.GetComponent<Charactor>().JoinClan();
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
            }
        }

        // Reuses isPee as a one-second movement lock.
        if (source.Contains("Roar"))
        {
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("dog");
            PlayAnimation("Roar");
            isPee = true;
            Invoke("ResetRoar", 1.0f); 
        }
        // The first press picks up TargetEatObject, ends sprint and sets WalkSpeed to 2; the next
        // press drops the same TargetEatObject and restores speed and buttons.
        if (source.Contains("Grab"))
        {
            if (!isGrabed)
            {
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sprint");
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
                ResetStamina();
                WalkSpeed = 2;
                PlayAnimation("Eat");
                _collisionSystem.TargetEatObject.GetComponent<GrabObject>().JoinObject();
                isGrabed = true;
            }
            else if (isGrabed)
            {
                _collisionSystem.TargetEatObject.GetComponent<GrabObject>().UnJoinObject();
                isGrabed = false;
                SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sprint");
                SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
                WalkSpeed = StoreWalkSpeed;
            }
            
        }
        //Touch to mate
        if (source.Contains("Mate") && _collisionSystem.MateObject)
        {               
            // ResetMate undoes the mate's frozen state three seconds after MateScene.
            MateScene();
            Invoke("ResetMate",3f);
        }

        // isWakeUp false stops FixedUpdate from moving the leader through the whole chain: 2
        // seconds to StartTimeTravel, 6 to EndTimeTravel and 1 more to ResetWakeup.
        if (source.Contains("Sleep"))
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");
            SingletonForScripts<UIReferenceManager>.Instance.HideHud();
            PlayAnimation("Sleep");
            isWakeUp = false;
            Invoke("StartTimeTravel", 2f);
        }

        if (source.Contains("Sprint"))
        { 
            //going down else Going up
            if (!_collisionSystem.isSprint && PlayerStats.getCurrentStamina() > 0.0f)
            {
                // The stamina window starts only if recording was off, so sprint toggled on twice
                // without a stop keeps its first start time.
                if (!staminaRecord)
                {
                    startTime = Time.time;
                    staminaRecord = true;
                }
                down = true;
                WalkSpeed = SprintSpeed;
                SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Sprint", "sprint-p");
            }

            // Both tests read isSprint before the flip below, so at most one branch runs. With
            // sprint off and no stamina neither runs, yet the flag still turns on, and
            // FixedUpdate's empty-stamina check calls ResetStamina on the next step.
            if (_collisionSystem.isSprint)
            {
                staminaRecord = false;
                startTime = Time.time;
                WalkSpeed = StoreWalkSpeed;
                down = false;
                SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Sprint", "sprint-up");
            }
            
            _collisionSystem.isSprint =!_collisionSystem.isSprint;

        }

    }

    /// <summary>
    /// Destroys every object tagged Target and restores the electric button sprite.
    /// </summary>
    void HideTargetButton()
    {
        if (GameObject.FindGameObjectsWithTag("Target").Length > 0)
        {
            foreach (GameObject target in GameObject.FindGameObjectsWithTag("Target"))
            {
                Destroy(target.gameObject);
            }
        }
        SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("ElectricAttack", "electric-attack-up");
    }

    /// <summary>
    /// Starts the electric dash at a marked enemy. The obstacle is turned off before the agent is
    /// turned on, and disableNavMesh does the reverse when the dash ends.
    /// </summary>
    public void ElectricAttackOnSelectedTarget(Transform target)
    {
        GetComponent<NavMeshObstacle>().enabled = false;

        // Charges work as in the power attack: spend one if any is left, and refresh the special
        // buttons at zero.
        if (UserPrefs.ElectricAttack > 0)
        {
            UserPrefs.ElectricAttack -= 1;
            UserPrefs.Save();
            Debug.Log(UserPrefs.ElectricAttack);
        }
        if (UserPrefs.ElectricAttack == 0)
        {
            UserPrefs.Save();
            SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        }


        LockedObject = target.gameObject;
        //Measuring Distance from player to the locked enemy
        StarDistance = Vector3.Distance(transform.position, target.position);
        // Time is set back to normal speed before the dash starts.
        Time.timeScale = 1f;
        GetComponent<NavMeshAgent>().enabled = true;
        SingletonForScripts<UIReferenceManager>.Instance.HideSpecificHud("Controlls");
        isElectricAttack = true;
        measureDistance = true;
        // An enemy that is another Controller has EnemeyAI turned off; any other enemy has its
        // BehaviorTree turned off.
        if (LockedObject.GetComponent<Controller>())
        {
            LockedObject.GetComponent<Controller>().EnemeyAI.enabled = false;
        }
        else
        {
            LockedObject.GetComponent<BehaviorTree>().enabled = false;
        }


        // The target is marked dead and its Charactor and agent are switched off, so it stays
        // still until ResetSpecialAttack runs QuickDeath.
        LockedObject.GetComponent<Charactor>().IsDeath = true;
        LockedObject.GetComponent<Charactor>().enabled = false;
        LockedObject.GetComponent<NavMeshAgent>().enabled = false;

        // Speed 100 makes the dash nearly instant; FixedUpdate keeps resetting the destination
        // while the target is approached.
        GetComponent<NavMeshAgent>().SetDestination(target.position);
        GetComponent<NavMeshAgent>().speed = 100;
        GetComponent<NavMeshAgent>().acceleration = 12f;



        CharactorAnimator.SetFloat("Walk", 1f);
        CharactorAnimator.SetFloat("Sneak", 0f);
        down = true;
        smoothTransition();
        HideTargetButton();

   

    }

    /// <summary>
    /// Hit test for the jump attack, run half a second after the button. Dexterity counts four
    /// times here: dexterity 6 adds 8 damage instead of 2.
    /// </summary>
    void PounceAttack()
    {
        CreateSphareColliderOnAttack();
        if (_collisionSystem.TargetObject)
        {
            isAttacking = true;
            Attack(Constants.PlayerMakeDamage + (UserPrefs.dexterity - 4) * 4);
            setEnemyToPartner();

        }
    }

    /// <summary>
    /// Invoke delays follow scaled time, so at a time scale of 0.01 the 0.05 second wait lasts
    /// about 5 real seconds of slow motion while the markers are shown.
    /// </summary>
    void SpecialPounceAttackForPowerAttack()
    {
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("PowerUps:PowanceAttack");
        Time.timeScale = 0.01f;
        isAttacking = true;
        Invoke("ResetPounceAttack", 0.05f);
    }

    /// <summary>
    /// Ends the power attack: shows a random claw splash, puts the camera back on the leader and
    /// moves the leader to the enemy's position before releasing LockedObject.
    /// </summary>
    void ResetPounceAttack()
    {
        SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
        // The int Range excludes 4, so the splash is ClawSplash1, 2 or 3.
        ClawNumber = UnityEngine.Random.Range(1, 4);
        SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ClawSplash" + ClawNumber);
        Invoke("DisableClaw", 2);
        Camera.main.GetComponent<SmoothFollow>().target = gameObject.transform.FindChild("FollowTarget").transform;
        Camera.main.GetComponent<SmoothFollow>().distance = 6;
        Camera.main.GetComponent<SmoothFollow>().RotationY = 0;
        transform.position = LockedObject.transform.position;
        LockedObject = null;
        Time.timeScale = 1f;
        isAttacking = false;
        HideTargetButton();
        SingletonForScripts<UIReferenceManager>.Instance.ShowSpecificHud("Controlls");
        SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("PowerAttack");
        PlayerMovement(Vector2.zero);
    }

    /// <summary>
    /// Called once the dash is within striking distance; 0.3 seconds later slow motion starts.
    /// </summary>
    void ElectricJumpEffect()
    {
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("PowerUps:ElectricAttack");
        Camera.main.GetComponent<SmoothFollow>().RotationY = 120;
        PlayAnimation("JumpAttack");
        Invoke("SpecialPounceAttack", 0.3f);
        SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
    }

    /// <summary>
    /// At a time scale of 0.01 the 0.03 second wait lasts about 3 real seconds.
    /// </summary>
    void SpecialPounceAttack()
    {
        Time.timeScale = 0.01f;
        isAttacking = true;
        Invoke("ResetSpecialAttack", 0.03f);
    }
    /// <summary>
    /// Finishes the electric attack: the frozen target is switched back on only so QuickDeath can
    /// kill it, and the leader turns to face it.
    /// </summary>
    void ResetSpecialAttack()
    {
        down = false;
        smoothTransition();
        SingletonForScripts<UIReferenceManager>.Instance.ShowSpecificHud("Controlls");
        ClawNumber = UnityEngine.Random.Range(1, 4);
        SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ClawSplash" + ClawNumber);
        Invoke("DisableClaw", 2);
        LockedObject.GetComponent<Charactor>().enabled = true;
        LockedObject.GetComponent<Charactor>().IsDeath = true;
        LockedObject.GetComponent<Charactor>().QuickDeath();

        //Lookingat lockedobject
        gameObject.transform.LookAt(LockedObject.transform);


        //End Special attack movement
        Camera.main.GetComponent<SmoothFollow>().RotationY = 0;
        Time.timeScale = 1f;
        isAttacking = false;

        CharactorAnimator.SetFloat("Walk", 0f);
        CharactorAnimator.SetFloat("Sneak", 0f);
        PlayAnimation("PounceAttack");

        // The agent stops now, and disableNavMesh restores speed 3.5 and acceleration 8 one second
        // later, when isElectricAttack is finally cleared.
        GetComponent<NavMeshAgent>().Stop();
        Invoke("disableNavMesh", 1f);

        SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("ElectricAttack");
        HideTargetButton();
        LockedObject = null;

    }
    void disableNavMesh()
    {
        GetComponent<NavMeshAgent>().Stop();
        GetComponent<NavMeshAgent>().speed = 3.5f;
        GetComponent<NavMeshAgent>().acceleration = 8f;
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<NavMeshObstacle>().enabled = true;
        isElectricAttack = false;

    }

    /// <summary>
    /// Reads ClawNumber when it runs, so it hides whichever splash was chosen last.
    /// </summary>
    void DisableClaw()
    {
        SingletonForScripts<UIReferenceManager>.Instance.HideButton("ClawSplash" + ClawNumber);
    }
    

 //Player attack  
    public void AttackButtonPress()
    {
        // isResting is cleared right here, so the check below always passes and one of the two
        // attack sounds is always played.
        ResetResting();
        CharactorAnimator.SetFloat("Walk", 0.1f);
        if (!isResting)
        {
            switch (UnityEngine.Random.Range(0, 2))
            {
                case 0:
                    SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
                    break;
                case 1:
                    SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
                    break;
            }
        }
        CreateSphareColliderOnAttack();
        // With an enemy within 2 units, damage lands first. Vertical input above 0.8 then picks
        // one of two running swipes, and lower input picks one of three standing attacks.
        if (_collisionSystem.TargetObject)
        {
			isAttacking = true;
			Attack(Constants.PlayerMakeDamage + (UserPrefs.dexterity - 4));
            setEnemyToPartner();


            if (_Move.y > 0.8f)
            {
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        PlayAnimation("Attack");
                        break;
                    case 1:
                        PlayAnimation("Attack Left");
                        break;
                }
            }
            else
            {
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        PlayAnimation("AttackRightStill");
                        break;
                    case 1:
                        PlayAnimation("AttackLeftStill");
                        break;
                    case 2:
                        PlayAnimation("PounceAttack");
                        break;
                }
            }
        }
        else
        {
            // With no enemy in reach only the animation plays; running fast adds JumpAttack as a
            // third choice.
            if (_Move.y > 0.8f)
            {
                switch ((UnityEngine.Random.Range(0, 3)))
                {
                    case 0:
                        PlayAnimation("Attack");
                        break;
                    case 1:
                        PlayAnimation("Attack Left");
                        break;
                    case 2:
                        PlayAnimation("JumpAttack");
                        break;
                }
            }
            else
            {
                switch ((UnityEngine.Random.Range(0, 3)))
                {
                    case 0:
                        PlayAnimation("AttackRightStill");
                        break;
                    case 1:
                        PlayAnimation("AttackLeftStill");
                        break;
                    case 2:
                        PlayAnimation("PounceAttack");
                        break;
                }
            }
        }	  
		        // Attacking also drops the camera widening, so the view eases back to normal.
		        RunSpeed = StoreWalkSpeed;
				down = false;
    }

    void CreateSphareColliderOnAttack()
    {
        // TargetObject is cleared first, so with no enemy within 2 units it stays null.
        _collisionSystem.TargetObject = null;
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 2f);
        // The loop does not break, so the last enemy found becomes the target. canAttack is set to
        // true here but never cleared here.
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.tag == "Enemy")
            {
                _collisionSystem.canAttack = true;
                _collisionSystem.TargetObject = hitCollider.gameObject;
            }
        }
    }

    /// <summary>
    /// Points every partner's EnemyTarget at the leader's current target; ResetEnemyToPartner
    /// clears it again.
    /// </summary>
    void setEnemyToPartner()
    {
        if (_collisionSystem.TargetObject != null && GameObject.FindWithTag("PlayerPartner"))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("PlayerPartner");

            foreach (GameObject child in list)
            {
                child.GetComponent<Controller>().PartnerAI.SetVariableValue("EnemyTarget", _collisionSystem.TargetObject);
            }
        }
    }

    public void ResetEnemyToPartner()
    {
        if (GameObject.FindWithTag("PlayerPartner"))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("PlayerPartner");

            foreach (GameObject child in list)
            {
                child.GetComponent<Controller>().PartnerAI.SetVariableValue("EnemyTarget", null);
            }
        }
    }

    /// <summary>
    /// Swaps roles. As leader the agent and AI are off, the body is dynamic, tagged Player and
    /// followed by the camera. As partner the obstacle goes off before the agent comes on, the body
    /// turns kinematic and AI variables are refreshed.
    /// </summary>
    public void setPartnerOrPlayer(bool setPlayer)
    {
        if (setPlayer)
        {

            //We need to keep camera targest accordingly
            Camera.main.GetComponent<SmoothFollow>().target = gameObject.transform.FindChild("FollowTarget").transform;

            GetComponent<NavMeshAgent>().enabled = false;
            PartnerAI.enabled = false;
            GetComponent<PlayerStatsSystem>().isActivePlayer = true;

            m_Capsule = GetComponents<CapsuleCollider>()[0];
            m_Capsule.enabled = true;
           

            gameObject.tag = "Player";
            

            PlayerMovement(Vector2.zero);
            // PlayerMovement runs before the Rigidbody is made dynamic again.
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<NavMeshObstacle>().enabled = true;
            //enabling all ui
            isActive = true;
        }
        else if (!setPlayer)
        {
            GetComponent<NavMeshObstacle>().enabled = false;
            GetComponent<NavMeshAgent>().enabled = true;
            PartnerAI.enabled = true;
            gameObject.tag = "PlayerPartner";

            //disabling ui 
            isActive = false;

            GetComponent<PlayerStatsSystem>().isActivePlayer = false;

           GetComponent<Rigidbody>().isKinematic = true;
            
            StartCallWhenPlayerChange(); //trigger ai tree to change

          
            // A sleeping leader turned partner plays Wakeup, and ResetWakeup runs two seconds
            // later.
            if(isSleeping)
            {
                isSleeping = false;
                Invoke("ResetWakeup",2);
                PlayAnimation("Wakeup");	
            }
            // Partners skip FixedUpdate, so any pending rest is cancelled and resting is cleared.
            CancelInvoke("GoToRestMode");
            Invoke("ResetResting",0.1f);
        }
    }

    /// <summary>
    /// Pauses or resumes a partner's agent and AI together, with the matching animation.
    /// </summary>
    public void SleepPlayerPartner(bool sleep)
    {
        if (sleep)
        {           
            GetComponent<NavMeshAgent>().enabled = false;
            PartnerAI.enabled = false;
            PlayAnimation("Sleep");
        }
        else if (!sleep)
        {
            GetComponent<NavMeshAgent>().enabled = true;
            PartnerAI.enabled = true;
            PlayAnimation("Wakeup");
        }

	}

	/// <summary>
	/// Runs only after death. The first partner found is promoted, and SetPlayerAlive revives this
	/// animal 15 seconds later as a partner. With no partner, ReviveDelay runs after 4 seconds.
	/// </summary>
	public	void setOtherLeader()
	{
		if(IsDeath)
		{
            if (GameObject.FindGameObjectWithTag("PlayerPartner"))
			{
            	GameObject.FindGameObjectWithTag("PlayerPartner").GetComponent<Controller>().setPartnerOrPlayer(true);
                StartCoroutine(SetPlayerAlive());
			}
			else
			{
				Invoke("ReviveDelay",4f);
			}
		}
	}

    /// <summary>
    /// Career mode only: shows the revive prompt unless a PopUp-tagged object exists, then ends the
    /// level timer and checks for failure.
    /// </summary>
    void ReviveDelay()
    {
		//call window here to revive
      if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode && GameObject.FindWithTag("PopUp") == false)
        {
            Instantiate(Resources.Load("UI/Revive"));
        }
       if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode )
       {
           GameObject g = GameObject.FindWithTag("LevelManager");
           g.GetComponent<LevelSystemManager>().EndOfTimmer = true;
           g.GetComponent<LevelSystemManager>().isLevelFailed();
       }
    }

    /// <summary>
    /// Revives in place with full health and hunger; unlike SetPlayerAlive, the role is not
    /// changed.
    /// </summary>
    public void AliveAfterWatchVideo()
    {
        Debug.Log("Got Alive");
        IsDeath = false;
        setHealth(Health);
        PlayerHealth.setHealth(getHealth(), Health);
        PlayerStats.CurrentHunger = PlayerStats.MaxHunger;
        PlayAnimation("Wakeup");
    }

    IEnumerator SetPlayerAlive()
    {
        // WaitForSeconds follows scaled time, so slow motion stretches this wait.
        yield return new WaitForSeconds(15);

        PlayAnimation("Wakeup");
        IsDeath = false;
        setHealth(Health);
        PlayerHealth.setHealth(getHealth(), Health);
        PlayerStats.CurrentHunger = PlayerStats.MaxHunger;
        // Comes back as a partner, because another animal took the leader role.
        setPartnerOrPlayer(false);
    }

    /// <summary>
    /// A press starts digging, a release cancels it and clears the fill, and while held the bar
    /// grows. Each call of EatTimeChange restarts startTime, so at a 0.02 second physics step every
    /// step adds 0.03: about 67 steps, or 1.34 seconds, to reach 2.
    /// </summary>
    void DiggingProgress()
    {
        if (CrossPlatformInputManager.GetButtonDown("Dig") && _collisionSystem.canDig && !Diging)
        {
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode && SingletonForScripts<GameManager>.Instance.CurrentCareerLevel == 1 && GameObject.FindWithTag("TutorialManager"))
            {
                GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().StopAnimation();
            }
            Diging = true;
            CancelInvoke("GoToRestMode");
            Invoke("ResetResting", 0.1f);
            PlayAnimation("Dig");
            CurrentEatUnits = 0;
            maxEatUnits = 2f;
            eatStartTime = Time.time;
            SingletonForScripts<SoundManager>.Instance.playAnimalSound("Dog");
        }
        if (CrossPlatformInputManager.GetButtonUp("Dig"))
        {
            CurrentEatUnits = 0;
            SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Dig").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
            Diging = false;
        }
        if (Diging)
        {
            // Measured from startTime, which the stamina timers share.
            eatCurrentTime = Time.time - startTime;
            IncreaseInDigProgress(EatTimeChange(0.01f));
        }
    }

    //Increase dig progress
    void IncreaseInDigProgress(float value)
    {
        if (CurrentEatUnits < maxEatUnits)
        {
            CurrentEatUnits = CurrentEatUnits + value;
            SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Dig").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = (CurrentEatUnits / maxEatUnits);
            // Completion caps the count, clears the fill and calls ResetDigging, which tells the
            // dig spot its object was found.
            if (CurrentEatUnits >= maxEatUnits)
            {
                CurrentEatUnits = maxEatUnits;
                Diging = false;
                SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Dig").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
                ResetDigging();
            }
        }
    }

    //Start eating process
    void EatingProgress()
    {
        // Eating needs an edible target in range and no meal already running; the fill and timing
        // match digging.
        if (CrossPlatformInputManager.GetButtonDown("Eat") && _collisionSystem.canEat && _collisionSystem.TargetEatObject && !eating)
        {
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode && SingletonForScripts<GameManager>.Instance.CurrentCareerLevel == 1 && GameObject.FindWithTag("TutorialManager"))
            {
                GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().StopAnimation();
            }
            eating = true;
            CancelInvoke("GoToRestMode");
            Invoke("ResetResting", 0.1f);
            PlayAnimation("Eat");
            // Milk targets play the drinking sound; any other food plays the eating sound.
            if (_collisionSystem.TargetEatObject.GetComponent<EatObject>().Milk)
                SingletonForScripts<SoundManager>.Instance.playAnimalSound("DrinkingMilk");
            else
                SingletonForScripts<SoundManager>.Instance.playAnimalSound("Eat1");
            CurrentEatUnits = 0;
            maxEatUnits = 2f;
            //Eating start time
            eatStartTime = Time.time;
        }
        if (CrossPlatformInputManager.GetButtonUp("Eat"))
        {
            CurrentEatUnits = 0;
            SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
            eating = false;
        }
        if (eating)
        {
            eatCurrentTime = Time.time - startTime;
            IncreaseInEatProgress(EatTimeChange(0.01f));
        }
}
    
//Increase eating progress
    void IncreaseInEatProgress(float value)
    {
        if (CurrentEatUnits < maxEatUnits)
        {
            CurrentEatUnits = CurrentEatUnits + value;
            SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = (CurrentEatUnits / maxEatUnits);
            // Completion consumes the target. In career mode it also grants 25 XP and 5 health,
            // passing current and maximum health to the card.
            if (CurrentEatUnits >= maxEatUnits)
            {
                CurrentEatUnits = maxEatUnits;
                eating = false;

                _collisionSystem.TargetEatObject.GetComponent<EatObject>().EatThisObject();
                SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    levelManager.IncreaseInXp(25f);
                    setHealth(getHealth() + 5);
                    PlayerHealth.setHealth(getHealth(), Health);
                }
                ResetEating();
            }
        }
    }

    /// <summary>
    /// Returns 0.03 once more than _delay seconds have passed and restarts startTime; otherwise 0.
    /// </summary>
    public float EatTimeChange(float _delay)
    {
        if (eatCurrentTime > _delay)
        {
            eatCurrentTime = 0;
            startTime = Time.time;
            return 0.03f;
        }
        return 0f;
    }

	//Mating scene for girl playerss
	void MateScene()
	{
		// Needs a MatePosition child. The mate is snapped to it and its AI, collider and physics
		// are paused until ResetMate.
		if(gameObject.transform.FindChild("MatePosition"))
		{
            SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Mate");
            _collisionSystem.MateObject.GetComponent<Controller>().PartnerAI.enabled = false;
            _collisionSystem.MateObject.GetComponent<Animator>().SetTrigger("Mate");
            _collisionSystem.MateObject.GetComponent<CapsuleCollider>().enabled = false;
            _collisionSystem.MateObject.GetComponent<Rigidbody>().isKinematic = true;
            _collisionSystem.MateObject.transform.position = gameObject.transform.FindChild("MatePosition").transform.position;
			_collisionSystem.MateObject.transform.eulerAngles = gameObject.transform.FindChild("MatePosition").transform.eulerAngles;
            PlayAnimation("Mate");
			SingletonForScripts<UIReferenceManager>.Instance.HideHud();
            Camera.main.GetComponent<SmoothFollow>().RotationY = 120;
            Camera.main.GetComponent<SmoothFollow>().distance = 5.5f;
			MateEffect.SetActive (true);
			isMate	= true;

            // The cub prefab is spawned only once, because UserPrefs.hasCub is saved as true
            // afterwards.
            if (!UserPrefs.hasCub)
            {
                Instantiate(Resources.Load("WolfPrefabsRagdoll/Cub"), transform.position, Quaternion.identity);            
                UserPrefs.hasCub = true;
                UserPrefs.Save();
            }
           SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("Mate");
		}
	}

    public GameObject GetRandomPoint()
    {
        // Range(0, 3) gives 0, 1 or 2, so one of the three point children is returned.
        int RandNumber = UnityEngine.Random.Range(0, 3);
        switch (RandNumber)
        {
            case 0:
                return transform.FindChild("PointA").gameObject;
            case 1:
                return transform.FindChild("PointB").gameObject;
            case 2:
                return transform.FindChild("PointC").gameObject;
            default:
                return null;
        }
    }

    /// <summary>
    /// Adds a power-attack marker under the HUD; inSidePlacement carries the body point name p1, p2
    /// or p3.
    /// </summary>
    void placePointonBody(GameObject hud,GameObject c,string value)
    {
        GameObject targetObj = (GameObject)Instantiate(Resources.Load("UIPrefabs/PowerAttackTarget"));
        targetObj.transform.parent = hud.transform;
        targetObj.transform.localScale = new Vector3(1f, 1f, 1f);
        targetObj.GetComponent<PowerAttackTarget>().inSidePlacement = value;
        targetObj.GetComponent<PowerAttackTarget>().Target = c.gameObject;
        LockedObject = c.gameObject;
    }

    public void JoinClanAgain()
    {
        // Range excludes its upper bound, so any name in the array can be picked.
        string name = Constants.Lion_Names[UnityEngine.Random.Range(0, Constants.Lion_Names.Length)];
        _collisionSystem.ClanObject.GetComponent<Controller>().Name = name;
        _collisionSystem.ClanObject.GetComponent<Controller>().name = name;
        _collisionSystem.ClanObject.GetComponent<Controller>().IsEnemy = false;
        // Start is called by hand after IsEnemy is cleared, so the setup that enemies skipped now
        // runs.
        _collisionSystem.ClanObject.GetComponent<Controller>().Start();
        _collisionSystem.ClanObject.GetComponent<BehaviorTree>().enabled = true;
        _collisionSystem.ClanObject.GetComponent<Controller>().PlayAnimation("Rest");
        _collisionSystem.ClanObject.tag = "PlayerPartner";
        _collisionSystem.ClanObject.GetComponent<PlayerStatsSystem>().enabled = true;
        _collisionSystem.ClanObject.GetComponent<PlayerStatsSystem>().Awake();
        // The leader's name plus a fresh GUID gives the adopted partner a unique save key before
        // SaveData stores it in career mode.
        _collisionSystem.ClanObject.GetComponent<Controller>().DataKey = gameObject.name + System.Guid.NewGuid().ToString("N");
        _collisionSystem.ClanObject.GetComponent<Controller>().SaveData();
		SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
    }

}

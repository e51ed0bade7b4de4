/*
 * Turns the player's trigger contacts into UI buttons, flags and target references for other code
 * to read. OnTriggerEnter and OnTriggerStay set a flag or store the touched object (food, clan,
 * den, mate) and show the matching button. OnTriggerExit hides that button and clears the flag or
 * reference. When this object's Controller is not active, the triggers only move the
 * NavMeshAgent's offset in water. Power-up pickups raise a saved counter, are destroyed and notify
 * the quest, sound and game managers.
 */
using UnityEngine;

public class PlayerCollisionSystem : MonoBehaviour
{
    public bool inDenArea;
    public bool isSwim;
    public bool canEat;
    public bool canDrink;
    public bool canDig;
    public bool isSprint;
    public bool isSneak;
    public bool ishitRagdoll;
    public bool canAttack;

    /// <summary>
    /// DenObject, MateObject, TargetEatObject and ClanObject are set when a trigger is entered and
    /// nulled when it is left. Null means nothing of that kind is in reach.
    /// </summary>
    public GameObject TargetObject;
    public GameObject DenObject;
    public GameObject MateObject;
    public GameObject TargetEatObject;
    public GameObject ClanObject;
    public GameObject CanDigObject;

    Controller _controller;

    public GameObject RaddollBones;

    // Use this for initialization
    void Awake()
    {
        // Every trigger handler reads the cached Controller before doing anything else, so a
        // Controller must sit on this same object.
        _controller = GetComponent<Controller>();


        isSwim = false;
        isSneak = false;
    }

    void Start()
    {
        // Only the animal whose Controller is active hides these buttons, so other animals running
        // this script leave the shared UI alone.
        if (_controller.isActive)
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Drink");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Mate");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // For inactive animals, entering water lowers the NavMeshAgent's base offset to -0.7.
        // OnTriggerExit sets it back to 0.03.
        if (!_controller.isActive)
        {
            if (other.gameObject.tag == "Water")
            {
                gameObject.GetComponent<UnityEngine.NavMeshAgent>().baseOffset = -0.7f;
            }

            return;
        }

        // Touching a Dead object offers Eat and stores that object as the food target.
        if (other.gameObject.tag == "Dead")
        {
            if ((SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                && SingletonForScripts<GameManager>.Instance.CurrentCareerLevel == 1 && GameObject.FindWithTag("TutorialManager"))
            {
                // The tutorial hint appears only on career level 1 while the tutorial manager is
                // active, and it expects a TutorialOverlay object to exist there.
                GameObject.Find("TutorialOverlay").transform.GetChild(0).gameObject.SetActive(true);
                GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().ShowCallOutForDrink();
            }

            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
            canEat = true;
            TargetEatObject = other.gameObject;
        }
        // Joining is offered only while fewer than Constants.MaxPartnerCount objects are tagged
        // PlayerPartner. For example, with a limit of 3 and three partners in the scene, no button
        // shows.
        if (other.gameObject.tag == "JoinClan" && getPartnerCount() < Constants.MaxPartnerCount)
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");
            ClanObject = other.gameObject;
        }

        if (other.gameObject.tag == "PlayerPartnerUnJoined" && getPartnerCount() < Constants.MaxPartnerCount)
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");
            ClanObject = other.gameObject;
        }

        if (other.gameObject.tag == "DenArea")
        {
            inDenArea = true;
            DenObject = other.gameObject;
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Pee");
        }

        // Mate shows only inside a den whose DenScript has OwnDen set, and only for a living
        // female partner. DenObject is stored by the DenArea branch above, so a den entered in
        // this same call already counts.
        if (inDenArea && DenObject.GetComponent<DenScript>().OwnDen && other.gameObject.tag == "PlayerPartner" && !other.GetComponent<Controller>().IsDeath
             && other.GetComponent<Controller>().isFemale && UserPrefs.CurrentLevel >= 0)
        {

            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Mate");
            MateObject = other.gameObject;
        }

        // Sneak is not offered while sprinting. OnTriggerStay checks again each step, so the
        // button appears once the sprint ends.
        if (other.gameObject.tag == "SneakArea" && !isSprint)
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sneak");
        }
        if (other.gameObject.tag == "Graveyard")
        {
            SingletonForScripts<EffectReferance>.Instance.ShowEffect("DustStorm");
        }

        // Destroy waits for the end of the frame, so the pickup is untagged at once: another of the
        // player's colliders entering in the same step counts it no more.
        if (other.gameObject.tag == "ElectricAttack")
        {
            UserPrefs.ElectricAttack++;
            other.gameObject.tag = "Untagged";
            Destroy(other.gameObject);
            SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("FindElectricAtack");
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
            SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        }

        // Follows the same steps as the electric pickup, for the power attack counter and quest.
        if (other.gameObject.tag == "PowerAttack")
        {
            UserPrefs.PowerAttack++;
            other.gameObject.tag = "Untagged";
            Destroy(other.gameObject);
            SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("FindPowerAtack");
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
            SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Mirrors the water offset in OnTriggerEnter: leaving water restores the 0.03 base offset.
        if (!_controller.isActive)
        {
            if (other.gameObject.tag == "Water")
            {
                gameObject.GetComponent<UnityEngine.NavMeshAgent>().baseOffset = 0.03f;
            }
            return;
        }

        // The jump attack plays when a JumpPosition trigger is left, not when it is entered.
        if (other.gameObject.tag == "JumpPosition")
        {
            _controller.PlayAnimation("JumpAttack");
        }
        // canAttack and TargetObject are only cleared here; this class never sets them.
        if(other.gameObject.tag ==  "Enemy")
        {
            canAttack = false;
            TargetObject = null;
        }

        if (other.gameObject.tag == "Dead")
        {
            if ((SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                 && SingletonForScripts<GameManager>.Instance.CurrentCareerLevel == 1)
            {
                if (GameObject.FindWithTag("TutorialManager"))
                {
                    GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().HideCallOut();
                }
            }
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
            canEat = false;
            TargetEatObject = null;
        }
        if (other.gameObject.tag == "JoinClan")
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
            ClanObject = null;
        }
        if (other.gameObject.tag == "PlayerPartnerUnJoined")
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
            ClanObject = null;
        }
        // Leaving water ends swimming, hides Drink and brings Sprint back. It also moves the first
        // capsule collider's center to (0, 0.6, 0.6). While in water, OnTriggerStay raises
        // canDrink again.
        if (other.gameObject.tag == "Water")
        {
            isSwim = false;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Drink");
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sprint");
            GetComponents<CapsuleCollider>()[0].center = new Vector3(0f, 0.6f, 0.6f);
            canDrink = false;
        }

        if (other.gameObject.tag == "SneakArea")
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sneak");
            // GrabObject also sets isSneak while a body is carried; leaving a sneak area clears it
            // regardless.
            isSneak = false;
        }
        if (other.gameObject.tag == "DenArea")
        {
            inDenArea = false;
            DenObject = null;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
        }

        // Only a female partner hides Mate, matching the female-only check on enter. Controller is
        // read from any PlayerPartner that leaves, so each one must carry it.
        if (other.gameObject.tag == "PlayerPartner" && other.GetComponent<Controller>().isFemale)
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Mate");
            MateObject = null;
        }
        // Leaving the graveyard ends the dust storm effect and reports the graveyard quest task.
        if (other.gameObject.tag == "Graveyard")
        {
            SingletonForScripts<EffectReferance>.Instance.HideEffect("DustStorm");
            SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("ElephantGraveyard");
        }

    }

    /// <summary>
    /// Runs each physics step during an overlap and applies the Eat, water and Sneak state again.
    /// That state comes back after a trigger with the same tag is left, or after a sprint ends.
    /// JoinClan is taken only while ClanObject is empty, so the first clan in reach is kept.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (!_controller.isActive)
        {
            return;
        }
        if (other.gameObject.tag == "JoinClan" && getPartnerCount() < Constants.MaxPartnerCount && ClanObject == null)
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");
            ClanObject = other.gameObject;
        }
        if (other.gameObject.tag == "Dead")
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
            canEat = true;
            TargetEatObject = other.gameObject;
        }
        if (other.gameObject.tag == "Water")
        {
            canDrink = true;
        }

        if (other.gameObject.tag == "SneakArea" && !isSprint)
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sneak");
        }
    }

    public void RagdollEffect()
    {
    }

    /// <summary>
    /// Shifts this object's own position 5 units along negative world z.
    /// </summary>
    void changeCam()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 5);
    }

    /// <summary>
    /// Turns the Animator back on and hides the ragdoll bones, then clears ishitRagdoll.
    /// </summary>
    void ResetEffect()
    {
        gameObject.GetComponent<Animator>().enabled = true;
        RaddollBones.SetActive(false);
        ishitRagdoll = false;
    }
    /// <summary>
    /// Searches the scene on every call. A partner that starves is untagged by PlayerStatsSystem
    /// and stops counting.
    /// </summary>
    int getPartnerCount()
    {
        return GameObject.FindGameObjectsWithTag("PlayerPartner").Length;
    }
}

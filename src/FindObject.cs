/*
 * Marks a bone or bag pickup zone in the world. When the player's collider enters the trigger, it
 * shows the Dig button with an icon for the pickup type and registers itself on the player's
 * PlayerCollisionSystem as the object that can be dug; leaving the trigger undoes both.
 * ObjectFound credits the pickup once per object through isFind, reporting to LevelSystemManager
 * in career mode or to QuestManager in challenge mode, then destroys the object after a delay.
 * LevelMap reads Bone, Bag and isFind to decide which pickups get a minimap blip.
 */
using UnityEngine;

public class FindObject : MonoBehaviour
{

    /// <summary>
    /// Set to true the first time ObjectFound runs in career or challenge mode. Later calls skip
    /// the crediting and destruction, and LevelMap leaves found objects off the map.
    /// </summary>
    public bool isFind;
    /// <summary>
    /// Bone and Bag are independent flags. If both are set, OnTriggerEnter shows the bone icon
    /// only, while ObjectFound runs both branches.
    /// </summary>
    public bool Bone;
    public bool Bag;
    /// <summary>
    /// Optional extra object destroyed one second after the find. While it is set, this object
    /// itself survives longer: five seconds in career, three in challenge.
    /// </summary>
    public GameObject GangsterBag;

    void Start()
    {
        isFind = false;
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The grab tutorial runs only on career level 0 while the tutorial manager is active. On
            // other career levels and in other modes this block is skipped, so the objects named
            // here need not exist in those scenes.
            if ((SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode) && (SingletonForScripts<GameManager>.Instance.CurrentCareerLevel == 0) && GameObject.FindWithTag("TutorialManager"))
            {
                GameObject.Find("TutorialOverlay").transform.GetChild(0).gameObject.SetActive(true);
                GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().ShowCallOutForGrab();
            }
            
            // The Dig button is shown for every pickup. If neither flag is set, both icons keep
            // whatever state the last pickup left them in.
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Dig");
            if (Bone)
            {
                SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Dig").transform.FindChild("Icon").gameObject.SetActive(true);
                SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Dig").transform.FindChild("Icon2").gameObject.SetActive(false);
            }
            else if (Bag)
            {
                SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Dig").transform.FindChild("Icon").gameObject.SetActive(false);
                SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Dig").transform.FindChild("Icon2").gameObject.SetActive(true);
            }
            // The player holds a single CanDigObject, so entering a second overlapping zone
            // replaces the first, and leaving either zone clears it.
            other.gameObject.GetComponent<PlayerCollisionSystem>().canDig = true;
            other.gameObject.GetComponent<PlayerCollisionSystem>().CanDigObject = this.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The same level 0 as OnTriggerEnter hides the grab callout. The lookup is null-guarded
            // because the tutorial manager may be absent.
            if ((SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode) && (SingletonForScripts<GameManager>.Instance.CurrentCareerLevel == 0))
            {
                if (GameObject.FindWithTag("TutorialManager"))
                {
                    GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().HideCallOut();
                }
            }
            other.gameObject.GetComponent<PlayerCollisionSystem>().CanDigObject = null;
            other.gameObject.GetComponent<PlayerCollisionSystem>().canDig = false;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Dig");
        }
    }

   public void ObjectFound()
    {
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            if (!isFind)
            {
                isFind = true;
                if (Bone)
                {
                    // Level completion is checked only when the level type matches. A bone on a
                    // FindBag level still plays the eat sound and animation but does not count
                    // toward completion.
                    if (FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FindBone)
                    {
                        FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                    }
                    SingletonForScripts<SoundManager>.Instance.playAnimalSound("Eat1");
                    FindObjectOfType<Controller>().PlayAnimation("Eat");
                }

                if (Bag)
                {
                    if (FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FindBag)
                    {
                        FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                    }
                }

                if (GangsterBag)
                {
                    Destroy(GangsterBag, 1.0f);
                    Destroy(this.gameObject, 5.0f);
                }
                else
                {
                    Destroy(this.gameObject, 1.0f);
                }
            }
            
        }
        // This is a separate if rather than an else. A mode that is neither career nor challenge
        // credits nothing, but the Dig button is still hidden below.
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
        {
            if (!isFind)
            {
                isFind = true;
                if (Bone)
                {
                    SingletonForScripts<SoundManager>.Instance.playAnimalSound("Eat1");
                    SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("Bones");
                }
                if (Bag)
                {
                    SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("Bag");

                }
                if (GangsterBag)
                {
                    Destroy(GangsterBag, 1.0f);
                    Destroy(this.gameObject, 3.0f);
                }
                else
                {
                    Destroy(this.gameObject, 1.0f);
                }
            }
            
        }
        SingletonForScripts<UIReferenceManager>.Instance.HideButton("Dig");
    }
	
}

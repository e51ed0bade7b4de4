/*
 * Copies the first entry of each of QuestManager's three lists, TaskObj, KillObjects and EatObj,
 * into the Mission1, Mission2 and Mission3 panels. The text is filled on Start and again each time
 * the object is enabled, so reopening the panel shows the current quests.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestStats : MonoBehaviour {

    public GameObject Mission1, Mission2, Mission3;

    // Use this for initialization
    void Start()
    {
        UpdateTast();
    }

    /// <summary>
    /// On first activation OnEnable runs before Start, so the panels are filled twice then.
    /// </summary>
    void OnEnable()
    {
        UpdateTast();
    }

	/// <summary>
	/// Each panel needs a child named Discription with a Text, and a Data child holding Prize and
	/// Number Texts. An empty list leaves that panel's earlier text untouched.
	/// </summary>
	public void UpdateTast()
    {
        if (SingletonForScripts<QuestManager>.Instance.TaskObj.Count > 0)
        {
            Mission1.transform.FindChild("Discription").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.TaskObj[0].Detail;
            // A prize of 50 is shown as "50 XP".
            Mission1.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.TaskObj[0].Prize.ToString() + " XP";
            Mission1.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.TaskObj[0].Number.ToString();
        }

        if (SingletonForScripts<QuestManager>.Instance.KillObjects.Count > 0)
        {
            Mission2.transform.FindChild("Discription").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.KillObjects[0].Detail;
            Mission2.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.KillObjects[0].Prize.ToString() + " XP";
            Mission2.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.KillObjects[0].killNumberOfObject.ToString();
        }

        if(SingletonForScripts<QuestManager>.Instance.EatObj.Count > 0)
        {
            
            Mission3.transform.FindChild("Discription").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.EatObj[0].Detail;
            Mission3.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.EatObj[0].Prize.ToString() + " XP";
            Mission3.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.EatObj[0].EatNumber.ToString();
        }
       
    }
}

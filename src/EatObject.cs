/*
 * Marks a dead creature as eaten once and reports it according to game mode. In career mode it
 * asks the level manager to check completion when the food kind matches the level's eat goal, and
 * it destroys its children. In frenzy mode it reports the food kind to the quest manager and hides
 * its children; after 25 seconds it restores them and the "Dead" tag, so it can be eaten again.
 * Both paths retag the object and hide the Eat button.
 */
using UnityEngine;

public class EatObject : MonoBehaviour
{
    public bool Milk;
    public bool Meat;
    public bool Food;
    public bool isEat;

    void Start()
    {
        isEat = false; 
    }

    public void EatThisObject()
    {
        // Only objects tagged "Dead" and not yet eaten pass here. The retag to "Untagged" below
        // also keeps later calls out until ResetAllOfit restores the tag.
        if (gameObject.tag == "Dead" && !isEat)
        {
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                if (!isEat)
                {
                    isEat = true;
                    // The level has one type, so at most one of these three checks can fire per
                    // call, even if several food flags are set.
                    if (Milk && FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatMilk)
                    {
                        FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                    }
                    if (Meat && FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatMeat)
                    {
                        FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                    }
                    if(Food && FindObjectOfType<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatFood)
                    {
                        FindObjectOfType<LevelSystemManager>().CheckLevelComplete();
                    }
                }
                gameObject.tag = "Untagged";                
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
                for (int I = 0; I < gameObject.transform.childCount; I++)
                {
                    // Destroy takes effect at the end of the frame, so childCount stays the same
                    // during this loop and every index is reached.
                    Destroy(gameObject.transform.GetChild(I).gameObject);
                }
                GetComponent<EatObject>().enabled = false;
            }
            
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Frenzy)
            {
                if (!isEat)
                {
                    isEat = true;
                    if (Milk)
                    {
                        SingletonForScripts<QuestManager>.Instance.EatQuestCheck("Milk");
                    }
                    if (Meat)
                    {
                        SingletonForScripts<QuestManager>.Instance.EatQuestCheck("Meat");
                    }
                    if (Food)
                    {
                        SingletonForScripts<QuestManager>.Instance.EatQuestCheck("Food");
                    }
                }
                
                gameObject.tag = "Untagged";
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
                for (int I = 0; I < gameObject.transform.childCount; I++)
                {
                    gameObject.transform.GetChild(I).gameObject.SetActive(false);
                }
                GetComponent<EatObject>().enabled = false;
                Invoke("ResetAllOfit", 25);
            }
        }
    }
    /// <summary>
    /// Undoes the frenzy path 25 seconds later: it clears isEat, shows the children again and
    /// restores the "Dead" tag that EatThisObject checks. The component stays disabled.
    /// </summary>
    void ResetAllOfit()
    {
        isEat = false;
        for (int I = 0; I < gameObject.transform.childCount; I++)
        {
            gameObject.transform.GetChild(I).gameObject.SetActive(true);
        }
        gameObject.tag = "Dead";

    }
}

/*
 * Shows a level's mission in a popup. Start reads the level type and target count from the scene's
 * LevelSystemManager and builds one sentence with singular or plural wording. A coroutine then
 * types that sentence into BriefingText one character at a time. Pressing Ok asks the level
 * manager to hide the mission description and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionBriefing : MonoBehaviour {
    public Text BriefingText;
    /// <summary>
    /// Found by type in Start. The lookup must succeed, or reading CurrentLevelType throws.
    /// </summary>
    private LevelSystemManager LevelManage;

    public void onButtonPress(string source)
    {
            switch (source)
            {
                // Only the "Ok" ID is handled; any other ID is ignored.
                case "Ok":
                    SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
                    EndBriefing();
                    Destroy(gameObject);
                    break;
            }
        
    }



    void EndBriefing()
    {
        // Reached through the LevelManager tag, not through the cached LevelManage reference.
        GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().HideMissionDiscription();
    }


    void Start()
    {
        LevelManage = FindObjectOfType<LevelSystemManager>();
		// Stays empty if the level type matches none of the cases below, and then nothing is
		// typed.
		string stringBriefingText=string.Empty;
		// The checks are separate ifs, but the level has only one type, so at most one of them
		// assigns the text.
		if(LevelManage.CurrentLevelType==LevelSystemManager.LevelType.FindBone)
		{
			
			// Only a count of exactly 1 uses singular wording; 0 or 3 use the plural, so 3 gives
			// "Find 3 Bone Packs in the City".
			if(LevelManage.TargetCount==1)
			{
				stringBriefingText="Find "+LevelManage.TargetCount+" Bone Pack in the City";
			}
			else
			{
				stringBriefingText="Find "+LevelManage.TargetCount+" Bone Packs in the City";
			}
		}

		if(LevelManage.CurrentLevelType==LevelSystemManager.LevelType.EatMeat)
		{
            if (LevelManage.TargetCount == 1)
            {
                stringBriefingText = "Eat " + LevelManage.TargetCount + " Meat bowl in the City";
            }
            else
            {
                stringBriefingText = "Eat " + LevelManage.TargetCount + " Meat bowls in the City";
            }
        }

        if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.EatMilk)
        {
            if (LevelManage.TargetCount == 1)
            {
                stringBriefingText = "Drink " + LevelManage.TargetCount + " Milk Bowl in the City";
            }
            else
            {
                stringBriefingText = "Drink " + LevelManage.TargetCount + " Milk Bowls in the City";
            }
        }
        if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FindBag)
        {

            if (LevelManage.TargetCount == 1)
            {
                // This text starts with a space, and the typewriter shows that space first.
                stringBriefingText = " Chase " + LevelManage.TargetCount + " Gangster in the City and press Grab button to recover the bag";
            }
            else
            {
                stringBriefingText = " Chase " + LevelManage.TargetCount + " Gangsters in the City and press Grab button to recover the bag";
            }
        }
        if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightBullDog)
        {

            if (LevelManage.TargetCount == 1)
            {
                stringBriefingText = "Fight " + LevelManage.TargetCount + " Bull Dog in the City";
            }
            else
            {
                stringBriefingText = "Fight " + LevelManage.TargetCount + " Bull Dogs in the City";
            }
        }
        if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightGermansphared)
        {

            if (LevelManage.TargetCount == 1)
            {
                stringBriefingText = "Fight " + LevelManage.TargetCount + " German Shepherd in the City";
            }
            else
            {
                stringBriefingText = "Fight " + LevelManage.TargetCount + " German Shepherds in the City";
            }
        }
        if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightCat)
        {

            if (LevelManage.TargetCount == 1)
            {
                stringBriefingText = "Chase/Fight " + LevelManage.TargetCount + " Cat in the City";
            }
            else
            {
                stringBriefingText = "Chase/Fight " + LevelManage.TargetCount + " Cats in the City";
            }
        }
        if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightDalimationDog)
        {

            if (LevelManage.TargetCount == 1)
            {
                stringBriefingText = "Fight " + LevelManage.TargetCount + " Dalmation Dog in the City";
            }
            else
            {
                stringBriefingText = "Fight " + LevelManage.TargetCount + " Dalmation Dogs in the City";
            }
        }



        // The coroutine belongs to this object, so Destroy on Ok stops it even in mid-sentence.
        StartCoroutine(TypeWriter(stringBriefingText));
    }



    IEnumerator TypeWriter(string stringlevelText)
    {
        int index = 0;
        string stringLoad = string.Empty;
        // Adds one character per step with a 0.05 s wait between steps, so a 40-character sentence
        // takes about 2 s. WaitForSeconds uses scaled time, so typing halts while Time.timeScale
        // is 0.
        while (index < stringlevelText.Length)
        {
            stringLoad += stringlevelText[index++];

            BriefingText.text = stringLoad;
            yield return new WaitForSeconds(0.05f);

        }
        // The final 2 s wait is followed by nothing, so the coroutine simply ends.
        yield return new WaitForSeconds(2.0f);

    }
}

using UnityEngine;

/// <summary>
/// Career levels: the goal of the chosen level, its count, and the level's end.
/// </summary>
public class LevelSystemManager : MonoBehaviour
{
    public enum LevelType
    {
        FindBone,
        FindBag,
        EatMilk,
        EatMeat,
        EatFood,
        FightBullDog,
        FightCat,
        FightDalimationDog,
        FightGermansphared
    }

    // The goal and its count of each of the 24 career levels, by GameManager.CurrentCareerLevel.
    static LevelType[] LevelTypes =
    {
        LevelType.FindBone, LevelType.EatMilk, LevelType.FightCat, LevelType.EatMeat,
        LevelType.FightBullDog, LevelType.FindBag, LevelType.EatFood, LevelType.FightDalimationDog,
        LevelType.FightGermansphared, LevelType.EatMilk, LevelType.FindBone, LevelType.FightCat,
        LevelType.EatMeat, LevelType.FightBullDog, LevelType.FindBag, LevelType.EatFood,
        LevelType.FightDalimationDog, LevelType.FightGermansphared, LevelType.EatMilk, LevelType.FindBone,
        LevelType.FightCat, LevelType.EatMeat, LevelType.FightBullDog, LevelType.FightGermansphared
    };
    static int[] TargetCounts = { 1, 1, 1, 2, 1, 1, 2, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };

    public LevelType CurrentLevelType;
    public int TargetCount;
    public int CurrentCount;
    public bool EndOfTimmer;
    bool levelComplete;
    bool levelFailed;

    void Start()
    {
        CurrentLevelType = LevelTypes[SingletonForScripts<GameManager>.Instance.CurrentCareerLevel];
        TargetCount = TargetCounts[SingletonForScripts<GameManager>.Instance.CurrentCareerLevel];
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            Instantiate(Resources.Load("UI/MissionBriefing"));
        }
    }

    /// <summary>
    /// The briefing's Ok.
    /// </summary>
    public void HideMissionDiscription()
    {
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
    }

    /// <summary>
    /// Counts one toward the goal. At TargetCount the level is complete, and the next career level
    /// is unlocked when this one was the newest.
    /// </summary>
    public void CheckLevelComplete()
    {
        if (levelComplete || isLevelFailed())
            return;
        CurrentCount++;
        if (CurrentCount < TargetCount)
            return;
        levelComplete = true;
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("LevelComplete");
        Instantiate(Resources.Load("UI/LevelComplete"));
        if (SingletonForScripts<GameManager>.Instance.CurrentCareerLevel == UserCareerPrefs.CurrentGameLevel && UserCareerPrefs.CurrentGameLevel < 23)
        {
            UserCareerPrefs.CurrentGameLevel++;
            UserCareerPrefs.Save();
        }
    }

    /// <summary>
    /// Once the level is over without its goal, it is failed and no longer completes.
    /// </summary>
    public bool isLevelFailed()
    {
        if (EndOfTimmer && !levelComplete)
        {
            levelFailed = true;
        }
        return levelFailed;
    }
}

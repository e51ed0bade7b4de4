// Progress: XP and levels, Evolve, the career goal and the quests.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks progression through the same helpers: den marking that earns XP and level ups, and the
/// Evolve panel that spends gems on stats. It also covers career goals that unlock the next level
/// or fail after a death, and the quest panel. Private helpers bundle repeated steps: marking the
/// den, digging at a spot, and killing an enemy with three close attacks. Others die to the bull
/// dog until no Player-tagged object is left, and check the three mission panels. Values are read
/// both from UserPrefs and from the PreviewLabs stores, which tells a change in memory apart from a
/// saved one.
/// </summary>
public class ProgressTests
{
    /// <summary>
    /// Entering the den and peeing, then waiting 3.1 s, completes the marking; the tests expect it
    /// to earn 20 XP.
    /// </summary>
    static void MarkDen()
    {
        Touches.Enter("Den");
        Touches.Tap("Pee");
        Touches.Wait(3.1f);
    }

    static string Text(string path)
    {
        return Play.Get<Text>(path).text;
    }

    [Fact]
    public void XpAddsUpToALevelUpThatIsSavedAndSetsTheLevelTables()
    {
        Play.Free();
        // 85 + 20 = 105 crosses the 100 XP needed at level index 0. The level becomes 1 with 5 XP
        // left over, and the pop-up shows level 2.
        UserPrefs.CurrentLevelXP = 85;
        MarkDen();
        Assert.Equal(1, UserPrefs.CurrentLevel);
        Assert.Equal(5, UserPrefs.CurrentLevelXP);
        Assert.Equal("20", Text("LevelUp(Clone)/Xp"));
        Assert.Equal("2", Text("LevelUp(Clone)/CurrentLevel"));
        Touches.Tap("LevelUp(Clone)/OK");
        Assert.Null(Play.PopUp());
        Assert.Equal(1, Play.Get<CanvasGroup>("HUD/Controlls").alpha);

        // With memory reset to level 0 and 0 XP, reloading scene 1 brings back level 1 and 5 XP,
        // which shows the level up was saved.
        UserPrefs.CurrentLevel = 0;
        UserPrefs.CurrentLevelXP = 0;
        EngineHost.LoadScene(1);
        Touches.Wait(1.2f);
        Assert.Equal(1, UserPrefs.CurrentLevel);
        Assert.Equal(5, UserPrefs.CurrentLevelXP);
        Touches.Tap("Menu");
        Assert.Equal("Lvl : 2", Text("InGameMenu/CurrentLevel"));
        Assert.Equal("5\n2\n5\n55\n20\n10\n50", Text("EvolvePanel/EvolveValue"));
        Play.Clean();
    }

    [Fact]
    public void XpStopsLevellingAtTheLastLevelOfTheTables()
    {
        Play.Free();
        // At index 9, the last in the tables, XP adds up to 990 + 20 = 1010 with no level up and
        // no pop-up.
        UserPrefs.CurrentLevel = 9;
        UserPrefs.CurrentLevelXP = 990;
        MarkDen();
        Assert.Equal(9, UserPrefs.CurrentLevel);
        Assert.Equal(1010, UserPrefs.CurrentLevelXP);
        Assert.Null(Play.PopUp());
        Play.Clean();
    }

    [Fact]
    public void EvolveBuysAStatWithGemsAndShowsTheNewValues()
    {
        Play.Free();
        Touches.Tap("Menu");
        Assert.Equal("5\n1\n0\n50\n10\n5\n50", Text("EvolvePanel/EvolveValue"));
        // Vitality costs 5, which is all the gems, and is saved at once under "vitality". It
        // raises the panel's last value from 50 to 51.
        Touches.Tap("IncreaseVitality");
        Assert.Equal(0, UserCareerPrefs.Gems);
        Assert.Equal(5, PreviewLabs.PlayerPrefs.GetInt("vitality", 0));
        Assert.Equal("0\n1\n0\n50\n10\n5\n51", Text("EvolvePanel/EvolveValue"));
        Assert.Equal("5", Text("Vitality/Cost"));
        Play.Clean();
    }

    [Fact]
    public void EvolveRefusesWhenShortOfGemsAndStopsAtNineteen()
    {
        Play.Free();
        // With 40 gems, tapping dexterity and then agility leaves a ShortOfCoins pop-up with
        // dexterity at 5. At 100 gems, agility goes from 18 to 19 for 40 gems, and another tap at
        // 19 changes neither value.
        UserCareerPrefs.Gems = 40;
        UserPrefs.Agility = 18;
        Touches.Tap("Menu");
        Touches.Tap("IncreaseDexterity");
        Touches.Tap("IncreaseAgility");
        Assert.Equal("ShortOfCoins(Clone)", Play.PopUp().name);
        Assert.Equal(5, UserPrefs.dexterity);
        Touches.Tap("ShortOfCoins(Clone)/OK");
        UserCareerPrefs.Gems = 100;
        Touches.Tap("IncreaseAgility");
        Assert.Equal(19, UserPrefs.Agility);
        Assert.Equal(60, UserCareerPrefs.Gems);
        Touches.Tap("IncreaseAgility");
        Assert.Equal(19, UserPrefs.Agility);
        Assert.Equal(60, UserCareerPrefs.Gems);
        Assert.Equal(19, PreviewLabs.PlayerPrefs.GetInt("Agility", 0));
        Play.Clean();
    }

    static void Dig(string spot)
    {
        Touches.Enter(spot);
        // Holds the Dig button for 1.5 s before releasing it; the tests expect that to finish
        // digging at the spot.
        Touches.Hold("Dig");
        Touches.Wait(1.5f);
        Touches.Release("Dig");
    }

    // The leader dies alone, bitten by the bull dog.
    static void Die()
    {
        while (GameObject.FindWithTag("Player"))
        {
            Touches.Bite("BullDog");
        }
        // 4.1 s is past the 4 s after which Revive is offered.
        Touches.Wait(4.1f);
    }

    [Fact]
    public void CareerBriefingTypesTheGoalAndReachingItUnlocksTheNextLevel()
    {
        Play.Menu();
        UserCareerPrefs.IsTutorialFinished = true;
        Touches.Tap("Play");
        Touches.Tap("CareerMode");
        Touches.Tap("1");
        Touches.Tap("Card1/Play");
        // Half a second into the briefing only 8 to 12 characters are typed, and they form the
        // start of the goal. By 1.7 s the whole text is shown.
        Touches.Wait(0.5f);
        string typed = Text("MissionBriefing(Clone)/Text");
        Assert.StartsWith(typed, "Find 1 Bone Pack in the City");
        Assert.InRange(typed.Length, 8, 12);
        Touches.Wait(1.2f);
        Assert.Equal("Find 1 Bone Pack in the City", Text("MissionBriefing(Clone)/Text"));
        Touches.Tap("Ok");
        Assert.Equal(1, Play.Get<CanvasGroup>("HUD/Controlls").alpha);

        Dig("Bone");
        Assert.Equal("LevelComplete(Clone)", Play.PopUp().name);
        Assert.True(Play.Find("LevelComplete(Clone)/Next").activeSelf);
        // Completing level index 0 saves 1 in the career store. Next then moves GameManager to
        // career level 1, whose goal is the milk bowl.
        Assert.Equal(1, PreviewLabs.CareerPrefs.GetInt("CurrentGameLevel", 0));
        Touches.Tap("Next");
        Assert.Equal(1, SingletonForScripts<GameManager>.Instance.CurrentCareerLevel);
        Touches.Wait(2f);
        Assert.Equal("Drink 1 Milk Bowl in the City", Text("MissionBriefing(Clone)/Text"));
        Play.Clean();
    }

    [Fact]
    public void ADeadLeaderAloneOffersReviveByVideoAndTheFailedLevelNoLongerCompletes()
    {
        Play.Career(1);
        Die();
        Assert.Equal("Revive(Clone)", Play.PopUp().name);
        Touches.Tap("WatchVideo");
        Touches.Wait(2.1f);
        Assert.Null(Play.PopUp());
        Assert.False(Play.Dog().IsDeath);
        Assert.Equal(100, Play.Dog().getHealth());
        // After a revive the level counts as failed: digging the bone shows no pop-up and unlocks
        // nothing.
        Dig("Bone");
        Assert.Null(Play.PopUp());
        Assert.Equal(0, UserCareerPrefs.CurrentGameLevel);
        Play.Clean();
    }

    [Fact]
    public void AnOlderLevelUnlocksNothingAndTheEndButtonsRestartOrLeave()
    {
        Play.Career(1);
        // Progress is already at index 3, so completing level 1 leaves it at 3 rather than
        // lowering it.
        UserCareerPrefs.CurrentGameLevel = 3;
        Dig("Bone");
        Assert.Equal(3, UserCareerPrefs.CurrentGameLevel);
        // Restart, and StartOver after a death, both reopen the briefing. Exit and Home return to
        // the menu, which is found by its initManager object.
        Touches.Tap("Restart");
        Assert.Equal("MissionBriefing(Clone)", Play.PopUp().name);
        Touches.Wait(1.5f);
        Touches.Tap("Ok");
        Die();
        Touches.Tap("StartOver");
        Assert.Equal("MissionBriefing(Clone)", Play.PopUp().name);
        Touches.Wait(1.5f);
        Touches.Tap("Ok");
        Die();
        Touches.Tap("Exit");
        Assert.True(Play.Find("initManager"));
        Play.Career(1);
        Dig("Bone");
        Touches.Tap("Home");
        Assert.True(Play.Find("initManager"));
        Play.Clean();
    }

    [Fact]
    public void TheLastCareerLevelHidesNextAndFreeModeHasNoBriefing()
    {
        // Level 24 is index 23, the last one. Its goal is to fight both German shepherds, and it
        // completes only after the second.
        Play.Career(24);
        LevelSystemManager goal = Play.Get<LevelSystemManager>("LevelManager");
        Assert.Equal(LevelSystemManager.LevelType.FightGermansphared, goal.CurrentLevelType);
        Kill("GermanShephard");
        Assert.Null(Play.PopUp());
        Kill("GermanShephard2");
        Assert.Equal("LevelComplete(Clone)", Play.PopUp().name);
        Assert.False(Play.Find("LevelComplete(Clone)/Next").activeSelf);
        Assert.Equal(23, UserCareerPrefs.CurrentGameLevel);

        // Free mode shows no pop-up after 2 s, so it has no briefing.
        Play.Free();
        Touches.Wait(2f);
        Assert.Null(Play.PopUp());
        Play.Clean();
    }

    static void Kill(string enemy)
    {
        // Places the dog 1.5 units from the enemy on z; three attacks 1.1 s apart are enough for
        // the enemies used here.
        Play.Dog().transform.position = Play.Find(enemy).transform.position + new Vector3(0, 0, 1.5f);
        for (int i = 0; i < 3; i++)
        {
            Touches.Tap("Attack");
            Touches.Wait(1.1f);
        }
    }

    /// <summary>
    /// The texts come in triples, one per mission panel 1 to 3: description, prize and count.
    /// </summary>
    static void Missions(params string[] texts)
    {
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(texts[3 * i], Text("Mission" + (i + 1) + "/Discription"));
            Assert.Equal(texts[3 * i + 1], Text("Mission" + (i + 1) + "/Data/Prize"));
            Assert.Equal(texts[3 * i + 2], Text("Mission" + (i + 1) + "/Data/Number"));
        }
    }

    [Fact]
    public void QuestsCountTasksKillsAndEatsPayTheirPrizeAndResumeInTheNextLevel()
    {
        Play.Free();
        Kill("Cat");
        Kill("RivalDog");
        // The kills bring a level up, and its pop-up is closed before the rival is entered and
        // joined.
        Touches.Tap("LevelUp(Clone)/OK");
        Touches.Enter("RivalDog");
        Touches.Tap("JoinClan");
        float xp = UserPrefs.CurrentLevelXP;
        Touches.Enter("Milk");
        Touches.Hold("Eat");
        Touches.Wait(1.5f);
        Touches.Release("Eat");
        // Eating adds 40 XP and completes a second quest, and the saved QuestData holds the new
        // counts.
        Assert.Equal(xp + 40, UserPrefs.CurrentLevelXP);
        Assert.Equal(2, UserPrefs.QuestCompleted);
        Assert.Equal("1,1,0,1,1,2", PreviewLabs.PlayerPrefs.GetString("QuestData", ""));
        Touches.Tap("Menu");
        string[] panel = { "Find a Power Attack", "50 XP", "1", "Chase down 2 cats", "60 XP", "1", "Eat 2 meat bowls", "60 XP", "2" };
        Missions(panel);

        Touches.Tap("Home");
        // With QuestData cleared in memory, the next free level still shows the same panel, so the
        // quests come back from the saved copy.
        UserPrefs.QuestData = string.Empty;
        Touches.Touch();
        Touches.Tap("Play");
        Touches.Tap("FreeMode");
        Touches.Tap("Card1/Play");
        Touches.Wait(1.2f);
        Touches.Tap("Menu");
        Missions(panel);
        Play.Clean();
    }
}

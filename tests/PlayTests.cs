// The gameplay scene: the level start, movement, fight, jump, power and electric attacks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>
/// Drives the gameplay scene end to end through Play and Touches. Each test starts a fresh install
/// at the menu and enters a career or free level. It then moves the joystick, taps named buttons
/// and waits simulated seconds. Finally it reads back components, animator state, UserPrefs values
/// and pop-ups. Tests run one after another, and Play.Fresh resets the shared static state at the
/// start of each. Every test ends with Play.Clean, so an exception in any script callback fails the
/// test even when the other checks pass.
/// </summary>
public class PlayTests
{
    // A level started on values saved at the menu.
    static void With(bool career, Action saved)
    {
        // Menu runs Fresh, which puts the UserPrefs statics back to their start values, so the
        // action must come after it or its values would be wiped.
        Play.Menu();
        saved();
        // Saves the values set by the action before Level opens the scene, so the level starts on
        // them.
        UserPrefs.Save();
        Play.Level(career);
    }

    static Animator Anim(Component c)
    {
        return c.GetComponent<Animator>();
    }

    // The first run saves the pride record; a later start rebuilds the leader and the partner that joined from it.
    [Fact]
    public void LevelStartSpawnsTheDogAndRebuildsThePrideFromTheSavedRecord()
    {
        // Level 1 with the tutorial not finished, so the tutorial panel greets the player with its
        // first line.
        Play.Career(1, false);
        Controller dog = Play.Dog();
        Assert.Equal("Kimba", dog.name);
        Assert.Equal(Play.Find("PlayerStartPosition").transform.position, dog.transform.position);
        // The first start records the leader under key "1", with the dog's DataKey, its name and M
        // in the record.
        Assert.Equal(dog.DataKey + "|Kimba|M|(0.0, 0.0, 0.0)|", UserPrefs.PlayerRecord["1"]);
        Assert.Equal("Lion", SingletonForScripts<QuestManager>.Instance.TaskObj[0].Task);
        Assert.Same(dog.gameObject, Play.Get<PlayerHealthSystem>("CareerModeUI/PlayerStatsArea/Player1(Clone)").StatsOf);
        Assert.Same(dog.transform.FindChild("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);
        Assert.True(Play.Get<Button>("PowerAttack").interactable);
        Assert.False(Play.Find("ElectricAttack/lock").activeSelf);
        Assert.Equal("Welcome to the city", Play.Get<TMPro.TextMeshProUGUI>("TutorialManager/Panel/Text").text);
        Assert.Equal(GameManager.GameState.GamePlay, SingletonForScripts<GameManager>.Instance.GetCurrentGameState());

        // Holding the stick back for 2 s brings the leader to the rival dog, and three attacks 1.1
        // s apart then defeat it.
        Touches.Move(0, -1);
        Touches.Wait(2);
        Touches.Move(0, 0);
        for (int i = 0; i < 3; i++)
        {
            Touches.Tap("Attack");
            Touches.Wait(1.1f);
        }
        Touches.Enter("RivalDog");
        Touches.Tap("JoinClan");
        // Joining the clan adds the rival as a second record.
        Assert.Equal(2, UserPrefs.PlayerRecord.Count);
        Play.Home();
        // Starting the level again rebuilds the pride from the two records. The female partner
        // stands at z = -2.5, behind the leader at z = -1.
        Play.Level(true);
        GameObject partner = GameObject.FindWithTag("PlayerPartner");
        Assert.True(partner.GetComponent<Controller>().isFemale);
        Assert.Equal(new Vector3(0, 0, -2.5f), partner.transform.position);
        Assert.Equal(new Vector3(0, 0, -1), Play.Dog().transform.position);
        Play.Clean();
    }

    // A saved cub comes with the pride; from level index 6 it grows into a male partner, once.
    [Fact]
    public void ASavedCubGrowsIntoAPartnerOnceFromLevelSix()
    {
        // Level index 5 is one short of 6, so the cub spawns as a cub and no partner exists yet.
        With(true, () => { UserPrefs.hasCub = true; UserPrefs.CurrentLevel = 5; });
        Assert.True(GameObject.FindWithTag("Cub"));
        Assert.Null(GameObject.FindWithTag("PlayerPartner"));
        // Raised to 6 and saved, the next start turns the cub into a male partner and clears
        // hasCub, so a later start will not grow it again.
        UserPrefs.CurrentLevel = 6;
        UserPrefs.Save();
        Play.Home();
        Play.Level(true);
        Assert.Null(GameObject.FindWithTag("Cub"));
        Assert.False(GameObject.FindWithTag("PlayerPartner").GetComponent<Controller>().isFemale);
        Assert.True(UserPrefs.isGrownCubUp);
        Assert.False(UserPrefs.hasCub);
        Play.Clean();
    }

    [Fact]
    public void TheJoystickWalksTurnsSprintsSneaksAndRestsWithTheCameraFollowing()
    {
        Play.Free();
        Controller dog = Play.Dog();
        PlayerStatsSystem stats = dog.GetComponent<PlayerStatsSystem>();
        TouchCamera touch = Camera.main.GetComponent<TouchCamera>();
        // The stick at (0.5, 1) sets Walk to 0.5 and moves the dog 3 to 4 units forward in 1 s,
        // turned 30 to 40 degrees. The touch camera stays off while the stick is held.
        Touches.Move(0.5f, 1);
        Touches.Wait(1);
        Assert.InRange(dog.transform.position.z, 3, 4);
        Assert.InRange(dog.transform.eulerAngles.y, 30, 40);
        Assert.Equal(0.5f, Anim(dog).GetFloat("Walk"));
        Assert.False(touch.enabled);
        Assert.Same(dog.transform.FindChild("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);

        Touches.Tap("Sprint");
        Touches.Wait(2);
        Assert.Equal(1f, Anim(dog).GetFloat("Walk"));
        // Two seconds of sprint take speed stamina from 10 to between 9.5 and 9.7, and the stats
        // handler's CurrentSpeed mirrors it.
        Assert.InRange(stats.CurrentSpeedStamina, 9.5f, 9.7f);
        Assert.Equal(stats.CurrentSpeedStamina, stats.PlayerStatsHandler.CurrentSpeed);
        Assert.Equal("sprint-p", Play.Get<Image>("Sprint").sprite.name);
        Touches.Tap("Sprint");
        // Releasing the stick hands the camera back to touch control. By 1.2 s after the sprint
        // ends, stamina is back at 10.
        Touches.Move(0, 0);
        Assert.True(touch.enabled);
        Touches.Wait(1.2f);
        Assert.Equal(10, stats.CurrentSpeedStamina);
        Assert.Equal(10, stats.PlayerStatsHandler.CurrentSpeed);

        Touches.Enter("SneakArea");
        Assert.True(Play.Shown("Sneak"));
        Touches.Tap("Sneak");
        Touches.Move(0, 1);
        Assert.Equal(0.5f, Anim(dog).GetFloat("Sneak"));
        Touches.Move(0, 0);
        // After 9.8 s idle there is no Rest trigger yet; 0.3 s later, past 10 s, it has fired.
        Touches.Wait(9.8f);
        Assert.DoesNotContain("Rest", Anim(dog).Triggers);
        Touches.Wait(0.3f);
        Assert.Contains("Rest", Anim(dog).Triggers);
        Play.Clean();
    }

    [Fact]
    public void AttacksHurtTheNearEnemyAndDefeatedRivalsJoinAndTakeOverTheLead()
    {
        Play.Free();
        Controller dog = Play.Dog();
        Charactor bull = Play.Get<Charactor>("BullDog");
        Charactor rival = Play.Get<Charactor>("RivalDog");
        // One attack takes the bull dog from 30 to 20, so its bar fills to 20/30. In free mode the
        // hit gives between 3 and 6 XP.
        Touches.Tap("Attack");
        Assert.Equal(20, bull.getHealth());
        Assert.Equal(20 / 30f, Play.Get<Image>("EnemyHealthBar(Clone)/Bar/Fill").fillAmount, 3);
        Assert.InRange(UserPrefs.CurrentLevelXP, 3, 6);

        Touches.Move(0, -1);
        Touches.Wait(2);
        Touches.Move(0, 0);
        // Three presses of Space, 1.1 s apart, defeat the rival; XP then lies between 62 and 74.
        for (int i = 0; i < 3; i++)
        {
            Touches.Wait(1.1f);
            Touches.Key(KeyCode.Space);
        }
        Assert.True(rival.IsDeath);
        // Left alone after its hit, the bull dog regains 0.01 every 2 s.
        Assert.Equal(20.02f, bull.getHealth(), 4);
        Assert.InRange(UserPrefs.CurrentLevelXP, 50 + 12, 50 + 24);
        Touches.Enter("RivalDog");
        Touches.Tap("JoinClan");
        Touches.Tap("OK");
        // A short walk forward and an attack on the bull dog make the joined partner take the bull
        // dog as its EnemyTarget.
        Touches.Move(0, 1);
        Touches.Wait(0.5f);
        Touches.Move(0, 0);
        Touches.Tap("Attack");
        Controller partner = GameObject.FindWithTag("PlayerPartner").GetComponent<Controller>();
        Assert.Same(bull.gameObject, partner.PartnerAI.GetVariable("EnemyTarget").GetValue());

        // Each bite takes 5 health from 100, shown as 0.95 on the top bar. The 19 further bites
        // make 20 in all and bring health to 0.
        Touches.Bite("BullDog");
        Assert.Equal(95, dog.GetComponent<PlayerStatsSystem>().PlayerStatsHandler.CurrentHealth);
        Assert.Equal(0.95f, Play.Get<PlayerSelectionSystem>("FreeModeUI/TopStats").Health.fillAmount, 3);
        for (int i = 0; i < 19; i++)
        {
            Touches.Bite("BullDog");
        }
        Assert.True(dog.IsDeath);
        // With the leader dead, the partner is retagged Player and the camera follows it.
        Assert.Equal("Player", partner.tag);
        Assert.Same(partner.transform.FindChild("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);
        Play.Clean();
    }

    // The Dalmatian's health pack refills its health in place of its death; with none left it dies.
    [Fact]
    public void AHealthPackRefillsTheEnemyInsteadOfDying()
    {
        Play.Free();
        Charactor dalmatian = Play.Get<Charactor>("Dalmatian");
        // Sets the dog 1.5 units from the Dalmatian on z so the attacks reach it.
        Play.Dog().transform.position = dalmatian.transform.position + new Vector3(0, 0, 1.5f);
        for (int i = 0; i < 3; i++)
        {
            Touches.Tap("Attack");
            Touches.Wait(1.1f);
        }
        // After three hits the Dalmatian is still alive at 30 health and its pack count is 0. The
        // next three hits kill it.
        Assert.False(dalmatian.IsDeath);
        Assert.Equal(30, dalmatian.getHealth());
        Assert.Equal(0, dalmatian.getHealthPack());
        for (int i = 0; i < 3; i++)
        {
            Touches.Tap("Attack");
            Touches.Wait(1.1f);
        }
        Assert.True(dalmatian.IsDeath);
        // Eight seconds after its death the object is destroyed, which Unity's overloaded ==
        // reports as equal to null.
        Touches.Wait(8);
        Assert.True(dalmatian == null);
        Play.Clean();
    }

    // Career hits give no XP, and a leader dying with no partner offers Revive after 4 s and ends the level.
    [Fact]
    public void InCareerHitsGiveNoXpAndALoneLeadersDeathOffersRevive()
    {
        Play.Career(1);
        Charactor bull = Play.Get<Charactor>("BullDog");
        Touches.Tap("Attack");
        Assert.Equal(20, bull.getHealth());
        Assert.Equal(0, UserPrefs.CurrentLevelXP);
        // A hit on a power attack marker takes 10 more, leaving 10, and still gives no XP. The 5.3
        // s wait lets the slow motion end.
        Touches.Tap("PowerAttack");
        Touches.Tap("PowerAttackTarget(Clone)");
        Assert.Equal(10, bull.getHealth());
        Assert.Equal(0, UserPrefs.CurrentLevelXP);
        Touches.Wait(5.3f);
        Controller dog = Play.Dog();
        // Twenty bites of 5 bring the leader from 100 to 0, and the dead leader loses the Player
        // tag.
        for (int i = 0; i < 20; i++)
        {
            Touches.Bite("BullDog");
        }
        Assert.True(dog.IsDeath);
        Assert.Equal("Untagged", dog.tag);
        // Revive appears between 3.9 s and 4.1 s after death, and the level timer is then marked
        // as ended.
        Touches.Wait(3.9f);
        Assert.Null(Play.PopUp());
        Touches.Wait(0.2f);
        Assert.Equal("Revive(Clone)", Play.PopUp().name);
        Assert.True(Play.Get<LevelSystemManager>("LevelManager").EndOfTimmer);
        Play.Clean();
    }

    // Hunger and thirst drain on their timers onto the card; starving, the dog dies once and one Revive shows.
    [Fact]
    public void HungerAndThirstFallOnTheCardAndAStarvingDogIsOfferedReviveOnce()
    {
        Play.Career(1);
        PlayerStatsSystem stats = Play.Dog().GetComponent<PlayerStatsSystem>();
        // Over 6 s, hunger falls to between 9.98 and 9.995 while thirst falls further, to between
        // 9.96 and 9.98.
        Touches.Wait(6);
        Assert.InRange(stats.PlayerStatsHandler.CurrentHunger, 9.98f, 9.995f);
        Assert.InRange(stats.PlayerStatsHandler.CurrentThirst, 9.96f, 9.98f);
        // Hunger set near zero runs out within 3.1 s, and the starving dog dies with health 0.
        stats.CurrentHunger = 0.01f;
        Touches.Wait(3.1f);
        Assert.True(Play.Dog().IsDeath);
        Assert.Equal(0, stats.PlayerStatsHandler.CurrentHealth);
        Touches.Wait(3.1f);
        // Three seconds later exactly one PopUp-tagged object exists, the Revive, so the death
        // offered Revive only once.
        Assert.Equal("Revive(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("PopUp")).name);
        // Watching the video closes the pop-up within 2.1 s, brings the dog back and refills
        // hunger to 10.
        Touches.Tap("WatchVideo");
        Touches.Wait(2.1f);
        Assert.Null(Play.PopUp());
        Assert.False(Play.Dog().IsDeath);
        Assert.Equal(10, stats.CurrentHunger);
        Play.Clean();
    }

    // In free mode a cub's card is not bound to it: its start does not throw.
    [Fact]
    public void AFreeModeCubStartsWithoutABoundCard()
    {
        With(false, () => UserPrefs.hasCub = true);
        Touches.Wait(1);
        Assert.True(GameObject.FindWithTag("Cub"));
        Play.Clean();
    }

    [Fact]
    public void JumpAttackPouncesAfterHalfASecondWithTheLargerDamage()
    {
        // Buys one dexterity step in the menu before the jump attack, and the test then expects 14
        // damage.
        Play.Free();
        Touches.Tap("Menu");
        Touches.Tap("IncreaseDexterity");
        Touches.Tap("ExitMenu");
        Charactor bull = Play.Get<Charactor>("BullDog");
        Touches.Tap("JumpAttack");
        Assert.Contains("JumpAttack", Anim(Play.Dog()).Triggers);
        // The damage lands between 0.4 s and 0.5 s after the tap: health is 30 at 0.4 s and 16 at
        // 0.5 s.
        Touches.Wait(0.4f);
        Assert.Equal(30, bull.getHealth());
        Touches.Wait(0.1f);
        Assert.Equal(30 - 14, bull.getHealth());
        Play.Clean();
    }

    // A charge spent, three markers, a 5 s slow-motion pounce, the quest; with no charge left the lock offers Buy.
    [Fact]
    public void PowerAttackMarksTheEnemyForASlowPounceAndALockedButtonOffersBuy()
    {
        // Quest data is saved at the menu with a first entry of 2, and the power attack moves it
        // to 3.
        With(false, () => UserPrefs.QuestData = "2,1,0,1,0,1");
        Charactor bull = Play.Get<Charactor>("BullDog");
        // One tap spends a charge, leaving 1, and places three markers, all aimed at the bull dog.
        Touches.Tap("PowerAttack");
        Assert.Equal(1, UserPrefs.PowerAttack);
        PowerAttackTarget[] marks = UnityEngine.Object.FindObjectsOfType<PowerAttackTarget>();
        Assert.Equal(3, marks.Length);
        Assert.All(marks, m => Assert.Same(bull.gameObject, m.Target));
        Touches.Wait(0.2f);
        // From 0.2 s on, time runs at 0.01, and hitting a marker deals 10. Normal speed returns
        // between 4.7 s and 5.3 s after the tap, with the dog at the bull dog's spot and the
        // markers gone.
        Assert.Equal(0.01f, Time.timeScale);
        Touches.Tap("PowerAttackTarget(Clone)");
        Assert.Equal(30 - 10, bull.getHealth());
        Touches.Wait(4.5f);
        Assert.Equal(0.01f, Time.timeScale);
        Touches.Wait(0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(bull.transform.position, Play.Dog().transform.position);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Target"));
        Assert.StartsWith("3,", UserPrefs.QuestData);

        // The second tap spends the last charge, and once its slow motion ends the button is
        // locked. The lock's Buy then trades the 5 gems for one charge.
        Touches.Tap("PowerAttack");
        Touches.Wait(5.3f);
        Assert.False(Play.Get<Button>("PowerAttack").interactable);
        Touches.Tap("PowerAttack");
        Touches.Tap("Buy");
        Assert.Equal(0, UserCareerPrefs.Gems);
        Assert.Equal(1, UserPrefs.PowerAttack);
        Assert.True(Play.Get<Button>("PowerAttack").interactable);
        Play.Clean();
    }

    [Fact]
    public void ElectricAttackMarksTheEnemiesAndRunsTheLeaderAtTheTouchedOne()
    {
        Play.Free();
        Controller dog = Play.Dog();
        // The first tap marks five targets and the second clears them and shows the up sprite. The
        // third tap shows the pressed sprite and marks again.
        Touches.Tap("ElectricAttack");
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Target").Length);
        Touches.Tap("ElectricAttack");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Target"));
        Assert.Equal("electric-attack-up", Play.Get<Image>("ElectricAttack").sprite.name);
        Touches.Tap("ElectricAttack");
        Assert.Equal("electric-attack-p", Play.Get<Image>("ElectricAttack").sprite.name);
        ElectricAttakMarkTarget mark = UnityEngine.Object.FindObjectsOfType<ElectricAttakMarkTarget>().First(m => m.Target.name == "Cat");
        Charactor cat = mark.Target.GetComponent<Charactor>();
        // A touch on the cat's marker: Touches.Tap would pick the newest marker by name.
        foreach (OnClick c in mark.GetComponents<OnClick>())
        {
            c.Click();
        }
        Touches.Frame();
        // The touched marker spends a charge, leaving 1, and clears all markers. It also sets the
        // leader's NavMeshAgent speed to 100 to run at the cat.
        Assert.Equal(1, UserPrefs.ElectricAttack);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Target"));
        Assert.Equal(100, dog.GetComponent<NavMeshAgent>().speed);
        Touches.Wait(0.1f);
        // Within 0.1 s the leader is within 9 units of the cat, and 3.5 s later the cat is dead at
        // 0 health.
        Assert.InRange(Vector3.Distance(dog.transform.position, cat.transform.position), 0, 9);
        Touches.Wait(3.5f);
        Assert.True(cat.IsDeath);
        Assert.Equal(0, cat.getHealth());
        // A new cat comes in its place, and the dead one is gone.
        Touches.Wait(4);
        Assert.False(Assert.Single(UnityEngine.Object.FindObjectsOfType<Charactor>(), c => c.name == "Cat").IsDeath);
        Play.Clean();
    }

    // A buy short of gems offers ShortOfCoins and adds no charge (the electric attack costs 10, the player has 5).
    [Fact]
    public void BuyingAnAttackShortOfGemsOffersShortOfCoins()
    {
        // With no electric charges the button is locked, so a tap opens the Buy offer instead of
        // attacking.
        With(false, () => UserPrefs.ElectricAttack = 0);
        Assert.False(Play.Get<Button>("ElectricAttack").interactable);
        Touches.Tap("ElectricAttack");
        Assert.Equal("Buy Electric Attack for 10 Gems", Play.Get<Text>("Buy(Clone)/Text").text);
        Touches.Tap("Buy");
        Assert.Equal("ShortOfCoins(Clone)", Play.PopUp().name);
        Assert.Equal(5, UserCareerPrefs.Gems);
        Assert.Equal(0, UserPrefs.ElectricAttack);
        // BuyGems opens the menu at the store, though the menu starts for the first time; closed, it opens at Evolve again.
        Touches.Tap("BuyGems");
        Assert.True(Play.Find("InGameMenu/StorePanel").activeSelf);
        Assert.False(Play.Find("InGameMenu/EvolvePanel").activeSelf);
        Touches.Tap("ExitMenu");
        Touches.Tap("Menu");
        Assert.True(Play.Find("InGameMenu/EvolvePanel").activeSelf);
        Play.Clean();
    }
}

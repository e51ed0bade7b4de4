// The gameplay actions: eat, dig, grab, mark the den and roar, mate, sleep, and the clan.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActionTests
{
    // Level 1 of the mode with saved quest progress ("task,left,kill,left,eat,left"), tutorials done.
    static void Begin(bool career, string quests = "8,1,0,1,0,1")
    {
        // Writes the quest string and the three tutorial flags, then saves both preference stores,
        // all before the level opens. The career argument picks career mode when true and free
        // mode when false.
        Play.Menu();
        UserPrefs.QuestData = quests;
        UserPrefs.IsTutorialFinished = UserCareerPrefs.IsTutorialFinished = UserCareerPrefs.isMenuTutorialFinished = true;
        UserPrefs.Save();
        UserCareerPrefs.Save();
        Play.Level(career);
    }

    // Home, then career level 1 again.
    static void Again()
    {
        // Reloads career level 1 with whatever earlier steps of the same test saved, such as a
        // marked den or joined partners.
        Play.Home();
        Play.Level(true);
    }

    // Backs up to the female rival and defeats it with three hits.
    static void Defeat()
    {
        // Input (0, -1) for 2.2 seconds and then (0, 0) stops the dog before three Attack taps 1.1
        // seconds apart; the callers then enter the rival and count on it being beaten.
        Touches.Move(0, -1);
        Touches.Wait(2.2f);
        Touches.Move(0, 0);
        for (int i = 0; i < 3; i++)
        {
            Touches.Tap("Attack");
            Touches.Wait(1.1f);
        }
    }

    // Joined with the same draws each time, as a same-named rival may be.
    static GameObject Partner()
    {
        // The seed is fixed just before JoinClan, so any random draw made while joining comes out
        // the same in every run. The returned object is whichever one FindWithTag gives for
        // PlayerPartner, which need not be this rival when several partners exist.
        Defeat();
        Touches.Enter("RivalDog");
        Random.InitState(1);
        Touches.Tap("JoinClan");
        return GameObject.FindWithTag("PlayerPartner");
    }

    /// <summary>
    /// The mating test reads this to see the HUD controls refuse input during the act and take it
    /// again afterwards.
    /// </summary>
    static bool HudShown()
    {
        return Play.Get<CanvasGroup>("HUD/Controlls").interactable;
    }

    [Fact]
    public void EatingHeldOnFoodFillsAndCountsTheCareerGoalWithXpAndHealth()
    {
        // Career level 2 is finished by one drink, so holding Eat on the milk both meets the goal
        // and raises the LevelComplete popup.
        Play.Career(2);
        Touches.Enter("Milk");
        Touches.Hold("Eat");
        Touches.Wait(0.5f);
        // Half a second into the 1.5-second hold, the fill must lie between 0.2 and 0.8, so it
        // grows with the hold rather than jumping to full.
        Assert.InRange(Play.Get<Image>("Eat/FillAmount").fillAmount, 0.2f, 0.8f);
        Touches.Wait(1);
        Touches.Release("Eat");
        EatObject milk = Play.Get<EatObject>("Milk");
        // An eaten object is flagged and its tag cleared to Untagged, which drops it from
        // tag-based lookups.
        Assert.True(milk.isEat);
        Assert.Equal("Untagged", milk.tag);
        Assert.Equal("LevelComplete(Clone)", Play.PopUp().name);
        // The meal pays 25 XP and lifts health to 105.
        Assert.Equal(25, UserPrefs.CurrentLevelXP);
        Assert.Equal(105, Play.Dog().getHealth());
        Play.Clean();
    }

    // Free mode: a release cancels, a meal and a dig count their quests, and the food comes back.
    [Fact]
    public void FreeModeFoodAndDigsCountQuestsAndTheFoodReturns()
    {
        Begin(false, "5,1,0,1,0,1");
        Touches.Enter("Milk");
        Touches.Hold("Eat");
        Touches.Wait(0.5f);
        // Let go after 0.5 seconds, short of a full hold, the fill falls back to 0 and the milk
        // stays uneaten.
        Touches.Release("Eat");
        Assert.Equal(0, Play.Get<Image>("Eat/FillAmount").fillAmount);
        Touches.Wait(1);
        EatObject milk = Play.Get<EatObject>("Milk");
        Assert.False(milk.isEat);
        Touches.Hold("Eat");
        Touches.Wait(1.5f);
        Touches.Release("Eat");
        Assert.Equal("Untagged", milk.tag);
        Touches.Enter("Bone");
        Touches.Hold("Dig");
        Touches.Wait(1.5f);
        Touches.Release("Dig");
        // Against the starting "5,1,0,1,0,1", the first field goes from 5 to 6, the fifth from 0
        // to 1 and the sixth from 1 to 2; the middle three stay as written.
        Assert.Equal("6,1,0,1,1,2", UserPrefs.QuestData);
        // After 25 seconds the milk's tag has gone from Untagged to Dead and isEat is false again.
        // GameObject.Find skips inactive objects, so a null for the bone means it was destroyed or
        // deactivated.
        Touches.Wait(25);
        Assert.Equal("Dead", milk.tag);
        Assert.False(milk.isEat);
        Assert.Null(GameObject.Find("Bone"));
        Play.Clean();
    }

    [Fact]
    public void DiggingHeldAtABoneFindsItForTheCareerGoal()
    {
        // Career level 1's goal is a bone, so one finished dig ends the level.
        Play.Career(1);
        Touches.Enter("Bone");
        Touches.Hold("Dig");
        Touches.Wait(0.5f);
        Assert.InRange(Play.Get<Image>("Dig/FillAmount").fillAmount, 0.2f, 0.8f);
        Touches.Wait(1);
        Touches.Release("Dig");
        Assert.True(Play.Get<FindObject>("Bone").isFind);
        Assert.Equal("LevelComplete(Clone)", Play.PopUp().name);
        // The bone is still reachable right after the find and gone within the next second.
        Touches.Wait(1);
        Assert.Null(GameObject.Find("Bone"));
        Play.Clean();
    }

    [Fact]
    public void GrabCarriesTheBodyAtTheDragPointUntilTappedAgain()
    {
        // Grab works as a toggle: the first tap on the carcass attaches it and the second lets it
        // go.
        Play.Free();
        Touches.Enter("Carcass");
        Touches.Tap("Grab");
        Controller dog = Play.Dog();
        GrabObject body = Play.Get<GrabObject>("Carcass");
        // The carcass snaps to the dog's DragPoint child, and both of its joints take the dog's
        // rigidbody as connected body.
        Assert.Equal(dog.transform.FindChild("DragPoint").position, body.transform.position);
        Assert.Same(dog.GetComponent<Rigidbody>(), body.GrabJoin.connectedBody);
        Assert.Same(dog.GetComponent<Rigidbody>(), body.PelvisisJoint.connectedBody);
        Assert.True(Play.Senses().isSneak);
        // Carrying forces sneak, cuts walk speed from 3 to 2 and hides Sprint; letting go restores
        // all three.
        Assert.Equal(2, dog.WalkSpeed);
        Assert.False(Play.Shown("Sprint"));
        Touches.Tap("Grab");
        Assert.Null(body.GrabJoin.connectedBody);
        Assert.False(Play.Senses().isSneak);
        Assert.Equal(3, dog.WalkSpeed);
        Assert.True(Play.Shown("Sprint"));
        Play.Clean();
    }

    [Fact]
    public void MarkingTheDenOwnsItPaysXpAndOffersSleepAndRoarHoldsStill()
    {
        Play.Free();
        // Entering the den offers Pee, and the tap sets OwnDen at once, before the effect has run.
        Touches.Enter("Den");
        Assert.True(Play.Shown("Pee"));
        Touches.Tap("Pee");
        Assert.True(Play.Get<DenScript>("Den").OwnDen);
        // The pee effect is on at 0.5 seconds and off by 3 seconds. By then the mark's XP is paid
        // and Pee has given way to Sleep.
        Touches.Wait(0.5f);
        Controller dog = Play.Dog();
        Assert.True(dog.PeeEffect.activeSelf);
        Touches.Wait(2.5f);
        Assert.Equal(Constants.XpMarkArea, UserPrefs.CurrentLevelXP);
        Assert.False(dog.PeeEffect.activeSelf);
        Assert.False(Play.Shown("Pee"));
        Assert.True(Play.Shown("Sleep"));

        // Roar ends up as the last animator trigger and holds the dog still. With forward input it
        // stays at the origin through 0.8 seconds and moves forward only by 1.2 seconds.
        Touches.Tap("Roar");
        Assert.Equal("Roar", dog.GetComponent<Animator>().Triggers.Last());
        Touches.Move(0, 1);
        Touches.Wait(0.8f);
        Assert.Equal(Vector3.zero, dog.transform.position);
        Touches.Wait(0.4f);
        Assert.True(dog.transform.position.z > 0);
        Play.Clean();
    }

    // The den marked in one level is saved and still owned at the next level start, where the pair mates.
    [Fact]
    public void MatingWithTheFemalePartnerInTheOwnDenMakesOneCubEver()
    {
        Begin(true);
        // The partner joins before the den is marked; the DenRecord string saved by the mark is
        // then checked as one exact value.
        Partner();
        Touches.Enter("Den");
        Touches.Tap("Pee");
        Assert.Equal("1+1|Old Yard|True|0_", PreviewLabs.PlayerPrefs.GetString("DenRecord", ""));
        // The level is reloaded, so OwnDen being true shows it came back from the saved record.
        Again();
        Assert.True(Play.Get<DenScript>("Den").OwnDen);
        GameObject partner = GameObject.FindWithTag("PlayerPartner");
        Touches.Enter("Den");
        // As in the weather tests, the second argument names who enters: here Kimba enters the
        // partner's trigger while inside the owned den, and Mate appears.
        Touches.Enter(partner.name, "Kimba");
        Assert.True(Play.Shown("Mate"));
        // One tap plays the dog's mate effect, blocks HUD input, fires Mate on the partner, sets
        // hasCub and moves the quest from task 8 to 9.
        Touches.Tap("Mate");
        Assert.True(Play.Dog().MateEffect.activeSelf);
        Assert.False(HudShown());
        Assert.Contains("Mate", partner.GetComponent<Animator>().Triggers);
        Assert.True(UserPrefs.hasCub);
        Assert.StartsWith("9,", UserPrefs.QuestData);
        // Input returns after 3.1 seconds. A second Mate tap and wait still leave exactly one
        // Cub(Clone) in the scene.
        Touches.Wait(3.1f);
        Assert.True(HudShown());
        Touches.Tap("Mate");
        Touches.Wait(3.1f);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Cub(Clone)");
        Play.Clean();
    }

    [Fact]
    public void SleepingPutsThePackToSleepRunsTimeFastPaysXpAndWakesAll()
    {
        Begin(true);
        GameObject partner = Partner();
        Touches.Enter("Den");
        Touches.Tap("Pee");
        // Sleep is offered only once the den is owned, so the 3.1-second mark runs to the end
        // first.
        Touches.Wait(3.1f);
        Touches.Tap("Sleep");
        // Sleep hides its own button. By 2.1 seconds the partner's AI is off and time runs ten
        // times faster.
        Assert.False(Play.Shown("Sleep"));
        Touches.Wait(2.1f);
        Assert.False(partner.GetComponent<Controller>().PartnerAI.enabled);
        Assert.Equal(10, Time.timeScale);
        Touches.Wait(0.6f);
        // The XP now holds the mark and sleep amounts together. 0.2 seconds later timeScale is
        // back to 1, and the Sleep button and partner AI return.
        Assert.Equal(Constants.XpMarkArea + Constants.XpSleep, UserPrefs.CurrentLevelXP);
        Touches.Wait(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Shown("Sleep"));
        Assert.True(partner.GetComponent<Controller>().PartnerAI.enabled);
        Play.Clean();
    }

    // Career: a joined rival is named and saved; removed, re-joined, renamed, then made leader.
    [Fact]
    public void ClanJoinsRemovesRejoinsRenamesAndChangesLeader()
    {
        Begin(true);
        GameObject partner = Partner();
        // A joined rival takes a name from Lion_Names, and a PlayerRecord entry holds that name
        // followed by F between bars.
        Assert.Contains(partner.name, Constants.Lion_Names);
        Assert.Contains(UserPrefs.PlayerRecord.Values.Cast<string>(), r => r.Contains("|" + partner.name + "|F|"));
        // Remove keeps the object in the scene under the PlayerPartnerUnJoined tag, and the pride
        // panel's second slot dims to 0.25 alpha.
        Touches.Tap("Remove");
        Assert.Equal("PlayerPartnerUnJoined", partner.tag);
        Touches.Tap("Menu");
        Touches.Tap("Pride");
        Assert.Equal(0.25f, Play.Get<CanvasGroup>("PridePanel/Member2").alpha);
        Touches.Tap("ExitMenu");
        // The rival is entered by its current object name, since removal left the name unchanged.
        Touches.Enter(partner.name);
        Touches.Tap("JoinClan");
        Assert.Equal("PlayerPartner", partner.tag);
        Assert.Contains(partner.name, Constants.Lion_Names);
        // Rename changes both the object's name and the saved record's name field to Max.
        Touches.Type("NameField", "Max");
        Touches.Tap("Rename");
        Assert.Equal("Max", partner.name);
        Assert.Contains(UserPrefs.PlayerRecord.Values.Cast<string>(), r => r.Contains("|Max|F|"));
        // The dog is captured before the swap, because tapping the leader's object moves the
        // Player tag to the partner and PlayerPartner to the old leader.
        GameObject dog = Play.Dog().gameObject;
        Touches.Tap("Player1(Clone)");
        Assert.Equal("Player", partner.tag);
        Assert.Equal("PlayerPartner", dog.tag);
        Touches.Tap("Menu");
        Touches.Tap("Pride");
        // After the swap, the pride panel's first slot lists the new leader, Max.
        Assert.Equal("Max", Play.Get<Text>("PridePanel/Member1/Name").text);
        Play.Clean();
    }

    // No JoinClan past Constants.MaxPartnerCount partners (the saved pride returns), no Mate in an unowned den.
    [Fact]
    public void JoiningStopsAtThePartnerCapAndMatingNeedsTheOwnDen()
    {
        Begin(true);
        // Inside the den before any mark, the partner's trigger offers no Mate.
        GameObject partner = Partner();
        Touches.Enter("Den");
        Touches.Enter(partner.name, "Kimba");
        Assert.False(Play.Shown("Mate"));
        // Two reloads carry the joined partners over. The third beaten rival then keeps its
        // JoinClan tag with the button hidden, since the partner count already equals
        // MaxPartnerCount.
        Again();
        Partner();
        Again();
        Defeat();
        Touches.Enter("RivalDog");
        Assert.Equal(Constants.MaxPartnerCount, GameObject.FindGameObjectsWithTag("PlayerPartner").Length);
        Assert.Equal("JoinClan", GameObject.Find("RivalDog").tag);
        Assert.False(Play.Shown("JoinClan"));
        Play.Clean();
    }
}

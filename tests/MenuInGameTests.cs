// The in-game menu: the pause menu, map, pride, info, weather and effects, tutorial, sound, customization.
using System.Linq;
using AdvancedNightVision;
using TMPro;
using UniStorm;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuInGameTests
{
    /// <summary>
    /// Each tab name is both the button image under InGameMenu and, with "Panel" appended, the
    /// panel it opens.
    /// </summary>
    static readonly string[] Tabs = { "Evolve", "Map", "Customization", "Store", "Settings", "Info", "Pride" };

    static CanvasGroup Hud()
    {
        return Play.Get<CanvasGroup>("HUD/Controlls");
    }

    /// <summary>
    /// Counts only markers that are clones of the named prefab and sit directly under MapImage.
    /// </summary>
    static int Blips(string name)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)" && t.parent.name == "MapImage");
    }

    [Fact]
    public void PauseMenuStopsTimeShowsEachTabAndLeavesForHomeOrTheGame()
    {
        // Opening the menu sets timeScale to 0 and HUD alpha to 0, with Evolve as the first panel
        // shown.
        Play.Career(1);
        Touches.Tap("Menu");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Hud().alpha);
        Assert.True(Play.Find("InGameMenu/EvolvePanel").activeSelf);
        // For every tab, only its own panel is open and only its button uses the "-p" sprite; the
        // other six show "-up" with their panels closed.
        foreach (string tab in Tabs)
        {
            Touches.Tap(tab);
            Assert.True(Play.Find("InGameMenu/" + tab + "Panel").activeSelf);
            Assert.Equal(tab + "-p", Play.Get<Image>("InGameMenu/" + tab).sprite.name);
            Assert.All(Tabs.Where(t => t != tab), t => Assert.Equal(t + "-up", Play.Get<Image>("InGameMenu/" + t).sprite.name));
            Assert.All(Tabs.Where(t => t != tab), t => Assert.False(Play.Find("InGameMenu/" + t + "Panel").activeSelf));
        }
        // The open menu already holds the game: sent away, no pause popup comes over it and time stays stopped.
        Touches.Away(1);
        Assert.Null(Play.PopUp());
        Assert.Equal(0f, Time.timeScale);
        // ExitMenu restores HUD alpha 1 and timeScale 1.
        Touches.Tap("ExitMenu");
        Assert.False(Play.Find("InGameMenu").activeSelf);
        Assert.Equal(1f, Hud().alpha);
        Assert.Equal(1f, Time.timeScale);

        // Sent to the background twice, the game opens one pause popup; Resume goes on, and the next time too.
        for (int i = 0; i < 2; i++)
        {
            Touches.Away(1);
            Touches.Away(1);
            Assert.Equal("Pause(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("PopUp")).name);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(0f, Hud().alpha);
            Touches.Tap("Resume");
            Assert.Null(Play.PopUp());
            Assert.Equal(1f, Hud().alpha);
            Assert.Equal(1f, Time.timeScale);
        }

        // Home from the stopped menu must still leave timeScale at 1, switch to MAINMENU, bring up
        // initManager and remove the player.
        Touches.Tap("Menu");
        Touches.Tap("Home");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameManager.GameState.MAINMENU, SingletonForScripts<GameManager>.Instance.GetCurrentGameState());
        Assert.NotNull(Object.FindObjectOfType<initManager>());
        Assert.Null(GameObject.FindWithTag("Player"));
        // Backgrounding on the main menu raises no pause popup.
        Touches.Away(1);
        Assert.Null(Play.PopUp());
        Play.Clean();
    }

    [Fact]
    public void MapShowsTheLevelGoalAndThePlayerWhereTheyStand()
    {
        // Career level 2's goal is milk, so the map shows the two milk blips and none of the other
        // four kinds.
        Play.Career(2);
        Touches.Tap("Menu");
        Touches.Tap("Map");
        Assert.Equal(2, Blips("MilkBlip"));
        Assert.Equal(0, Blips("MeatBlip") + Blips("FoodBlip") + Blips("BonesBlip") + Blips("CatBlip"));
        // The map scales world positions linearly: x from -350 to 350 spans 0 to 1400 and z from
        // -250 to 250 spans 0 to 1000. A milk at world x -3, z 3 lands at (347 / 700 * 1400, 253 /
        // 500 * 1000) = (694, 506).
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "MilkBlip(Clone)" && t.localPosition == new Vector3(347 / 700f * 1400, 253 / 500f * 1000, 0));
        Vector3 dog = Play.Dog().transform.position;
        // The player blip uses the same formula on the dog's current position.
        Assert.Equal(new Vector3((dog.x + 350) / 700 * 1400, (dog.z + 250) / 500 * 1000, 0), Play.Find("MapImage/PlayerBlip").transform.localPosition);
        Play.Clean();
    }

    [Fact]
    public void FreeModeMapShowsAllUneatenFoodUnfoundSpotsAndLivingRivals()
    {
        // Free mode shows every kind of blip: three meat and two of each other kind.
        Play.Free();
        Touches.Tap("Menu");
        Touches.Tap("Map");
        Assert.Equal(2, Blips("MilkBlip"));
        Assert.Equal(3, Blips("MeatBlip"));
        Assert.Equal(2, Blips("FoodBlip"));
        Assert.Equal(2, Blips("BonesBlip"));
        Assert.Equal(2, Blips("GangsterBlip"));
        Assert.Equal(2, Blips("CatBlip"));
        Assert.Equal(2, Blips("DalmatianBlip"));
        Assert.Equal(2, Blips("BulldogBlip"));
        Play.Clean();
    }

    [Fact]
    public void PridePanelShowsTheLeaderAndDimsTheUnusedSlots()
    {
        // A new career has only the leader, Kimba, at full health; slots two and three are dimmed
        // to 0.25 alpha.
        Play.Career(1);
        Touches.Tap("Menu");
        Touches.Tap("Pride");
        Assert.Equal("Kimba", Play.Get<Text>("PridePanel/Member1/Name").text);
        Assert.Equal(1f, Play.Get<Image>("PridePanel/Member1/Health").fillAmount);
        Assert.Equal(1f, Play.Get<CanvasGroup>("PridePanel/Member1").alpha);
        Assert.Equal(0.25f, Play.Get<CanvasGroup>("PridePanel/Member2").alpha);
        Assert.Equal(0.25f, Play.Get<CanvasGroup>("PridePanel/Member3").alpha);
        Play.Clean();
    }

    [Fact]
    public void InfoMenuShowsOneTabAtATime()
    {
        // Each name serves as the button, as the image with a "-p" or "-up" sprite and, with
        // "Info" appended, as the panel.
        string[] tabs = { "General", "Controls", "Upgrades", "Bonding", "Breeding" };
        Play.Career(1);
        Touches.Tap("Menu");
        Touches.Tap("Info");
        Assert.True(Play.Find("InfoPanel/GeneralInfo").activeSelf);
        foreach (string tab in tabs)
        {
            Touches.Tap(tab);
            // Exactly one panel is active, and only its button uses the pressed sprite.
            Assert.All(tabs, t => Assert.Equal(t == tab, Play.Find("InfoPanel/" + t + "Info").activeSelf));
            Assert.All(tabs, t => Assert.Equal(t + (t == tab ? "-p" : "-up"), Play.Get<Image>("InfoPanel/" + t).sprite.name));
        }
        Play.Clean();
    }

    // Started again with the graveyard crossing as the current quest.
    [Fact]
    public void WeatherNightVisionDustStormLogsBillboardsAndAttackCountsReactToTheDog()
    {
        // Scene 1 is reloaded after the quest data is written, and the 1.2-second wait covers the
        // load.
        Play.Free();
        UserPrefs.QuestData = "7,1,0,2,0,1";
        UserPrefs.Save();
        EngineHost.LoadScene(1);
        Touches.Wait(1.2f);
        UniStormMobileWeatherSystem_C storm = Play.Get<UniStormMobileWeatherSystem_C>("UniStormSystemEditor");
        // The player entering the snow zone sets forecaster 3, temperature 20 and weather 3;
        // leaving picks weather 8, 2 or 11.
        Touches.Enter("SnowTrigger");
        Assert.Equal(3, storm.weatherForecaster);
        Assert.Equal(20, storm.temperature);
        Assert.Equal(3, storm.currentWeather);
        Touches.Exit("SnowTrigger");
        Assert.Contains(storm.currentWeather, new[] { 8, 2, 11 });

        // Night vision enables the camera's night-vision component.
        Touches.Tap("NightVision");
        Assert.True(Camera.main.GetComponent<DemoAdvancedNightVision>().enabled);

        // The dust storm is active only inside the graveyard, and crossing it makes Mate the first
        // quest task.
        Touches.Enter("Graveyard");
        Assert.True(Play.Find("DustStorm").activeSelf);
        Touches.Exit("Graveyard");
        Assert.False(Play.Find("DustStorm").activeSelf);
        Assert.Equal("Mate", SingletonForScripts<QuestManager>.Instance.TaskObj[0].Task);

        // The log is still not kinematic 9.9 seconds after the dog touches it, and is kinematic by
        // 10.1 seconds.
        Rigidbody log = Play.Get<Rigidbody>("Log");
        Touches.Enter("Log");
        Assert.False(log.isKinematic);
        Touches.Wait(9.9f);
        Assert.False(log.isKinematic);
        Touches.Wait(0.2f);
        Assert.True(log.isKinematic);

        // An attack spawns the enemy health bar. One frame after the camera turns to (20, 90, 0),
        // the bar faces the camera's way; Vector3 == compares approximately.
        Touches.Tap("Attack");
        Transform bar = Play.Find("EnemyHealthBar(Clone)").transform;
        Quaternion turn = Quaternion.Euler(20, 90, 0);
        Camera.main.transform.rotation = turn;
        Touches.Frame();
        Assert.True(turn * Vector3.forward == bar.forward);

        // Power attacks start at 2 and each use lowers the count by one after 6 seconds. At zero
        // the label is empty rather than "0".
        Text count = Play.Get<Text>("PowerAttack/Count");
        Assert.Equal("2", count.text);
        Touches.Tap("PowerAttack");
        Touches.Wait(6);
        Assert.Equal("1", count.text);
        Touches.Tap("PowerAttack");
        Touches.Wait(6);
        Assert.Equal("", count.text);
        Play.Clean();
    }

    [Fact]
    public void WeatherZonesIgnoreOtherAnimalsAndNightVisionTogglesBackOff()
    {
        Play.Free();
        UniStormMobileWeatherSystem_C storm = Play.Get<UniStormMobileWeatherSystem_C>("UniStormSystemEditor");
        // A cat and a rival crossing the snow and rain triggers leave forecaster and weather at 0.
        Touches.Enter("SnowTrigger", "Cat");
        Touches.Enter("RainTrigger", "RivalDog");
        Touches.Exit("SnowTrigger", "Cat");
        Assert.Equal(0, storm.weatherForecaster);
        Assert.Equal(0, storm.currentWeather);

        // Night vision is a toggle, so a second tap turns it off.
        Touches.Tap("NightVision");
        Touches.Tap("NightVision");
        Assert.False(Camera.main.GetComponent<DemoAdvancedNightVision>().enabled);
        Play.Clean();
    }

    [Fact]
    public void TutorialStepsFromWelcomeToHealthAndSavesTheCareerFlag()
    {
        // The false argument starts the level without the tutorial done, so the first tutorial
        // text shows.
        Play.Career(1, false);
        TextMeshProUGUI text = Play.Get<TextMeshProUGUI>("TutorialManager/Panel/Text");
        Assert.Equal(Constants.TutorialString[0], text.text);
        // Next taps move through TutorialString entries 1 to 6, seven texts counting the first.
        for (int i = 1; i < 7; i++)
        {
            Touches.Tap("Next");
            Assert.Equal(Constants.TutorialString[i], text.text);
        }
        // The last step, HEALTH, stays shown until the next touch.
        Assert.True(Play.Find("TutorialManager").activeSelf);
        Assert.True(Play.Get<Image>("TutorialManager/Panel").enabled);
        Touches.Tap("Next");
        Assert.False(Play.Find("TutorialManager").activeSelf);
        // Only the career prefs flag is set; the free-mode flag stays false.
        Assert.True(PreviewLabs.CareerPrefs.GetBool("IsTutorialFinished", false));
        Assert.False(UserPrefs.IsTutorialFinished);
        Play.Clean();
    }

    [Fact]
    public void FreeModeTutorialSavesItsOwnFlag()
    {
        // The free-mode tutorial closes after seven Next taps and sets only its own flag.
        Play.Menu();
        Touches.Tap("Play");
        Touches.Tap("FreeMode");
        Touches.Tap("Card1/Play");
        Touches.Wait(1.2f);
        for (int i = 1; i < 8; i++)
        {
            Touches.Tap("Next");
        }
        Assert.False(Play.Find("TutorialManager").activeSelf);
        Assert.True(PreviewLabs.PlayerPrefs.GetBool("IsTutorialFinished", false));
        Assert.False(UserCareerPrefs.IsTutorialFinished);
        Play.Clean();
    }

    // Career level 2 points at the drink button at food, career level 1 at the dig button at a bone.
    [Fact]
    public void TutorialCalloutsPointAtDrinkOnLevelTwoAndGrabOnLevelOne()
    {
        // At level 2, entering the milk runs the Eat button's animator, shows the callout with the
        // drink prompt and hides Next.
        Play.Career(2, false);
        Touches.Enter("Milk");
        Assert.True(Play.Get<Animator>("Controlls/Eat").enabled);
        Assert.True(Play.Find("TutorialOverlay/Callout").activeSelf);
        Assert.Equal("Tap and hold drink button to drink milk", Play.Get<TextMeshProUGUI>("TutorialManager/Panel/Text").text);
        Assert.False(Play.Find("TutorialManager/Next").activeSelf);

        // Reloaded at level 1, the bone runs the Dig animator instead and Eat's animator is off.
        Play.Career(1, false);
        Touches.Enter("Bone");
        Assert.True(Play.Get<Animator>("Controlls/Dig").enabled);
        Assert.False(Play.Get<Animator>("Controlls/Eat").enabled);
        Assert.Equal("Tap and hold Bone button to Collect Bones", Play.Get<TextMeshProUGUI>("TutorialManager/Panel/Text").text);
        Play.Clean();
    }

    [Fact]
    public void MenuTutorialOnceSeenStaysHiddenOnTheNextCareerLevel()
    {
        // The menu tutorial shows at first, hides on a tap and stays hidden after Home and a new
        // career level.
        Play.Career(1);
        Assert.True(Play.Find("MenuTutorial").activeSelf);
        Touches.Tap("MenuTutorial");
        Assert.False(Play.Find("MenuTutorial").activeSelf);
        Play.Home();
        Play.Level(true);
        Assert.False(Play.Find("MenuTutorial").activeSelf);
        Play.Clean();
    }

    /// <summary>
    /// Waits past the splash, which ends between 5.9 and 6.1 seconds in the start test, before
    /// opening career level 1.
    /// </summary>
    static void CareerLevelOne()
    {
        Touches.Wait(6.1f);
        Play.Level(true);
    }

    [Fact]
    public void SoundPlaysAttacksPausesAndSetsEveryVolume()
    {
        Play.Career(1);
        SoundManager sound = SingletonForScripts<SoundManager>.Instance;
        Touches.Wait(2);
        Touches.Tap("Attack");
        // An attack plays on the gameplay effects source with a clip whose name begins with
        // Attack.
        Assert.True(sound.gamePlayEffectsSource.isPlaying);
        Assert.StartsWith("Attack", sound.gamePlayEffectsSource.clip.name);

        // Backgrounding mutes music and effects, and Resume unmutes both.
        Touches.Away(1);
        Assert.True(sound.BackgroundSoundSource.mute);
        Assert.True(sound.EffectsSource.mute);
        Touches.Tap("Resume");
        Assert.False(sound.BackgroundSoundSource.mute);
        Assert.False(sound.EffectsSource.mute);

        Touches.Tap("Menu");
        Touches.Tap("Settings");
        // Volume moves in steps of 1/19 from full: two downs give 17/19 and one up 18/19, applied
        // to all four sources.
        Touches.Tap("VolumeDown");
        Touches.Tap("VolumeDown");
        Touches.Tap("VolumeUp");
        Assert.All(new[] { sound.BackgroundSoundSource, sound.gamePlayEffectsSource, sound.EffectsSource, sound.RunAudioSource },
            s => Assert.Equal(18 / 19f, s.volume));
        Play.Clean();
    }

    // Muted by the player, a channel stays muted through a pause; both are saved and read back after a restart.
    [Fact]
    public void MutedSoundAndMusicAreSavedReadBackAfterARestartAndKeptThroughAPause()
    {
        Play.Career(1);
        Touches.Tap("Menu");
        Touches.Tap("Settings");
        // SoundOn and MusicOn here mute and store isSound and isMusic as true in career prefs.
        Touches.Tap("SoundOn");
        Touches.Tap("MusicOn");
        Assert.True(PreviewLabs.CareerPrefs.GetBool("isSound", false));
        Assert.True(PreviewLabs.CareerPrefs.GetBool("isMusic", false));

        // The static values are cleared before the engine reset, so the mute seen after the
        // restart can only come from the saved prefs.
        UserCareerPrefs.isSound = UserCareerPrefs.isMusic = false;
        EngineHost.Reset();
        Host.Start();
        Touches.Frame();
        SoundManager sound = SingletonForScripts<SoundManager>.Instance;
        Assert.True(sound.BackgroundSoundSource.mute);
        CareerLevelOne();
        Touches.Wait(2);
        // Gameplay effects are muted too once a level plays after the restart.
        Assert.True(sound.gamePlayEffectsSource.mute);
        Touches.Away(1);
        Touches.Tap("Resume");
        Assert.True(sound.BackgroundSoundSource.mute);
        Assert.True(sound.gamePlayEffectsSource.mute);

        Touches.Tap("Menu");
        Touches.Tap("Settings");
        // SoundOff and MusicOff unmute both channels and store false.
        Touches.Tap("SoundOff");
        Touches.Tap("MusicOff");
        Assert.False(sound.gamePlayEffectsSource.mute);
        Assert.False(sound.BackgroundSoundSource.mute);
        Assert.False(PreviewLabs.CareerPrefs.GetBool("isSound", true));
        Assert.False(PreviewLabs.CareerPrefs.GetBool("isMusic", true));
        Play.Clean();
    }

    [Fact]
    public void CustomizationColoursTheDogWhileItsCameraShows()
    {
        Play.Career(1);
        // The colour camera is a child of the dog and is active only while Customization is open.
        GameObject colorCamera = Play.Dog().transform.FindChild("ColorCamera").gameObject;
        Touches.Tap("Menu");
        Touches.Tap("Customization");
        Assert.True(colorCamera.activeSelf);
        // Pure red sets the body mesh's material colour, and the shown player object lists that
        // colour.
        Touches.Colour(1, 0, 0);
        Assert.Equal(new Color(1, 0, 0, 1), Play.Dog().transform.FindChild("wolf_Wolf_polySurface1").GetComponent<SkinnedMeshRenderer>().material.color);
        Assert.Contains("color=RGBA(1.000, 0.000, 0.000, 1.000)", Touches.Show("Player1(Clone)"));
        Touches.Tap("ExitMenu");
        Assert.False(colorCamera.activeSelf);
        Play.Clean();
    }
}

// The menu scene: the start, navigation, level and dog selection, settings, rate us, ads.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartMakesTheManagersOnceAndShowsTheMenuAfterTheSplash()
    {
        // From a fresh start the main menu is hidden at 5.9 seconds and shown by 6.1, with 5 cash
        // and the unmuted menu music.
        Play.Fresh();
        Touches.Wait(5.9f);
        Assert.False(Play.Find("Main Menu").activeSelf);
        Touches.Wait(0.2f);
        Assert.True(Play.Find("Main Menu").activeSelf);
        Assert.Equal("5", Play.Get<Text>("Main Menu/Cash").text);
        AudioSource music = SingletonForScripts<SoundManager>.Instance.BackgroundSoundSource;
        Assert.Equal("menuBGSound", music.clip.name);
        Assert.False(music.mute);

        // Reloading scene 0 after mode selection must leave exactly one Manager and one
        // SoundManager.
        Touches.Tap("Play");
        Touches.Tap("ModeSelectionBack");
        EngineHost.LoadScene(0);
        Touches.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("Manager"));
        Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));

        // The first Escape does not quit; after a touch, Escape requests the quit.
        Touches.Key(KeyCode.Escape);
        Assert.False(EngineHost.QuitRequested);
        Touches.Touch();
        Touches.Key(KeyCode.Escape);
        Assert.True(EngineHost.QuitRequested);
        Play.Clean();
    }

    [Fact]
    public void MenuButtonsAndEscapeMoveBetweenTheScreens()
    {
        Play.Menu();
        // Each of the three link buttons opens one URL.
        Touches.Tap("MoreGames");
        Touches.Tap("facebook");
        Touches.Tap("twitter");
        Assert.Equal(3, EngineHost.OpenedURLs.Count);
        Touches.Tap("Settings");
        Assert.Equal("Settings(Clone)", Play.PopUp().name);
        Touches.Tap("OK");
        // Hud() names the current screen: Play leads to ModeSelection, CareerMode to
        // LevelSelection, and Escape from there returns to the main menu.
        Touches.Tap("Play");
        Assert.Equal("ModeSelection(Clone)", Hud());
        Touches.Tap("CareerMode");
        Assert.Equal("LevelSelection(Clone)", Hud());
        Touches.Key(KeyCode.Escape);
        Assert.Equal("Main Menu(Clone)", Hud());
        Touches.Tap("Play");
        // LoadCurrentLevel opens the dog picker, and Escape from it returns to level selection.
        Touches.Tap("LoadCurrentLevel");
        Assert.Equal("PlayerSelection(Clone)", Hud());
        Touches.Key(KeyCode.Escape);
        Assert.Equal("LevelSelection(Clone)", Hud());
        Touches.Tap("CareerModeBack");
        Touches.Tap("Play");
        // FreeMode sets the mode, and the picker's back button returns to the main menu without
        // quitting.
        Touches.Tap("FreeMode");
        Assert.Equal(GameManager.GameMode.FreeMode, SingletonForScripts<GameManager>.Instance.CurrentModeSelected);
        Touches.Tap("PlayerSelectioBack");
        Assert.Equal("Main Menu(Clone)", Hud());
        Assert.False(EngineHost.QuitRequested);
        Play.Clean();
    }

    [Fact]
    public void TheNextLockedLevelIsSkippedForGemsOrAVideoAndTheLevelStillStarts()
    {
        Play.Menu();
        Touches.Tap("Play");
        Touches.Tap("CareerMode");
        // Level 1 is open and glowing while level 2 is locked.
        Assert.False(Play.Find("1/Lock").activeSelf);
        Assert.True(Play.Find("1/Glow").activeSelf);
        Assert.True(Play.Find("2/Lock").activeSelf);
        Touches.Tap("2");
        Assert.Equal("LevelUnlock(Clone)", Play.PopUp().name);
        Touches.Tap("OpenCoinPanel");
        // The coin unlock spends all 5 starting gems and stores CurrentGameLevel 1 for level 2,
        // moving the glow there.
        Touches.Tap("CoinUnlock");
        Assert.Equal(0, UserCareerPrefs.Gems);
        Assert.Equal(1, PreviewLabs.CareerPrefs.GetInt("CurrentGameLevel", 0));
        Assert.False(Play.Find("2/Lock").activeSelf);
        Assert.True(Play.Find("2/Glow").activeSelf);
        Assert.False(Play.Find("1/Glow").activeSelf);
        Touches.Tap("OK");
        Touches.Tap("3");
        // With 0 gems left, the coin unlock for level 3 opens ShortOfCoins.
        Touches.Tap("OpenCoinPanel");
        Touches.Tap("CoinUnlock");
        Assert.Equal("ShortOfCoins(Clone)", Play.PopUp().name);
        Touches.Tap("OK");
        Touches.Tap("3");
        // The video unlock finishes between 1.9 and 2.1 seconds, opening level 3 with
        // CurrentGameLevel 2.
        Touches.Tap("VideoUnlock");
        Touches.Wait(1.9f);
        Assert.True(Play.Find("3/Lock").activeSelf);
        Touches.Wait(0.2f);
        Assert.False(Play.Find("3/Lock").activeSelf);
        Assert.Equal(2, PreviewLabs.CareerPrefs.GetInt("CurrentGameLevel", 0));
        Touches.Tap("OK");
        // Starting level 3 sets CurrentCareerLevel 2 and spawns the player.
        Touches.Tap("3");
        Touches.Tap("Card1/Play");
        Touches.Wait(1.2f);
        Assert.Equal(2, SingletonForScripts<GameManager>.Instance.CurrentCareerLevel);
        Assert.NotNull(GameObject.FindWithTag("Player"));
        Play.Clean();
    }

    [Fact]
    public void DogsAreBoughtForGemsOrUnlockedByAVideoOnTheCarouselAndPlayed()
    {
        Play.Menu();
        // The 30 gems are set before the picker opens, and its counter shows them.
        UserCareerPrefs.Gems = 30;
        Touches.Tap("Play");
        Touches.Tap("FreeMode");
        Assert.Equal("30", Play.Get<Text>("PlayerSelection(Clone)/Gems").text);
        Assert.True(Play.Find("Card1/Play").activeSelf);
        Assert.False(Play.Find("Card2/Play").activeSelf);
        // A second swipe while the far card still travels is not taken.
        Touches.Tap("Right");
        // The second Right comes at 0.26 seconds, while the carousel still moves, and is dropped.
        // Once settled, Card2 sits at the centre and Card1 takes no input.
        Touches.Wait(0.26f);
        Touches.Tap("Right");
        Touches.Wait(0.5f);
        Assert.Equal(Vector2.zero, ((RectTransform)Play.Find("Card2").transform).anchoredPosition);
        Assert.False(Play.Get<CanvasGroup>("Card1").interactable);
        // Dog 2 costs 25 gems (30 to 5), saves Player2 and shows its Play button.
        Touches.Tap("Card2/UnlockWithGems");
        Assert.Equal("Unlocked Successfully(Clone)", Play.PopUp().name);
        Assert.Equal(5, PreviewLabs.CareerPrefs.GetInt("Gems", 0));
        Assert.True(PreviewLabs.CareerPrefs.GetBool("Player2", false));
        Assert.True(Play.Find("Card2/Play").activeSelf);
        Assert.Equal("5", Play.Get<Text>("PlayerSelection(Clone)/Gems").text);
        Touches.Tap("OK");
        // Two Left moves bring up Card3, whose video unlock saves Player3 within 2.1 seconds.
        Touches.Tap("Left");
        Touches.Wait(0.5f);
        Touches.Tap("Left");
        Touches.Wait(0.5f);
        Touches.Tap("Card3/UnlockWithVideo");
        Touches.Wait(2.1f);
        Assert.True(PreviewLabs.CareerPrefs.GetBool("Player3", false));
        // Playing card 3 stores SelectedPlayerID 2 and spawns the dog named Bruno.
        Touches.Tap("Card3/Play");
        Touches.Wait(1.2f);
        Assert.Equal(2, PreviewLabs.CareerPrefs.GetInt("SelectedPlayerID", 0));
        Assert.Equal("Bruno", Play.Dog().name);
        Play.Clean();
    }

    [Fact]
    public void UnlocksRefuseLevelsPastTheNextDogsNotOwnedShortGemsAndUnfinishedVideos()
    {
        Play.Menu();
        Touches.Tap("Play");
        Touches.Tap("CareerMode");
        // Level 5 lies past the next locked level, so tapping it raises no popup.
        Touches.Tap("5");
        Assert.Null(Play.PopUp());
        Touches.Tap("1");
        // Card2's Play button is not active for an unowned dog, and tapping it throws
        // ArgumentException.
        Assert.Throws<System.ArgumentException>(() => Touches.Tap("Card2/Play"));
        Touches.Tap("Right");
        Touches.Wait(0.5f);
        // The 5 starting gems are too few for dog 2 and stay 5.
        Touches.Tap("Card2/UnlockWithGems");
        Assert.Equal("ShortOfCoins(Clone)", Play.PopUp().name);
        Assert.Equal(5, UserCareerPrefs.Gems);
        Touches.Tap("OK");
        // With ad showing set to fail, the video unlock grants nothing and the picker stays open.
        UnityEngine.Advertisements.Advertisement.ShowFails = true;
        Touches.Tap("Card2/UnlockWithVideo");
        Touches.Wait(2.1f);
        Assert.False(UserCareerPrefs.Player2);
        Assert.False(Play.Find("Card2/Play").activeSelf);
        Assert.Equal("PlayerSelection(Clone)", Hud());
        Play.Clean();
    }

    [Fact]
    public void SettingsSwitchSoundMusicShadowsBloodCameraQualityAndVolumeAndAreKept()
    {
        Play.Free();
        AudioSource music = SingletonForScripts<SoundManager>.Instance.BackgroundSoundSource;
        Touches.Tap("Menu");
        Touches.Tap("Settings");
        // SoundOn and MusicOn mute the music, store isSound true and swap the shown button to
        // SoundOff.
        Touches.Tap("SoundOn");
        Touches.Tap("MusicOn");
        Assert.True(music.mute);
        Assert.True(PreviewLabs.CareerPrefs.GetBool("isSound", false));
        Assert.True(Play.Find("SettingsPanel/SoundOff").activeSelf);
        Assert.False(Play.Find("SettingsPanel/SoundOn").activeSelf);
        // ShadowOff and BloodOn turn daytime shadows on, store isShadow true and isBlood false,
        // and swap to ShadowOn and BloodOff.
        Touches.Tap("ShadowOff");
        Touches.Tap("BloodOn");
        Assert.True(Object.FindObjectOfType<UniStorm.UniStormMobileWeatherSystem_C>().shadowsDuringDay);
        Assert.True(PreviewLabs.PlayerPrefs.GetBool("isShadow"));
        Assert.False(PreviewLabs.PlayerPrefs.GetBool("isBlood"));
        Assert.True(Play.Find("SettingsPanel/ShadowOn").activeSelf);
        Assert.True(Play.Find("SettingsPanel/BloodOff").activeSelf);
        // Free switches the camera follow to free and presses its sprite. High picks quality level
        // 5 and Medium level 3.
        Touches.Tap("Free");
        Assert.True(Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().Free);
        Assert.Equal("free-p", Play.Get<Image>("SettingsPanel/Free").sprite.name);
        Touches.Tap("High");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Touches.Tap("Medium");
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal("medium-p", Play.Get<Image>("SettingsPanel/Medium").sprite.name);
        // Two downs give 17/19 and one up 18/19, compared to three decimal places.
        Touches.Tap("VolumeDown");
        Touches.Tap("VolumeDown");
        Assert.Equal(17 / 19f, music.volume, 3);
        Touches.Tap("VolumeUp");
        Assert.Equal(18 / 19f, music.volume, 3);
        // After Home and a touch, the main menu's Settings popup reads the saved state, so SoundOn
        // stays hidden.
        Touches.Tap("Home");
        Touches.Touch();
        Touches.Tap("Settings");
        Assert.False(Play.Find("Settings(Clone)/SoundOn").activeSelf);
        // Switching both back unmutes the music and stores isSound false.
        Touches.Tap("MusicOff");
        Touches.Tap("SoundOff");
        Assert.False(music.mute);
        Assert.False(PreviewLabs.CareerPrefs.GetBool("isSound", true));
        Assert.True(Play.Find("Settings(Clone)/MusicOn").activeSelf);
        Play.Clean();
    }

    [Fact]
    public void RatingLightsTheStarsOpensTheStorePageAndSavesTheRating()
    {
        Play.Menu();
        Touches.Tap("RateUs");
        // Later closes the rate popup, and a second RateUs opens it again.
        Touches.Tap("Later");
        Assert.Null(Play.PopUp());
        Touches.Tap("RateUs");
        Assert.Equal("RatePopUp(Clone)", Play.PopUp().name);
        Touches.Tap("Yes");
        // Four stars lights star 4 but not star 5.
        Touches.Tap("Star4");
        Assert.True(Play.Find("Star4/On").activeSelf);
        Assert.False(Play.Find("Star5/On").activeSelf);
        // The store page opens once, between 1.9 and 2.1 seconds after the star; then the popup
        // closes and hasRated is saved.
        Touches.Wait(1.9f);
        Assert.Empty(EngineHost.OpenedURLs);
        Touches.Wait(0.2f);
        Assert.Equal("market://details?id=YOUR_APP_PACKAGE_ID", Assert.Single(EngineHost.OpenedURLs));
        Assert.Null(Play.PopUp());
        Assert.True(PreviewLabs.PlayerPrefs.GetBool("hasRated"));
        Play.Clean();
    }

    [Fact]
    public void RatingAfterChoosingCareerModeSavesTheCareerFlag()
    {
        // After career mode was chosen, the rating saves under career prefs and the free-mode flag
        // stays false.
        Play.Menu();
        Touches.Tap("Play");
        Touches.Tap("CareerMode");
        Touches.Tap("CareerModeBack");
        Touches.Tap("RateUs");
        Touches.Tap("Yes");
        Touches.Tap("Star5");
        Touches.Wait(2.1f);
        Assert.True(PreviewLabs.CareerPrefs.GetBool("hasRated", false));
        Assert.False(UserPrefs.hasRated);
        Play.Clean();
    }

    [Fact]
    public void AdsAreRequestedShownOnACycleAndPlayhavenRewardsBecomeGems()
    {
        // Console output is captured so the logged content requests can be checked, and it is
        // restored at the end.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Play.Fresh();
        // The interstitial is LOADING at launch and LOADED by 1.1 seconds.
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADING, MoPubManager.INTERSTITIAL_AD_STATE);
        Touches.Wait(1.1f);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADED, MoPubManager.INTERSTITIAL_AD_STATE);
        // A reward of 10 adds to the 5 starting gems for 15, and the unpaid purchase leaves them
        // there.
        Touches.Reward(10);
        Assert.Equal(15, PreviewLabs.CareerPrefs.GetInt("Gems", 0));
        Assert.Equal("Purchase of gems_100 was not paid", Touches.Purchase("gems_100"));
        Assert.Equal(15, UserCareerPrefs.Gems);
        // Coming back after 181 seconds on the menu raises no pause popup but logs a game_resume
        // request.
        Touches.Away(181);
        Assert.Null(Play.PopUp());
        Assert.Contains("content request game_resume", log.ToString());
        // With no power attacks left, tapping PowerAttack and then Cancle shows the interstitial
        // and logs game_launch.
        UserPrefs.PowerAttack = 0;
        UserPrefs.Save();
        Touches.Tap("Play");
        Touches.Tap("FreeMode");
        Touches.Tap("Card1/Play");
        Touches.Wait(1.2f);
        Touches.Tap("PowerAttack");
        Touches.Tap("Cancle");
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.DISPLAYED, MoPubManager.INTERSTITIAL_AD_STATE);
        Assert.Contains("content request game_launch", log.ToString());
        // A new ad is loaded by 4.1 seconds, stays loaded through 180 seconds more and is
        // displayed within the next 2.
        Touches.Wait(4.1f);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADED, MoPubManager.INTERSTITIAL_AD_STATE);
        Touches.Wait(180);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADED, MoPubManager.INTERSTITIAL_AD_STATE);
        Touches.Wait(2);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.DISPLAYED, MoPubManager.INTERSTITIAL_AD_STATE);
        // The store's purchase of the ad removal would call it; nothing in the scripts does.
        SingletonForScripts<AdsManager>.Instance.removeAds();
        // After removeAds, opening the menu leaves the state as it was, and isIgnoreAds is saved.
        Touches.Tap("Menu");
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.DISPLAYED, MoPubManager.INTERSTITIAL_AD_STATE);
        Assert.True(PreviewLabs.PlayerPrefs.GetBool("isIgnoreAds"));
        System.Console.SetOut(console);
        Play.Clean();
    }

    // The 180 s gameplay check that comes in the menu counts on, and the ad shows on the return to play.
    [Fact]
    public void AGameplayAdDueWhileInTheMenuShowsBackInPlay()
    {
        Play.Free();
        Play.Home();
        // After 200 seconds on the home screen the ad is still only loaded; opening a free level
        // displays it.
        Touches.Wait(200);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADED, MoPubManager.INTERSTITIAL_AD_STATE);
        Play.Level(false);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.DISPLAYED, MoPubManager.INTERSTITIAL_AD_STATE);
        Play.Clean();
    }

    // A new launch starts LoadCurrentLevel at the saved current career level.
    [Fact]
    public void LoadCurrentLevelAfterALaunchPlaysTheSavedCurrentLevel()
    {
        Play.Menu();
        // Level 2 is saved but the in-memory value is then set to 0, so after the restart level 2
        // can only come from storage.
        UserCareerPrefs.CurrentGameLevel = 2;
        UserCareerPrefs.Save();
        UserCareerPrefs.CurrentGameLevel = 0;
        EngineHost.Reset();
        Host.Start();
        // The 6.1-second wait covers the splash before the menu is used.
        Touches.Wait(6.1f);
        Touches.Tap("Play");
        Touches.Tap("LoadCurrentLevel");
        Touches.Tap("Card1/Play");
        Touches.Wait(1.2f);
        // CurrentCareerLevel 2 and the FightCat level type show the saved level was loaded.
        Assert.Equal(2, SingletonForScripts<GameManager>.Instance.CurrentCareerLevel);
        Assert.Equal(LevelSystemManager.LevelType.FightCat, Play.Get<LevelSystemManager>("LevelManager").CurrentLevelType);
        Play.Clean();
    }

    /// <summary>
    /// Returns the name of the object tagged InGameHud, which the navigation tests treat as the
    /// current screen.
    /// </summary>
    static string Hud()
    {
        return GameObject.FindWithTag("InGameHud").name;
    }
}

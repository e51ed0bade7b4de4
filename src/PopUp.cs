/*
 * Drives a family of pop-up panels whose behavior is chosen by inspector flags and by the ID
 * string each button passes to OnButtonPress. On start it requests an ad, hides the HUD, and fills
 * the panel's text and toggles according to its flags. While the panel is open, Escape maps to a
 * button press chosen from the object's name. Button IDs close the panel, open other pop-ups from
 * Resources, load levels, show ads, spend gems from the career prefs or toggle audio, and some of
 * them bring the HUD back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour
{
    public bool XpPopUp;
    public Text Xp;
    public Text CurrentLevel;
    public int Value;
    public bool BuyPowerAttack;
    public bool BuyElectricAttack;
    public bool revive;
    public bool InappPurchase;
    public GameObject Gem;
    public bool LevelCompletePopup;
    public GameObject NextButton;
    public bool SettingPanel;
    public GameObject SoundOn;
    public GameObject SoundOff;
    public GameObject MusicOn;
    public GameObject MusicOff;

    void Start()
    {
        SingletonForScripts<AdsManager>.Instance.RequestForMopubAd();
        SingletonForScripts<UIReferenceManager>.Instance.HideHud();
        // Purchase and revive panels skip the text and toggle setup below; the revive panel only
        // plays the fail sound.
        if (InappPurchase)
        {
            return;
        }
        if (revive)
        {
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("LevelFail");
            return;
        }
        if (Xp != null)
        {
            Xp.text = Value.ToString();
        }
        if (CurrentLevel != null)
        {
            // The label shows the stored level plus one, so a stored 4 reads "5".
            CurrentLevel.text = (UserPrefs.CurrentLevel + 1).ToString();
        }
        if (BuyPowerAttack)
        {
            Gem.SetActive(true);
            // The buy prompts reuse the Xp text and overwrite the value written above. The prices
            // shown match BuyWithGems: 5 and 10 gems.
            Xp.text = "Buy Power Attack for 5 Gems";
        }
        if (BuyElectricAttack)
        {
            Gem.SetActive(true);
            Xp.text = "Buy Electric Attack for 10 Gems";
        }
        if (SettingPanel)
        {
            // The On button shows while music is on and Off shows while it is off; a touch on the
            // one shown sets the opposite state.
            if (UserCareerPrefs.isMusic)
            {
                MusicOn.SetActive(false);
                MusicOff.SetActive(true);
            }
            if (!UserCareerPrefs.isMusic)
            {
                MusicOn.SetActive(true);
                MusicOff.SetActive(false);
            }
            if (UserCareerPrefs.isSound)
            {
                SoundOn.SetActive(false);
                SoundOff.SetActive(true);
            }
            if (!UserCareerPrefs.isSound)
            {
                SoundOn.SetActive(true);
                SoundOff.SetActive(false);
            }
        }
        // On the level complete panel, Next is hidden once both the saved progress and the current
        // career level reach 23, the highest level that Next can step to.
        if (LevelCompletePopup && UserCareerPrefs.CurrentGameLevel >= 23 && SingletonForScripts<GameManager>.Instance.CurrentCareerLevel >= 23)
        {
            NextButton.SetActive(false);
        }
    }

    public void Update()
    {
        // Revive panels ignore Escape. A pause panel runs Resume and then also OK, because the
        // level complete test is a separate if with its own else. A level complete panel goes
        // Home, and any other panel gets OK.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameObject.name.Contains("Revive"))
            {
                return;
            }
            if (gameObject.name.Contains("Pause"))
            {
                OnButtonPress("Resume");
            }
            if (gameObject.name.Contains("LevelComplete"))
            {
                OnButtonPress("Home");
            }
            else
            {
                OnButtonPress("OK");
            }
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        }
    }

    public void InappPurchaseText(int Amount)
    {
        // The amount is shown with a leading plus, so 50 becomes " +50".
        Xp.text = " +" + Amount.ToString();
    }

    public void OnButtonPress(string ID)
    {
        // Every ID plays the click sound first, even an ID that matches no case below.
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        switch (ID)
        {
            case "BackButton":
                Destroy(gameObject);
                SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.SetActive(false);
                SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
                break;

            // Cancle behaves like BackButton but shows an ad first.
            case "Cancle":
                SingletonForScripts<AdsManager>.Instance.DisplayAd();
                Destroy(gameObject);
                SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.SetActive(false);
                SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
                break;

            // Later and No close the panel, and they bring the HUD back only in frenzy mode.
            case "Later":
                Destroy(gameObject);
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Frenzy)
                {
                    SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
                }
                break;

            case "OK":
                Destroy(gameObject);
                break;

            // The rated flag is saved in the prefs store of the current mode before the store page
            // opens.
            case "Review":
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Frenzy)
                {
                    UserPrefs.hasRated = true;
                    UserPrefs.Save();
                }
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    UserCareerPrefs.hasRated = true;
                    UserCareerPrefs.Save();
                }
                Application.OpenURL("market://details?id=YOUR_APP_PACKAGE_ID");
                Destroy(gameObject);
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Frenzy)
                {
                    SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
                }
                break;

            // Yes replaces this panel with the RateUs pop-up loaded from Resources.
            case "Yes":
                Destroy(gameObject);
                Instantiate(Resources.Load("UI/RateUs"));
                break;

            case "No":
                Destroy(gameObject);
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Frenzy)
                {
                    SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
                }
                break;

            case "Buy":
                // The purchase runs before the panel is destroyed, so the result pop-up that
                // BuyWithGems opens appears as this panel closes.
                BuyWithGems();
                Destroy(gameObject);
                break;

            case "BuyGems":
                // BuyGems enables the main menu, sets DirectOpenShop on its MainMenu, then calls
                // that component's Start by hand.
                SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.SetActive(true);
                SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.GetComponent<MainMenu>().DirectOpenShop = true;
                SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.GetComponent<MainMenu>().Start();
                Destroy(gameObject);
                break;

            case "StartOver":
                SingletonForScripts<AdsManager>.Instance.DisplayAd();
                SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                Destroy(gameObject);
                break;

            case "Exit":
                SingletonForScripts<GameManager>.Instance.LoadLevel(0);
                break;

            case "WatchVideo":
                UnityAdsHelper.ShowAd("rewardedVideoZone");
                break;

            // Restart, Next and Home each call UnMuteMusicForPause, show an ad and force career
            // mode before loading.
            case "Restart":
                SingletonForScripts<SoundManager>.Instance.UnMuteMusicForPause();
                SingletonForScripts<AdsManager>.Instance.DisplayAd();
                SingletonForScripts<GameManager>.Instance.CurrentModeSelected = GameManager.GameMode.CareerMode;
                SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                break;

            // Next raises the career level up to a cap of 23 and then loads level 1, so at 23 the
            // same career level is loaded again.
            case "Next":
                SingletonForScripts<SoundManager>.Instance.UnMuteMusicForPause();
                SingletonForScripts<AdsManager>.Instance.DisplayAd();
                SingletonForScripts<GameManager>.Instance.CurrentModeSelected = GameManager.GameMode.CareerMode;
                if (SingletonForScripts<GameManager>.Instance.CurrentCareerLevel < 23)
                {
                    SingletonForScripts<GameManager>.Instance.CurrentCareerLevel++;
                }
                SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                break;

            case "Home":
                SingletonForScripts<SoundManager>.Instance.UnMuteMusicForPause();
                SingletonForScripts<AdsManager>.Instance.DisplayAd();
                SingletonForScripts<GameManager>.Instance.CurrentModeSelected = GameManager.GameMode.CareerMode;
                SingletonForScripts<GameManager>.Instance.LoadLevel(0);
                // The event name ends with the career level number; for example, level 5 gives
                // "GamePlay:CareerMode:Home5".
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:CareerMode:Home" + SingletonForScripts<GameManager>.Instance.CurrentCareerLevel);
                break;

            case "Resume":
                SingletonForScripts<SoundManager>.Instance.UnMuteMusicForPause();
                SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
                // Resume sets the time scale back to 1 so game time runs again.
                Time.timeScale = 1;
                Destroy(gameObject);
                break;

            case "VideoUnlock":
                UnityAdsHelper.ShowAd("rewardedVideoZone");
                break;

            case "OpenCoinPanel":
                // FindWithTag returns a single object, so at most one "PopUp" panel is closed
                // before SkipLevel opens.
                if (GameObject.FindWithTag("PopUp"))
                {
                    Destroy(GameObject.FindWithTag("PopUp"));
                }
                Instantiate(Resources.Load("UI/SkipLevel"));
                break;

            case "CoinUnlock":
                // CoinUnlock spends 5 gems to raise the saved game level by one, then refreshes
                // the LoadLevelManager on the InGameHud object by calling its OnEnable. With fewer
                // than 5 gems it opens ShortOfCoins instead.
                if (UserCareerPrefs.Gems >= 5)
                {
                    UserCareerPrefs.Gems -= 5;
                    UserPrefs.Save();
                    UserCareerPrefs.CurrentGameLevel++;
                    UserCareerPrefs.Save();
                    GameObject.FindWithTag("InGameHud").GetComponent<LoadLevelManager>().OnEnable();
                    Destroy(gameObject);
                    Instantiate(Resources.Load("UI/Unlocked Successfully"));
                }
                else
                {
                    if (GameObject.FindWithTag("PopUp"))
                    {
                        Destroy(GameObject.FindWithTag("PopUp"));
                    }
                    Instantiate(Resources.Load("UI/ShortOfCoins"));
                }
                break;

            case "SoundOn":
                SingletonForScripts<SoundManager>.Instance.UnMuteSound();
                break;

            case "SoundOff":
                SingletonForScripts<SoundManager>.Instance.MuteSound();
                break;

            case "MusicOn":
                SingletonForScripts<SoundManager>.Instance.UnMuteMusic();
                break;

            case "MusicOff":
                SingletonForScripts<SoundManager>.Instance.MuteMusic();
                break;
        }
    }

    /// <summary>
    /// Tags the first Controller found as "Player", calls its AliveAfterWatchVideo, brings the HUD
    /// back and closes the panel.
    /// </summary>
    public void resurrectForFree()
    {
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
        FindObjectOfType<Controller>().gameObject.tag = "Player";
        FindObjectOfType<Controller>().AliveAfterWatchVideo();
        Destroy(gameObject);
    }

    /// <summary>
    /// Power attack costs 5 gems and adds one use; electric attack costs 10 gems and adds one use.
    /// Each success saves both stores, shows Unlocked Successfully and refreshes the special attack
    /// buttons. If both flags are set, both purchases are tried in turn: with 12 gems, power is
    /// bought (leaving 7) and electric then falls short.
    /// </summary>
    void BuyWithGems()
    {
        if (BuyPowerAttack)
        {
            if (UserCareerPrefs.Gems >= 5)
            {
                UserCareerPrefs.Gems -= 5;
                UserPrefs.PowerAttack++;
                UserPrefs.Save();
                UserCareerPrefs.Save();
                Instantiate(Resources.Load("UI/Unlocked Successfully"));
                SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
            }
            else
            {
                Instantiate(Resources.Load("UI/ShortOfCoins"));
            }
        }
        if (BuyElectricAttack)
        {
            if (UserCareerPrefs.Gems >= 10)
            {
                UserCareerPrefs.Gems -= 10;
                UserCareerPrefs.Save();
                UserPrefs.ElectricAttack++;
                UserPrefs.Save();
                Instantiate(Resources.Load("UI/Unlocked Successfully"));
                SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
            }
            else
            {
                Instantiate(Resources.Load("UI/ShortOfCoins"));
            }
        }
    }
}

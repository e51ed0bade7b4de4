/*
 * Drives the game's menu screens from one component. Inspector flags and the game state choose in
 * Start whether the instance acts as the title menu, a loading screen, a direct shop or map view,
 * or the in-game pause menu. Moving between full screens destroys this object and instantiates the
 * next screen's prefab from Resources. In-game tabs go through OnButtonPress, which calls ResetAll
 * to hide every panel and reset every button sprite, then shows one panel with its selected
 * sprite. Opening the pause menu sets Time.timeScale to 0, and ExitMenu sets it back to 1 and
 * shows the HUD again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject Controll;
    public GameObject InGameHud;
    public GameObject Evolove;
    public GameObject Map;
    public GameObject Setting;
    public GameObject Customization;
    public GameObject Info;
    public GameObject Pride;
    public GameObject Store;
    public Text CurrentLevelText;
    /// <summary>
    /// Buttons and sprites are paired only by name: a sprite whose name contains the searched text
    /// is used. When nothing matches, the lookups return null and the button gets a null sprite.
    /// </summary>
    public Button[] MenuButtons;
    public Sprite[] UnSelected;
    public Sprite[] Selected;
    public Text Cash;
    private GameObject Cam2;
    public bool isLoadingScreen;
    public Text LoadingScreenText;
    public bool DirectOpenShop;
    public bool DirectOpenMap;
    public bool isMainMenu;
    /// <summary>
    /// Set by the in-game branch of Start. The next MainMenuButtonPress then plays no click sound
    /// and clears the flag, so the skip applies once.
    /// </summary>
    public bool Skip;


    /// <summary>
    /// The shop and map branches run first so a direct open wins over the other roles. The map flag
    /// is cleared after use; the shop flag holds until ExitMenu, so the Start that Unity runs itself
    /// on the menu's first activation opens the shop too.
    /// </summary>
    public void Start()
    {
        // Logged every time Start runs, whatever role the instance takes.
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:MenusButton");
        SingletonForScripts<AdsManager>.Instance.RequestForMopubAd();
        if (DirectOpenShop)
        {
            Time.timeScale = 0.0f;
            OnButtonPress("Store");
            SingletonForScripts<UIReferenceManager>.Instance.HideHud();
            // CurrentLevel counts from zero, so a stored 0 shows "Lvl : 1".
            CurrentLevelText.text = "Lvl : " + (UserPrefs.CurrentLevel + 1);
        }
        else if (isMainMenu)
        {
            UserCareerPrefs.Load();
            // The loaded values are written back only when IsFirstTime is false, so nothing is
            // saved here on a first run.
            if (!UserCareerPrefs.IsFirstTime)
            {
                UserCareerPrefs.Save();
            }
            Cash.text = UserCareerPrefs.Gems.ToString();
            SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu");
        }
        else if (DirectOpenMap)
        {
            Time.timeScale = 0.0f;
            OnButtonPress("Map");
            SingletonForScripts<UIReferenceManager>.Instance.HideHud();
            CurrentLevelText.text = "Lvl : " + (UserPrefs.CurrentLevel + 1);
            DirectOpenMap = false;
        }
        else if (isLoadingScreen)
        {
            SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Loading");
            // Random.Range with ints excludes its maximum, so the index runs from 0 to Length - 1.
            // The tips array needs at least one entry.
            LoadingScreenText.text = Constants.Game_Tips[UnityEngine.Random.Range(0, Constants.Game_Tips.Length)];

        }
        else if (SingletonForScripts<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GamePlay)
        {
            Time.timeScale = 0.0f;
            OnButtonPress("Evolve");
            SingletonForScripts<UIReferenceManager>.Instance.HideHud();
            CurrentLevelText.text = "Lvl : " + (UserPrefs.CurrentLevel + 1);
            Skip = true;

        }
    }
    public void MainMenuButtonPress(string ButtonID)
    {

        if (!Skip)
        {
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        }
        if (Skip)
        {
            Skip = false;
        }
        switch (ButtonID)
        {
            case "Play":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:Play");
                // Destroy takes effect at the end of the frame, so the Instantiate after it still
                // runs in this call.
                Destroy(gameObject);
                Instantiate(Resources.Load("UI/ModeSelection"));
                break;
            case "MoreGames":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:MoreGames");
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
                break;
            case "facebook":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:facebook");
                Application.OpenURL("https://www.facebook.com/ExampleGames"); 
                break;
            case "twitter":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:twitter");
                Application.OpenURL("https://twitter.com/ExampleGames");
                break;
            case "Settings":
                // FindWithTag returns one object, so only the first PopUp found is removed before
                // the Settings popup is created.
                if (GameObject.FindWithTag("PopUp"))
                {
                    Destroy(GameObject.FindWithTag("PopUp"));
                }
                Instantiate(Resources.Load("UI/Settings"));
                break;
            case "FreeMode":
					// The mode is stored on GameManager before the next screen loads, because the
					// back buttons and Escape handling choose their target from it.
					SingletonForScripts<GameManager>.Instance.CurrentModeSelected=GameManager.GameMode.FreeMode;
					SingletonForScripts<GAManager>.Instance.LogDesignEvent("FreeMode:PlayerSelection");
                Destroy(gameObject);
                               Instantiate(Resources.Load("UI/PlayerSelection"));
                break;
				
				
			case "CareerMode":
				SingletonForScripts<GameManager>.Instance.CurrentModeSelected=GameManager.GameMode.CareerMode;
				Destroy(gameObject);
                Instantiate(Resources.Load("UI/LevelSelection"));
				break;
				
				
				
			case "CareerModeBack":
                ((GameObject)Instantiate(Resources.Load("UI/Main Menu"))).SetActive(true);
                Destroy(gameObject);
				break;
				
			case "ModeSelectionBack":
                ((GameObject)Instantiate(Resources.Load("UI/Main Menu"))).SetActive(true);
                Destroy(gameObject);
				break;
				
				
				
			case "PlayerSelectioBack":
					// Going back from player selection depends on the stored mode: career mode
					// returns to level selection, and any other mode returns to the main menu.
					if(SingletonForScripts<GameManager>.Instance.CurrentModeSelected==GameManager.GameMode.CareerMode){
						Instantiate(Resources.Load("UI/LevelSelection"));
						
					}
					else{
                        ((GameObject)Instantiate(Resources.Load("UI/Main Menu"))).SetActive(true);
					}
                Destroy(gameObject);
				break;
				
				
			// Goes straight to player selection in career mode and skips level selection. The
			// level to play is whatever CurrentCareerLevel already holds.
			case "LoadCurrentLevel":
				SingletonForScripts<GameManager>.Instance.CurrentModeSelected=GameManager.GameMode.CareerMode;
                Destroy(gameObject);
                Instantiate(Resources.Load("UI/PlayerSelection"));
				SingletonForScripts<GAManager>.Instance.LogDesignEvent("CareerMode:PlayerSelection");
                break;
				
				
				
				
        }
    }


    public void SetCurrentCareerLevel(int Number)
    {
        // Level buttons pass 1-based numbers and GameManager stores them 0-based; pressing level 3
        // stores 2.
        SingletonForScripts<GameManager>.Instance.CurrentCareerLevel=Number-1;
		SingletonForScripts<GAManager>.Instance.LogDesignEvent("CareerMode:LevelSelection:LevelSelected "+SingletonForScripts<GameManager>.Instance.CurrentCareerLevel);
    }




    public void ExitMenu()
    {
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
        Time.timeScale = 1.0f;
        DirectOpenShop = false;
        gameObject.SetActive(false);
        // The ColorCamera child that the Customization tab turned on is switched off again. An
        // object tagged Player must exist, or the lookup throws.
        if (GameObject.FindWithTag("Player").transform.FindChild("ColorCamera"))
        {
            GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(false);
        }
    }


    public void LoadMainMenu()
    {
        // The ad is shown first, then GameManager is asked to go home with argument 0.
        SingletonForScripts<AdsManager>.Instance.DisplayAd();
        SingletonForScripts<GameManager>.Instance.OnHomeButtonPress(0);
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing while a popup is open, so that popup is not left behind by a
            // screen change.
            if (GameObject.FindWithTag("PopUp"))
            {
                return;
            }
            // The current screen is identified by the name of the object tagged InGameHud. From
            // level selection, ModeSelectionBack instantiates the Main Menu prefab.
            if (GameObject.FindWithTag("InGameHud").gameObject.name.Contains("LevelSelection"))
            {

                MainMenuButtonPress("ModeSelectionBack");
            }
            if (GameObject.FindWithTag("InGameHud").gameObject.name.Contains("PlayerSelection"))
            {
				// In career mode the CareerMode case reloads level selection. Free mode returns to
				// the main menu.
				if(SingletonForScripts<GameManager>.Instance.CurrentModeSelected==GameManager.GameMode.CareerMode)
				{
					MainMenuButtonPress("CareerMode");
				}
				else
				{
                    Destroy(gameObject);
                    Instantiate(Resources.Load("UI/Main Menu"));
				}
            }

            // Played on every Escape that no popup blocks, even when neither screen name matched.
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");

        }
    }
    public void OnButtonPress(string ButtonID)
    {
        // ResetAll runs first, so earlier panels are hidden and only the tab chosen below is
        // shown.
        ResetAll();
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        switch (ButtonID)
        {
            case "Play":
                // Play loads level 1 directly and opens no panel.
                SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                break;
            case "Evolve":
                Evolove.SetActive(true);
                // setEvolve is called after SetActive(true), so it acts on an active panel.
                Evolove.GetComponent<Evolve>().setEvolve();
                setSelectedImage("Evolve");
                break;
            case "Map":
                Map.SetActive(true);
                setSelectedImage("Map");
                break;
            case "Customization":
                Customization.SetActive(true);
                setSelectedImage("Customization");
                // Only ExitMenu switches this camera off. ResetAll does not, so it stays on when
                // the player moves to another tab.
                if (GameObject.FindWithTag("Player").transform.FindChild("ColorCamera"))
                {
                    GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(true);
                }
                break;
            case "Store":
                Store.SetActive(true);
                setSelectedImage("Store");
                break;
            case "Settings":
                Setting.SetActive(true);
                setSelectedImage("Settings");
                break;
            case "Info":
                Info.SetActive(true);
                setSelectedImage("Info");
                break;
            case "Pride":
                Pride.SetActive(true);
                setSelectedImage("Pride");
                break;
            default:
                break;
        }
    }
    void setSelectedImage(string name)
    {
        // Stops at the first button whose name contains the ID, so only that one button gets its
        // selected sprite.
        foreach (Button items in MenuButtons)
        {

            if (items.name.Contains(name))
            {
                items.GetComponent<Image>().sprite = GetSelectedSpriteByName(name);
                break;
            }
        }
    }
    /// <summary>
    /// Linear search in which the first matching sprite wins. Returns null when no sprite name
    /// contains the text.
    /// </summary>
    Sprite GetUnSelectedSpriteByName(string name)
    {

        foreach (Sprite unSelectedsp in UnSelected)
        {
            if (unSelectedsp.name.Contains(name))
            {
                return unSelectedsp;
            }
        }

        return null;
    }

    Sprite GetSelectedSpriteByName(string name)
    {
        foreach (Sprite sp in Selected)
        {
            if (sp.name.Contains(name))
            {
                return sp;
            }
        }
        return null;
    }
    /// <summary>
    /// Every tab's panel is hidden here, so only the chosen one shows.
    /// </summary>
    void ResetAll()
    {
        foreach (Button items in MenuButtons)
        {
            // Here the button's whole name is the search key, so the unselected sprite's name must
            // contain the full button name.
            items.GetComponent<Image>().sprite = GetUnSelectedSpriteByName(items.name);
        }
        Evolove.SetActive(false);
        Map.SetActive(false);
        Setting.SetActive(false);
        Info.SetActive(false);
        Customization.SetActive(false);
        Store.SetActive(false);
        Pride.SetActive(false);
    }
}

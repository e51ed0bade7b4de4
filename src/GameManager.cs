using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes: the chosen mode and career level, the game state, scene loading and the
/// special attack buttons.
/// </summary>
public class GameManager : SingletonForScripts<GameManager>
{
    /// <summary>
    /// The menus set only FreeMode and CareerMode. The older scripts read the free mode under the
    /// other names, which are the same value.
    /// </summary>
    public enum GameMode
    {
        FreeMode,
        CareerMode,
        AdventureMode = FreeMode,
        Frenzy = FreeMode,
        Challenge = FreeMode,
        Amateur = FreeMode,
        WildLife = FreeMode
    }

    public enum GameState
    {
        MAINMENU,
        GamePlay
    }

    public GameMode CurrentModeSelected;
    // Zero-based, from 0 to 23.
    public int CurrentCareerLevel;
    GameState CurrentGameState = GameState.MAINMENU;

    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        // LoadCurrentLevel plays the saved current career level until another is chosen.
        UserCareerPrefs.Load();
        CurrentCareerLevel = UserCareerPrefs.CurrentGameLevel;
    }

    /// <summary>
    /// Sent to the background during gameplay with no popup open, the game pauses: time stops, the
    /// sound is muted and the pause popup waits for Resume.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause && CurrentGameState == GameState.GamePlay && !GameObject.FindWithTag("PopUp") && Time.timeScale > 0)
        {
            Time.timeScale = 0;
            SingletonForScripts<SoundManager>.Instance.MuteMusicForPause();
            Instantiate(Resources.Load("UI/Pause"));
        }
    }

    public GameState GetCurrentGameState()
    {
        return CurrentGameState;
    }

    public void SetGameState(GameState state)
    {
        CurrentGameState = state;
    }

    /// <summary>
    /// Scene 0 is the menu and scene 1 the gameplay.
    /// </summary>
    public void LoadLevel(int level)
    {
        Time.timeScale = 1f;
        if (level == 0)
        {
            SetGameState(GameState.MAINMENU);
        }
        SceneManager.LoadScene(level);
    }

    public void OnHomeButtonPress(int level)
    {
        LoadLevel(level);
    }

    /// <summary>
    /// A special attack button is locked while no charge of its kind is left.
    /// </summary>
    public void SpecialAttackButtons()
    {
        if (UserPrefs.PowerAttack > 0)
            SingletonForScripts<UIReferenceManager>.Instance.UnLockButton("PowerAttack");
        else
            SingletonForScripts<UIReferenceManager>.Instance.LockButton("PowerAttack");

        if (UserPrefs.ElectricAttack > 0)
            SingletonForScripts<UIReferenceManager>.Instance.UnLockButton("ElectricAttack");
        else
            SingletonForScripts<UIReferenceManager>.Instance.LockButton("ElectricAttack");
    }

    /// <summary>
    /// The pack's sleep: time runs fast until the wake-up shows the HUD, which sets the time scale
    /// back to 1.
    /// </summary>
    public void Start_TimeTravel()
    {
        Time.timeScale = 10f;
    }

    public void LoadDataAfterUserPrefLoad()
    {
        SingletonForScripts<SoundManager>.Instance.GetAllOtherSoundEffect();
    }
}

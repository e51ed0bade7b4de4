using UnityEngine;
using System;
using UnityEngine.UI;
// This gives control on a loaded level on main menu page
public class LoadLevelManager : MonoBehaviour {
    public RectTransform[] LevelsArray;
    public ScrollRect VerticalScrollRect;
    public float LastPosition;
    public int Level;

    void Start() {
        UserCareerPrefs.Load();
        if (!UserCareerPrefs.IsFirstTime) {
            UserCareerPrefs.Save();
        }
    }

    // Use this for initialization
    public void OnEnable() {
        GetComponent<MainMenu>().Start();
        UserCareerPrefs.Load();
        // Level is the 0-based index of the current level.
        Level = UserCareerPrefs.CurrentGameLevel;
        if (Level > 3) {
            // Scrolls so the current level is in view, e.g. x -600 with LastPosition 3000 gives
            // 0.2. Levels 0 to 3 keep the default position.
            VerticalScrollRect.horizontalNormalizedPosition = Mathf.Abs(LevelsArray[Level - 1].anchoredPosition.x / LastPosition);
        }
        showCurrentLevel();
    }

    void showCurrentLevel() {
        // LevelsArray needs at least 24 entries. Beyond index 23 nothing is changed.
        if (Level > 23)
            return;
        // Unlocks every level up to and including the current one, and puts a glow only on the
        // current level.
        for (int i = 0; i <= Level; i++) {
            LevelsArray[i].transform.FindChild("Lock").gameObject.SetActive(false);
            LevelsArray[i].transform.FindChild("Glow").gameObject.SetActive(false);
            if (i == Level) {
                LevelsArray[i].transform.FindChild("Glow").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Raises the lock press event, this validate and manage events if level is locked and user is pressing it to play
    /// </summary>
    /// <param name="source">Source.</param>
    public void OnLockPress(GameObject source) {
        // Parent names are 1-based level numbers. Only the first locked level (index Level+1,
        // named Level+2) offers an unlock. A non-numeric name throws.
        if (Int32.Parse(source.transform.parent.name) == (Level + 2)) {
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
            Instantiate(Resources.Load("UI/LevelUnlock"));
        }
    }
}

/*
 * Shows the player's stats screen and spends gems to raise agility, dexterity and vitality one
 * point at a time. setEvolve copies the saved stats from UserPrefs into the Current fields, pushes
 * them into the three VolumeSetting bars and rebuilds the two text columns. Each Increase method
 * charges a cost indexed by the stored stat minus 4, saves both pref stores and redraws. When gems
 * fall short it spawns a shortage popup instead.
 */
using UnityEngine;
using UnityEngine.UI;
// This Script handle activities occure on Evolve or player status upgrading screen
public class Evolve : MonoBehaviour {
    public string EvolveString;
    public string EvolveValueString;
    public Text EvolveText;
    public Text EvolveValue;
    public VolumeSetting AgilityVolume;
    public VolumeSetting DexterityVolume;
    public VolumeSetting VitalityVolume;
    // Use this for initialization
    void Start() {
        CurrentAgility = 0;
        CurrentDexterity = 0;
        CurrentVitality = 0;
        setEvolve();
    }

    public void setEvolve() {
        Update_EvolveData();
        CurrentAgility = UserPrefs.Agility;
        CurrentDexterity = UserPrefs.dexterity;
        CurrentVitality = UserPrefs.vitality;
        SetAgility();
        SetDexterity();
        SetVitality();
    }

    private void Update_EvolveData() {
        EvolveString = "Gems : \t\nLevel : \t\nXp : \t\nHealth : \t\nAttack : \t\nSpeed : \t\nEnergy : \t";
        // Builds the value column line by line to match the labels above it. Damage and run speed
        // scale by level + 1 plus the stat's excess over 4; for example, CurrentLevel 2 with
        // dexterity 6 gives PlayerMakeDamage * 5. Health and stamina are looked up by
        // CurrentLevel, which must be a valid index into those arrays.
        EvolveValueString = UserCareerPrefs.Gems.ToString() + "\n"
                          + (UserPrefs.CurrentLevel + 1) + "\n"
                          + (UserPrefs.CurrentLevelXP) + "\n"
                          + (Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel]) + "\n"
                          + Constants.PlayerMakeDamage * (UserPrefs.CurrentLevel + 1 + (UserPrefs.dexterity - 4)) + "\n"
                          + Constants.PlayerRunSpeed * (UserPrefs.CurrentLevel + 1 + (UserPrefs.Agility - 4)) + "\n"
                          + (Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel] * 100 + (UserPrefs.vitality - 4));
        EvolveText.text = EvolveString;
        EvolveValue.text = EvolveValueString;
    }

    #region UI_Change_AGILITY
    public int CurrentAgility;
    private void SetAgility() {
        // Only values up to 19 are pushed to the bar.
        if (CurrentAgility <= 19) {
            AgilityVolume.isAgility = true;
            AgilityVolume.CurrentVolume = CurrentAgility;
            AgilityVolume.SetStartVolume();
            AgilityVolume.ShowUpgradPoint();
        }
    }

    public void IncreaseAgility() {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        // Caps the stat at 19. The sound is played before this check, so a capped or unaffordable
        // press is still heard.
        if (CurrentAgility > 18)
            return;
        // The cost table starts at index 0 for agility 4, so the stored value must be at least 4;
        // for example, agility 5 costs Agility_Cost[1].
        if (UserCareerPrefs.Gems >= Constants.Agility_Cost[UserPrefs.Agility - 4]) {
            UserCareerPrefs.Gems -= Constants.Agility_Cost[UserPrefs.Agility - 4];
            CurrentAgility++;
            UserPrefs.Agility = CurrentAgility;
            SetAgility();
            // Both stores are saved because the stat lives in UserPrefs and the gems in
            // UserCareerPrefs. Update_EvolveData runs last so the text shows the reduced gem
            // count.
            UserPrefs.Save();
            UserCareerPrefs.Save();
            Update_EvolveData();
        } else {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
        }
    }
    #endregion UI_Change_AGILITY
    #region UI_Change_DEXTRITY
    public int CurrentDexterity;
    private void SetDexterity() {
        if (CurrentDexterity <= 19) {
            DexterityVolume.isDexterity = true;
            DexterityVolume.CurrentVolume = CurrentDexterity;
            DexterityVolume.SetStartVolume();
            DexterityVolume.ShowUpgradPoint();
        }
    }

    public void IncreaseDexterity() {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        if (CurrentDexterity > 18)
            return;
        // Same flow as agility, with its own cost table indexed by dexterity minus 4.
        if (UserCareerPrefs.Gems >= Constants.Dexterity_Cost[UserPrefs.dexterity - 4]) {
            UserCareerPrefs.Gems -= Constants.Dexterity_Cost[UserPrefs.dexterity - 4];
            CurrentDexterity++;
            UserPrefs.dexterity = CurrentDexterity;
            SetDexterity();
            UserPrefs.Save();
            UserCareerPrefs.Save();
            Update_EvolveData();
        } else {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
        }
    }
    #endregion UI_Change_DEXTRITY
    #region UI_Change_VITALITY
    public int CurrentVitality;
    private void SetVitality() {
        if (CurrentVitality <= 19) {
            VitalityVolume.isVitality = true;
            VitalityVolume.CurrentVolume = CurrentVitality;
            VitalityVolume.SetStartVolume();
            VitalityVolume.ShowUpgradPoint();
        }
    }

    public void IncreaseVitality() {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        if (CurrentVitality > 18)
            return;
        // Same flow again; vitality's excess over 4 is also added straight onto the energy figure
        // shown.
        if (UserCareerPrefs.Gems >= Constants.Vitality_Cost[UserPrefs.vitality - 4]) {
            UserCareerPrefs.Gems -= Constants.Vitality_Cost[UserPrefs.vitality - 4];
            CurrentVitality++;
            UserPrefs.vitality = CurrentVitality;
            SetVitality();
            UserPrefs.Save();
            UserCareerPrefs.Save();
            Update_EvolveData();
        } else {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
        }
    }
    #endregion UI_Change_VITALITY
}

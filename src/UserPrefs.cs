/*
 * Keeps game progress, settings and stat values in static fields and stores them through
 * PreviewLabs.PlayerPrefs. Save first serializes the two Hashtables into the private temp and
 * dentemp strings, then writes every field plus those strings, sets the FirsTimeGameRun key and
 * flushes. Load reads everything back with the current values as fallbacks. Only if
 * FirsTimeGameRun reads true does it parse the strings back into the tables. SavePowerButtonsStats
 * and SaveQuest each write a single group of keys without calling Flush.
 */
using UnityEngine;
using System.Collections;

public class UserPrefs : MonoBehaviour
{
    public static int CurrentLevel;
    public static float CurrentLevelXP;

    /// <summary>
    /// Keyed by the strings "1", "2" and so on, and serialized by position. After a Load that
    /// rebuilds the table, every restored value is a string.
    /// </summary>
    public static Hashtable PlayerRecord = new Hashtable();
    public static Hashtable DenRecord = new Hashtable();
       public static bool FirstTimeGameRun;

    public static bool hasRated = false;
    public static bool isShadow = false;
    public static bool isBlood = true;
    public static int GameQuality = 0;
    public static bool FreeCamera = false;
    public static string QuestData = string.Empty;
    public static int QuestCompleted = 0;
    public static bool IsTutorialFinished;
    public static bool isMenuTutorialFinished;
    public static bool hasCub;
    public static bool isGrownCubUp;
   
    public static int ElectricAttack = 2;
    public static int PowerAttack = 2;
    public static int GameVolume = 18;
    public static int UpgradePoint;
    public static int Agility = 4;
    public static int dexterity = 4;
    public static int vitality = 4;
    public static int AttackPowerLevel = 1;
    /// <summary>
    /// Serialized buffers shared by Save, Load and the two converters. ConvertToString appends to
    /// them, and ConvertBackToHashTabel parses whatever Load placed here.
    /// </summary>
    static string temp = string.Empty;
    static string dentemp = string.Empty;
    public static bool isIgnoreAds = false;
    public static bool isUpsightConfigured;
    public static bool isAmazonBuild = false;
    public static void Save()
    {
        // Both buffers are cleared first because ConvertToString appends to them; without this, a
        // second Save would store the earlier entries twice.
        temp  =string.Empty;
        dentemp = string.Empty;
        ConvertToString();
        PreviewLabs.PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);
        PreviewLabs.PlayerPrefs.SetFloat("CurrentLevelXP", CurrentLevelXP);
        PreviewLabs.PlayerPrefs.SetString("QuestData", QuestData);
        PreviewLabs.PlayerPrefs.SetInt("QuestCompleted", QuestCompleted);
        PreviewLabs.PlayerPrefs.SetString("PlayerRecord", temp);
        PreviewLabs.PlayerPrefs.SetString("DenRecord", dentemp);
        PreviewLabs.PlayerPrefs.SetBool("IsTutorialFinished", IsTutorialFinished);
        PreviewLabs.PlayerPrefs.SetBool("isMenuTutorialFinished", isMenuTutorialFinished);
        PreviewLabs.PlayerPrefs.SetBool("isShadow", isShadow);
        PreviewLabs.PlayerPrefs.SetBool("isBlood", isBlood);
        PreviewLabs.PlayerPrefs.SetBool("hasRated", hasRated);
        PreviewLabs.PlayerPrefs.SetInt("GameQuality", GameQuality);
        PreviewLabs.PlayerPrefs.SetBool("FreeCamera", FreeCamera);
        PreviewLabs.PlayerPrefs.SetBool("hasCub",hasCub);
        PreviewLabs.PlayerPrefs.SetBool("isGrownCubUp", isGrownCubUp);
        PreviewLabs.PlayerPrefs.SetInt("GameVolume", GameVolume);
        PreviewLabs.PlayerPrefs.SetBool("isIgnoreAds", isIgnoreAds);
        PreviewLabs.PlayerPrefs.SetBool("isUpsightConfigured", isUpsightConfigured);
        PreviewLabs.PlayerPrefs.SetBool("isAmazonBuild", isAmazonBuild);
        PreviewLabs.PlayerPrefs.SetInt("UpgradePoint", UpgradePoint);
        PreviewLabs.PlayerPrefs.SetInt("Agility", Agility);
        PreviewLabs.PlayerPrefs.SetInt("dexterity", dexterity);
        PreviewLabs.PlayerPrefs.SetInt("vitality", vitality);
        PreviewLabs.PlayerPrefs.SetInt("ElectricAttack", ElectricAttack);
        PreviewLabs.PlayerPrefs.SetInt("PowerAttack", PowerAttack);
        // The first-run marker is only ever set to true, so after one Save, the next Load rebuilds
        // the tables.
        if (!PreviewLabs.PlayerPrefs.GetBool("FirsTimeGameRun"))
        {
            PreviewLabs.PlayerPrefs.SetBool("FirsTimeGameRun", true);
        }
      
            PreviewLabs.PlayerPrefs.Flush();
    }
    /// <summary>
    /// Writes only the two attack values, with no Flush after them.
    /// </summary>
    public static void SavePowerButtonsStats()
    {
        PreviewLabs.PlayerPrefs.SetInt("ElectricAttack", ElectricAttack);
        PreviewLabs.PlayerPrefs.SetInt("PowerAttack", PowerAttack);
    }

    public static void SaveQuest()
    {
        PreviewLabs.PlayerPrefs.SetString("QuestData", QuestData);
    }
    public static void Load()
    {
        CurrentLevel = PreviewLabs.PlayerPrefs.GetInt("CurrentLevel", CurrentLevel);
        CurrentLevelXP = float.Parse(PreviewLabs.PlayerPrefs.GetString("CurrentLevelXP", CurrentLevelXP.ToString()));
        temp =PreviewLabs.PlayerPrefs.GetString("PlayerRecord", temp);
        dentemp = PreviewLabs.PlayerPrefs.GetString("DenRecord", dentemp);
        ElectricAttack = PreviewLabs.PlayerPrefs.GetInt("ElectricAttack", ElectricAttack);
        PowerAttack = PreviewLabs.PlayerPrefs.GetInt("PowerAttack", PowerAttack);
        QuestData = PreviewLabs.PlayerPrefs.GetString("QuestData", QuestData);
        IsTutorialFinished = PreviewLabs.PlayerPrefs.GetBool("IsTutorialFinished", IsTutorialFinished);
        isMenuTutorialFinished = PreviewLabs.PlayerPrefs.GetBool("isMenuTutorialFinished", isMenuTutorialFinished);
        hasCub = PreviewLabs.PlayerPrefs.GetBool("hasCub",hasCub);
        isGrownCubUp = PreviewLabs.PlayerPrefs.GetBool("isGrownCubUp", isGrownCubUp);
        isShadow = PreviewLabs.PlayerPrefs.GetBool("isShadow", isShadow);
        // Unlike the other reads, isBlood falls back to the literal true rather than to the field;
        // this matches its initializer.
        isBlood = PreviewLabs.PlayerPrefs.GetBool("isBlood", true);
        GameQuality = PreviewLabs.PlayerPrefs.GetInt("GameQuality", GameQuality);
        QuestCompleted = PreviewLabs.PlayerPrefs.GetInt("QuestCompleted", QuestCompleted);
        FreeCamera = PreviewLabs.PlayerPrefs.GetBool("FreeCamera", FreeCamera);
        GameVolume = PreviewLabs.PlayerPrefs.GetInt("GameVolume", GameVolume);
        FirstTimeGameRun = PreviewLabs.PlayerPrefs.GetBool("FirsTimeGameRun");
        hasRated = PreviewLabs.PlayerPrefs.GetBool("hasRated", hasRated);
        isIgnoreAds = PreviewLabs.PlayerPrefs.GetBool("isIgnoreAds", isIgnoreAds);
        isUpsightConfigured = PreviewLabs.PlayerPrefs.GetBool("isUpsightConfigured", isUpsightConfigured);
        isAmazonBuild = PreviewLabs.PlayerPrefs.GetBool("isAmazonBuild", isAmazonBuild);
        UpgradePoint = PreviewLabs.PlayerPrefs.GetInt("UpgradePoint", UpgradePoint);
        Agility = PreviewLabs.PlayerPrefs.GetInt("Agility", Agility);
        dexterity = PreviewLabs.PlayerPrefs.GetInt("dexterity", dexterity);
        vitality = PreviewLabs.PlayerPrefs.GetInt("vitality", vitality);
        // The tables are rebuilt only when the stored first-run marker, which Save sets, reads
        // true.
        if (FirstTimeGameRun)
        {
            ConvertBackToHashTabel();
        }

    }
    /// <summary>
    /// Walks positions 1 to Count and emits each key that is present as "n+value_"; for example,
    /// {"1":"a","2":"b"} becomes "1+a_2+b_". Only keys "1" through Count are looked up, so with
    /// Count 2 and keys "1" and "3", the entry "3" is left out. A key that is missing gives null
    /// from the Hashtable indexer and is skipped.
    /// </summary>
    static void ConvertToString()
    {
        string key;
        for (int i = 0; i < PlayerRecord.Count; i++)
        {
            if (PlayerRecord[string.Empty + (i + 1)]!=null)
            {
                key = string.Empty + (i + 1);
                temp = temp + (i + 1) + "+" + PlayerRecord[key] + "_";
            }
        }
        for (int i = 0; i < DenRecord.Count; i++)
        {
            if (DenRecord[string.Empty + (i + 1)] != null)
            {
                key = string.Empty + (i + 1);
                dentemp = dentemp + (i + 1) + "+" + DenRecord[key] + "_";
            }
        }
    }
    /// <summary>
    /// Reverses ConvertToString. Splitting "1+a_2+b_" on '_' gives "1+a", "2+b" and a trailing
    /// empty element, which is skipped. Each remaining element is split on '+' into key and value
    /// pairs. A value containing '+' or '_' would split differently, so stored values must avoid
    /// both characters.
    /// </summary>
    static void ConvertBackToHashTabel()
    {
        string[] elements = temp.Split('_');
        foreach (string element in elements)
        {
            if (element != string.Empty)
            {
                string[] Subelements = element.Split('+');
                for (int i = 0; i < Subelements.Length; i += 2)
                {
                 
                    // A key that is already in the table keeps its in-memory value, and the stored
                    // duplicate is ignored, so Add never sees an existing key.
                    if (!PlayerRecord.ContainsKey(Subelements[i]))
                    {
                        PlayerRecord.Add(Subelements[i], Subelements[i + 1]); 
                    }
                }
            }
        }
        // The den buffer is parsed into DenRecord the same way.
        string[] Delements = dentemp.Split('_');
        foreach (string element in Delements)
        {
            if (element != string.Empty)
            {
                string[] Subelements = element.Split('+');
                for (int i = 0; i < Subelements.Length; i += 2)
                {
                   
                    if (!DenRecord.ContainsKey(Subelements[i]))
                    {
                        DenRecord.Add(Subelements[i], Subelements[i + 1]);
                    }
                }
            }
        }
    }
}

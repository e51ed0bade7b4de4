/*
 * Spawns the chosen dog and the rest of its pride when gameplay starts, and keeps the pride's
 * records in a Hashtable saved through UserPrefs. Each record is a pipe-separated string
 * "ID|Name|Gender|position|tint" under the keys "1", "2" and "3", with "1" holding the player. On
 * a first run, or with no slot "1", a fresh player record is built and saved; otherwise LoadRecord
 * rebuilds the player and up to two partners. Start then sets up quests, game state and cubs, and
 * fills the Pride list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
// This script is used manage data of the selected player, to save and load player data and pride
public class PlyerSaveData : MonoBehaviour {
    public Transform PlayerStartPosition;
    public GameObject AllAnimals;
    public string RecordString;
    private GameObject temp;
    /// <summary>
    /// Keys are counting strings starting at "1", and SaveUnit and LoadRecord both look records up
    /// by them.
    /// </summary>
    public Hashtable PlayerRecord = new Hashtable();
    /// <summary>
    /// Created with new rather than taken from an object. It holds only the generated key until the
    /// spawned player's Controller replaces it.
    /// </summary>
    private Controller tempClass = new Controller();
    private int count;
    private string Name;
    private string ID;
    public List<GameObject> Pride;

    // Use this for initialization
    void Start() {
        // Prefs must be loaded before FirstTimeGameRun is read. The managers called further down
        // also read values loaded here. A save made before any pride was recorded has no slot "1".
        UserPrefs.Load();
        if (!UserPrefs.FirstTimeGameRun || UserPrefs.PlayerRecord["1"] == null) {
            Name = Constants.Main_Lion_Names[0];
            // count is the table size before adding, so on an empty table the player lands under
            // key "1".
            count = PlayerRecord.Count;
            // SelectedPlayerID 0, 1 and 2 each pick their own prefab and a name from Lion_Names.
            if (UserCareerPrefs.SelectedPlayerID == 2)
            {
                temp = (GameObject)Instantiate(Resources.Load("Prefabs/Player_German_Dog"), PlayerStartPosition.position, Quaternion.identity);
                temp.gameObject.name = Constants.Lion_Names[3];
                }
            if (UserCareerPrefs.SelectedPlayerID == 1)
            {
                temp = (GameObject)Instantiate(Resources.Load("Prefabs/Player_Sheep_Dog"), PlayerStartPosition.position, Quaternion.identity);
                temp.gameObject.name = Constants.Lion_Names[2];
            }
            if (UserCareerPrefs.SelectedPlayerID == 0)
            {
                temp = (GameObject)Instantiate(Resources.Load("Prefabs/Player_Dalmation_Dog"), PlayerStartPosition.position, Quaternion.identity);
                temp.gameObject.name = Constants.Lion_Names[1];
            }
            // The ID is the base name plus a number from 1 to 14, because integer Random.Range
            // excludes its upper bound.
            ID = Name + Random.Range(1, 15);
            tempClass.DataKey = ID;
            // The tint field is left empty, and the position is written in Vector3.ToString's
            // format.
            RecordString = ID + "|" + Name + "|M|" + PlayerStartPosition.position.ToString() + "|";
            PlayerRecord.Add((++count).ToString(), RecordString);
            SaveRecord();
            tempClass = temp.GetComponent<Controller>();
            tempClass.Data = RecordString;
            tempClass.SetData();
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = temp.transform.FindChild("FollowTarget").transform;
        } else {
            LoadRecord();
        }
        SingletonForScripts<QuestManager>.Instance.setQuest();
        SingletonForScripts<GameManager>.Instance.LoadDataAfterUserPrefLoad();
        AllAnimals.SetActive(true);
        SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        SingletonForScripts<UIReferenceManager>.Instance.HideHud();
        // The HUD hidden below comes back, and the tutorial starts, one second later.
        StartCoroutine(startTutorialWithdelay());
            // From CurrentLevel 6 on, a cub not yet grown becomes an adult male partner; otherwise
            // any cub spawns in the cub area.
            if (UserPrefs.CurrentLevel >= 6 && UserPrefs.hasCub && !UserPrefs.isGrownCubUp) {
                ActiveCubAsPartner();
            } else {
                ActiveCub();
            }
        SingletonForScripts<QualitySetting>.Instance.Start();
        SingletonForScripts<GameManager>.Instance.SetGameState(GameManager.GameState.GamePlay);
        // Runs last so that partners spawned above are included in the list.
        SetPride();
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Start");
    }

    private IEnumerator startTutorialWithdelay() {
        yield return new WaitForSeconds(1);
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
        // Needs an object tagged TutorialManager in the scene at that moment.
        GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().Tutorial_Start();
    }

    //Save Player Parameters
    public void SaveUnit(string ID, string Name, string Gender, Vector3 StartPosition, string tintColor) {
        Debug.Log("Start position is : " + StartPosition);
        // The scan covers keys 1 to Count, and a new record takes key Count+1; with "1" and "2"
        // stored, a new unit is saved as "3".
        count = PlayerRecord.Count;
        RecordString = ID + "|" + Name + "|" + Gender + "|" + StartPosition.ToString() + "|" + tintColor;
        for (int i = 0; i < count; i++) {
            // An existing record with this same ID is overwritten in place. Otherwise a new key
            // Count+1 is appended.
            if ((PlayerRecord[("" + (i + 1))] != null) && PlayerRecord[("" + (i + 1))].ToString().Split('|')[0] == ID) {
                Debug.Log("This id is there : " + ID);
                PlayerRecord[("" + (i + 1))] = RecordString;
                SaveRecord();
                return;
            }

        }
        count += 1;
        PlayerRecord.Add(count.ToString(), RecordString);
        // Logs an analytics event carrying the new pride size.
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Pride " + count);
        SaveRecord();
    }

    public void ActiveCub() {
        if (UserPrefs.hasCub) {
            Instantiate(Resources.Load("WolfPrefabsRagdoll/Cub"), GameObject.Find("Cub Area").transform.position, Quaternion.identity);
        }
    }

    public void ActiveCubAsPartner() {
        // Both flags are flipped and saved, so the cub becomes a partner once and is not spawned
        // as a cub on later starts.
        UserPrefs.hasCub = false;
        UserPrefs.isGrownCubUp = true;
        // Spawned 15 units along x and -15 along z from the player. Its random name from
        // Lion_Names goes on both its Controller and its object.
        GameObject male = (GameObject)Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfMalePartner"), GameObject.FindWithTag("Player").transform.position + new Vector3(15f, 0f, -15f), Quaternion.identity);
        male.GetComponent<Controller>().Name = Constants.Lion_Names[Random.Range(0, Constants.Lion_Names.Length)];
        male.gameObject.name = male.GetComponent<Controller>().Name;
        UserPrefs.Save();
    }

    //Save Whole Player Record (Pride) To Local PlayerPrefs
    public void SaveRecord() {
        // Records are saved in every mode.
            UserPrefs.PlayerRecord = PlayerRecord;
            UserPrefs.Save();
    }

    //Load Saved Record from Local PlayerPrefs
    public void LoadRecord() {
        UserPrefs.Load();
        PlayerRecord = new Hashtable();
        PlayerRecord = UserPrefs.PlayerRecord;
        // Slot "1" must exist and is spawned as the player at the start position. Slots "2" and
        // "3" are optional partners whose third field, the gender, picks the male or female
        // prefab.
        for (int i = 0; i < 3; i++) {
            if (i == 0) {
                if (UserCareerPrefs.SelectedPlayerID == 2)
                {
                    temp = (GameObject)Instantiate(Resources.Load("Prefabs/Player_German_Dog"), PlayerStartPosition.position, Quaternion.identity);
                    temp.gameObject.name = Constants.Lion_Names[3];
                }
                if (UserCareerPrefs.SelectedPlayerID == 1)
                {
                    temp = (GameObject)Instantiate(Resources.Load("Prefabs/Player_Sheep_Dog"), PlayerStartPosition.position, Quaternion.identity);
                    temp.gameObject.name = Constants.Lion_Names[2];
                }
                if (UserCareerPrefs.SelectedPlayerID == 0)
                {
                    temp = (GameObject)Instantiate(Resources.Load("Prefabs/Player_Dalmation_Dog"), PlayerStartPosition.position, Quaternion.identity);
                    temp.gameObject.name = Constants.Lion_Names[1];
                }
                tempClass = temp.GetComponent<Controller>();
                // DataKey is the ID before the first pipe, and Data is the whole record for
                // SetData.
                tempClass.DataKey = PlayerRecord[("" + (i + 1))].ToString().Split('|')[0];
                tempClass.Data = PlayerRecord[("" + (i + 1))].ToString();
                tempClass.SetData();
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = temp.transform.FindChild("FollowTarget").transform;
            } else {
                if (PlayerRecord[("" + (i + 1))] == null)
                    continue;
                if (PlayerRecord[("" + (i + 1))].ToString().Split('|')[2] == "M") {
                    temp = (GameObject)Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfMalePartner"), Vector3.zero, Quaternion.identity);
                    tempClass = temp.GetComponent<Controller>();
                    tempClass.DataKey = PlayerRecord[("" + (i + 1))].ToString().Split('|')[0];
                    tempClass.Data = PlayerRecord[("" + (i + 1))].ToString();
                    tempClass.SetData();
                }
                if (PlayerRecord[("" + (i + 1))].ToString().Split('|')[2] == "F") {
                    temp = (GameObject)Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfFemalePartner"), Vector3.zero, Quaternion.identity);
                    tempClass = temp.GetComponent<Controller>();
                    tempClass.DataKey = PlayerRecord[("" + (i + 1))].ToString().Split('|')[0];
                    tempClass.Data = PlayerRecord[("" + (i + 1))].ToString();
                    tempClass.SetData();
                }
                // The NavMeshAgent is switched off and on after the record is applied, so the
                // agent restarts from the object's state after SetData.
                temp.GetComponent<NavMeshAgent>().enabled = false;
                temp.GetComponent<NavMeshAgent>().enabled = true;
            }

        }
    }

    public void SetPride() {
        // Rebuilt from scratch on each call: the Player-tagged object first, then every
        // PlayerPartner-tagged object present at that moment.
        Pride = new List<GameObject>();
        Pride.Add(GameObject.FindWithTag("Player"));
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("PlayerPartner")) {
            Pride.Add(item);
        }
    }
}

/*
 * Keeps three quest chains (tasks, kills and eats), and only the head entry of each chain ever
 * moves. setQuest must run first: it copies the static tables into the working lists, starting
 * from the saved index, so before it runs the lists are empty and every check does nothing. Each
 * check method lowers its head's count when the name matches, then passes the list to CountQuest.
 * CountQuest retires a head that has reached zero, pays its prize through the scene's
 * LevelManager, and rewrites the saved progress after every counted step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quests of the mission panel: tasks, kills and eats. Only the first quest of each list counts;
/// when it is done its Prize is paid as XP and the next one takes its place. Progress is kept in
/// UserPrefs.QuestData as "task,left,kill,left,eat,left" (quest index and count still to do).
/// </summary>
public class QuestManager : SingletonForScripts<QuestManager>
{
    [Serializable]
    public class TaskQuest
    {
        public string Task;
        public string Detail;
        public int Prize;
        public int Number;
    }

    [Serializable]
    public class KillQuest
    {
        public string ObjectName;
        public string Detail;
        public int Prize;
        public int killNumberOfObject;
    }

    [Serializable]
    public class EatQuest
    {
        public string Food;
        public string Detail;
        public int Prize;
        public int EatNumber;
    }

    /// <summary>
    /// The order of each table is the quest order, and the index saved in QuestData points into it,
    /// so reordering or inserting entries shifts what a saved game resumes on.
    /// </summary>
    static TaskQuest[] Tasks =
    {
        new TaskQuest { Task = "Lion", Detail = "Get a rival to join your pack", Prize = 100, Number = 1 },
        new TaskQuest { Task = "FindPowerAtack", Detail = "Find a Power Attack", Prize = 50, Number = 1 },
        new TaskQuest { Task = "PowerAttack", Detail = "Use a Power Attack", Prize = 50, Number = 1 },
        new TaskQuest { Task = "FindElectricAtack", Detail = "Find an Electric Attack", Prize = 50, Number = 1 },
        new TaskQuest { Task = "ElectricAttack", Detail = "Use an Electric Attack", Prize = 50, Number = 1 },
        new TaskQuest { Task = "Bones", Detail = "Dig up 2 bones", Prize = 80, Number = 2 },
        new TaskQuest { Task = "Bag", Detail = "Recover a bag", Prize = 80, Number = 1 },
        new TaskQuest { Task = "ElephantGraveyard", Detail = "Cross the graveyard", Prize = 60, Number = 1 },
        new TaskQuest { Task = "Mate", Detail = "Raise a cub", Prize = 150, Number = 1 }
    };

    static KillQuest[] Kills =
    {
        new KillQuest { ObjectName = "Cat", Detail = "Chase down 2 cats", Prize = 60, killNumberOfObject = 2 },
        new KillQuest { ObjectName = "BullDog", Detail = "Defeat a bull dog", Prize = 80, killNumberOfObject = 1 },
        new KillQuest { ObjectName = "Dalmatian", Detail = "Defeat 2 dalmatians", Prize = 100, killNumberOfObject = 2 },
        new KillQuest { ObjectName = "GermanShephard", Detail = "Defeat a german shepherd", Prize = 120, killNumberOfObject = 1 }
    };

    static EatQuest[] Eats =
    {
        new EatQuest { Food = "Milk", Detail = "Drink a bowl of milk", Prize = 40, EatNumber = 1 },
        new EatQuest { Food = "Meat", Detail = "Eat 2 meat bowls", Prize = 60, EatNumber = 2 },
        new EatQuest { Food = "Food", Detail = "Eat 3 meals", Prize = 80, EatNumber = 3 }
    };

    /// <summary>
    /// The working lists hold fresh objects built by setQuest, so lowering a count here never
    /// touches the static tables.
    /// </summary>
    public List<TaskQuest> TaskObj = new List<TaskQuest>();
    public List<KillQuest> KillObjects = new List<KillQuest>();
    public List<EatQuest> EatObj = new List<EatQuest>();

    /// <summary>
    /// Builds the lists from the tables, resuming from the saved progress.
    /// </summary>
    public void setQuest()
    {
        // With nothing saved, each chain starts at index 0 with its full count, which is the same
        // as the string "0,1,0,2,0,1".
        int[] progress = new int[] { 0, Tasks[0].Number, 0, Kills[0].killNumberOfObject, 0, Eats[0].EatNumber };
        if (UserPrefs.QuestData != string.Empty)
        {
            // A saved string that is not six comma-separated integers makes int.Parse or the
            // indexing below throw.
            progress = Array.ConvertAll(UserPrefs.QuestData.Split(','), int.Parse);
        }
        TaskObj.Clear();
        KillObjects.Clear();
        EatObj.Clear();
        // Only the resumed entry takes the saved count; later ones take their full count. An index
        // equal to the table length leaves the list empty, so that chain is finished. For example,
        // "5,1,…" gives Bones with 1 of 2 left, then Bag, ElephantGraveyard and Mate.
        for (int i = progress[0]; i < Tasks.Length; i++)
            TaskObj.Add(new TaskQuest { Task = Tasks[i].Task, Detail = Tasks[i].Detail, Prize = Tasks[i].Prize, Number = i == progress[0] ? progress[1] : Tasks[i].Number });
        for (int i = progress[2]; i < Kills.Length; i++)
            KillObjects.Add(new KillQuest { ObjectName = Kills[i].ObjectName, Detail = Kills[i].Detail, Prize = Kills[i].Prize, killNumberOfObject = i == progress[2] ? progress[3] : Kills[i].killNumberOfObject });
        for (int i = progress[4]; i < Eats.Length; i++)
            EatObj.Add(new EatQuest { Food = Eats[i].Food, Detail = Eats[i].Detail, Prize = Eats[i].Prize, EatNumber = i == progress[4] ? progress[5] : Eats[i].EatNumber });
    }

    public void TaskQuestCheck(string task)
    {
        if (TaskObj.Count > 0 && TaskObj[0].Task == task)
        {
            TaskObj[0].Number--;
            CountQuest(TaskObj, TaskObj[0].Number, TaskObj[0].Prize);
        }
    }

    public void KillQuestCheck(string objectName)
    {
        // Contains, not equality, so an instance name such as "Cat(Clone)" still counts for the
        // "Cat" quest.
        if (KillObjects.Count > 0 && objectName.Contains(KillObjects[0].ObjectName))
        {
            KillObjects[0].killNumberOfObject--;
            CountQuest(KillObjects, KillObjects[0].killNumberOfObject, KillObjects[0].Prize);
        }
    }

    public void EatQuestCheck(string food)
    {
        if (EatObj.Count > 0 && EatObj[0].Food == food)
        {
            EatObj[0].EatNumber--;
            CountQuest(EatObj, EatObj[0].EatNumber, EatObj[0].Prize);
        }
    }

    /// <summary>
    /// A finished first quest pays its prize and makes way for the next; the progress is saved.
    /// </summary>
    void CountQuest(IList quests, int left, int prize)
    {
        // At zero the head is removed and the next table entry becomes the active quest with its
        // full count.
        if (left <= 0)
        {
            quests.RemoveAt(0);
            UserPrefs.QuestCompleted++;
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("QuestComplete");
            // Needs an object tagged LevelManager in the current scene to pay the prize.
            GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().IncreaseInXp(prize);
        }
        // Entries leave only from the front, so the current index is the table length minus what
        // remains. For example, once Bones is done, 3 tasks remain, 9 − 3 = 6 and Bag's 1 is
        // saved. An empty list saves its length and 0, which setQuest rebuilds as an empty list.
        UserPrefs.QuestData = string.Join(",", Tasks.Length - TaskObj.Count, TaskObj.Count > 0 ? TaskObj[0].Number : 0,
            Kills.Length - KillObjects.Count, KillObjects.Count > 0 ? KillObjects[0].killNumberOfObject : 0,
            Eats.Length - EatObj.Count, EatObj.Count > 0 ? EatObj[0].EatNumber : 0);
        UserPrefs.Save();
    }
}

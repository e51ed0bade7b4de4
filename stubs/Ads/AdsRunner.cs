// Stand-in for the ad services' own clock (MoPub and Unity Ads answer later, not inside the call): a
// hidden behaviour, made on first need and kept across scenes, that runs each pending action once its
// time of real (unscaled) play has come.
using System.Collections.Generic;
using UnityEngine;

internal class AdsRunner : MonoBehaviour
{
    static AdsRunner runner;
    List<float> dueTimes = new List<float>();
    List<System.Action> actions = new List<System.Action>();

    public static void After(float seconds, System.Action action)
    {
        if (runner == null)
        {
            GameObject runnerObject = new GameObject("AdsRunner");
            Object.DontDestroyOnLoad(runnerObject);
            runner = runnerObject.AddComponent<AdsRunner>();
        }
        runner.dueTimes.Add(Time.realtimeSinceStartup + seconds);
        runner.actions.Add(action);
    }

    void Update()
    {
        for (int i = 0; i < dueTimes.Count; i++)
        {
            if (Time.realtimeSinceStartup >= dueTimes[i])
            {
                System.Action action = actions[i];
                dueTimes.RemoveAt(i);
                actions.RemoveAt(i);
                i--;
                action();
            }
        }
    }
}

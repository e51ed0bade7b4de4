// Test helpers: a fresh install of the game, started at its menu with the example's scenes and
// prefabs, and the player's ways into a level.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

    // No saves, and the statics of the game and of the stand-ins as a new process has them: the
    // first call keeps their start values, and collections come back empty.
    public static void Fresh()
    {
        EngineHost.Reset();
        PreviewLabs.PlayerPrefs.DeleteAll();
        PreviewLabs.CareerPrefs.DeleteAll();
        foreach (Type t in new[] { typeof(UserPrefs), typeof(UserCareerPrefs), typeof(Constants), typeof(MoPubManager),
            typeof(UnityEngine.Advertisements.Advertisement), typeof(GameAnalyticsSDK.GameAnalytics), typeof(PlayhavenManager),
            typeof(GoogleIABManager), typeof(CrossPlatformInputManager) })
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly)
                {
                    continue;
                }
                if (!initial.ContainsKey(f))
                {
                    initial[f] = f.GetValue(null);
                }
                object value = initial[f];
                bool collection = value is System.Collections.ICollection && !(value is Array);
                f.SetValue(null, collection ? Activator.CreateInstance(f.FieldType) : value);
            }
        }
        Host.Start();
    }

    // The menu after the splash.
    public static void Menu()
    {
        Fresh();
        Touches.Wait(6.1f);
    }

    // Career level n (1-based, unlocked up to it) with the first dog, the briefing closed.
    public static void Career(int level = 1, bool tutorialDone = true)
    {
        Menu();
        UserCareerPrefs.CurrentGameLevel = level - 1;
        UserCareerPrefs.IsTutorialFinished = tutorialDone;
        UserCareerPrefs.Save();
        Level(true, level);
    }

    // Free mode with the first dog.
    public static void Free()
    {
        Menu();
        UserCareerPrefs.IsTutorialFinished = true;
        UserPrefs.IsTutorialFinished = true;
        UserPrefs.isMenuTutorialFinished = true;
        Level(false);
    }

    // From the main menu into a level with the first dog: in career, level n with its briefing closed.
    public static void Level(bool career, int level = 1)
    {
        Touches.Tap("Play");
        Touches.Tap(career ? "CareerMode" : "FreeMode");
        if (career)
        {
            Touches.Tap(level.ToString());
        }
        Touches.Tap("Card1/Play");
        Touches.Wait(1.2f);
        if (career)
        {
            Touches.Tap("Ok");
        }
    }

    // From a level back to the main menu, past the splash.
    public static void Home()
    {
        Touches.Tap("Menu");
        Touches.Tap("Home");
        Touches.Wait(6.1f);
    }

    public static GameObject Find(string path)
    {
        return Touches.Find(path, true);
    }

    public static T Get<T>(string path) where T : Component
    {
        return Touches.Find(path, true).GetComponent<T>();
    }

    public static Controller Dog()
    {
        return GameObject.FindWithTag("Player").GetComponent<Controller>();
    }

    public static PlayerCollisionSystem Senses()
    {
        return GameObject.FindWithTag("Player").GetComponent<PlayerCollisionSystem>();
    }

    public static bool Shown(string button)
    {
        return SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance(button) != null
            && SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance(button).activeSelf;
    }

    public static GameObject PopUp()
    {
        return GameObject.FindWithTag("PopUp");
    }

    // No script callback threw.
    public static void Clean()
    {
        Assert.Empty(EngineHost.Exceptions);
    }
}

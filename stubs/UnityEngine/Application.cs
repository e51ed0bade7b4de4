// Stand-in for the Unity engine's static services (UnityEngine): Application, Screen, QualitySettings, Debug, Random, Resources.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

        /// <summary>
        /// This stub records the URL in a list instead of opening it the way Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            EngineHost.OpenedURLs.Add(url);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, where Unity reports the actual screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class QualitySettings
    {
        public static int GetQualityLevel()
        {
            return Engine.QualityLevel;
        }

        /// <summary>
        /// applyExpensiveChanges is ignored in this stub.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            Engine.QualityLevel = index;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        public static void InitState(int seed)
        {
            Engine.Random = new System.Random(seed);
        }

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return min < max ? Engine.Random.Next(min, max) : min;
        }

        // Both ends are included.
        public static float Range(float min, float max)
        {
            return min + (float)(Engine.Random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
        }
    }

    public static class Resources
    {
        // The registered template, which lives in no scene, or null.
        public static Object Load(string path)
        {
            return Engine.Prefabs.TryGetValue(path, out GameObject template) ? template : null;
        }
    }
}

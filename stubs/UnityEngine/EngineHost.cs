// Stand-in for the Unity engine's host side (UnityEngine): what the player, the editor and the device would do — reset, scenes, prefabs, the clock and input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitRequested;
        public static List<Exception> Exceptions = new List<Exception>();
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "dog-simulator");

        // Destroys every object and forgets scenes, prefabs and all pending work; the clock, input and settings start over.
        public static void Reset()
        {
            Engine.Reset();
            OpenedURLs.Clear();
            QuitRequested = false;
            Exceptions.Clear();
        }

        public static void RegisterScene(int index, Action build)
        {
            Engine.Scenes[index] = build;
        }

        // Runs build at once; every object it makes is an inert template that Resources.Load(path) returns.
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.Prefabs[path] = Engine.BuildTemplate(build);
        }

        public static void LoadScene(int index)
        {
            Engine.LoadScene(index);
        }

        // Runs ceil(seconds / FrameTime) frames, at least one.
        public static void Step(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / 0.02 - 1e-4));
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }

        public static void PressKey(KeyCode key)
        {
            Engine.KeysPending.Add(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                Engine.MouseButtons.Add(button);
            }
            else
            {
                Engine.MouseButtons.Remove(button);
            }
        }

        public static void SetMousePosition(Vector3 position)
        {
            Engine.MousePosition = position;
        }
    }
}

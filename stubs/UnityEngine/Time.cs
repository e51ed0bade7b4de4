// Stand-in for the Unity engine's Time (UnityEngine): the clock that EngineHost.Step advances.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.Time; } }

        public static float deltaTime { get { return Engine.DeltaTime; } }

        public static float timeScale
        {
            get { return Engine.TimeScale; }
            set { Engine.TimeScale = value; }
        }

        public static int frameCount { get { return Engine.FrameCount; } }

        // Unscaled: each frame adds EngineHost.FrameTime.
        public static float realtimeSinceStartup { get { return Engine.FrameCount * EngineHost.FrameTime; } }
    }
}

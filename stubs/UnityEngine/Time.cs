// Stand-in for Unity's UnityEngine.Time (the engine can't be had here): game time moves on by
// EngineLoop's fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        static float now, unscaledNow;

        public static float timeScale { get; set; } = 1f;

        public static float time { get { return now; } }

        public static float unscaledTime { get { return unscaledNow; } }

        public static float deltaTime { get { return EngineLoop.FrameStep * timeScale; } }

        public static float unscaledDeltaTime { get { return EngineLoop.FrameStep; } }

        public static float realtimeSinceStartup { get { return unscaledNow; } }

        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            now += step * timeScale;
            unscaledNow += step;
        }
    }
}

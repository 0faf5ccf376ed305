// Stand-in for UnityEngine.Time: the player's own clock. Each frame lasts 1/targetFrameRate seconds
// (1/30 when none is set), so a run is the same every time.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get { return unscaledDeltaTime * scale; } }
        public static float unscaledDeltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }

        internal static void NextFrame()
        {
            time += deltaTime;
            realtimeSinceStartup += unscaledDeltaTime;
            frameCount++;
        }

        internal static void Reset() { time = realtimeSinceStartup = 0; frameCount = 0; scale = 1f; }
    }
}

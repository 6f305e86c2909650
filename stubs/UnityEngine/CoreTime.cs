// Stand-in for the Unity engine (UnityEngine): Time, advanced by the frame loop in fixed 1/60 s steps scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 60f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Step;
        public static float unscaledDeltaTime { get; internal set; } = Step;
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Step;
            deltaTime = Step * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // This steps by a fixed 1/60 s, not by the real clock as in Unity.
            realtimeSinceStartup += Step;
        }

        internal static void Reset()
        {
            time = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            deltaTime = unscaledDeltaTime = Step;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}

// Stand-in for the Unity engine: the frame clock, advanced by Engine.Tick.
namespace UnityEngine
{
    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch sClock = System.Diagnostics.Stopwatch.StartNew();

        public static float time { get; private set; }

        static float sDeltaTime;

        /// <summary>The frame's seconds; within FixedUpdate the fixed step's, as Unity gives it there.</summary>
        public static float deltaTime { get { return InFixedStep ? fixedDeltaTime : sDeltaTime; } private set { sDeltaTime = value; } }

        internal static bool InFixedStep;

        public static float unscaledDeltaTime { get; private set; }

        public static float smoothDeltaTime { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        static int frameCount { get; set; }

        public static float realtimeSinceStartup { get { return (float)sClock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
            time += deltaTime;
            frameCount++;
        }
    }
}

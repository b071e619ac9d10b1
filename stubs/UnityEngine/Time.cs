// Stand-in for Unity's Time: advanced by Engine.Step; deltaTime and time follow timeScale, realtimeSinceStartup sums the unscaled steps.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        internal static int frameCount { get; set; }
        public static float timeScale { get; set; } = 1f;
        internal const float fixedDeltaTime = 0.02f;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }
        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}

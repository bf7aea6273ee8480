// Stand-in for UnityEngine.Time (Unity engine): frame time advanced by EngineLoop.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; private set; }

        // The fixed time each EngineLoop.Step advances by (default 1/60 s).
        public static float captureDeltaTime { get; set; } = 1f / 60f;

        internal static void BeginFrame()
        {
            frameCount++;
            deltaTime = captureDeltaTime;
            time += deltaTime;
        }
    }
}

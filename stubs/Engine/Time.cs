// Stand-in for Unity's engine (UnityEngine): Time, advanced by EngineHost.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDelta, unscaledFrameDelta;
        internal static bool inFixedStep;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float unscaledDeltaTime => unscaledFrameDelta;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}

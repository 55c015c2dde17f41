// Stand-in for the Unity engine (UnityEngine.Time): game time advances by a fixed step each frame
// (PlayerLoop.FrameStep), so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }

        /// <summary>Unscaled game time: also advances by the fixed step, not by the wall clock.</summary>
        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = fixedTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}

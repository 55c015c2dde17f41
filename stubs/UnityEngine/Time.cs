// Stand-in for the Unity engine (UnityEngine.Time).
namespace UnityEngine
{
    public static class Time
    {
        public static float realtimeSinceStartup
        {
            get { return (float)System.Diagnostics.Stopwatch.GetTimestamp() / System.Diagnostics.Stopwatch.Frequency; }
        }
    }
}

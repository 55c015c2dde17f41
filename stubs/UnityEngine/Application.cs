// Stand-in for the Unity engine (UnityEngine.Application).
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>True while the player (stubs/Player or a test) runs the game.</summary>
        public static bool isPlaying;
    }
}

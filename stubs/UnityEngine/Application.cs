// Stand-in for the Unity engine (UnityEngine.Application).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>True while the player (stubs/Player or a test) runs the frame loop.</summary>
        public static bool isPlaying;

        /// <summary>The platform the game believes it runs on; the host may set it.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static int targetFrameRate = -1;

        /// <summary>The device's language; the host may set it.</summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        /// <summary>The StreamingAssets folder, beside the Resources folder.</summary>
        public static string streamingAssetsPath
        {
            get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Resources.Root)), "StreamingAssets"); }
        }

        /// <summary>Set by Quit; the host stops its loop when it sees it.</summary>
        public static bool quitRequested;

        /// <summary>URLs the game asked to open, in order (nothing is opened here).</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public enum RuntimePlatform { Android = 11 }

    public enum SystemLanguage
    {
        Chinese, English, French, German, Portuguese, Russian, Spanish, Thai, ChineseSimplified, ChineseTraditional
    }

    public enum ScreenOrientation { Portrait = 1 }

    public static class Screen
    {
        /// <summary>Pixels; the host may set them (a portrait phone by default).</summary>
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }
}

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

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        /// <summary>Pixels; the host may set them (a portrait phone by default).</summary>
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }
}

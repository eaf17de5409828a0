// Stand-in for Unity's UnityEngine.Application and the device-facing statics (the engine can't be
// had here): the platform is Android, so the scripts take a phone's paths; the data folder is
// GAME_DATA_DIR, else a folder under the system's temp folder; the device answers plainly.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
        Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
        Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26,
        Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34,
        Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41,
        Unknown = 42, Hungarian = 18
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return true; } }

        public static bool isPlaying { get { return true; } }

        public static string version { get; set; } = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0.0";

        public static string identifier { get { return "com.game.arena"; } }

        public static string bundleIdentifier { get { return identifier; } }

        public static string productName { get { return "Arena"; } }

        public static string unityVersion { get { return "5.6.0f3"; } }

        public static int targetFrameRate { get; set; } = 30;

        public static bool runInBackground { get; set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("GAME_SYSTEM_LANGUAGE");
                return lang != null && Enum.TryParse(lang, out SystemLanguage l) ? l : SystemLanguage.English;
            }
        }

        /// <summary>The stand-in's network is whatever the machine has: reachable.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string temporaryCachePath { get { return persistentDataPath; } }

        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>Set when a script asks to quit; the host ends its loop.</summary>
        public static bool quitRequested { get; private set; }

        public static void Quit() { quitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        public static void CaptureScreenshot(string filename) { Debug.Log("Application.CaptureScreenshot " + filename); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "device-" + Environment.MachineName; } }

        public static string deviceModel { get { return "Android phone"; } }

        public static string deviceName { get { return "phone"; } }

        public static string operatingSystem { get { return "Android OS 9"; } }

        public static int systemMemorySize { get { return 4096; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;

        public static float dpi { get { return 320f; } }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}

// Stand-in for Unity's UnityEngine.Application and the device-facing statics (the engine can't be
// had here): the platform is Android, so the scripts take a phone's paths; the data folder is
// GAME_DATA_DIR, else a folder under the system's temp folder; the device answers plainly.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34,
        ChineseSimplified = 40, ChineseTraditional = 41
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string version { get; set; } = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0.0";

        public static string identifier { get { return "com.game.arena"; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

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

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        public static void CaptureScreenshot(string filename) { Debug.Log("Application.CaptureScreenshot " + filename); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "device-" + Environment.MachineName; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;
    }
}

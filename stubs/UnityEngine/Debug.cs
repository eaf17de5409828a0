// Stand-in for Unity's UnityEngine.Debug (the engine can't be had here): the log goes to the
// standard error stream, as the player's log file would hold it.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Set to false to keep the log quiet (GAME_LOG=0 sets it so).</summary>
        public static bool Enabled = Environment.GetEnvironmentVariable("GAME_LOG") != "0";

        static void Write(string level, object message)
        {
            if (Enabled) Console.Error.WriteLine(level + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }

        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }
}

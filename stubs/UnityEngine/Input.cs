// Stand-in for Unity's UnityEngine.Input (the engine can't be had here): the phone's screen and keys
// are not touched, except by the host's commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Home = 278, Menu = 319, Mouse0 = 323 }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static int downFrame = -1;

        /// <summary>The host's "press": the key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            if (downFrame != Time.frameCount + 1) down.Clear();
            downFrame = Time.frameCount + 1;
            down.Add(key);
        }

        public static bool GetKeyDown(KeyCode key) { return downFrame == Time.frameCount && down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return false; }

        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

        public static bool GetMouseButton(int button) { return false; }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static int touchCount { get { return 0; } }

        public static bool multiTouchEnabled { get; set; }
    }
}

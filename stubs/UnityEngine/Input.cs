// Stand-in for Unity's UnityEngine.Input (the engine can't be had here): the phone's keys are not
// touched.
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return false; }
    }
}

// Stand-in for the Umeng analytics SDK's Umeng.Analytics (the SDK can't be had here): each call logs
// its event and sends nothing.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static void Start() { Debug.Log("Umeng.Analytics.Start"); }

        public static void SetLogEnabled(bool value) { }

        public static void Event(string eventId) { Debug.Log("Umeng event " + eventId); }
    }
}

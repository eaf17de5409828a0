// Stand-in for the Umeng game analytics SDK's Umeng.GA (the SDK can't be had here): each call logs
// its event and sends nothing.
using UnityEngine;

namespace Umeng
{
    public class GA : Analytics
    {
        public static void StartLevel(string level) { Debug.Log("Umeng level start " + level); }

        public static void FinishLevel(string level) { Debug.Log("Umeng level finish " + level); }

        public static void Buy(string item, int amount, double price) { Debug.Log("Umeng buy " + item + " x" + amount + " at " + price); }
    }
}

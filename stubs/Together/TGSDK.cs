// Stand-in for the Yomob ad SDK's Together.TGSDK (the SDK can't be had here): after a preload an ad
// is ready, and an ad that is shown reports, through the same callbacks the SDK calls, that it was
// shown, watched to the end, its reward earned and then closed.
using System;
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> PreloadAdSuccessCallback, PreloadAdFailedCallback, CPAdLoadedCallback, VideoAdLoadedCallback;
        public static Action<string> AdShowSuccessCallback, AdShowFailedCallback, AdCompleteCallback, AdCloseCallback, AdClickCallback;
        public static Action<string> AdRewardSuccessCallback, AdRewardFailedCallback;
        public static Action<string, string> BannerLoadedCallback, BannerClickCallback, BannerCloseCallback;
        public static Action<string, string, string> BannerFailedCallback;

        static bool loaded;

        public static void Initialize(string appId) { Debug.Log("TGSDK.Initialize " + appId); }

        public static void SetDebugModel(bool debug) { Debug.Log("TGSDK.SetDebugModel " + debug); }

        public static void PreloadAd()
        {
            loaded = true;
            Raise(PreloadAdSuccessCallback, string.Empty);
            Raise(CPAdLoadedCallback, string.Empty);
            Raise(VideoAdLoadedCallback, string.Empty);
        }

        public static bool CouldShowAd(string scene) { return loaded; }

        public static void ShowAd(string scene)
        {
            if (!loaded)
            {
                Raise(AdShowFailedCallback, "no ad loaded");
                return;
            }
            Raise(AdShowSuccessCallback, scene);
            Raise(AdCompleteCallback, scene);
            Raise(AdRewardSuccessCallback, scene);
            Raise(AdCloseCallback, scene);
        }

        public static void ShowTestView(string scene) { Debug.Log("TGSDK.ShowTestView " + scene); }

        static void Raise(Action<string> callback, string arg)
        {
            if (callback != null) callback(arg);
        }
    }
}

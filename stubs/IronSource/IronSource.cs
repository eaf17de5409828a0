// Stand-in for the IronSource ad SDK's IronSource, IronSourceEvents, IronSourcePlacement and banner
// types (the SDK can't be had here): a rewarded video and an interstitial are always ready; a shown
// video reports through IronSourceEvents, as the SDK does, that its reward was earned; the rest logs.
using System;
using UnityEngine;

public class IronSource
{
    static readonly IronSource agent = new IronSource();

    public static IronSource Agent { get { return agent; } }

    public void init(string appKey) { Debug.Log("IronSource.init " + appKey); }

    public void onApplicationPause(bool isPaused) { Debug.Log("IronSource.onApplicationPause " + isPaused); }

    public void setConsent(bool consent) { Debug.Log("IronSource.setConsent " + consent); }

    public bool isRewardedVideoAvailable() { return true; }

    public void showRewardedVideo()
    {
        Debug.Log("IronSource.showRewardedVideo");
        IronSourceEvents.Rewarded(new IronSourcePlacement("DefaultRewardedVideo", "Virtual Item", 1));
    }

    public void loadInterstitial() { }

    public bool isInterstitialReady() { return true; }

    public void showInterstitial() { Debug.Log("IronSource.showInterstitial"); }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position) { Debug.Log("IronSource.loadBanner " + position); }

    public void destroyBanner() { Debug.Log("IronSource.destroyBanner"); }
}

public static class IronSourceEvents
{
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    internal static void Rewarded(IronSourcePlacement placement)
    {
        if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement);
    }
}

public class IronSourcePlacement
{
    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount) { }
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition { BOTTOM = 2 }

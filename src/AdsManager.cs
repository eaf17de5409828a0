using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's ad logic: the rewarded ("login") video, interstitials ("insert screens") after games
/// and banners, over ironSource, or Yomob where GzAdManager picks it. A watched video's reward goes
/// to the panel on top of the UI stack, through its OnVideoAdComplete.
/// </summary>
public class AdsManager : Singleton<AdsManager>
{
    /// <summary>Where an ad is offered, as the ad reports name it.</summary>
    public enum AD_SENCE
    {
        SENCE_LOGIN_VIDEO = 1,
        SENCE_IMAGE = 2,
        SENCE_STORE_VIDEO = 3,
        SENCE_STORE_ByStore = 4,
        SENCE_ONLINE_RELIVE = 5,
        SENCE_OFFLINE_RELIVE = 6,
        SENCE_GIFTBOX_ONLINE_VIDEO = 7,
        SENCE_GIFTBOX_OFFLINE_VIDEO = 8,
        SENCE_GIFTBOX_5V5_VIDEO = 9,
        SENCE_ROYALE_RESULT_DOUBLE = 10,
    }

    /// <summary>The ad network ids the Java side knows.</summary>
    public const int CHANNEL_IRONSOURCE = 1;

    public const string IRONSOURCE_APP_KEY = "YOUR_IRONSOURCE_APP_KEY";

    /// <summary>Coins for a video watched on the free-ad panel (the panel shows the same 400).</summary>
    public const int FREE_AD_COINS = 400;

    // Interstitial pacing from the server's game config, where 0 keeps these.
    /// <summary>Seconds at least between two interstitials.</summary>
    public static int insertScreenInterval = 60;
    public static int insertScreenValidTime;
    public static int insertScreenAdOverTime;
    /// <summary>Games between two game-over interstitials (GzConfig's AD_INSERT_AD_OF_GAME_OVER_COUNT).</summary>
    public static int insertScreenIntervalNew = 3;

    public int curVideoChannel = CHANNEL_IRONSOURCE;
    public int curInsertChannel = CHANNEL_IRONSOURCE;
    public List<int> curVideoChannelList = new List<int> { CHANNEL_IRONSOURCE };

    /// <summary>Videos left on the free-ad panel in this session.</summary>
    public int curVideoNum = 5;

    int gamesSinceInsert;
    bool insertDue;
    float lastInsertTime = -10000f;

    /// <summary>In Awake, so a video shown by the call that makes the manager still pays its reward.</summary>
    void Awake()
    {
        GzAdManager.init();
        if (!GzAdManager.isYomobLogic())
        {
            IronSource.Agent.init(IRONSOURCE_APP_KEY);
            IronSource.Agent.loadInterstitial();
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= OnRewarded;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewarded;
        }
    }

    static void OnRewarded(IronSourcePlacement placement)
    {
        Singleton<AdsManager>.Instance.showLoginVideoComplete();
    }

    public bool loginVideoIsCanShow()
    {
        return GzAdManager.isCanShowVideo();
    }

    /// <summary>
    /// Shows the rewarded video; true when it started. byAdManager sends the call through
    /// GzAdManager, which picks the network and comes back here with false for ironSource.
    /// </summary>
    public bool showLoginVideo(bool byAdManager)
    {
        if (byAdManager)
        {
            return GzAdManager.showVideo();
        }
        if (!IronSource.Agent.isRewardedVideoAvailable())
        {
            return false;
        }
        IronSource.Agent.showRewardedVideo();
        return true;
    }

    /// <summary>The video was watched to its end: its reward goes to the panel on top.</summary>
    public void showLoginVideoComplete()
    {
        UIType top = UIManager.GetStackTopUIType();
        GzAdEventSta.Instance().SetAdVideoComplete(top.ToString());
        GameObject panel = UIManager.GetUI(top);
        if (panel == null)
        {
            return;
        }
        if (top == UIType.UI_FreeAd)
        {
            curVideoNum--;
            Singleton<UserDataManager>.Instance.CoinNum += FREE_AD_COINS;
            panel.SendMessage("videoComplete", SendMessageOptions.DontRequireReceiver);
            return;
        }
        panel.SendMessage("OnVideoAdComplete", SendMessageOptions.DontRequireReceiver);
    }

    public void showInsertScreen()
    {
        GzAdManager.showInsertScreen();
    }

    /// <summary>The ironSource interstitial; true when it was shown.</summary>
    public bool showInsertScreenOld()
    {
        if (!IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.loadInterstitial();
            return false;
        }
        IronSource.Agent.showInterstitial();
        IronSource.Agent.loadInterstitial();
        return true;
    }

    /// <summary>Counts a finished game; every insertScreenIntervalNew-th makes an interstitial due.</summary>
    public void endGameAndCheckInsert()
    {
        gamesSinceInsert++;
        if (gamesSinceInsert >= insertScreenIntervalNew)
        {
            gamesSinceInsert = 0;
            insertDue = true;
        }
    }

    /// <summary>
    /// On a return to the lobby (scene 2, after a game): the due interstitial, where the channel
    /// shows ads and the last one is at least insertScreenInterval seconds ago.
    /// </summary>
    public void showOpenScreenAds(int scene)
    {
        if (!insertDue || !GzAdManager.canAD() || Time.realtimeSinceStartup - lastInsertTime < insertScreenInterval)
        {
            return;
        }
        if (GzAdManager.showInnerVideo())
        {
            insertDue = false;
            lastInsertTime = Time.realtimeSinceStartup;
        }
    }

    public void ShowBannerAd()
    {
        IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
    }

    public void DestroyBannerAd()
    {
        IronSource.Agent.destroyBanner();
    }
}

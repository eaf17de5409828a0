using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SdkAndDeviceTests
{
    [Fact]
    public void DeviceHelper_ReadsChannelAndDeviceIdFromTheDeviceSettings()
    {
        string channel = Environment.GetEnvironmentVariable("GAME_CHANNEL");
        string device = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
        try
        {
            Environment.SetEnvironmentVariable("GAME_CHANNEL", "taptap");
            Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "phone-42");
            Assert.Equal("taptap", DeviceHelper.getChannel());
            Assert.Equal("phone-42", DeviceHelper.getDeviceId());

            Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
            Assert.Equal("gp", DeviceHelper.getChannel());
            Assert.True(new Version(DeviceHelper.getVersionCode()) >= new Version("0.0.1"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_CHANNEL", channel);
            Environment.SetEnvironmentVariable("GAME_DEVICE_ID", device);
        }
    }

    [Fact]
    public void GdprConsent_AnAgreementIsKeptAndReported_ARefusalOnlyReported()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteKey("GDPR_HAD_AGREED");
        CMPGDPRUtils.Initialize();
        bool? answer = null;
        CMPGDPRUtils.Instance.onAgreeCallBack = agree => answer = agree;
        GameObject bridge = GameObject.Find("CMPGDPRUtils");

        bridge.SendMessage("OnGDPRResult", "0");
        Assert.False(answer);
        Assert.Equal(0, PlayerPrefs.GetInt("GDPR_HAD_AGREED", 0));

        bridge.SendMessage("OnGDPRResult", "1");
        Assert.True(answer);
        Assert.Equal(1, PlayerPrefs.GetInt("GDPR_HAD_AGREED", 0));
        EngineLoop.Reset();
    }

    [Fact]
    public void YomobManager_InitialisesTheSdkOnce_AndPreloadsUntilAPreloadIsHeardToSucceed()
    {
        ChannelType channel = UmengUtils.m_channel;
        string device = Environment.GetEnvironmentVariable("GAME_CHANNEL");
        TextWriter stderr = Console.Error;
        try
        {
            // Yomob serves the CN build's gionee channel.
            UmengUtils.m_channel = ChannelType.CN;
            Environment.SetEnvironmentVariable("GAME_CHANNEL", "gionee");
            YOMOB_Manager.sta = new YOMOB_Sta();
            Together.TGSDK.PreloadAdSuccessCallback = null;
            YOMOB_Manager.preloadAd();
            Assert.False(YOMOB_Manager.sta.isPreload());

            StringWriter log = new StringWriter();
            Console.SetError(log);
            GzAdManager.init();
            GzAdManager.init();
            Console.SetError(stderr);
            Assert.Single(Regex.Matches(log.ToString(), "TGSDK.Initialize"));
            Assert.True(YOMOB_Manager.sta.isPreload());

            int preloads = 0;
            Together.TGSDK.PreloadAdSuccessCallback = s => preloads++;
            YOMOB_Manager.preloadAd();
            Assert.Equal(0, preloads);
        }
        finally
        {
            Console.SetError(stderr);
            UmengUtils.m_channel = channel;
            Environment.SetEnvironmentVariable("GAME_CHANNEL", device);
        }
    }

    [Fact]
    public void FreeCoinsPanel_AWatchedVideoGivesItsCoinsAndUsesOneOfTheVideosLeft()
    {
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_Start) != null, 20f));
            int coins = Singleton<UserDataManager>.Instance.CoinNum;
            TestGame.Click("LoginPanel(Clone)/adsBtn");
            EngineLoop.RunFrames(2);
            TestGame.Click("AdPanel(Clone)/playBtn");
            EngineLoop.RunFrames(2);

            Assert.Equal(coins + AdsManager.FREE_AD_COINS, Singleton<UserDataManager>.Instance.CoinNum);
            Assert.Equal(4, Singleton<AdsManager>.Instance.curVideoNum);
        }
    }

    [Fact]
    public void FirstPurchase_IsAnsweredUnpaid_AndGrantsItsDiamondsAndHeroOnlyOnceThePurchaseIsPaid()
    {
        using (new TestGame(true, TestGame.ReturningPlayer))
        {
            Assert.True(EngineLoop.RunUntil(() => Singleton<UserDataManager>.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish, 20f));
            UserDataManager user = Singleton<UserDataManager>.Instance;
            Assert.False(user.HasFirstCharge);
            UIManager.GetUI(UIType.UI_Start).GetComponent<LoginPanelManager>().onClickFirstChargeBtn();
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetStackTopUIType() == UIType.UI_FirstCharge, 10f));
            int hero = Singleton<TempNetData>.Instance.m_nFirstChargeRewardSkinId, diamonds = user.DiamondNum;
            Assert.False(user.getIsUnlockSkinId(hero));

            TestGame.Click("FirstPayPanel(Clone)/m_btnCharge");
            Assert.Equal("Payment failed", TestGame.Label("UITipsPanel/tips1(Clone)"));
            Assert.Equal(diamonds, user.DiamondNum);
            Assert.False(user.HasFirstCharge);
            Assert.False(user.getIsUnlockSkinId(hero));

            Native.AndroidNative.PayNextPurchase(diamonds + 60);
            TestGame.Click("FirstPayPanel(Clone)/m_btnCharge");
            Assert.Equal(diamonds + 60, user.DiamondNum);
            Assert.True(user.HasFirstCharge);
            Assert.True(user.getIsUnlockSkinId(hero));
        }
    }
}

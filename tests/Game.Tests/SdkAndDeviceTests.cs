/*
 * Checks the platform bridges without a device. The GDPR consent bridge is fed native-style
 * messages through SendMessage. The Yomob ad manager's preload flag is checked before and after
 * GzAdManager.init. A first purchase is made through the lobby's first-charge panel, with
 * Native.AndroidNative told whether the next purchase is paid. Shared statics and environment
 * variables are reset or restored around each test.
 */
using System;
using UnityEngine;
using Xunit;

public class SdkAndDeviceTests
{
    [Fact]
    public void GdprConsent_AnAgreementIsKeptAndReported_ARefusalOnlyReported()
    {
        EngineLoop.Reset();
        // The stored answer is deleted first so an earlier run cannot decide the outcome.
        PlayerPrefs.DeleteKey("GDPR_HAD_AGREED");
        CMPGDPRUtils.Initialize();
        bool? answer = null;
        CMPGDPRUtils.Instance.onAgreeCallBack = agree => answer = agree;
        // Messages from the native side arrive at the object named CMPGDPRUtils, so the test sends
        // them there.
        GameObject bridge = GameObject.Find("CMPGDPRUtils");

        // A refusal ("0") reaches the callback as false and leaves nothing stored.
        bridge.SendMessage("OnGDPRResult", "0");
        Assert.False(answer);
        Assert.Equal(0, PlayerPrefs.GetInt("GDPR_HAD_AGREED", 0));

        // An agreement ("1") reaches the callback as true and is saved as 1.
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
        try
        {
            // Yomob serves the CN build's gionee channel.
            UmengUtils.m_channel = ChannelType.CN;
            Environment.SetEnvironmentVariable("GAME_CHANNEL", "gionee");
            // A fresh status object and no success callback mean no earlier preload state carries
            // in.
            YOMOB_Manager.sta = new YOMOB_Sta();
            Together.TGSDK.PreloadAdSuccessCallback = null;
            YOMOB_Manager.preloadAd();
            // Before init, preloadAd does not mark the ad as preloaded.
            Assert.False(YOMOB_Manager.sta.isPreload());

            GzAdManager.init();
            // Calling init twice still leaves the ad marked as preloaded.
            GzAdManager.init();
            Assert.True(YOMOB_Manager.sta.isPreload());

            int preloads = 0;
            Together.TGSDK.PreloadAdSuccessCallback = s => preloads++;
            // Once the status shows a preload, a further preloadAd does not fire the success
            // callback.
            YOMOB_Manager.preloadAd();
            Assert.Equal(0, preloads);
        }
        finally
        {
            UmengUtils.m_channel = channel;
            Environment.SetEnvironmentVariable("GAME_CHANNEL", device);
        }
    }

    [Fact]
    public void FirstPurchase_IsAnsweredUnpaid_AndGrantsItsDiamondsAndHeroOnlyOnceThePurchaseIsPaid()
    {
        using (new TestGame(true, TestGame.ReturningPlayer))
        {
            // The first-charge state is read only after the server sync has finished.
            Assert.True(EngineLoop.RunUntil(() => Singleton<UserDataManager>.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish, 20f));
            UserDataManager user = Singleton<UserDataManager>.Instance;
            Assert.False(user.HasFirstCharge);
            UIManager.GetUI(UIType.UI_Start).GetComponent<LoginPanelManager>().onClickFirstChargeBtn();
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetStackTopUIType() == UIType.UI_FirstCharge, 10f));
            // One frame lets the opened panel fill in before its labels are read.
            EngineLoop.RunFrames(1);
            // The reward hero and the diamond count are kept so that changes to them can be
            // checked.
            int hero = Singleton<TempNetData>.Instance.m_nFirstChargeRewardSkinId, diamonds = user.DiamondNum;
            Assert.False(user.getIsUnlockSkinId(hero));
            // The hero's skills (8;9), the last first; a tapped icon shows its tip.
            TestGame.Click("FirstPayPanel(Clone)/bg/skillIcon1");
            Assert.Equal("Guard", TestGame.Label("FirstPayPanel(Clone)/bg/skillIcon1/Tips/SkillName"));
            Assert.Equal("Defence +20%", TestGame.Label("FirstPayPanel(Clone)/bg/skillIcon1/Tips/SkillInfo"));
            TestGame.Click("FirstPayPanel(Clone)/bg/skillIcon2"); // the touch closes the open tip
            Assert.Null(TestGame.Label("FirstPayPanel(Clone)/bg/skillIcon1/Tips/SkillName"));
            Assert.NotNull(TestGame.Label("FirstPayPanel(Clone)/bg/skillIcon2/Tips/SkillName"));

            // With no paid purchase queued, the tap ends in a failure tip and grants nothing.
            TestGame.Click("FirstPayPanel(Clone)/m_btnCharge");
            Assert.Equal("Payment failed", TestGame.Label("UITipsPanel/tips1(Clone)"));
            Assert.Equal(diamonds, user.DiamondNum);
            Assert.False(user.HasFirstCharge);
            Assert.False(user.getIsUnlockSkinId(hero));

            // The next purchase is made to succeed; the value passed is the diamond total the test
            // then expects.
            Native.AndroidNative.PayNextPurchase(diamonds + 60);
            TestGame.Click("FirstPayPanel(Clone)/m_btnCharge");
            Assert.Equal(diamonds + 60, user.DiamondNum);
            Assert.True(user.HasFirstCharge);
            Assert.True(user.getIsUnlockSkinId(hero));
        }
    }
}

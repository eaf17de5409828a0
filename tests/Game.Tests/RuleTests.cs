/*
 * Checks game rules through a started TestGame or through the managers directly. These are the UI
 * stack's duplicate and pop rules, local mail expiry and server sync, the CDN row chosen for a
 * channel, and the DevTools checks. Tests that change static switches, the channel or environment
 * variables put them back in finally blocks, because later tests share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void UIManager_RefusesASecondCopyOfTheTopPanel_PopUIClosesTheTop_PopAllEveryPanel()
    {
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            // The test waits for the start panel, which comes up once the boot in the fresh scene
            // has finished.
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_Start) != null, 20f));
            GameObject lobby = UIManager.GetUI(UIType.UI_Start);
            // CreateUI gives null when a panel of the same type is already on top of the stack.
            Assert.Null(UIManager.CreateUI(UIType.UI_Start));
            GameObject ad = UIManager.CreateUI(UIType.UI_FreeAd).obj;
            Assert.Null(UIManager.CreateUI(UIType.UI_FreeAd));
            GameObject setting = UIManager.CreateUI(UIType.UI_SettingPanel).obj;
            GameObject secondAd = UIManager.CreateUI(UIType.UI_FreeAd).obj;   // a copy lower down does not count
            // The stack holds start, ad, setting and the second ad.
            Assert.Equal(4, UIManager.m_stack.Count);

            UIManager.PopUI();
            // A frame is run before the check so the popped panel's destruction has happened;
            // Unity's overloaded == reports a destroyed object as null, which is why == is used
            // rather than Assert.Null.
            EngineLoop.RunFrames(1);
            Assert.True(secondAd == null);
            Assert.Equal(UIType.UI_SettingPanel, UIManager.GetStackTopUIType());

            // PopAll empties the stack; the frame after it lets every panel's object be destroyed.
            UIManager.PopAll();
            EngineLoop.RunFrames(1);
            Assert.Equal(UIType.UI_Null, UIManager.GetStackTopUIType());
            Assert.True(lobby == null && ad == null && setting == null);
        }
    }

    [Fact]
    public void LocalEmail_ExpiredMailIsDroppedOnRead_AndASyncKeepsOnlyMailTheServerStillLists()
    {
        EngineLoop.Reset();
        LocalEmailManager mail = Singleton<LocalEmailManager>.Instance;
        // Times are Unix-style milliseconds, so one day is 24 × 3600 × 1000 = 86,400,000.
        long now = mail.DateTimeToMilliseconds(DateTime.UtcNow), day = 24L * 3600 * 1000;
        // Mail 2 has a destroy time one millisecond in the past, so it is already expired.
        mail.SaveEmail(new List<EmailItem>
        {
            new EmailItem { id = 1, receiveTime = now - 3, destroyTime = now + day },
            new EmailItem { id = 2, receiveTime = now - 2, destroyTime = now - 1 },
            new EmailItem { id = 3, receiveTime = now - 1, destroyTime = now + day },
        });
        // Reading drops expired mail 2 and keeps 1 and 3 in their saved order.
        Assert.Equal(new[] { 1, 3 }, mail.GetLocalEmail().Select(e => e.id));

        EmailData fresh = new EmailData { mailID = 4, title = "Gift", content = "For you", rewardStr = "401:5", destoryTime = now + day, version = "" };
        // The id list "3,4" is what the server still lists: mail 1 goes, 3 stays, and the new mail
        // 4 is added ahead of it.
        mail.GetNewEmailData(null, new List<EmailData> { fresh }, "3,4");
        List<EmailItem> kept = mail.GetLocalEmail();
        Assert.Equal(new[] { 4, 3 }, kept.Select(e => e.id));
        Assert.True(kept[0].hasReward && !kept[0].hasRead && !kept[0].hasReceive);
        // Both kept mails are unread, so the count is 2.
        Assert.Equal(2, mail.GetEmailNoRead());

        // No new mail and an empty id list leave nothing on the device.
        mail.GetNewEmailData(null, null, string.Empty);
        Assert.Empty(mail.GetLocalEmail());
        EngineLoop.Reset();
    }

    [Fact]
    public void CdnSupport_AChannelWithoutARowOfItsOwnTakesTheBaseRowOfItsRegion()
    {
        // The channel and GAME_CHANNEL are saved here and restored in finally, since both are
        // shared by later tests.
        ChannelType channel = UmengUtils.m_channel;
        string sub = Environment.GetEnvironmentVariable("GAME_CHANNEL");
        try
        {
            EngineLoop.Reset();
            UmengUtils.m_channel = ChannelType.GP;
            // GP has no row of its own, so it gets BASE_CHANNEL.
            Assert.Equal(GzChannelCdnSupportManager.BASE_CHANNEL, Singleton<GzChannelCdnSupportManager>.Instance.getCurCdnSupportItem().channelType);

            // Reset runs between the lookups so the second one starts from fresh state under the
            // new channel.
            EngineLoop.Reset();
            UmengUtils.m_channel = ChannelType.CN;
            Environment.SetEnvironmentVariable("GAME_CHANNEL", "xiaomi");
            GzChannelCdnSupportItem row = Singleton<GzChannelCdnSupportManager>.Instance.getCurCdnSupportItem();
            // A CN build on the xiaomi sub-channel falls back to the CN base row, which allows
            // CDN.
            Assert.Equal(GzChannelCdnSupportManager.BASE_CN_CHANNEL, row.channelType);
            Assert.True(row.canCDN());
        }
        finally
        {
            UmengUtils.m_channel = channel;
            Environment.SetEnvironmentVariable("GAME_CHANNEL", sub);
            EngineLoop.Reset();
        }
    }

    [Fact]
    public void TestPackage_AReleaseBuildPassesItsCheck_ASwitchLeftOnIsNamedInItsLabel()
    {
        using (TestGame game = new TestGame(false))
        {
            // In a release setup, checking the package finds nothing wrong, so no active label
            // exists at testPackage.
            GameObject tools = NGUITools.AddChild(game.Root, Resources.Load("UIPanels/DevTools") as GameObject);
            EngineLoop.RunFrames(2);
            Assert.Null(TestGame.Label("DevTools(Clone)/testPackage"));

            // The first panel is destroyed so the path finds the second copy's label.
            UnityEngine.Object.Destroy(tools);
            // Debugger.ifLog is static and shared, so the finally block turns it off again.
            Debugger.ifLog = true;
            try
            {
                NGUITools.AddChild(game.Root, Resources.Load("UIPanels/DevTools") as GameObject);
                EngineLoop.RunFrames(2);
                // With the log switch on, the label reports an error that names the switch.
                Assert.Equal("有错:debuggeriflog没关\n", TestGame.Label("DevTools(Clone)/testPackage"));
            }
            finally { Debugger.ifLog = false; }
        }
    }

    [Fact]
    public void DevTools_ClearAllForgetsTheSyncedGameConfig()
    {
        using (TestGame game = new TestGame(true, TestGame.ReturningPlayer))
        {
            LobbyPanelTests.InLobby();
            // Once the player is in the lobby, the synced game config is no longer empty.
            Assert.NotEqual("", NativeDataManager.Instance.getGameConfig());
            // Setting clearAll on the DevTools manager takes effect within the two frames that
            // follow.
            NGUITools.AddChild(game.Root, Resources.Load("UIPanels/DevTools") as GameObject).GetComponent<AlriDorManager>().clearAll = true;
            EngineLoop.RunFrames(2);
            Assert.Equal("", NativeDataManager.Instance.getGameConfig());
            // The config version drops to 0 along with the cleared config.
            Assert.Equal(0, NativeDataManager.Instance.getGameConfigVersion());
        }
    }
}

/*
 * Drives the lobby's mail, notice, seven-day, activity-shop, egg and other panels through clicks
 * and frame steps, then checks labels, saved money and the managers' state. Most tests open a
 * synced lobby with Lobby, which builds a TestGame with a server and waits for the login panel.
 * Until and Shown advance EngineLoop rather than sleeping, so every wait is bounded and a panel's
 * scripts have run before its labels are read. The tests share singletons and one frame loop, so
 * each relies on TestGame's disposal (or an explicit EngineLoop.Reset) to leave a fresh start for
 * the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The lobby's mail, notices and activities, each from its button against the server's stand-in.</summary>
public class ActivityTests
{
    /// <summary>
    /// Paths are relative to the "UI Root" object that TestGame creates, so callers pass only the
    /// panel path; a missing or inactive object gives null.
    /// </summary>
    static GameObject Find(string path) { return GameObject.Find("UI Root/" + path); }

    /// <summary>
    /// RunUntil's result is asserted, so a condition that never holds within the 15f limit fails
    /// the test instead of hanging it.
    /// </summary>
    static void Until(Func<bool> condition) { Assert.True(EngineLoop.RunUntil(condition, 15f)); }

    /// <summary>Waits for the object at the path, then for its scripts' Start.</summary>
    static void Shown(string path)
    {
        Until(() => Find(path) != null);
        // Two frames after the object appears let its scripts start before any label on it is
        // read.
        EngineLoop.RunFrames(2);
    }

    /// <summary>A started lobby, synced with the server (whose seven-day gift may be open over it).</summary>
    static TestGame Lobby(params string[] prefs)
    {
        // The ReturningPlayer lines come first, so extra prefs such as a diamond count are added
        // on top of a player with no guide.
        TestGame game = new TestGame(true, TestGame.ReturningPlayer.Concat(prefs).ToArray());
        // Both are needed: the sync gives the server's money and state, and the login panel's
        // clone is the lobby whose buttons the tests click.
        Until(() => UserDataManager.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish && Find("LoginPanel(Clone)") != null);
        // A few more frames let the lobby's own panels and badges start after it appears.
        EngineLoop.RunFrames(3);
        return game;
    }

    [Fact]
    public void Mail_TheServersWelcomeMailIsListed_CollectingItAddsItsCoinsAndDiamonds_ThenItIsDeleted()
    {
        // Disposing the game resets the loop and stops the server, so the next test starts from
        // nothing.
        using (Lobby())
        {
            // The new-mail badge shows the server's mail has arrived; opening the panel before
            // that would list nothing.
            Until(() => Find("LoginPanel(Clone)/Container/emailBtn/NewEmailIcon") != null);
            TestGame.Click("LoginPanel(Clone)/Container/emailBtn");
            Shown("EmailPanel(Clone)/emailBg/emailList/ScrowView/emailUiItem(Clone)");
            Assert.Equal("Welcome", TestGame.Label("EmailPanel(Clone)/emailBg/emailList/ScrowView/emailUiItem(Clone)/emailTitle"));

            TestGame.Click("EmailPanel(Clone)/emailBg/emailList/ScrowView/emailUiItem(Clone)");
            Assert.Equal("A gift for your first days in the arena.", TestGame.Label("EmailPanel(Clone)/emailBg/ContentBg/Content"));
            TestGame.Click("EmailPanel(Clone)/emailBg/ContentBg/acceptButton");
            Until(() => Find("EmailPanel(Clone)/emailBg/ContentBg/haveAccept") != null);
            // The returning player starts with no money, so the welcome mail's reward is exactly
            // 100 coins and 10 diamonds.
            Assert.Equal(100, UserDataManager.Instance.CoinNum);
            Assert.Equal(10, UserDataManager.Instance.DiamondNum);
            Assert.Equal("100", TestGame.Label("EmailPanel(Clone)/TitleBg/Num_gold/gold_label"));

            // Deleting asks first, so the confirmation's ok button must also be clicked.
            TestGame.Click("EmailPanel(Clone)/emailBg/ContentBg/deleteButton");
            TestGame.Click("EmailPanel(Clone)/deleteTip/ok_button");
            Until(() => Find("EmailPanel(Clone)/emailBg/emailList/ScrowView/emailUiItem(Clone)") == null);
            // The mail must be gone from the local store as well as from the list.
            Assert.Empty(LocalEmailManager.Instance.GetLocalEmail());

            TestGame.Click("EmailPanel(Clone)/RetrunButton");
            EngineLoop.RunFrames(2);
            Assert.Null(Find("EmailPanel(Clone)"));
            // With the only mail deleted, the lobby's badge is gone too.
            Assert.Null(Find("LoginPanel(Clone)/Container/emailBtn/NewEmailIcon"));
        }
    }

    [Fact]
    public void LocalMail_MailCollectedElsewhereArrivesReadAndCollected_AndOnlyThirtyAreKeptWithUnreadRewardsFirst()
    {
        LocalEmailManager mails = LocalEmailManager.Instance;
        // Times are in milliseconds: a day is 24 × 3600 × 1000 = 86,400,000, and every mail here
        // expires a day from now so none is dropped as expired.
        long now = mails.DateTimeToMilliseconds(DateTime.UtcNow), day = 24L * 3600 * 1000;
        // A status of GETED marks the mail as already collected before it reaches this player.
        EmailData collected = new EmailData { mailID = 3, title = "t", content = "c", rewardStr = "401:5", status = (int)EMSTATUS.GETED, destoryTime = now + day, version = "", langIDs = "" };
        mails.GetNewEmailData(null, new List<EmailData> { collected }, "3");
        EmailItem kept = mails.GetLocalEmail().Single(m => m.id == 3);
        // A collected mail arrives with its reward marked as received and the mail marked read.
        Assert.True(kept.hasReward && kept.hasReceive && kept.hasRead);

        // The receive time equals the id, so mail 1 is the oldest and mail 32 the newest.
        List<EmailItem> many = Enumerable.Range(1, 32).Select(i => new EmailItem { id = i, receiveTime = i, destroyTime = now + day }).ToList();
        many[0].hasReward = true;              // the oldest, but unread with a reward
        many[31].hasRead = true;               // the newest, but read without one
        // Thirty-two mails go in and two are removed: mail 32 goes although it is newest, being
        // read with no reward; mail 2 goes as the oldest of the rest; mail 1 stays and is first,
        // being unread with a reward.
        mails.DeleteExtraEmail(many);
        Assert.Equal(30, many.Count);
        Assert.Equal(1, many[0].id);
        Assert.DoesNotContain(many, m => m.id == 32 || m.id == 2);
        // No TestGame is disposed in this test, so the loop is reset here before the next one.
        EngineLoop.Reset();
    }

    [Fact]
    public void SevenDayLogin_OpensOnTheFirstDay_AndGivesTodaysRewardOnce()
    {
        using (Lobby())
        {
            // On the first day the seven-day gift opens by itself over the lobby.
            Shown("ContinuousLoginPanel(Clone)");
            Assert.Equal("100", TestGame.Label("ContinuousLoginPanel(Clone)/scaleContainer/item_1/count"));
            // Only day 1 can be taken; day 2 shows a disabled button.
            Assert.NotNull(Find("ContinuousLoginPanel(Clone)/scaleContainer/item_2/button_disable"));

            TestGame.Click("ContinuousLoginPanel(Clone)/scaleContainer/item_1/button_ok");
            // From no coins, the day-1 reward brings the count to 100.
            Until(() => UserDataManager.Instance.CoinNum == 100);
            Assert.Null(Find("ContinuousLoginPanel(Clone)/scaleContainer/item_1/button_ok"));
            // The red dot on the lobby's seven-day button goes once nothing is left to take.
            Assert.Null(Find("LoginPanel(Clone)/ShinkPanel/wBtns/continuousLogin/sprite"));

            TestGame.Click("ContinuousLoginPanel(Clone)/scaleContainer/Return");
            EngineLoop.RunFrames(2);
            TestGame.Click("LoginPanel(Clone)/ShinkPanel/wBtns/continuousLogin");
            EngineLoop.RunFrames(2);
            // Reopened, day 1 shows as complete, and the coin count below proves no second reward
            // was given.
            Assert.NotNull(Find("ContinuousLoginPanel(Clone)/scaleContainer/item_1/button_complete"));
            Assert.Null(Find("ContinuousLoginPanel(Clone)/scaleContainer/item_1/button_ok"));
            Assert.Equal(100, UserDataManager.Instance.CoinNum);
        }
    }

    [Fact]
    public void SevenDayLogin_TheGiftWaitsWhileLoginsAreAheadOfDraws_AndEndsWhenTheSkinOfAnUndrawnDayIsOwned()
    {
        // The gift rules read only the temporary net data and the owned skins, so no server is
        // started.
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            EngineLoop.RunFrames(1);
            TempNetData t = TempNetData.Instance;
            UserDataManager user = UserDataManager.Instance;
            // Four logins against three draws, with three days marked in the record, leave one
            // gift to take.
            t.userSevenLoginCount = 4; t.userSevenDrawLoginCount = 3; t.userSevenDrawRecord = "1110000";
            Assert.True(user.CanAcceptGift());
            Assert.False(user.SevenDaysOver());
            // Once the draws catch up with the logins there is nothing to accept.
            t.userSevenDrawLoginCount = 4; t.userSevenDrawRecord = "1111000";
            Assert.False(user.CanAcceptGift());

            // Six drawn but day 2 (skin 15), which the player has from elsewhere: nothing left to take.
            t.userSevenLoginCount = 7; t.userSevenDrawLoginCount = 6; t.userSevenDrawRecord = "1011111";
            user.setUnlockSkinId(15, true);
            Assert.False(user.CanAcceptGift());
            Assert.True(user.SevenDaysOver());
            t.userSevenDrawLoginCount = 7;
            // Further draws do not reopen the gift once it is over.
            Assert.True(user.SevenDaysOver());
        }
    }

    [Fact]
    public void Notices_TheBoardFromTheServersCdnShowsItsTabs_AndAGiftIsClaimedOnce()
    {
        using (Lobby())
        {
            TestGame.Click("LoginPanel(Clone)/noticeButtonContainer/noticeButton");
            Shown("NoticePanel(Clone)/scaleContainer/NoticeText(Clone)");
            Assert.Equal("Welcome to the arena", TestGame.Label("NoticePanel(Clone)/scaleContainer/noticeTitle"));

            // The tabs are reached by their position in the grid; child 1 is the second tab, the
            // one holding the award.
            Find("NoticePanel(Clone)/tabsScroll/tabsGrid").transform.GetChild(1).gameObject.SendMessage("OnClick");
            EngineLoop.RunFrames(2);
            GameObject coins = Find("NoticePanel(Clone)/scaleContainer/NoticeAward(Clone)/gridObj").transform.GetChild(0).gameObject;
            Assert.Equal("100 coins", coins.transform.Find("descLabel").GetComponent<UILabel>().text);
            GameObject claim = coins.transform.Find("receiveButton").gameObject;
            claim.SendMessage("OnClick");
            // One claim gives the 100 coins.
            Until(() => UserDataManager.Instance.CoinNum == 100);

            claim.SendMessage("OnClick");
            // After the second claim the test waits for any loading to finish and a few frames
            // more, so a late reward would have shown by the checks.
            Until(() => !UIManager.IsLoading());
            EngineLoop.RunFrames(5);
            Assert.Equal(100, UserDataManager.Instance.CoinNum);
            // The claim button is disabled after its one use.
            Assert.False(claim.GetComponent<UIButton>().isEnabled);
            TestGame.Click("NoticePanel(Clone)/closeButton");
            EngineLoop.RunFrames(2);
            Assert.Null(Find("NoticePanel(Clone)"));
        }
    }

    /// <summary>
    /// Reports a finished battle straight to the server's API, which is how the player earns
    /// activity points here; the body carries the user, the score and zero coins.
    /// </summary>
    static void BattlePoints(int userId, int score)
    {
        string body = "{\"userId\":" + userId + ",\"score\":" + score + ",\"coinNum\":0}";
        using (HttpClient http = new HttpClient())
            Assert.True(http.PostAsync(NetConfig.HttpUrl + "api/BattleResult", new StringContent(body, Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);
    }

    [Fact]
    public void ActivityShop_AnExchangeNeedsEnoughPoints_AndSpendsThemForItsReward_AnAnswerWithoutDataOpensNoPanel()
    {
        using (Lobby())
        {
            // An answer with code 1 and no data must open no activity panel.
            UserDataManager.Instance.ShowActivityPanelLogic(new NetData("Get_Activity_data", false, "{\"code\":1}", 1));
            Assert.Null(Find("ActivityPanel(Clone)"));
            const string shop = "ActivityPanel(Clone)/AllGo/shopPanel/";
            TestGame.Click("LoginPanel(Clone)/Btn_DoubleDenier");
            Shown(shop + "Scroll View/ExchangeItem0");
            // The first exchange costs 50 points and the player has none, so the click changes
            // nothing and the limit stays 0/5.
            TestGame.Click(shop + "Scroll View/ExchangeItem0/SureButton");   // 50 points, none won yet
            EngineLoop.RunFrames(5);
            Assert.Equal("0/5", TestGame.Label(shop + "Scroll View/ExchangeItem0/LimitLabel"));
            TestGame.Click(shop + "titlebg_bg/Return");
            EngineLoop.RunFrames(2);

            // A battle scoring 120 gives 120 points, enough for the 50-point exchange.
            BattlePoints(UserDataManager.Instance.UserId, 120);
            TestGame.Click("LoginPanel(Clone)/Btn_DoubleDenier");
            Shown(shop + "Scroll View/ExchangeItem0");
            Assert.Equal("120", TestGame.Label(shop + "titlebg_bg/greenHat/Label"));
            TestGame.Click(shop + "Scroll View/ExchangeItem0/SureButton");
            // The exchange spends 50 of the 120 points, leaving 70.
            Until(() => TestGame.Label(shop + "titlebg_bg/greenHat/Label") == "70");
            // Its reward takes the coins from none to 200, and the exchange's count moves to 1 of
            // 5.
            Assert.Equal(200, UserDataManager.Instance.CoinNum);
            Assert.Equal("1/5", TestGame.Label(shop + "Scroll View/ExchangeItem0/LimitLabel"));

            TestGame.Click("ActivityPanel(Clone)/AllGo/activityItemBtn1");   // the weekend activity's own points and exchanges
            EngineLoop.RunFrames(2);
            // The weekend activity keeps separate points, so the 70 earned above do not show
            // there.
            Assert.Equal("0", TestGame.Label(shop + "titlebg_bg/greenHat/Label"));
            Assert.Equal("10xDiamonds", TestGame.Label(shop + "Scroll View/ExchangeItem1/ItemDesc"));
        }
    }

    [Fact]
    public void EggActivity_EggCoinsAreBoughtWithDiamonds_AndADrawSpendsOneForAPrizeOfTheBox_ADrawWithNoServerUnlocksThePanel()
    {
        // The player starts with 100 diamonds for buying egg coins.
        using (TestGame game = Lobby("DiamondNum\ti\t100"))
        {
            const string egg = "ViewEggActivityPanel(Clone)/AllGo/";
            TestGame.Click("LoginPanel(Clone)/eggActivityBtn");
            Shown(egg + "buttons/OneEggBtn");
            TestGame.Click(egg + "buttons/OneEggBtn");
            // One egg coin costs 10 diamonds.
            Assert.Equal("10", TestGame.Label(egg + "buyEggNumsPanel/Bg/back/needLb/needNum"));
            TestGame.Click(egg + "buyEggNumsPanel/Bg/back/buyBtn");
            Until(() => Find(egg + "getOneRewardPanel") != null);

            // Box 1 holds 100 coins, 5 diamonds or 2 pieces of hero 5, for the one egg coin bought with 10 diamonds.
            PropVarDataItem pieces = PropVarDataManger.Instance.GetPropVarDataItemOfPropId(1005);
            var got = (UserDataManager.Instance.CoinNum, UserDataManager.Instance.DiamondNum, pieces == null ? 0 : pieces.propNum);
            // 100 − 10 = 90 diamonds remain, plus 100 coins, or 5 diamonds (95), or 2 pieces of
            // prop 1005.
            Assert.Contains(got, new[] { (100, 90, 0), (0, 95, 0), (0, 90, 2) });
            // The bought coin is spent on the draw, so none is left.
            Assert.Equal("0", TestGame.Label(egg + "home_eggCoin/eggCoin_label"));

            // An egg coin held while the server is gone: the draw fails, and the panel takes taps again.
            game.StopServer();
            PropVarDataManger.Instance.PutPropItemData(new PropVarDataItem { propId = 500, propNum = 1 });
            TestGame.Click(egg + "buttons/OneEggBtn");
            // The lock panel appears at once on the tap and must go away once the failed draw
            // ends.
            Assert.NotNull(Find(egg + "LockPanel"));
            Until(() => Find(egg + "LockPanel") == null);
        }
    }

    [Fact]
    public void EggActivity_TheHolidayBoxLightsItsLines_WhoseColoursAlternateAndStep()
    {
        using (Lobby())
        {
            const string egg = "ViewEggActivityPanel(Clone)/AllGo/";
            TestGame.Click("LoginPanel(Clone)/eggActivityBtn");
            Shown(egg + "allEggType/ViewEggActivityBtnItem1");
            TestGame.Click(egg + "allEggType/ViewEggActivityBtnItem1");   // box 2, the holiday one, shows the panel with the lights
            EngineLoop.RunFrames(2);
            List<GzLightLine> lines = Find(egg + "leftPanel/lightmanager").GetComponent<GzLightManager>().allLine;
            // The holiday box has four lines of lights, holding 10, 6, 10 and 6.
            Assert.Equal(new[] { 10, 6, 10, 6 }, lines.Select(l => l.allItem.Count));
            // Neighbouring lights alternate between the two sprites.
            Assert.Equal(new[] { "light", "purseLight", "light" }, lines[0].allItem.Take(3).Select(i => i.sprite.spriteName));
            EngineLoop.RunSeconds(0.6f);
            // After 0.6 seconds each light has taken the other sprite, so the pattern has moved
            // one step.
            Assert.Equal(new[] { "purseLight", "light", "purseLight" }, lines[0].allItem.Take(3).Select(i => i.sprite.spriteName));
        }
    }

    [Fact]
    public void ActivityGoPlay_ConfirmsTheActivitysMode_AndStartsTheTimedMatch_WhenTheCloudsVersionIsTheGamesOwn_UnderTheSavedName()
    {
        // A cloud update entry whose version matches the game's own asks for no update, so the
        // match can start.
        Environment.SetEnvironmentVariable("GAME_CLOUD_section_update", "{\"version\":\"" + Application.version + "\",\"url\":\"update\"}");
        try
        {
            // Both saved names are set so the match is entered under "Ann".
            using (Lobby("NickName\ts\tAnn", "TempNickName\ts\tAnn"))
            {
                TestGame.Click("LoginPanel(Clone)/Btn_DoubleDenier");
                Shown("ActivityPanel(Clone)/AllGo/shopPanel/turnToBattle/Button");
                TestGame.Click("ActivityPanel(Clone)/AllGo/shopPanel/turnToBattle/Button");
                Assert.Equal("[4694ff]Championship[250050]Play to earn more", TestGame.Label("ActivityPanel(Clone)/AllGo/tipsPanel/back/tipLabel"));
                TestGame.Click("ActivityPanel(Clone)/AllGo/tipsPanel/back/beSureBtn");
                Shown("rankTimer(Clone)");
                // TestGame sets the unlimited mode at start, so the limited mode here comes from
                // the confirmed activity.
                Assert.Equal(EModeType.eOneLimited, GameLogic.ModeManager.getModeType());
                Assert.Equal("Ann", TempNetData.Instance.nickName);
            }
        }
        finally
        {
            // The entry is cleared even on failure so later tests see no cloud update.
            Environment.SetEnvironmentVariable("GAME_CLOUD_section_update", null);
        }
    }

    [Fact]
    public void OtherPanels_ChristmasOpensFromTheLobby_TheTimedArenaAndSharePanelsOpenAndClose()
    {
        using (Lobby())
        {
            TestGame.Click("LoginPanel(Clone)/ShinkPanel/wBtns/christmasBtn");
            Shown("ChristmasPanel(Clone)");
            // Day 1 of the Christmas log is not yet received, so its received mark is absent.
            Assert.Equal(0, UserDataManager.Instance.ChristmasRecvData.data.everyDayLoginLog[0].receive);
            Assert.Equal("Day 1: 100 Coins", TestGame.Label("ChristmasPanel(Clone)/everyDayGrid/1"));
            Assert.Null(Find("ChristmasPanel(Clone)/everyDayGrid/1/received"));
            TestGame.Click("ChristmasPanel(Clone)/closeButton");

            // These two panels are opened through the UI manager directly rather than by a lobby
            // button.
            UIManager.CreateUI(UIType.UI_TimeActiviyPanel);
            EngineLoop.RunFrames(2);
            TestGame.Click("TimerActivityPanel(Clone)/returnButton");

            UIManager.CreateUI(UIType.UI_SharePanel);
            EngineLoop.RunFrames(2);
            // No battle has been played, so the share panel shows a score of 0.
            Assert.Equal("Score:0", TestGame.Label("SharePanel(Clone)/scoreLabel"));
            TestGame.Click("SharePanel(Clone)/shareButton");
            TestGame.Click("SharePanel(Clone)/closeButton");
            EngineLoop.RunFrames(2);
            Assert.Null(Find("ChristmasPanel(Clone)"));
            Assert.Null(Find("TimerActivityPanel(Clone)"));
            Assert.Null(Find("SharePanel(Clone)"));
        }
    }
}

/*
 * Lobby UI tests. Each one starts a game through TestGame, waits for the login panel, then drives
 * panels by clicking GameObject paths under UI Root and reading their labels. Each test checks
 * both the text on screen and the UserDataManager values behind it. The tests often wait with
 * RunUntil, because answers to purchases, syncs and videos arrive over later frames. Player builds
 * a returning player with given coin and diamond counts. InLobby and Shown are shared with
 * LobbyWiringTests through a static import.
 */
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The panels opened from the lobby, from the start, with the server's stand-in.</summary>
public class LobbyPanelTests
{
    /// <summary>
    /// Appends CoinNum and DiamondNum lines to the returning player's lines, in the same name, tab,
    /// one-letter tag, tab, value layout, so "CoinNum\ti\t1000" for 1000 coins.
    /// </summary>
    static string[] Player(int coins, int diamonds)
    {
        return TestGame.ReturningPlayer.Concat(new[] { "CoinNum\ti\t" + coins, "DiamondNum\ti\t" + diamonds }).ToArray();
    }

    /// <summary>
    /// Waits up to 20 seconds for the account sync to report finished and for the login panel to
    /// exist, then runs five more frames; a false result from RunUntil fails the assertion, so a
    /// test stops here if the lobby never appears.
    /// </summary>
    internal static void InLobby()
    {
        Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish
            && GameObject.Find("UI Root/LoginPanel(Clone)") != null, 20f));
        EngineLoop.RunFrames(5);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is false both for a missing panel and
    /// for one that is hidden.
    /// </summary>
    internal static bool Shown(string path) { return GameObject.Find("UI Root/" + path) != null; }

    /// <summary>
    /// Text of the tips1(Clone) label under UITipsPanel, where the tests read short messages such
    /// as payment results.
    /// </summary>
    static string Tip() { return TestGame.Label("UITipsPanel/tips1(Clone)"); }

    /// <summary>The hero shop's card of a hero: its name ends in the hero's id, after its place in the list.</summary>
    static string Card(int heroId)
    {
        const string grid = "ChooseSkinPanel(Clone)/ScaleContainer/NormalScroll/NormalGrid";
        foreach (Transform card in GameObject.Find("UI Root/" + grid).transform)
            if (int.Parse(card.name) % 1000000 == heroId) return grid + "/" + card.name + "/";
        return null;
    }

    [Fact]
    public void Settings_TheLanguageSwitchRelabelsTheLobby_AndTheSoundSwitchFlips()
    {
        using (new TestGame(true, TestGame.ReturningPlayer))
        {
            InLobby();
            // English is the starting language; language2 in the settings list switches to
            // Portuguese, as the saved preference confirms.
            Assert.Equal("Online brawl", TestGame.Label("LoginPanel(Clone)/startButton/StartLabel"));
            TestGame.Click("LoginPanel(Clone)/settingButton");
            EngineLoop.RunFrames(3);
            TestGame.Click("SetingPanel(Clone)/moveContainer1/languages/languageParentNodes/language2");
            Assert.Equal("Confronto online", TestGame.Label("LoginPanel(Clone)/startButton/StartLabel"));
            Assert.Equal("Idioma", TestGame.Label("SetingPanel(Clone)/moveContainer1/languageTile"));
            Assert.Equal((int)SystemLanguage.Portuguese, PlayerPrefs.GetInt("LANGUAGE"));

            bool sound = SoundManager.Instance.getSound();
            TestGame.Click("SetingPanel(Clone)/moveContainer2/soundGroup/soundButton");
            Assert.Equal(!sound, SoundManager.Instance.getSound());
            // The knob sits at x 25 with sound on and -25 with it off, so after the flip the
            // expected x is -25 when sound was on before the click.
            Assert.Equal(sound ? -25f : 25f, GameObject.Find("UI Root/SetingPanel(Clone)/moveContainer2/soundGroup/soundButton/button").transform.localPosition.x);

            // Closing slides the panel out (once its opening slide is over, as for a player), then pops it.
            EngineLoop.RunSeconds(1);
            TestGame.Click("SetingPanel(Clone)/closeButton");
            // Five seconds are allowed for the slide-out; once it ends, UIManager holds no
            // settings panel at all.
            Assert.True(EngineLoop.RunUntil(() => !Shown("SetingPanel(Clone)"), 5f));
            Assert.Null(UIManager.GetUI(UIType.UI_SettingPanel));
        }
    }

    [Fact]
    public void Store_BuyingCoinsWithDiamonds_ShowsInTheLobbyWhatTheServerAnswered()
    {
        using (new TestGame(true, Player(1000, 100)))
        {
            InLobby();
            TestGame.Click("LoginPanel(Clone)/home_gold/goldButton");
            EngineLoop.RunFrames(5);
            // Buying gold_5500 takes the 100 diamonds down to 50 and the 1000 coins up to 6500.
            // Both labels are awaited because the answer comes back over later frames.
            TestGame.Click("StorePanel(Clone)/ScaleContainer/ScrollView/gridRoot/gold_5500/Buy_button");
            Assert.True(EngineLoop.RunUntil(() => TestGame.Label("LoginPanel(Clone)/diamondLabel") == "50", 10f));
            Assert.True(EngineLoop.RunUntil(() => TestGame.Label("StorePanel(Clone)/MoveContainer/Num_gold/gold_label") == "6500", 10f));
            TestGame.Click("StorePanel(Clone)/closeButton");
            EngineLoop.RunFrames(3);
            Assert.False(Shown("StorePanel(Clone)"));
            // After the store closes, the lobby's own gold label shows the same new total.
            Assert.Equal("6500", TestGame.Label("LoginPanel(Clone)/goldLabel"));
        }
    }

    [Fact]
    public void Store_TooFewDiamondsForCoins_OffersTheDiamondStore_AndAStaleBalanceIsMendedByTheServer()
    {
        using (new TestGame(true, Player(0, 30)))
        {
            InLobby();
            TestGame.Click("LoginPanel(Clone)/home_gold/goldButton");
            EngineLoop.RunFrames(5);
            TestGame.Click("StorePanel(Clone)/ScaleContainer/ScrollView/gridRoot/gold_5500/Buy_button");
            EngineLoop.RunFrames(2);
            // With only 30 diamonds the client refuses at once; the tip's right button then opens
            // the diamond store on top of the UI stack.
            Assert.Equal("Not enough diamonds. Buy more?", TestGame.Label("CommonTipsPanel(Clone)/tipsLabel"));
            TestGame.Click("CommonTipsPanel(Clone)/rightButton");
            EngineLoop.RunFrames(5);
            Assert.Equal(UIType.UI_DiamondStore, UIManager.GetStackTopUIType());
            Assert.True(Shown("StorePanel(Clone)/ScaleContainer/ScrollView/gridRoot/diamonds_60"));

            // The client believes it holds enough; the server, which holds 30, refuses and is believed.
            UserDataManager.Instance.DiamondNum = 500;
            // toggle2 brings back the coin items, so gold_5500 can be clicked again.
            TestGame.Click("StorePanel(Clone)/ScaleContainer/titlebar2/toggle2");
            EngineLoop.RunFrames(5);
            TestGame.Click("StorePanel(Clone)/ScaleContainer/ScrollView/gridRoot/gold_5500/Buy_button");
            Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.DiamondNum == 30, 10f));
            Assert.Equal("Not enough diamonds. Buy more?", Tip());
            // The refused request adds no coins, and the balance of 30 replaces the 500 set above.
            Assert.Equal(0, UserDataManager.Instance.CoinNum);
        }
    }

    [Fact]
    public void Store_RealMoneyPurchaseAnswersUnpaid_OnlyThePayingTestsPurchasePays()
    {
        using (new TestGame(true, Player(0, 40)))
        {
            InLobby();
            TestGame.Click("LoginPanel(Clone)/home_diamond/diamondButton");
            EngineLoop.RunFrames(5);
            string buy = "StorePanel(Clone)/ScaleContainer/ScrollView/gridRoot/diamonds_60/Buy_button";
            // Without a prepared payment the purchase answers as failed: the tip reads "Payment
            // failed", and the 40 diamonds and the first-charge flag are unchanged.
            TestGame.Click(buy);
            EngineLoop.RunFrames(2);
            Assert.Equal("Payment failed", Tip());
            Assert.Equal(40, UserDataManager.Instance.DiamondNum);
            Assert.False(UserDataManager.Instance.HasFirstCharge);

            // After PayNextPurchase(100) the next purchase succeeds; the store's diamond label
            // then reads 100. As the first paid purchase, it sets HasFirstCharge and unlocks the
            // first-charge reward skin.
            Native.AndroidNative.PayNextPurchase(100);
            TestGame.Click(buy);
            Assert.True(EngineLoop.RunUntil(() => TestGame.Label("StorePanel(Clone)/MoveContainer/Num_diamond/diamond_label") == "100", 10f));
            Assert.True(UserDataManager.Instance.HasFirstCharge);
            Assert.True(UserDataManager.Instance.getIsUnlockSkinId(TempNetData.Instance.m_nFirstChargeRewardSkinId));

            // The first purchase's reward is shown when the store closes.
            TestGame.Click("StorePanel(Clone)/closeButton");
            EngineLoop.RunFrames(3);
            Assert.Equal(UIType.UI_FirstChargeSuc, UIManager.GetStackTopUIType());
            Assert.Equal("240", TestGame.Label("FirstPayPanel2(Clone)/bg/gem/m_labelDiamondNum"));
            // m_btnCharge dismisses the reward panel.
            TestGame.Click("FirstPayPanel2(Clone)/m_btnCharge");
            EngineLoop.RunFrames(3);
            Assert.False(Shown("FirstPayPanel2(Clone)"));
        }
    }

    [Fact]
    public void Heroes_BuyingOneWithCoins_UnlocksAndChoosesIt_AndTheChoiceIsSaved_TheTopUpOffersVideoPaysTheServersDiamonds()
    {
        using (new TestGame(true, Player(1000, 0)))
        {
            InLobby();
            TestGame.Click("LoginPanel(Clone)/SkinButton");
            EngineLoop.RunFrames(5);
            Assert.Equal("Heroes", TestGame.Label("ChooseHeroPanel(Clone)/title_bg/Label"));
            TestGame.Click("ChooseHeroPanel(Clone)/heroShopBtn");
            // The wait includes hero 4's card, so the grid has been filled before any card is
            // looked up.
            Assert.True(EngineLoop.RunUntil(() => Shown("ChooseSkinPanel(Clone)") && Card(4) != null, 5f));

            string hero2 = Card(2) + "front/";
            // Hero 2 costs 500 coins. Confirming takes the coins from 1000 to 500, unlocks hero 2,
            // saves it as SkinId and shows choose_ok on its card.
            Assert.Equal("500", TestGame.Label(hero2 + "choose_gold/coinIcon/coinNum"));
            TestGame.Click(hero2 + "choose_gold");
            EngineLoop.RunFrames(2);
            Assert.Equal("Spend 500 Coins on Hero 2?", TestGame.Label("TeamTips2(Clone)/bg/Label_Pay"));
            TestGame.Click("TeamTips2(Clone)/Button_Confirm");
            EngineLoop.RunFrames(3);

            Assert.Equal(500, UserDataManager.Instance.CoinNum);
            Assert.True(UserDataManager.Instance.getIsUnlockSkinId(2));
            Assert.Equal(2, PlayerPrefs.GetInt("SkinId"));
            Assert.True(Shown(hero2 + "choose_ok"));
            Assert.Equal("500", TestGame.Label("ChooseSkinPanel(Clone)/ScaleContainer/Num_gold/gold_label"));

            // Too few coins for hero 3: the top-up offer, and nothing is spent.
            TestGame.Click(Card(3) + "front/choose_gold");
            EngineLoop.RunFrames(2);
            TestGame.Click("TeamTips2(Clone)/Button_Confirm");
            EngineLoop.RunFrames(3);
            Assert.Equal("Not enough coins. Buy more?", TestGame.Label("TeamTips2(Clone)/bg/Label_Gold"));
            Assert.Equal(500, UserDataManager.Instance.CoinNum);
            Assert.False(UserDataManager.Instance.getIsUnlockSkinId(3));
            // Button_Return dismisses the offer before the same path is taken again.
            TestGame.Click("TeamTips2(Clone)/Button_Return");

            // The offer again: its video pays the 10 diamonds that the server counts, once.
            TestGame.Click(Card(3) + "front/choose_gold");
            EngineLoop.RunFrames(2);
            TestGame.Click("TeamTips2(Clone)/Button_Confirm");
            EngineLoop.RunFrames(3);
            // showLoginVideoComplete reports the video as watched. After the loading state clears,
            // the diamonds have gone from 0 to 10, and the skin panel's label shows them.
            AdsManager.Instance.showLoginVideoComplete();
            Assert.True(EngineLoop.RunUntil(() => !UIManager.IsLoading(), 10f));
            Assert.Equal(10, UserDataManager.Instance.DiamondNum);
            Assert.Equal("10", TestGame.Label("ChooseSkinPanel(Clone)/ScaleContainer/Num_diamond/diamond_label"));

            // Back in the hero panel, a hero held before is chosen again.
            TestGame.Click("ChooseSkinPanel(Clone)/ScaleContainer/Return");
            // Two HeroHead components mean the two held heroes are listed; sending OnClick picks
            // hero 1 as a tap would.
            Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType<HeroHead>().Length == 2, 5f));
            Object.FindObjectsOfType<HeroHead>().First(h => h.heroData.id == 1).gameObject.SendMessage("OnClick");
            TestGame.Click("ChooseHeroPanel(Clone)/SureButton");
            // SureButton saves the pick at once, so SkinId is read without running any frames.
            Assert.Equal(1, PlayerPrefs.GetInt("SkinId"));
            Assert.True(Shown("ChooseHeroPanel(Clone)/selected_icon"));
        }
    }

    [Fact]
    public void Heroes_TheFragmentHerosPiecesShowOnItsCard_AndAreCombinedIntoTheHero()
    {
        using (new TestGame(true, Player(0, 0)))
        {
            // The server's test purchase gives the ten pieces hero 5 takes; the next sync brings them.
            InLobby();
            // The body asks for ten of prop 1005 for the current user; hero 5's card in the grid
            // is named 1000000005.
            string body = "{\"userId\":" + UserDataManager.Instance.UserId + ",\"propId\":1005,\"num\":10}";
            using (HttpClient http = new HttpClient())
                Assert.True(http.PostAsync(NetConfig.HttpUrl + "api/Test_Buy", new StringContent(body, Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);
            // checkAccountSync fetches the account again, and InLobby then waits for that sync to
            // report finished.
            UserDataManager.Instance.checkAccountSync(null);
            InLobby();
            TestGame.Click("LoginPanel(Clone)/SkinButton");
            EngineLoop.RunFrames(5);
            TestGame.Click("ChooseHeroPanel(Clone)/heroShopBtn");
            Assert.True(EngineLoop.RunUntil(() => Shown("ChooseSkinPanel(Clone)"), 5f));
            EngineLoop.RunFrames(2);
            // titlebg_off switches to the SuperGrid, where the fragment hero's card is placed.
            TestGame.Click("ChooseSkinPanel(Clone)/ScaleContainer/titlebar2/titlebg_off");
            const string card = "ChooseSkinPanel(Clone)/ScaleContainer/SuperScroll/SuperGrid/1000000005/front/";
            Assert.True(EngineLoop.RunUntil(() => Shown(card + "compositeBtn"), 5f));
            // With the pieces held, the card offers only the combine button, with no buying
            // buttons and no description.
            Assert.False(Shown(card + "choose_diamond") || Shown(card + "choose_gold") || Shown(card + "des"));

            TestGame.Click(card + "compositeBtn");
            EngineLoop.RunFrames(5);
            Assert.Equal("Hero 5", TestGame.Label("ChooseHeroPanel(Clone)/HeroName"));
            TestGame.Click("ChooseHeroPanel(Clone)/CompositeButton");
            Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.getIsUnlockSkinId(5), 10f));
            Assert.Equal("Combined!", Tip());
            // Combining uses up all ten pieces, leaving a prop count of zero.
            Assert.Equal(0, PropVarDataManger.Instance.GetPropVarDataItemOfPropId(1005).propNum);
        }
    }

    [Fact]
    public void Ads_AWatchedVideoPaysCoinsOnTheFreeAdPanel_AndDiamondsInTheTheatre()
    {
        using (new TestGame(true, Player(100, 10)))
        {
            InLobby();
            TestGame.Click("LoginPanel(Clone)/adsBtn");
            EngineLoop.RunFrames(3);
            // Starting from 100 coins, one video on the free ad panel brings the coins to 500 and
            // lowers the daily count from 5 to 4.
            Assert.Equal("Videos left today: 5", TestGame.Label("AdPanel(Clone)/alertLabel"));
            TestGame.Click("AdPanel(Clone)/playBtn");
            EngineLoop.RunFrames(3);
            Assert.Equal(500, UserDataManager.Instance.CoinNum);
            Assert.Equal("Videos left today: 4", TestGame.Label("AdPanel(Clone)/alertLabel"));
            TestGame.Click("AdPanel(Clone)/returnBtn");

            // The theatre plays its video as it opens; the server adds the diamonds.
            TestGame.Click("LoginPanel(Clone)/Container/theatre");
            // The theatre's video takes the diamonds from 10 to 12, and its free button's
            // remaining count reads 4.
            Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.DiamondNum == 12, 10f));
            Assert.True(EngineLoop.RunUntil(() => TestGame.Label("TheatrePanel(Clone)/scaleContainer/bg/Free_button/btn_text/times") == "4", 10f));
            Assert.Equal("12", TestGame.Label("LoginPanel(Clone)/diamondLabel"));
            TestGame.Click("TheatrePanel(Clone)/scaleContainer/Return");
            EngineLoop.RunFrames(2);
            // GetUI returning null shows that the theatre panel is gone from UIManager, not only
            // hidden.
            Assert.Null(UIManager.GetUI(UIType.UI_TheatrePanel));
        }
    }

    [Fact]
    public void Offers_TheNewPlayerCardShowsTheServersOffer_AndAnUnpaidPurchaseChangesNothing()
    {
        using (new TestGame(true, Player(0, 40)))
        {
            InLobby();
            TestGame.Click("LoginPanel(Clone)/Btn_NewPlayerHero");
            Assert.True(EngineLoop.RunUntil(() => Shown("ViewNewPlayerCardPanel(Clone)"), 10f));
            EngineLoop.RunFrames(2);
            Assert.Equal("Gold hero trial card", TestGame.Label("ViewNewPlayerCardPanel(Clone)/newPlayerTitleLb"));
            TestGame.Click("ViewNewPlayerCardPanel(Clone)/buyBtn");
            EngineLoop.RunFrames(2);
            // An unpaid purchase leaves the card unbought and no loading state behind.
            Assert.False(UserDataManager.Instance.NewPlayerCardIsBuy());
            Assert.False(UIManager.IsLoading());
            TestGame.Click("ViewNewPlayerCardPanel(Clone)/closeBtn");
            EngineLoop.RunFrames(2);
            Assert.False(Shown("ViewNewPlayerCardPanel(Clone)"));
        }
    }

    [Fact]
    public void PayCallback_OnlyAPaidAnswerWithAnOrderGivesDiamonds()
    {
        using (new TestGame(true, Player(0, 40)))
        {
            InLobby();
            // Status 204 produces the cancel tip.
            GamePurchaseManager.payCallback("{\"status\":204,\"productId\":\"diamonds_60\"}");
            Assert.Equal("Purchase cancelled", Tip());
            // Status 100 without an orderId changes neither the diamonds nor the first-charge
            // flag, even with a count given.
            GamePurchaseManager.payCallback("{\"status\":100,\"productId\":\"diamonds_60\",\"count\":99}");
            Assert.Equal(40, UserDataManager.Instance.DiamondNum);
            Assert.False(UserDataManager.Instance.HasFirstCharge);

            // With an orderId the diamonds go from 40 to 100, and the first charge is recorded.
            GamePurchaseManager.payCallback("{\"status\":100,\"productId\":\"diamonds_60\",\"orderId\":\"o-1\",\"count\":100}");
            Assert.Equal(100, UserDataManager.Instance.DiamondNum);
            Assert.True(UserDataManager.Instance.HasFirstCharge);
        }
    }
}

/*
 * Match-mode tests. Three of them play a full match from a lobby button to the results and back
 * home: 5v5 teams, battle royale, and ranked qualifying with its season rollover. Those run inside
 * a ShortMatch scope as well as a TestGame. Other tests check pieces directly: qualifying rank
 * bands, the 5v5 team manager's error codes, battle royale points and the gas-circle tips. Tests
 * that use singletons without a game call EngineLoop.Reset before and after, and clear any static
 * data they set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualifying;
using UnityEngine;
using Xunit;

public class ModeTests
{
    /// <summary>
    /// Ann is the returning player with a NickName line added, so her name can be looked for in
    /// team and rank lists.
    /// </summary>
    static readonly string[] Ann = TestGame.ReturningPlayer.Concat(new[] { "NickName\ts\tAnn" }).ToArray();

    static void InTheLobby()
    {
        // Unlike LobbyPanelTests.InLobby, this waits only for the sync and not for the login
        // panel.
        Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish, 20f));
        EngineLoop.RunFrames(5);
    }

    static bool Active(string path)
    {
        return GameObject.Find("UI Root/" + path) != null;
    }

    [Fact]
    public void Team5v5_TheLobbysButtonGetsATeamFromTheServer_ItsPanelStartsTheMatch_TheTeamKillsDecideItsEnd_ThenHome()
    {
        using (new ShortMatch(1500, 200))
        using (new TestGame(true, Ann))
        {
            InTheLobby();
            TestGame.Click("LoginPanel(Clone)/Container/unlock/5v5_button");
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_Team5V5Panel) != null, 10f));
            // The team id received for this player is 5v5-10001.
            Assert.Equal("5v5-10001", Singleton<Team5v5Manager>.Instance.m_strFromTeamId);
            EngineLoop.RunFrames(2);
            Assert.Equal("Ann", TestGame.Label("Team5V5Panel(Clone)/nameLabel"));

            TestGame.Click("Team5V5Panel(Clone)/startButton");
            Assert.True(EngineLoop.RunUntil(() => TempNetData.Instance.gameState == GameState.E_Game_In_Game, 10f));
            Assert.Equal(EModeType.e5V5Limited, GameLogic.ModeManager.getModeType());
            EngineLoop.RunFrames(3);
            Assert.Equal("My team", TestGame.Label("rank5v5(Clone)/rank5v5/ownCharacter"));

            // The server ends the match after its time; the chest comes before the results.
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetStackTopUIType() == UIType.UI_GIFT_BOX, 10f));
            Assert.True(EngineLoop.RunUntil(() => Active("BoxPanel(Clone)/returnContainer/Return"), 10f));
            string coins = TestGame.Label("BoxPanel(Clone)/boxContainer/coin_num/Number");
            // Both kill totals are read once the chest can be closed, and they always add up to 7.
            // The expected texts below are worked out from them, so the assertions hold whichever
            // side leads.
            int red = TempNetData.Instance.redAllKills, blue = TempNetData.Instance.blueAllKills;
            Assert.Equal(7, red + blue);
            TestGame.Click("BoxPanel(Clone)/returnContainer/Return");
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_Team5V5Over) != null, 10f));
            EngineLoop.RunFrames(2);
            // A tie counts as a win here, since red >= blue gives WIN; red's kills are the team
            // total shown.
            Assert.Equal(red >= blue ? "WIN" : "LOSE", TestGame.Label("Team5V5OverPanel(Clone)/title"));
            Assert.Equal(red.ToString(), TestGame.Label("Team5V5OverPanel(Clone)/Label_allkills_number"));
            // The five players' kill labels add up to the team total, and one of the five names is
            // Ann.
            Assert.Equal(red, Enumerable.Range(1, 5).Sum(i => int.Parse(TestGame.Label("Team5V5OverPanel(Clone)/icons/icon_" + i + "/Label_kill"))));
            Assert.Contains("Ann", Enumerable.Range(1, 5).Select(i => TestGame.Label("Team5V5OverPanel(Clone)/icons/icon_" + i + "/Label_name")));
            // The coins shown in the chest appear again on the results, and after returning home
            // as the lobby gold.
            Assert.Equal(coins, TestGame.Label("Team5V5OverPanel(Clone)/gold_node/Label_coin_number"));

            TestGame.Click("Team5V5OverPanel(Clone)/button_return");
            EngineLoop.RunFrames(5);
            Assert.Equal(UIType.UI_Start, UIManager.GetStackTopUIType());
            Assert.Equal(coins, TestGame.Label("LoginPanel(Clone)/goldLabel"));
        }
    }

    [Fact]
    public void BattleRoyale_MatchingReachesTheBattle_TheLastOneStandingGetsTheFirstRanksGold_ThenHome()
    {
        using (new ShortMatch(30000, 200))
        using (new TestGame(true, Ann))
        {
            InTheLobby();
            TestGame.Click("LoginPanel(Clone)/m_btnBattleRoyaleStart");
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_BattleRoyalePanel) != null, 10f));
            EngineLoop.RunFrames(2);
            Assert.Equal("Ann", TestGame.Label("BattleRoyalePanel(Clone)/m_widgetPlayersContainer/Player_1/Label_Name"));

            // Reaching the battle takes both the Escape logic existing and the game state being
            // in-game.
            Assert.True(EngineLoop.RunUntil(() => GameLogic.Escape != null && TempNetData.Instance.gameState == GameState.E_Game_In_Game, 20f));
            Assert.Equal(EModeType.eBattleRoyale, GameLogic.ModeManager.getModeType());
            // The rank list must hold an entry with this player's entity id and the name Ann.
            Assert.True(EngineLoop.RunUntil(() => NetDataCache.Instance.getRankList().Any(r => r.eid == TempNetData.Instance.entityId && r.name == "Ann"), 5f));

            Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_BattleRoyaleEndPanel) != null, 20f));
            EngineLoop.RunFrames(2);
            Assert.Equal("1", TestGame.Label("BattleRoyaleOverPanel(Clone)/m_labelRank"));
            // Rank 1 earns +100, and CoinNum and the lobby label both end at 100.
            Assert.Equal("+100", TestGame.Label("BattleRoyaleOverPanel(Clone)/m_labelReward"));
            Assert.Equal(100, UserDataManager.Instance.CoinNum);

            TestGame.Click("BattleRoyaleOverPanel(Clone)/homeBtn");
            EngineLoop.RunFrames(5);
            Assert.Equal(UIType.UI_Start, UIManager.GetStackTopUIType());
            Assert.Equal("100", TestGame.Label("LoginPanel(Clone)/goldLabel"));
        }
    }

    [Fact]
    public void Qualifying_ATeamMatchedByPollingPlaysTheBattle_TheServerSettlesItByTheTeamKills_ANewSeasonPaysTheChest()
    {
        try
        {
            using (new ShortMatch(1500, 200))
            using (new TestGame(true, Ann))
            {
                InTheLobby();
                TestGame.Click("LoginPanel(Clone)/Container/qualifying/_openNode");
                Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_QualifyingReady) != null, 10f));
                // Opening qualifying gives team id team10001; starting leads through hero
                // selection into the game, where a room id is set.
                Assert.Equal("team10001", QualifyingDataManager.Instance.TeamId);
                EngineLoop.RunFrames(2);
                TestGame.Click("TeamQualifyingPanel(Clone)/_startNode");
                Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_QualifyingSelect) != null, 10f));
                Assert.True(EngineLoop.RunUntil(() => TempNetData.Instance.gameState == GameState.E_Game_In_Game, 20f));
                Assert.Equal(EModeType.eQualifying, GameLogic.ModeManager.getModeType());
                Assert.NotEqual(0, QualifyingDataManager.Instance.RoomId);

                // The server's end starts the settlement; the team kills stand from then on.
                Assert.True(EngineLoop.RunUntil(() => QualifyingDataManager.Instance.CurClientStatus == QualifyingClientStatus.SETTLEMENT, 20f));
                int own = TempNetData.Instance.redAllKills, enemy = TempNetData.Instance.blueAllKills;
                // A tie counts as a loss here, unlike the 5v5 result.
                bool won = own > enemy;
                Assert.Equal(7, own + enemy);
                Assert.True(EngineLoop.RunUntil(() => UIManager.GetUI(UIType.UI_QualifyingSettlement) != null, 20f));
                EngineLoop.RunFrames(2);
                Assert.Equal(won ? "WIN" : "LOSE", TestGame.Label("TeamQualifyingOverPanel(Clone)/_title"));
                Assert.Equal(own.ToString(), TestGame.Label("TeamQualifyingOverPanel(Clone)/_teamKilledNumber"));
                // A win adds 10 to the score and a loss 0, giving 11 or 1, with coins of 20 or 10.
                Assert.Equal(won ? "10" : "0", TestGame.Label("TeamQualifyingOverPanel(Clone)/_scoreChangeNode/_sorceChange"));
                Assert.Equal("Ann", TestGame.Label("TeamQualifyingOverPanel(Clone)/players/player_1/_name"));
                // The fifth player is a bot whose name starts with Bot.
                Assert.StartsWith("Bot", TestGame.Label("TeamQualifyingOverPanel(Clone)/players/player_5/_name"));
                int score = won ? 11 : 1;
                Assert.Equal(score, UserDataManager.Instance.QualifyingScore);
                Assert.Equal(won ? 20 : 10, UserDataManager.Instance.CoinNum);
                TestGame.Click("TeamQualifyingOverPanel(Clone)/_backNode");
                EngineLoop.RunFrames(5);
                Assert.Equal(UIType.UI_Start, UIManager.GetStackTopUIType());

                // A month on, the season is over: making a team answers with the season's settlement.
                Player.CalendarAhead = TimeSpan.FromDays(40);
                TestGame.Click("LoginPanel(Clone)/Container/qualifying/_openNode");
                Assert.True(EngineLoop.RunUntil(() => Active("QualifyingInfoPanel(Clone)/_nextButton"), 10f));
                // The last-season panel shows the score just earned; the chest then pays 200
                // coins, and the new season starts at a score of 1.
                Assert.Equal(score.ToString(), TestGame.Label("QualifyingInfoPanel(Clone)/_lastSeasonPanel/_score"));
                TestGame.Click("QualifyingInfoPanel(Clone)/_nextButton");
                EngineLoop.RunFrames(2);
                TestGame.Click("QualifyingInfoPanel(Clone)/_qualifyingSeasonRewardPanelComponent/_boxNode");
                Assert.True(EngineLoop.RunUntil(() => Active("QualifyingInfoPanel(Clone)/_nextButton"), 10f));
                Assert.Equal("200", TestGame.Label("QualifyingInfoPanel(Clone)/_qualifyingSeasonRewardPanelComponent/_goldNode/_glod"));
                TestGame.Click("QualifyingInfoPanel(Clone)/_nextButton");
                Assert.True(EngineLoop.RunUntil(() => Active("QualifyingInfoPanel(Clone)/_nextButton"), 10f));
                Assert.Equal("1", TestGame.Label("QualifyingInfoPanel(Clone)/_newSeasonPanel/_score"));
                TestGame.Click("QualifyingInfoPanel(Clone)/_nextButton");
                EngineLoop.RunFrames(2);
                Assert.Equal(UIType.UI_Start, UIManager.GetStackTopUIType());
                // Coins after the chest are the match coins plus 200.
                Assert.Equal((won ? 20 : 10) + 200, UserDataManager.Instance.CoinNum);
            }
        }
        finally
        {
            // Runs even when an assertion fails, so later tests do not start 40 days ahead.
            Player.CalendarAhead = TimeSpan.Zero;
        }
    }

    [Fact]
    public void QualifyingSegments_EachBandEndsWhereTheNextBegins_TiersCountDown_ProgressIsClamped_LegendsTopHasNone()
    {
        EngineLoop.Reset();
        QualifyingDataManager q = Singleton<QualifyingDataManager>.Instance;
        // Each band is closed by the next band's first value, so bronze [1,100,200] gets 300
        // appended; the last band has nothing after it and gets int.MaxValue.
        q.ParseQualifyingRankData("[[1,100,200],[300,400,500],[600],[700],[800],[900],[1000,1100]]");
        Assert.Equal(new[] { 1, 100, 200, 300 }, q.StaticRankData[0]);
        Assert.Equal(int.MaxValue, q.StaticRankData[6].Last());

        // 150 lies between 100 and 200, bronze's second section. Tiers count down, so section 1 is
        // index 3 and section 2 is index 2. The rate is (150-100)/(200-100) = 0.5.
        QualifyingRankData bronze = q.GetSegment(150);
        Assert.Equal((Segment)1, bronze.segment);
        Assert.Equal(2, bronze.section);
        Assert.Equal(2, bronze.index);
        Assert.Equal(0.5f, q.GetScoreRate(bronze));
        Assert.Equal(3, q.GetSegment(1).index);
        Assert.Equal(0f, q.GetScoreRate(q.GetSegment(1)));
        // 300 starts the second band, and 0 lies below every band, giving NONE.
        Assert.Equal((Segment)2, q.GetSegment(300).segment);
        Assert.Equal(Segment.NONE, q.GetSegment(0).segment);

        // 5000 falls in the legend band's second section, 1100 up to int.MaxValue. That is index
        // 1, and its rate is 0.
        QualifyingRankData legend = q.GetSegment(5000);
        Assert.Equal(Segment.LEGEND, legend.segment);
        Assert.Equal(1, legend.index);
        Assert.Equal(0f, q.GetScoreRate(legend));
        // The rate for this hand-built value comes out at exactly 1, clamped rather than above it.
        Assert.Equal(1f, q.GetScoreRate(new QualifyingRankData(1, 1, 250, 3)));

        // Icon names pad the segment number to two digits. NONE and segment 8 both give the tid
        // "none" and a white bar.
        Assert.Equal("Qualifying03", QualifyingConfig.GetSegmentIconName((Segment)3));
        Assert.Equal("ranked_grading_bronze", QualifyingConfig.GetSegmentTid((Segment)1));
        Assert.Equal("ranked_grading_legend", QualifyingConfig.GetSegmentTid(Segment.LEGEND));
        Assert.Equal("none", QualifyingConfig.GetSegmentTid(Segment.NONE));
        Assert.Equal("none", QualifyingConfig.GetSegmentTid((Segment)8));
        Assert.Equal(Color.white, QualifyingConfig.GetSorceProgressBarColor(Segment.NONE));
        Assert.Equal(Color.white, QualifyingConfig.GetSorceProgressBarColor((Segment)8));
        EngineLoop.Reset();
    }

    [Fact]
    public void Team5v5Manager_AJoinedTeamOpensItsPanel_AnUnknownTeamOrNoServerFailsWithTheirCode_ALeftMatchIsOfferedBack()
    {
        using (new TestGame(true, Ann))
        {
            InTheLobby();
            Team5v5Manager teams = Singleton<Team5v5Manager>.Instance;
            List<Team5v5Manager.ERROR_CODE> codes = new List<Team5v5Manager.ERROR_CODE>();
            teams.joinTeam("nobody's", "7", (ok, code) => codes.Add(code));
            Assert.True(EngineLoop.RunUntil(() => codes.Count == 1, 10f));
            // An unknown team id returns the team-id error and opens no panel.
            Assert.Equal(Team5v5Manager.ERROR_CODE.ERROR_CODE_TeamID_error, codes[0]);
            Assert.Null(UIManager.GetUI(UIType.UI_Team5V5Panel));

            teams.createTeam((ok, code) => codes.Add(code));
            Assert.True(EngineLoop.RunUntil(() => codes.Count == 2, 10f));
            // Joining the team just created as user 10001 succeeds, opens the panel and records
            // the user id.
            teams.joinTeam(teams.m_strFromTeamId, "10001", (ok, code) => codes.Add(code));
            Assert.True(EngineLoop.RunUntil(() => codes.Count == 3, 10f));
            Assert.Equal(Team5v5Manager.ERROR_CODE.ERROR_CODE_SUCCESS, codes[2]);
            Assert.NotNull(UIManager.GetUI(UIType.UI_Team5V5Panel));
            Assert.Equal("10001", teams.m_strFromUserId);

            // A 5v5 start time ten seconds back offers the return panel; one an hour back is too
            // old, and the saved time is cleared to 0.
            NativeDataManager.Instance.set5V5StartGameTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 10);
            teams.check5V5Game();
            Assert.NotNull(UIManager.GetUI(UIType.UI_Team5V5Return));
            NativeDataManager.Instance.set5V5StartGameTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600);
            teams.check5V5Game();
            Assert.Equal(0, NativeDataManager.Instance.get5V5StartGameTime());
        }
        using (new TestGame(false, Ann))
        {
            Team5v5Manager.ERROR_CODE? code = null;
            // With TestGame(false, …), createTeam reports the net error code.
            Singleton<Team5v5Manager>.Instance.createTeam((ok, c) => code = c);
            Assert.True(EngineLoop.RunUntil(() => code != null, 10f));
            Assert.Equal(Team5v5Manager.ERROR_CODE.ERROR_CODE_NET_ERROR, code);
        }
    }

    [Fact]
    public void BattleRoyalePoints_ArePlacementFromTenthUpPlusKills_AndTheCircleTipsFollowTheServersPhases()
    {
        EngineLoop.Reset();
        TempNetData net = Singleton<TempNetData>.Instance;
        net.entityId = 3;
        Singleton<NetDataCache>.Instance.setRankData(new List<ScoreData> { new ScoreData { eid = 3, killed = 2 } }, new List<ScoreData>(), new List<ScoreData>());
        net.EscapeRank = 1;
        // With 2 kills, rank 1 earns 12, that is 10 for placement plus the kills; rank 15 is past
        // tenth and earns only the 2.
        Assert.Equal(12, UIBattleRoyaleOverPanel.getCanGetScore());
        net.EscapeRank = 15;
        Assert.Equal(2, UIBattleRoyaleOverPanel.getCanGetScore());

        // Four phases: wait 0–45 s, spread 45–60, wait 60–100, spread 100–110. sTime is the start
        // and wTime the length; type 0 waits and type 1 spreads, as the tips read.
        EscapeConfig.toxicSmogInfos = new List<ToxicSmogInfo>
        {
            new ToxicSmogInfo { sTime = 0, wTime = 45, type = 0, radius = 50 },
            new ToxicSmogInfo { sTime = 45, wTime = 15, type = 1, radius = 50 },
            new ToxicSmogInfo { sTime = 60, wTime = 40, type = 0, radius = 35 },
            new ToxicSmogInfo { sTime = 100, wTime = 10, type = 1, radius = 25 },
        };
        net.circleStartTime = 1000000;
        net.circleEndTime = net.circleStartTime + 310000;
        net.isInGame = true;
        UILabel tips = NGUITools.AddChild(null, Resources.Load("prefab/Escape/EscapeTips") as GameObject).GetComponent<UILabel>();
        // Each sample sets the server time to the circle start plus s seconds, then runs 0.6 s for
        // the label. At 20 the spread at 45 is 25 s away; 50 lies inside the 45–60 spread; at 70
        // the spread at 100 is 30 s away; 400 is past the circle's end at 310.
        string[] seen = new[] { 20, 50, 70, 400 }.Select(s =>
        {
            net.serverTime = net.circleStartTime + s * 1000L;
            EngineLoop.RunSeconds(0.6f);
            return tips.text;
        }).ToArray();
        Assert.Equal(new[] { "The gas spreads in 25s", "The gas is spreading!", "The gas spreads in 30s", "The gas has stopped spreading" }, seen);
        // The phase list is static, so it is cleared for other tests.
        EscapeConfig.toxicSmogInfos = null;
        EngineLoop.Reset();
    }
}

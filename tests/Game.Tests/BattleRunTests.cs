/*
 * End-to-end and unit tests for the battle: the upper tests start a whole game against a test
 * server and drive it through panel clicks and joystick axes, and the lower ones set battle state
 * directly through the singletons. The singletons carry state from step to step within a test, so
 * each step's assertions depend on what earlier steps left behind. The helpers at the bottom build
 * server JSON for pairing, frames and rank lists, and hand it to the same entry points the network
 * layer uses. Static switches and environment variables are reset in finally blocks, so one test's
 * setting does not reach the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class BattleRunTests
{
    /// <summary>A returning player who has seen today's seven-day panel already.</summary>
    static readonly string[] Player = TestGame.ReturningPlayer.Concat(new[] { "FOUI_FIRST_LOAD_GAME\ts\t" + DateTime.Now.ToShortDateString() }).ToArray();

    /// <summary>
    /// Fails the test if the user data has not finished synchronising within 20 seconds.
    /// </summary>
    static void Synced()
    {
        Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish, 20f));
        // A predicate that is always false turns RunUntil into a plain wait for the given time;
        // its false result is ignored on purpose.
        EngineLoop.RunUntil(() => false, 0.3f); // the lobby's other answers arrive
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is true only while the panel is both
    /// present and active.
    /// </summary>
    static bool Shown(string path) { return GameObject.Find("UI Root/" + path) != null; }

    /// <summary>
    /// Throws a NullReferenceException if the login panel is not shown, so call it only after
    /// Synced.
    /// </summary>
    static void Named(string name) { GameObject.Find("UI Root/LoginPanel(Clone)/inputItem").GetComponent<UIInput>().value = name; }

    /// <summary>Waits for a panel and lets its Start run.</summary>
    static void Await(string path, float seconds = 20f)
    {
        // The path is the assertion message, so a timeout names the panel that never appeared.
        Assert.True(EngineLoop.RunUntil(() => Shown(path), seconds), path);
        EngineLoop.RunFrames(2);
    }

    /// <summary>Holds the stick towards the object, as a finger does.</summary>
    static void Hold(GameObject stick, Component target)
    {
        // The offset is taken on the ground plane (x, z) and normalised, so the stick is held at
        // full deflection whatever the distance is.
        Vector3 d = target.transform.position - GameValues.Instance.player.transform.position;
        // If the target sits exactly on the hero, the normalised vector is zero and the stick is
        // released.
        stick.GetComponent<EasyJoystick>().JoystickAxis = new Vector2(d.x, d.z).normalized;
    }

    /// <summary>
    /// Finds the active component that passes the filter and is closest to the hero; First throws
    /// if none matches.
    /// </summary>
    static T Nearest<T>(Func<T, bool> which) where T : Component
    {
        Vector3 hero = GameValues.Instance.player.transform.position;
        return UnityEngine.Object.FindObjectsOfType<T>().Where(which).OrderBy(c => Vector3.Distance(c.transform.position, hero)).First();
    }

    [Fact]
    public void OfflineGame_TheSticksWalkTheHeroToFoodAndShootAnAI_ItsFallEndsTheGameWithItsScore()
    {
        using (new TestGame(true, Player))
        {
            Synced();
            // Coins are read before the game so that the lobby's total can be checked against them
            // plus the reward at the end.
            int coins = UserDataManager.Instance.CoinNum;
            TestGame.Click("LoginPanel(Clone)/offlineButton");
            EngineLoop.RunFrames(2);
            // An offline game starts with 8 AI heroes.
            Assert.Equal(8, AIManager.Instance.m_AIList.Count);
            Assert.Equal("1", TestGame.Label("rank(Clone)/Label_1"));
            GameObject move = GameObject.Find("UI Root/moveJoy"), arrow = GameObject.Find("UI Root/arrowJoy");
            AIManager.Instance.StopAI(); // until the hero has shot, so that only its shot hurts

            // The move stick walks the hero from food to food until it levels up; the picked skill acts on it.
            Assert.True(EngineLoop.RunUntil(() => { Hold(move, Nearest<FoodsController>(f => f.type == EFoodType.Exp)); return LevelManager.Instance.getLevel() == 2; }, 20f));
            Assert.True(SkillManager.Instance.SkillObject.activeSelf);
            TestGame.Click("SkillMachine(Clone)/skill1");
            // Assert.Single fails unless exactly one skill was learned, and it returns that
            // skill's id for the stat lookups below.
            SkillData skill = SkillManager.Instance.GetSkillData(Assert.Single(TempNetData.Instance.m_listLearnedSkills));
            Vector3 from = GameValues.Instance.player.transform.position;
            move.GetComponent<EasyJoystick>().JoystickAxis = new Vector2(-from.x, -from.z).normalized; // away from the arena's edge
            EngineLoop.RunSeconds(1);
            // One second at full stick should move the hero 5 times the skill's ModiSpeed, checked
            // to 2 decimals; with a ModiSpeed of 1.2 that is 6 units.
            Assert.Equal(5 * skill.ModiSpeed, Vector3.Distance(from, GameValues.Instance.player.transform.position), 2);

            // Skill 12 (as the skill test input learns it) adds HP above the start, which an HP food then eaten keeps; skill 9's defence divides a shot.
            PlayerEvent hero = GameValues.Instance.m_playerEvent;
            // Captured before skill 12, so the +20 below counts only the skill, because the HP
            // food then eaten does not lower it.
            int hp = hero.hp;
            LevelManager.Instance.switchSkillType(12, ELearnSkillType.eLevel, false);
            // Teleporting onto the food is enough: the next frame's contact eats it.
            GameValues.Instance.player.transform.position = Nearest<FoodsController>(f => f.type == EFoodType.HP).transform.position;
            EngineLoop.RunFrames(1);
            Assert.Equal(hp + 20, hero.hp);
            LevelManager.Instance.switchSkillType(9, ELearnSkillType.eLevel, false);
            hero.hurt(AIController.DAMAGE, null);
            // The shot is divided by ModiDefence × 1.2 and rounded; with a damage of 12 and a
            // ModiDefence of 1, the hero loses round(12 / 1.2) = 10.
            Assert.Equal(hp + 20 - Mathf.RoundToInt(AIController.DAMAGE / (skill.ModiDefence * 1.2f)), hero.hp);

            // Walked up to an AI, the arrow stick shoots it; then the AI bring the hero down.
            PlayerEvent ai = Nearest<PlayerEvent>(p => p.playerType == EPlayerType.eAI && p.hp == HPController.MAXHPINIT); // not shot before they stopped
            // The loop stops at the first drop in the AI's HP, so the check below expects exactly
            // one hit of DAMAGE × ModiHit, rounded.
            Assert.True(EngineLoop.RunUntil(() => { Hold(move, ai); Hold(arrow, ai); return ai.hp < HPController.MAXHPINIT; }, 20f));
            Assert.Equal(HPController.MAXHPINIT - Mathf.RoundToInt(AIController.DAMAGE * skill.ModiHit), ai.hp);
            // Both sticks are released so that the hero neither walks off nor keeps shooting while
            // the AI finish it.
            move.GetComponent<EasyJoystick>().JoystickAxis = arrow.GetComponent<EasyJoystick>().JoystickAxis = Vector2.zero;
            AIManager.Instance.StartAI();
            Await("ResurrectionPanel(Clone)", 30f);
            // Closing the revive panel turns down the revive and moves on to the reward box.
            TestGame.Click("ResurrectionPanel(Clone)/closeButton");
            // The reward is computed while the battle state still exists, and it is compared with
            // the box and then with the final panel.
            string reward = BattleManager.Instance.GetAnyTypeCoinReward().ToString();
            Assert.True(EngineLoop.RunUntil(() => TestGame.Label("BoxPanel(Clone)/boxContainer/coin_num/Number") == reward, 10f));
            Await("BoxPanel(Clone)/returnContainer/Return");
            TestGame.Click("BoxPanel(Clone)/returnContainer/Return");

            Await("GameOverPanel(Clone)");
            // The final score is the total experience times the arena's multiplier.
            string score = (LevelManager.Instance.totalCount * AgeManager.Instance.getArenaTimes()).ToString();
            Assert.Equal(score, TestGame.Label("GameOverPanel(Clone)/finalscore"));
            Assert.Equal("+" + reward, TestGame.Label("GameOverPanel(Clone)/reward"));
            TestGame.Click("GameOverPanel(Clone)/button_return");
            EngineLoop.RunFrames(3);
            // Back in the lobby, the gold equals the coins from before the game plus the reward.
            Assert.Equal((coins + int.Parse(reward)).ToString(), TestGame.Label("LoginPanel(Clone)/goldLabel"));
            Assert.Equal("Best:" + score, TestGame.Label("LoginPanel(Clone)/bestScore"));
            // The in-battle rank board must be gone once the lobby is back.
            Assert.False(Shown("rank(Clone)"));
        }
    }

    [Fact]
    public void OnlineBrawl_TheServersHeroesFightOnTheBoard_TheFoodTheHeroEatsIsItsScoreWhenItFalls()
    {
        using (new ShortMatch(30000, 300, 2500))
        using (new TestGame(true, Player))
        {
            Synced();
            Named("Ann");
            TestGame.Click("LoginPanel(Clone)/startButton");
            // Pairing is complete once all four of the server's other heroes exist.
            Assert.True(EngineLoop.RunUntil(() => EnemyManager.Instance.enemyDic.Count == 4, 10f));
            // The server places the hero at the arena's centre, at the height of 1 used for
            // heroes.
            Assert.Equal(new Vector3(0, 1, 0), GameValues.Instance.player.transform.position);
            EasyJoystick move = GameObject.Find("UI Root/moveJoy").GetComponent<EasyJoystick>();
            move.JoystickAxis = new Vector2(1, 0);
            Assert.True(EngineLoop.RunUntil(() => BattleManager.Instance.GetLastPlayerServerPos().x > 2, 5f)); // the server's frames carry the moved hero
            move.JoystickAxis = Vector2.zero;
            // The server's heroes sit under the AI container, named after their nicknames; they
            // are sorted because their order in the hierarchy is not fixed.
            Assert.Equal(new[] { "Bot1", "Bot2", "Bot3", "Bot4" }, GameValues.Instance.AIObjects.transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
            // The rank board row at Label_6 shows the name typed in at login.
            Assert.True(EngineLoop.RunUntil(() => TestGame.Label("rank(Clone)/Label_6/Label1") == "Ann", 5f));
            Assert.NotNull(GameObject.Find("circularSaw0"));

            // Steered onto one of the server's foods, the hero eats it there and on the server.
            GameValues.Instance.player.transform.position = UnityEngine.Object.FindObjectsOfType<FoodsController>().First().transform.position;
            // Waits until the top row's score is no longer "0", which shows that the eaten food
            // reached the board.
            Assert.True(EngineLoop.RunUntil(() => TestGame.Label("rank(Clone)/Label_1/Label2") != "0", 5f));
            Assert.StartsWith("Bot", TestGame.Label("rank(Clone)/Label_1/Label1"));

            // The game ends without further input when the short match runs out, within 10
            // seconds.
            Await("GameOverPanel(Clone)", 10f);
            // At the end the hero object has been removed.
            Assert.Null(GameValues.Instance.player);
            Assert.Equal("Online", TestGame.Label("GameOverPanel(Clone)/onlineLabel"));
            Assert.False(UnityEngine.Object.FindObjectOfType<GameOverpanelManager>().m_labelMax.gameObject.activeInHierarchy); // the day's coins are below the limit
            // Expects a score of 10 scaled by the online and arena multipliers.
            Assert.Equal((10 * AgeManager.Instance.onNetTimes * AgeManager.Instance.getArenaTimes()).ToString(), TestGame.Label("GameOverPanel(Clone)/finalscore"));
            TestGame.Click("GameOverPanel(Clone)/button_return");
            EngineLoop.RunFrames(2);
            Assert.True(Shown("LoginPanel(Clone)"));
        }
    }

    [Fact]
    public void Results_AtTheDaysCoinLimitShowTheLimitNote_AndEverySecondOneThePhonesGameCard()
    {
        // The result card is read from this environment variable; the finally block clears it so
        // later tests run without it.
        Environment.SetEnvironmentVariable("GAME_RESULT_CARD", "{\"pkg_name\":\"com.example.kart\",\"title\":\"Kart\",\"subtitle\":\"Race your friends\",\"icon_image_path\":\"\"}");
        try
        {
            using (new ShortMatch(30000, 5000, 1500))
            using (new TestGame(true, Player.Concat(new[] { "InnerPushGameOverCount\ti\t1" }).ToArray()))
            {
                Synced();
                Named("Ann");
                // the day's 2000 coins, as battles elsewhere would have paid them
                using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
                    Assert.True(http.PostAsync(NetConfig.HttpUrl + "api/BattleResult", new System.Net.Http.StringContent(
                        "{\"userId\":" + UserDataManager.Instance.UserId + ",\"score\":0,\"coinNum\":2000}")).Result.IsSuccessStatusCode);
                TestGame.Click("LoginPanel(Clone)/startButton");
                Await("GameOverPanel(Clone)", 10f);
                // The panel shows the day's 2000 coins.
                Assert.Equal("2000", TestGame.Label("GameOverPanel(Clone)/m_labelInfoGather"));
                GameOverpanelManager results = UnityEngine.Object.FindObjectOfType<GameOverpanelManager>();
                // At the limit, both the limit note and the game card are shown.
                Assert.True(results.m_labelMax.gameObject.activeInHierarchy);
                Assert.True(results.obj_moreGame.activeInHierarchy);
                // The card's labels hold the title and subtitle from the environment JSON, in
                // child order.
                Assert.Equal(new[] { "Kart", "Race your friends" }, results.obj_moreGame.GetComponentsInChildren<UILabel>().Select(l => l.text));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_RESULT_CARD", null);
        }
    }

    [Fact]
    public void BattleSocket_AnErrorFrameIsShownInTheTestPanel_AndTheRoomIsLeft()
    {
        using (new TestGame(true, Player))
        {
            // A static error setting makes the battle socket answer with this error frame; it is
            // cleared in finally because it would affect every later connection.
            BattleSocket.Error = "5 room closed";
            // Turns on the test panel that the error is written to; it is switched off again in
            // finally.
            GzDebug.SHOW_LOG_GZ_PANEL = true;
            try
            {
                Synced();
                Named("Ann");
                TestGame.Click("LoginPanel(Clone)/startButton");
                Assert.True(EngineLoop.RunUntil(() => Shown("TestPanel(Clone)"), 10f));
                // The code and the text of the error both appear in the panel's line.
                Assert.Equal("Error_Socket_5     content == room closed", TestGame.Label("TestPanel(Clone)/label"));
                // After the error frame the socket is closed, which is how the room is left.
                Assert.False(NetManager.Instance.GetSocketState());
                // Waits half a second to show that no network-failure notice follows the error.
                EngineLoop.RunUntil(() => false, 0.5f);
                Assert.False(Shown("Tips_button1(Clone)"));
            }
            finally
            {
                BattleSocket.Error = null;
                GzDebug.SHOW_LOG_GZ_PANEL = false;
            }
        }
    }

    [Fact]
    public void BattleSocket_ThatCantConnect_OpensTheNetworkFailureNotice()
    {
        using (TestGame game = new TestGame(true, Player))
        {
            Synced();
            Named("Ann");
            // Stopping the server before the start makes the battle socket's connection attempt
            // fail.
            game.StopServer();
            TestGame.Click("LoginPanel(Clone)/startButton");
            Assert.True(EngineLoop.RunUntil(() => UIManager.GetStackTopUIType() == UIType.UI_NetBadTips, 10f));
            // One frame lets the notice fill in its label.
            EngineLoop.RunFrames(1);
            Assert.Equal("The network is poor", TestGame.Label("Tips_button1(Clone)/bg/Label_offline"));
        }
    }

    [Fact]
    public void TimedMatch_OpensForTheCloudsOwnVersion_EndsWhenTheServerSays_ItsTopKillerIsMvp_AndPaysThePlayersPlace()
    {
        // The time-battle section is opened with a window that covers the current date.
        Environment.SetEnvironmentVariable("GAME_CLOUD_section_time_battle", "{\"open\":1,\"startTime\":\"2000-01-01 00:00:00\",\"endTime\":\"2099-01-01 00:00:00\"}");
        // The update section carries the running app's own version, which the test name ties to
        // the match button being offered.
        Environment.SetEnvironmentVariable("GAME_CLOUD_section_update", "{\"version\":\"" + Application.version + "\",\"url\":\"update\"}");
        try
        {
            using (new ShortMatch(1500, 200))
            using (new TestGame(true, Player))
            {
                Synced();
                int coins = UserDataManager.Instance.CoinNum;
                Named("Ann");
                // The time-battle button appears only once the cloud sections have been read, so
                // it is waited for.
                Assert.True(EngineLoop.RunUntil(() => Shown("LoginPanel(Clone)/timeActivityBtn"), 5f));
                TestGame.Click("LoginPanel(Clone)/timeActivityBtn");
                Assert.True(EngineLoop.RunUntil(() => Shown("rankTimer(Clone)"), 10f));
                // The timed match runs in eOneLimited mode.
                Assert.Equal(EModeType.eOneLimited, GameLogic.ModeManager.getModeType());

                // The short match ends on the server's signal, and the reward box appears without
                // input.
                Await("BoxPanel(Clone)/returnContainer/Return");
                List<ScoreData> ranks = NetDataCache.Instance.getRankList();
                ScoreData top = ranks[0], me = ranks.First(r => r.eid == TempNetData.Instance.entityId);
                // The server's rank list carries seven kills in total.
                Assert.Equal(7, ranks.Sum(r => r.killed));
                // Places 1 to 5 pay 80, 60, 40, 30 and 20; any lower place pays 10. For example
                // rank 2 maps to index 1 and pays 60.
                int reward = me.rank <= 5 ? new[] { 80, 60, 40, 30, 20 }[me.rank - 1] : 10;
                Assert.Equal(reward.ToString(), TestGame.Label("BoxPanel(Clone)/boxContainer/coin_num/Number"));
                TestGame.Click("BoxPanel(Clone)/returnContainer/Return");
                Await("TimerOverPanel(Clone)");
                // The MVP is the first entry in the rank list, shown with its kill count.
                Assert.Equal(top.name, TestGame.Label("TimerOverPanel(Clone)/Label_MVP_name"));
                Assert.Equal(top.killed.ToString(), TestGame.Label("TimerOverPanel(Clone)/Label_MVP_score"));
                Assert.Equal(me.rank.ToString(), TestGame.Label("TimerOverPanel(Clone)/Label_my_rank"));
                Assert.Equal(reward.ToString(), TestGame.Label("TimerOverPanel(Clone)/Label_coin_gold"));
                // The coins are already paid when the results panel opens, before the return
                // button is pressed.
                Assert.Equal(coins + reward, UserDataManager.Instance.CoinNum);
                TestGame.Click("TimerOverPanel(Clone)/button_return");
                EngineLoop.RunFrames(2);
                Assert.Equal((coins + reward).ToString(), TestGame.Label("LoginPanel(Clone)/goldLabel"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_CLOUD_section_time_battle", null);
            Environment.SetEnvironmentVariable("GAME_CLOUD_section_update", null);
        }
    }

    [Fact]
    public void Rewards_LevelOfflineAndOnline_PlaceWhenTimed_SideAndPlaceIn5v5_NoneInBattleRoyale()
    {
        // No server: the false first argument and the returning player's data let the battle state
        // be set by hand.
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            BattleManager battle = BattleManager.Instance;
            // This user id equals the paired hero's userId, so entity 2 is the player's hero in
            // the rank entries below.
            TempNetData.Instance.userId = 7;
            Pair("{\"entityId\":2,\"userId\":7,\"hp\":100,\"point\":{\"x\":0,\"y\":0}}");

            GameLogic.ModeManager.setModeType(EModeType.eOneUnlimited);
            LevelManager.Instance.reset();
            // A fresh level 1 in eOneUnlimited pays nothing.
            Assert.Equal(0, battle.GetAnyTypeCoinReward());
            // Summing the experience steps for levels 1 to 10 raises the hero to level 11, as the
            // next line checks.
            LevelManager.Instance.addExp(Enumerable.Range(1, 10).Sum(l => LevelManager.Instance.m_expList[l]));
            Assert.Equal(11, LevelManager.Instance.getLevel());
            Assert.Equal(30, battle.GetAnyTypeCoinReward());
            LevelManager.Instance.addExp(LevelManager.Instance.m_expList[11]);
            Assert.Equal(32, battle.GetAnyTypeCoinReward());
            // The same level pays more online: 32 becomes 43.
            GameValues.Instance.OnNet = true;
            Assert.Equal(43, battle.GetAnyTypeCoinReward());

            GameLogic.ModeManager.setModeType(EModeType.eOneLimited);
            // With the player's entity 2 in second place the reward is 60, the second entry in the
            // place table.
            Ranks(Rank(5, 0, 1), Rank(2, 0, 2));
            Assert.Equal(60, battle.GetAnyTypeCoinReward());
            Ranks(Rank(2, 0, 6));
            Assert.Equal(10, battle.GetAnyTypeCoinReward());
            // A list without entity 2 falls back to the lowest reward of 10.
            Ranks(Rank(5, 0, 1));
            Assert.Equal(10, battle.GetAnyTypeCoinReward());

            GameLogic.ModeManager.setModeType(EModeType.e5V5Limited);
            // Equal kill totals for red and blue; the rewards below change with the player's own
            // kills and with blue's total.
            TempNetData.Instance.redAllKills = 3;
            TempNetData.Instance.blueAllKills = 3;
            Sides(Rank(2, 2, 0), Rank(1, 3, 0));
            Assert.Equal(55, battle.GetAnyTypeCoinReward());
            Sides(Rank(2, 3, 0), Rank(1, 2, 0));
            Assert.Equal(70, battle.GetAnyTypeCoinReward());
            // Blue now leads 4 to 3, and the reward falls from 70 to 40.
            TempNetData.Instance.blueAllKills = 4;
            Assert.Equal(40, battle.GetAnyTypeCoinReward());

            GameLogic.ModeManager.setModeType(EModeType.eBattleRoyale);
            // Battle royale pays no coins.
            Assert.Equal(0, battle.GetAnyTypeCoinReward());
        }
    }

    [Fact]
    public void ServerFrames_MoveTheHeroes_DropTheGone_AndATimedDeathRespawnsAfterItsCountdown()
    {
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            GameValues.Instance.OnNet = true;
            TempNetData.Instance.userId = 7;
            GameLogic.ModeManager.setModeType(EModeType.eOneLimited);
            // User id 7 marks Ann as the player; a server point (x, y) becomes world (x, 1, y).
            Pair(Hero(1, 7, "Ann", 1, 2), Hero(2, -1, "Bot1", 3, 4), Hero(3, -2, "Bot2", 5, 6));
            BattleManager.Instance.onCreateHeros();
            EngineLoop.RunFrames(1);
            Assert.Equal(new Vector3(1, 1, 2), GameValues.Instance.player.transform.position);
            Assert.Equal(new Vector3(3, 1, 4), GameObject.Find("Bot1").transform.position);

            // A frame that no longer lists Bot2 removes it, and Bot1's new point is reached within
            // the second that follows.
            Frame(Hero(1, 7, "Ann", 1, 2), Hero(2, -1, "Bot1", 3, 9));
            EngineLoop.RunSeconds(1f);
            Assert.Null(GameObject.Find("Bot2"));
            Assert.Equal(new Vector3(3, 1, 9), GameObject.Find("Bot1").transform.position);

            // A frame without the player's hero counts as its death in this timed mode and starts
            // a countdown from 5.
            Frame(Hero(2, -1, "Bot1", 3, 9));
            Assert.Null(GameValues.Instance.player);
            Assert.Equal("5", TestGame.Label("GameUI(Clone)/time/DeadTime_BG/Label_DeadTime"));
            // The hero is listed again, but it stays absent while the countdown is running.
            Frame(Hero(1, 7, "Ann", 8, 8), Hero(2, -1, "Bot1", 3, 9));
            Assert.Null(GameValues.Instance.player);
            EngineLoop.RunSeconds(5f);
            // After 5 seconds, the next frame that lists the hero creates it at its server point.
            Frame(Hero(1, 7, "Ann", 8, 8), Hero(2, -1, "Bot1", 3, 9));
            Assert.Equal(new Vector3(8, 1, 8), GameValues.Instance.player.transform.position);
        }
    }

    [Fact]
    public void Death_TheRevivePanelOfflineAndInTheNewArenas_TheEndOnlineInTheClassicOne_AReviveRestoresTheHero()
    {
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            TempNetData data = TempNetData.Instance;
            EngineLoop.RunFrames(1);
            // Clears the UI stack so that each case reads only the panel its own death opened.
            UIManager.PopAll();
            GameValues.Instance.OnNet = true;
            GameLogic.ModeManager.setModeType(EModeType.eOneUnlimitedNew);
            Die();
            Assert.Equal(UIType.UI_RelivePanel, UIManager.GetStackTopUIType());
            // A second death while the revive panel is open leaves the count at 1.
            EnemyManager.Instance.playPlayerDead();
            Assert.Equal(1, data.ShowRevivePanelTimes);

            UIManager.PopAll();
            GameLogic.ModeManager.setModeType(EModeType.eOneUnlimited);
            data.score = 7;
            Die();
            // Online in the classic arena, the death ends the game: the final score is 7 scaled by
            // the online and arena multipliers, and the gift box opens.
            Assert.Equal(7 * AgeManager.Instance.onNetTimes * AgeManager.Instance.getArenaTimes(), UserDataManager.Instance.getFinalScore());
            Assert.Equal(UIType.UI_GIFT_BOX, UIManager.GetStackTopUIType());

            UIManager.PopAll();
            GameValues.Instance.OnNet = false;
            // Offline, revive type 2 opens the second revive panel.
            data.battleReviveType = 2;
            Die();
            Assert.Equal(UIType.UI_RelivePanel2, UIManager.GetStackTopUIType());

            UIManager.PopAll();
            data.battleReviveType = 1;
            GameValues.Instance.createPlayer(true).transform.position = new Vector3(4, 1, 5);
            GameValues.Instance.player.transform.localScale = Vector3.one * 1.5f;
            // The state set here is what the free revive must restore: the position, the scale, 12
            // experience and skill 12 learned twice.
            LevelManager.Instance.reset();
            LevelManager.Instance.addExp(12);
            LevelManager.Instance.switchSkillType(12, ELearnSkillType.eLevel, false);
            LevelManager.Instance.switchSkillType(12, ELearnSkillType.eLevel, false);
            GameValues.Instance.m_playerEvent.hurt(1000, null);
            Assert.Equal(UIType.UI_RelivePanel, UIManager.GetStackTopUIType());
            EngineLoop.RunFrames(2);
            // Zeroing the experience total shows that the revive puts back the 12 from before the
            // death.
            LevelManager.Instance.totalCount = 0;
            TestGame.Click("ResurrectionPanel(Clone)/m_btnFreeRelive");
            EngineLoop.RunFrames(2);
            GameObject hero = GameValues.Instance.player;
            Assert.Equal(new Vector3(4, 1, 5), hero.transform.position);
            Assert.Equal(1.5f, hero.transform.localScale.x);
            Assert.Equal(12, LevelManager.Instance.totalCount);
            Assert.Equal(new List<int> { 12, 12 }, data.m_listLearnedSkills);
            // Each copy of skill 12 adds 20 HP above the starting maximum, so the two give +40.
            Assert.Equal(HPController.MAXHPINIT + 40, GameValues.Instance.m_playerEvent.hp);
            Assert.Equal(UIType.UI_Battle, UIManager.GetStackTopUIType());
        }
    }

    [Fact]
    public void Hits_DefenceTakesItsShare_AFallenAIIsReplacedInItsTierAndLeavesItsExperience_TheKillerCountsIt()
    {
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            GameValues.Instance.createPlayer(false);
            AIManager.Instance.onStart();
            EngineLoop.RunFrames(1);
            // The AI are stopped so that only the test's own hits change HP and kill counts.
            AIManager.Instance.StopAI();
            PlayerEvent killer = AIManager.Instance.m_heighList[0].GetComponent<PlayerEvent>();
            PlayerEvent victim = AIManager.Instance.m_commonList[0].GetComponent<PlayerEvent>();
            int kills = killer.killCount, commons = AIManager.Instance.m_commonList.Count;
            // A defence of 0.5 halves the damage taken.
            victim.defence = 0.5f;
            var before = victim.hp;
            victim.hurt(AIController.DAMAGE, killer);
            Assert.Equal(before - AIController.DAMAGE / 2, victim.hp);

            Vector3 fell = victim.transform.position;
            victim.hurt(1000, killer);
            Assert.Equal(kills + 1, killer.killCount);
            Assert.DoesNotContain(victim.gameObject, AIManager.Instance.m_AIList);
            // The fallen AI is replaced in the same tier, so both the tier's list and the whole
            // list of 8 keep their size.
            Assert.Equal(commons, AIManager.Instance.m_commonList.Count);
            Assert.Equal(8, AIManager.Instance.m_AIList.Count);
            // No other food exists in this setup, so the single food is the one the death left.
            FoodsController left = UnityEngine.Object.FindObjectsOfType<FoodsController>().Single();
            Assert.True(left.getIsDeadExp());
            // The dropped food lies at the fall's x and z, on the height of 1.
            Assert.Equal(new Vector3(fell.x, 1, fell.z), left.transform.position);
            Assert.Equal(PlayerEvent.DEAD_EXP, left.getValue());
            // Hitting a dead AI does not add another kill.
            victim.hurt(10, killer);
            Assert.Equal(kills + 1, killer.killCount);
        }
    }

    [Fact]
    public void Food_GivesExperienceOrHp_LevelsOpenTheSlotMachine_AnEatenServerFoodStaysGoneWhileListed_TheEdgeHoldsTheHero()
    {
        using (new TestGame(false, TestGame.ReturningPlayer))
        {
            LevelManager levels = LevelManager.Instance;
            levels.reset();
            // 9 experience is still level 1; 9 + 1 = 10 completes level 1, 15 more completes level
            // 2, and 2 are left over.
            levels.addExp(9);
            Assert.Equal(1, levels.getLevel());
            levels.addExp(1 + 15 + 2);
            Assert.Equal(3, levels.getLevel());
            Assert.Equal(2, levels.CurrentExp);
            Assert.Equal(2, levels.skillPoint);
            levels.addExp(100000);
            Assert.Equal(levels.MaxLevel, levels.getLevel());
            levels.addExp(5);
            // Experience past the maximum level still counts: 9 + 18 + 5 = 32 on top of the
            // 100000.
            Assert.Equal(100000 + 32, levels.totalCount);

            levels.reset();
            GameObject hero = GameValues.Instance.createPlayer(false);
            hero.transform.position = new Vector3(500, 1, 500);
            EngineLoop.RunFrames(1);
            // One frame after being placed far outside, the hero is pulled back to the arena's
            // starting radius, to within 3 decimals.
            Assert.Equal(EscapeConfig.smokeStartRadius, new Vector2(hero.transform.position.x, hero.transform.position.z).magnitude, 3); // the arena's edge holds it
            // Disabling the edge check keeps the hero outside, away from every food, until it is
            // placed on one.
            hero.GetComponent<CheckController>().enabled = false;
            hero.transform.position = new Vector3(500, 1, 500); // off the strewn arena
            FoodsManager foods = FoodsManager.Instance;
            foods.createOfflineFoods();
            EngineLoop.RunFrames(1);
            List<FoodsController> strewn = UnityEngine.Object.FindObjectsOfType<FoodsController>().ToList();
            Assert.Equal(1000, strewn.Count);
            // Picks a food of the given type with no other food within 3 units, so that stepping
            // onto it eats only that one.
            Func<EFoodType, Vector3> alone = type => strewn.First(f => f.type == type && strewn.All(g => g == f || Vector3.Distance(g.transform.position, f.transform.position) > 3)).transform.position;
            Vector3 exp = alone(EFoodType.Exp), hp = alone(EFoodType.HP);
            hero.transform.position = exp;
            EngineLoop.RunFrames(1);
            // One experience food gives 2, and the total is still 1000 afterwards, so a new food
            // replaces the eaten one.
            Assert.Equal(2, levels.totalCount);
            Assert.Equal(1000, UnityEngine.Object.FindObjectsOfType<FoodsController>().Length);
            PlayerEvent me = hero.GetComponent<PlayerEvent>();
            me.setHP(50);
            hero.transform.position = hp;
            EngineLoop.RunFrames(1);
            // One HP food restores 2 HP.
            Assert.Equal(52, me.hp);

            // 2 + 8 = 10 reaches level 2, which opens the slot machine and uses up the skill
            // point.
            levels.addExp(8);
            EngineLoop.RunFrames(1);
            Assert.True(SkillManager.Instance.SkillObject.activeSelf);
            Assert.Equal(0, levels.skillPoint);
            TestGame.Click("SkillMachine(Clone)/skill2");
            Assert.False(SkillManager.Instance.SkillObject.activeSelf);
            Assert.Single(TempNetData.Instance.m_listLearnedSkills);

            GameValues.Instance.OnNet = true;
            // An online food from the server: eating this type-0 one adds 1 experience, from 10 to
            // 11.
            foods.createObjects(new List<SocketObjData> { new SocketObjData { id = 1, type = 0, x = 30, y = 30 } });
            hero.transform.position = new Vector3(30, 1, 30);
            EngineLoop.RunFrames(1);
            Assert.Equal(11, levels.totalCount);
            hero.transform.position = Vector3.zero;
            // The server still lists the eaten food, but it is not shown again.
            foods.onUpdateObjs(new List<SocketObjData> { new SocketObjData { id = 1, type = 0, x = 30, y = 30 } });
            EngineLoop.RunFrames(1);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<FoodsController>());
            foods.onUpdateObjs(new List<SocketObjData>());
            // After a list without it, the same id comes back as a new food.
            foods.onUpdateObjs(new List<SocketObjData> { new SocketObjData { id = 1, type = 0, x = 30, y = 30 } });
            EngineLoop.RunFrames(1);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<FoodsController>());
        }
    }

    [Fact]
    public void NewPlayer_TheGuideWaitsForTheFirstSkill_ItsEndPanelStartsTheFightAndEndsTheFirstGame()
    {
        // Without saved player data the game starts as a first game with the guide.
        using (new TestGame(false))
        {
            Assert.True(EngineLoop.RunUntil(() => SkillManager.Instance.SkillObject.activeSelf && AIManager.Instance.m_AIList.Count == 8, 20f));
            Assert.Equal(eGuideStep.StepThird, GuideManager.Instance.guideStep);
            // During the guide the AI stand still until the first skill has been picked.
            Assert.All(AIManager.Instance.m_AIList, ai => Assert.False(ai.GetComponent<AIController>().enabled));
            Assert.True(SkillManager.Instance.SkillObject.transform.childCount > 3);

            TestGame.Click("SkillMachine(Clone)/skill1");
            Await("GuideEndPanel(Clone)");
            Assert.Equal("OK", TestGame.Label("GuideEndPanel(Clone)/continueButton/Label"));
            TestGame.Click("GuideEndPanel(Clone)/continueButton");
            Assert.Equal(eGuideStep.StepFourth, GuideManager.Instance.guideStep);
            // The guide's continue button clears the first-game flag and turns the AI on.
            Assert.False(UserDataManager.Instance.getIsFirstGame());
            Assert.All(AIManager.Instance.m_AIList, ai => Assert.True(ai.GetComponent<AIController>().enabled));
            Assert.Equal(UIType.UI_Battle, UIManager.GetStackTopUIType());
        }
    }

    /// <summary>
    /// Creates the player's hero and kills it, with a frame after each step so that the death's
    /// panels open.
    /// </summary>
    static void Die()
    {
        GameValues.Instance.createPlayer(true);
        EngineLoop.RunFrames(1);
        EnemyManager.Instance.playPlayerDead();
        EngineLoop.RunFrames(1);
    }

    /// <summary>
    /// A hero as in the server's JSON; the point's y becomes the world z.
    /// </summary>
    static string Hero(long entityId, int userId, string name, float x, float y)
    {
        return "{\"entityId\":" + entityId + ",\"userId\":" + userId + ",\"nickName\":\"" + name + "\",\"skinId\":1,\"hp\":100,\"point\":{\"x\":" + x + ",\"y\":" + y + "}}";
    }

    /// <summary>
    /// Wraps heroes in a reply with code 0 and room 7.
    /// </summary>
    static string Body(string[] heros)
    {
        return "{\"codeData\":{\"code\":0,\"content\":\"\"},\"room\":{\"roomId\":7,\"roomMap\":1},\"heros\":[" + string.Join(",", heros) + "]}";
    }

    /// <summary>The server's pairing answer with these heroes, as NetManager hands it to the battle.</summary>
    static void Pair(params string[] heros)
    {
        // initData reads the pairing reply from TempNetData, so the JSON must be stored before it
        // is called.
        TempNetData.Instance.pairJsonData = JsonMapper.ToObject("{\"type\":\"pair\",\"data\":" + Body(heros) + "}");
        BattleManager.Instance.initData();
    }

    /// <summary>A frame of the match as NetManager drains it into the battle.</summary>
    static void Frame(params string[] heros)
    {
        // The frame is queued first; onEnemysMove then applies the queued heroes.
        NetDataCache.Instance.addNetData(NetClassData.getHerosList(JsonMapper.ToObject(Body(heros))));
        BattleManager.Instance.onEnemysMove();
    }

    static ScoreData Rank(long eid, int killed, int rank)
    {
        return new ScoreData { eid = eid, killed = killed, rank = rank };
    }

    static void Ranks(params ScoreData[] ranks)
    {
        // Only the first of the three rank lists is filled.
        NetDataCache.Instance.setRankData(ranks.ToList(), new List<ScoreData>(), new List<ScoreData>());
    }

    /// <summary>The player (entity 2) on the red side with a red team mate; the blue side empty.</summary>
    static void Sides(params ScoreData[] red)
    {
        // The entity id is set here because the side rewards look the player up by entity.
        TempNetData.Instance.entityId = 2;
        NetDataCache.Instance.setRankData(new List<ScoreData>(), new List<ScoreData>(), red.ToList());
    }
}

/*
 * Starts and ends matches for online and offline play, and keeps static settings and battle royale
 * activity scores that other code reads. StartGame resets GameValues and records the online flag
 * and nickname. Online, it then registers for matching or starts a team battle; offline, it picks
 * a random map. In both cases it sends one analytics event per arena type. GameOver hides the sky
 * panel and minimap, then routes by online state and GameOverType: battle royale goes through a
 * server request in BattleRoyaleOver, 5v5 match opens the result panel directly, and other types
 * may wait on a gift limit check before goBattleEnd. Timed rooms, offline timed rounds and 5v5
 * team rounds each have their own end method that opens a panel, mostly from inside a
 * BattleManager.BattleEnd callback.
 */
using System;
using static GameLogic;
using UnityEngine;

/// <summary>
/// 游戏配置类
/// 包含游戏开始配置（开始新的一局）
/// 以及游戏结束配置(游戏结束，处理游戏结果)
/// </summary>
public class GameConfigs
{
    /// <summary>
    /// 进入雪山竞技场需要的最少积分
    /// </summary>
    public static int ArenaHeighScore = 2500;

    /// <summary>
    /// 修改竞技场显示的数量
    /// </summary>
    public static int ArenaShowNumber = 1;

    /// <summary>
    /// 屏幕的宽度
    /// </summary>
    public static int width = Screen.width;

    /// <summary>
    /// 屏幕的高度
    /// </summary>
    public static int height = Screen.height;

    /// <summary>
    /// 一局游戏的队伍数量
    /// </summary>
    public static int TeamNumber = 5;

    /// <summary>
    /// 大逃杀战斗中积分变化
    /// </summary>
    public static int changeScore = 0;
    /// <summary>
    /// 大逃杀战斗中是否可获得奖励（当前积分是否已经上限）
    /// </summary>
    public static int scoreLimit = 0;
    /// <summary>
    /// 大逃杀战斗中玩家当前的积分
    /// </summary>
    public static int finalScore = 0;

    /// <summary>
    /// Set from the battle royale end response. When it is 0, changeScore, scoreLimit and
    /// finalScore keep their earlier values; 1 and 2 decide which activity manager receives
    /// finalScore.
    /// </summary>
    public static int activityId = 0;

    /// <summary>
    /// GameValues is cleared first; only after that are the online flag and nickname written. The
    /// name is stored in both TempNetData and UserDataManager, and the online branch below may
    /// change either copy.
    /// </summary>
    public static void StartGame(bool onnet, string name)
    {
        // 游戏值初始化
        Singleton<GameValues>.Instance.clear(true);
        // 设置游戏类型
        Singleton<GameValues>.Instance.OnNet = onnet;
        Singleton<NativeDataManager>.Instance.setOnline(onnet);

        //更新技能权重
        Singleton<SkillManager>.Instance.updateWeightCSV();

        // 设置玩家昵称
        Singleton<TempNetData>.Instance.nickName = name;
        Singleton<UserDataManager>.Instance.NickName = name;

        // Offline play picks a map id here; the offline branch below also calls randomMap unless
        // this is the first game.
        if (!onnet)
        {
            //根据不同竞技场随机地图
            Singleton<MapRandomer>.Instance.randomMapId();
        }



        if (onnet)
        {
            if (Singleton<GameValues>.Instance.isTestPlayer)
            {
                // Test players play under a trimmed random name instead of the name passed in.
                Singleton<TempNetData>.Instance.nickName = Singleton<GameValues>.Instance.getRandomName().Trim();
            }
            else
            {
                Singleton<TempNetData>.Instance.nickName = name;
            }

            // 网络对战昵称处理
            if (Singleton<UserDataManager>.Instance.NickName.Trim().Length == 0)
            {
                // UserDataManager's name is replaced only when the caller passed a blank or
                // whitespace name. It then takes TempNetData's name, which is the random test name
                // or the same blank value.
                Singleton<UserDataManager>.Instance.NickName = Singleton<TempNetData>.Instance.nickName;
            }
  

            // Counts online games; the offline branch sends GAMENUMBER instead.
            UmengUtils.m_builder.SendMessageByID(GAEventType.NETGAMENUMBER);

            // ***		联网对战注册5V5、开始5V5、 打击匹配    *** //
            if (!Singleton<GameValues>.Instance.TeamBattle)
            {
                // A first game sends no registration request from this method.
                if (!Singleton<UserDataManager>.Instance.getIsFirstGame())
                {
                    if (Singleton<GameValues>.Instance.isTestPlayer)
                    {
                        // isTesting is set only for test players who actually register here.
                        Singleton<GameValues>.Instance.isTesting = true;
                    }

                    // Registers under TempNetData's nickname, which differs from name for test
                    // players.
                    Singleton<BattleStartNet>.Instance.requestRegister(Singleton<TempNetData>.Instance.nickName);
                }
            }
            else
            {
                // Team battles skip registration and start through TeamManager instead.
                Singleton<TeamManager>.Instance.startTeamBattle(true);
            }

            // Exactly one event is sent for each of the four arena types; any other arena type
            // sends none.
            if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eLow)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_low_arena_count_key);
            }
            else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHeigh)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_high_arena_count_key);
            }
            else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHot)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_hot_arena_count_key);
            }
            else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eDark)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_dark_arena_count_key);
            }
        }
        else
        {
            // Only offline games initialise monsters in this method.
            Singleton<MonsterManager>.Instance.MonsterInit();
            UmengUtils.m_builder.SendMessageByID(GAEventType.GAMENUMBER);

            if (!Singleton<UserDataManager>.Instance.getIsFirstGame())
            {
                // On a first offline game only the map id from randomMapId above is used; later
                // games also call randomMap.
                Singleton<MapRandomer>.Instance.randomMap();
            }

            if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eLow)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_low_arena_count_key);
            }
            else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHeigh)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_high_arena_count_key);
            }
            else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHot)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_hot_arena_count_key);
            }
            else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eDark)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_dark_arena_count_key);
            }
        }
    }

    /// <summary>
    /// Picks which result flow GameOver follows, and is passed on to the panel controllers through
    /// switchType.
    /// </summary>
    public enum GameOverType
    {
        /// <summary>
        /// Standard end; it may wait on the gift limit check and then goes through goBattleEnd.
        /// </summary>
        GameOver,
        /// <summary>
        /// Opens createGameOverPanel directly, with no gift check, BattleEnd callback or reward
        /// report.
        /// </summary>
        GameOver_5v5Match,
        /// <summary>
        /// Handled by BattleRoyaleOver, which waits for a server response before showing its result
        /// panel.
        /// </summary>
        GameOver_BattleRoyale
    }
    public static void GameOver(GameOverType type)
    {
        //skyPanel 放到GameValue中统一处理
        Singleton<GameValues>.Instance.skyPanel.SetActive(false);
        // The minimap boxes and the map are hidden for every end type, online or offline.
        Singleton<MiniMapManager>.Instance.IsShowBox = false; 
        Singleton<MiniMapManager>.Instance.HideBoxes();

        Singleton<MiniMapManager>.Instance.HideMap();

        // These two calls come before the OnNet check, so they run for offline games as well.
        UIRootController.endCommonBattleOnline();
        InfocUtils.ReportUsedHero();

        // 游戏结束处理
        if (Singleton<GameValues>.Instance.OnNet)
        {

            Debugger.Log("trace BattleEnd 1");
            // 在线结束当前游戏
            if (!ModeManager.getModeLimited())
            {

                Debugger.Log("非计时模式在线结束");
                // Online, only non-timed modes reach this dispatch; when getModeLimited is true,
                // GameOver does nothing beyond hiding the UI above.
                if (type == GameOverType.GameOver_BattleRoyale)
                {
                    BattleRoyaleOver();
                }
                else if (type == GameOverType.GameOver_5v5Match)
                {
                    Debugger.Log("trace BattleEnd 2");
                    createGameOverPanel(type);
                }
                else
                {
                    // Only these three unlimited coin modes can show the end-of-game gift box;
                    // other online modes go straight to goBattleEnd.
                    if (ModeManager.getModeType() == EModeType.eOneUnlimited 
                        || ModeManager.getModeType() == EModeType.eOneUnlimitedNew
                        || ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew)
                    {    //如果是金币模式的话
                         //先判断是否要弹出礼包
                        if (Singleton<GameOverGiftManager>.Instance.ifShowGiftBox())
                        {
                            // The limit request answers later through this callback. The return
                            // below stops the direct goBattleEnd call, so goBattleEnd runs once,
                            // from the callback.
                            Singleton<GameOverGiftManager>.Instance.requestIfOverLimit(delegate(bool isOverLimit)
                                {
                                    if (!isOverLimit)
                                    {
                                        // Pauses here only when the gift is still under its limit;
                                        // createGameOverPanel pauses again later in every case.
                                        Singleton<GameValues>.Instance.resetAndPause(true, true); 
                                    }
                                    goBattleEnd(type);
                                });
                            return;
                        }
                    }
                    Debugger.Log("trace BattleEnd 4");
                    goBattleEnd(type);
                }
            }
        }
        else
        {
            Debugger.Log("&&RoomTest&& GameOver");
            // 离线结束当前游戏
            GameLogic.UITimeController.EndTime();
            // Offline play stops the UI timer first, then dispatches by type as online does, with
            // no timed-mode check.
            if (type == GameOverType.GameOver_BattleRoyale)
            {
                BattleRoyaleOver();
            }
            else if (type == GameOverType.GameOver_5v5Match)
            {
                Debugger.Log("trace BattleEnd 5");
                createGameOverPanel(type);
            }
            else
            {
                //如果是离线模式，并且需要弹出礼包
                //新手引导必须进入成就界面，无法弹出游戏结束礼包
				if (Singleton<GameOverGiftManager>.Instance.ifShowGiftBox() &&
					Singleton<GuideManager>.Instance.guideStep != eGuideStep.StepFourth)
                {
                    // Uses the same deferred pattern as online: pause if under the limit, then
                    // goBattleEnd once from the callback. The guide step check keeps this path
                    // from running at StepFourth.
                    Singleton<GameOverGiftManager>.Instance.requestIfOverLimit(delegate(bool isOverLimit)
                   {
                       if (!isOverLimit)
                       {
                           Singleton<GameValues>.Instance.resetAndPause(true, true);
                       }

                       goBattleEnd(type);
                   });
                    return;
                }
                Debugger.Log("trace BattleEnd  6");
                goBattleEnd(type);
            }
        }
    }
    /// <summary>
    /// Puts result reporting inside BattleEnd's callback, so score and rank are computed only after
    /// BattleManager calls back; the standard result panel then opens.
    /// </summary>
    private static void goBattleEnd(GameConfigs.GameOverType type)
    {

        Singleton<BattleManager>.Instance.BattleEnd(delegate
        {
            int score = 0;
            int rank = 0;
            if (Singleton<GameValues>.Instance.OnNet)
            {
                // The online score is the final score divided by onNetTimes and then by the arena
                // multiplier, with integer division dropping remainders; for example, 1200 / 2 / 3
                // = 200, and 1300 / 2 / 3 also gives 216 / 3 = 72 only when onNetTimes is 6, so
                // the order and truncation matter.
                score = Singleton<UserDataManager>.Instance.getFinalScore() / Singleton<AgeManager>.Instance.onNetTimes/Singleton<AgeManager>.Instance.getArenaTimes();
                // Rank is 1 only when the score beats today's stored online best; a tie or lower
                // score gives 2.
                if (score > Singleton<NativeDataManager>.Instance.getOnLineMaxScoreDay())
                {
                    rank = 1;
                }
                else
                {
                    rank = 2;
                }
                // The online report uses TempNetData's player level; the offline report uses
                // LevelManager's level.
                InfocUtils.reportBattleReward(Singleton<TempNetData>.Instance.playerLevel, 2, 1, Singleton<BattleManager>.Instance.RewardCoin, 1, score, rank);
            }
            else
            {
                // The offline score multiplies the level total by the arena multiplier, for
                // example 40 * 3 = 120, and is compared with the offline daily best instead.
                score = Singleton<LevelManager>.Instance.totalCount * Singleton<AgeManager>.Instance.getArenaTimes();
                if (score > Singleton<NativeDataManager>.Instance.getOffLineMaxScoreDay())
                {
                    rank = 1;
                }
                else
                {
                    rank = 2;
                }
                InfocUtils.reportBattleReward(Singleton<LevelManager>.Instance.getLevel(), 2, 1, Singleton<BattleManager>.Instance.RewardCoin, 1, score, rank);
            }
            // Every standard end that goes through goBattleEnd finishes in the same panel
            // creation.
            createGameOverPanel(type);
        });
    }

    /// <summary>
    /// Pauses, clears skills and marks the reward as granted before creating the GameOver UI. If
    /// the UI or its controller is missing, the panel simply gets no type.
    /// </summary>
    private static void createGameOverPanel(GameOverType type)
    {
        Singleton<GameValues>.Instance.resetAndPause(true,true);
        Singleton<SkillManager>.Instance.clear();
        Singleton<BattleManager>.Instance.GetReward = true;
        UIClass ui = UIManager.CreateUI(UIType.UI_GameOver);
        if (ui != null)
        {
            GameOverpanelManager manager = ui.obj.GetComponent<GameOverpanelManager>();
            if (manager != null)
            {
                manager.switchType(type);
            }
        }
    }

    /// <summary>
    /// 当大逃杀游戏结束的时候处理结果
    /// </summary>
    public static void BattleRoyaleOver()
    {
        // Zeroes the coin reward and session first, so a failed request still opens the panel with
        // a zero reward and session "0".
        Singleton<BattleManager>.Instance.SetServerReward(RewardType.Coin, 0);
                    Singleton<BattleManager>.Instance.ServerRewardSession = "0";
        Singleton<SkillManager>.Instance.SkillObject.SetActive(false);
        Singleton<GuideManager>.Instance.removeChooseSkillLabel();
        // The loading indicator stays up until the response handler hides it, whether the request
        // succeeds or fails.
        UIManager.showLoading(true);
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        // teamId is sent as 0; the rank comes from TempNetData.EscapeRank.
        json.encode("teamId", 0);
        json.encode("roomId", Singleton<TempNetData>.Instance.roomId);
        json.encode("rank", Singleton<TempNetData>.Instance.EscapeRank);
        GiftBoxPanelManager.getActiveScore();
        //新节日逻辑，上送积分的测试
        if (GzDebug.TEST_NEW_HERO_LOGIC_1220)
        {
            // Only under this test flag does the request also carry the pairing mode and the
            // activity score.
            json.encode("pairType", (int)ModeManager.getModeType());//目前在线配对情况
            json.encode("score", GiftBoxPanelManager.getActiveScore());//大逃杀周末，圣诞活动积分
            Debug.LogError("大逃杀积分"+GiftBoxPanelManager.getActiveScore());
        }
        // The handler runs on the response and always ends by opening the battle royale result
        // panel.
        string send = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_BattleRoyaleGiftInfo, json, string.Empty, new NetManager.EventHandler(
            delegate(NetData netData)
            {
                UIManager.showLoading(false);
                if (netData._isSuccess)
                {
                    // The same response text is mapped twice: into BattleRoyaleOverGiftData for
                    // session and gold, and into BattleResultContent for the activity scores.
                    BattleRoyaleOverGiftData data = LitJson.JsonMapper.ToObject<BattleRoyaleOverGiftData>(netData._data);
                    Singleton<BattleManager>.Instance.ServerRewardSession = data.data.session;

                    Debugger.LogError("data.data.changeScore"+data.data.changeScore+
                        "data.data.scoreLimit"+data.data.scoreLimit+
                        "data.data.finalScore"+data.data.finalScore+
                        "data.data.activityId"+data.data.activityId);

                    BattleResultContent Content = LitJson.JsonMapper.ToObject<BattleResultContent>(netData._data);

                    // With this flag set, fixed values replace the server's scores, and no
                    // activity manager or analytics event is updated.
                    if (GzDebug.TEST_BATTALE_SCORE)
                    {
                        activityId = 1;
                        changeScore = 666;
                        scoreLimit = 0;
                        finalScore = 444;
                    }
                    else
                    {
                        activityId = Content.data.activityId;
                        // An activityId of 0 leaves the static scores from the previous update
                        // unchanged.
                        if (activityId != 0)
                        {
                            changeScore = Content.data.changeScore;
                            scoreLimit = Content.data.scoreLimit;
                            finalScore = Content.data.finalScore;

                            // activityId 2 reports to the Christmas event key and stores
                            // finalScore in DoubleEggActivityVarDataManger. activityId 1 does the
                            // same with the weekend key and WeekendActivityVarManger. Any other
                            // non-zero id only updates the static scores.
                            if (activityId == 2)
                            {
                                // 大逃杀积分GA数据
                                if (changeScore > 0 || scoreLimit != 0)
                                {
                                    // Reports changeScore when it is positive or scoreLimit is
                                    // non-zero. For example, changeScore 0 with scoreLimit 0 sends
                                    // the limit-reached text, while 0 with 1 sends "0".
                                    FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_BATTEL_NEW, changeScore.ToString());
                                }
                                else
                                {
                                    FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_BATTEL_NEW, "积分已达上限");
                                }
                                // finalScore replaces the activity total rather than being added
                                // to it.
                                Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = finalScore;
                            }
                            else if (activityId == 1)
                            {
                                // 大逃杀积分GA数据
                                if (changeScore > 0 || scoreLimit != 0)
                                {
                                    FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_BATTEL_NEW, changeScore.ToString());
                                }
                                else
                                {
                                    FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_BATTEL_NEW, "积分已达上限");
                                }
                                // As in the activityId 2 case, the weekend total is overwritten
                                // with finalScore.
                                Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = finalScore;
                            }

                        }
                    }

                    if (GzDebug.TEST_BATTALE_SCORE)
                    {
                        Debug.LogError("----------------------------------------------------------------");
                        Debug.LogError("activityId:" + Content.data.activityId);
                        Debug.LogError("changeScore:" + Content.data.changeScore);
                        Debug.LogError("scoreLimit:" + Content.data.scoreLimit);
                        Debug.LogError("finalScore:" + Content.data.finalScore);
                        Debug.LogError("----------------------------------------------------------------");
                    }
                    // Gold is applied in three places: today's total reward, the user's coins, and
                    // the server reward the end panel shows.
                    Singleton<BattleManager>.Instance.TodayTotalReward += data.data.gold;
                    Singleton<UserDataManager>.Instance.addCoin(data.data.gold);
                    Singleton<BattleManager>.Instance.SetServerReward(RewardType.Coin, data.data.gold);
  
                    // EscapeRank is passed in the slot where goBattleEnd passes a score, and rank
                    // is a fixed 1.
                    InfocUtils.reportBattleReward(Singleton<TempNetData>.Instance.playerLevel, 2, 1, data.data.gold, 1, Singleton<TempNetData>.Instance.EscapeRank, 1);

                }
                // Runs after success and failure alike, so a failed request still reaches the
                // result panel.
                GoBattleRoyaleOverPanel();
             
                
            }
        ));
    }

    /// <summary>
    /// 创建大逃杀的结算面板
    /// </summary>
    public static void GoBattleRoyaleOverPanel()
    {
        // The end panel opens only after BattleManager calls back; the top UI is popped first.
        Singleton<BattleManager>.Instance.BattleEnd(delegate
        {
            UIManager.PopUI();
            Singleton<BattleManager>.Instance.GetReward = true;
            UIManager.CreateUI(UIType.UI_BattleRoyaleEndPanel);

            // Unlike createGameOverPanel, which pauses before creating its panel, this path pauses
            // after the panel is created.
            Singleton<GameValues>.Instance.resetAndPause(true,true);
        });

    }

    /// <summary>
    /// 计时场结束处理
    /// </summary>
    public static void RoomNetTimeOver(GameOverType type)
    {

         
        // The room score is multiplied by the arena multiplier before saving; for example, 150 * 2
        // = 300 goes to the final, best and battle best setters.
        int score = Singleton<TempNetData>.Instance.score;
        score *= Singleton<AgeManager>.Instance.getArenaTimes();

        // 保存最佳分数
        Singleton<UserDataManager>.Instance.setFinalScore(score);
        Singleton<UserDataManager>.Instance.setBestScore(score);
        Singleton<UserDataManager>.Instance.setBattleBestScore(score);


        // The arena's online maximum is indexed by the arena type's enum value and is saved only
        // when the new score is higher.
        if (Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxonlineScore < score)
        {
            Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxonlineScore = score;
            Singleton<UserDataManager>.Instance.SaveArenaData();
        }
       

        // The timer ends after the scores are saved and before any panel opens.
        GameLogic.UITimeController.EndTime();
        

        // GameOver waits for BattleEnd before showing UI_RoomOver; other types open it at once
        // without calling BattleEnd.
        if (type == GameOverType.GameOver)
        {
            Singleton<BattleManager>.Instance.BattleEnd(delegate
            {
                Singleton<BattleManager>.Instance.GetReward = true;
                Singleton<SkillManager>.Instance.clear();
                UIClass ui = UIManager.CreateUI(UIType.UI_RoomOver);
                if (ui != null)
                {
                    UIRoomOverController manager = ui.obj.GetComponent<UIRoomOverController>();
                    if (manager != null)
                    {
                        manager.switchType(type);
                    }
                }

                Singleton<GameValues>.Instance.resetAndPause(true, true);

            });
        }
        else
        {
            Singleton<BattleManager>.Instance.GetReward = true;
             Singleton<SkillManager>.Instance.clear();
            UIClass ui = UIManager.CreateUI(UIType.UI_RoomOver);
            if (ui != null)
            {
                UIRoomOverController manager = ui.obj.GetComponent<UIRoomOverController>();
                if (manager != null)
                {
                    manager.switchType(type);
                }
            }
            Singleton<GameValues>.Instance.resetAndPause(true, true);
        }
    }

    /// <summary>
    /// 当离线标准单局计时场结束是显示结算结果面板。
    /// </summary>
    /// <param name="type"></param>
    public static void showSingleLimitedResultView(GameOverType type)
    {
        Debugger.Log("showSingleLimitedResultView");
        GameLogic.UITimeController.EndTime();

        if (type == GameOverType.GameOver)
        {
            // This path pauses before BattleEnd and again inside its callback.
            Singleton<GameValues>.Instance.resetAndPause(true, true);
            Singleton<BattleManager>.Instance.BattleEnd(delegate
            {
                Singleton<BattleManager>.Instance.GetReward = true;
                Singleton<SkillManager>.Instance.clear();
                UIClass ui = UIManager.CreateUI(UIType.UI_SingleLimitedResultView);
                if (ui != null)
                {
                    UIRoomOverController manager = ui.obj.GetComponent<UIRoomOverController>();
                    if (manager != null)
                    {
                        manager.switchType(type);
                    }
                }
                Singleton<GameValues>.Instance.resetAndPause(true, true);
            });
        }
        else
        {
            Singleton<BattleManager>.Instance.GetReward = true;
            Singleton<SkillManager>.Instance.clear();
            // As in RoomNetTimeOver, non-GameOver types skip BattleEnd; this view also reuses
            // UIRoomOverController.
            UIClass ui = UIManager.CreateUI(UIType.UI_SingleLimitedResultView);
            if (ui != null)
            {
                UIRoomOverController manager = ui.obj.GetComponent<UIRoomOverController>();
                if (manager != null)
                {
                    manager.switchType(type);
                }
            }
            Singleton<GameValues>.Instance.resetAndPause(true, true);
        }
    }

    /// <summary>
    /// 5v5了结
    /// </summary>
    public static void Team5V5TimeOver()
    {
        // Both branches end the battle, report a reward with score and rank 0, stop the timer and
        // open UI_Team5V5Over. The gift path only adds the limit request and goGiftBox5v5Pause
        // before that.
        Debugger.Log("trace entityId 1 : " + Singleton<TempNetData>.Instance.entityId + " userid : " + Singleton<TempNetData>.Instance.userId);
        
        #region 创建结算界面
        Debugger.Log("Team5V5TimeOver:   Team5V5TimeOver");
        //如果5v5需要弹出礼包
        if (Singleton<GameOverGiftManager>.Instance.ifShowGiftBox())
        {
            Singleton<GameOverGiftManager>.Instance.requestIfOverLimit(delegate(bool isOverLimit)
            {
                    // isOverLimit is not checked here, so the 5v5 pause runs either way, unlike
                    // GameOver, which pauses only under the limit.
                    Singleton<GameValues>.Instance.goGiftBox5v5Pause();
                Singleton<BattleManager>.Instance.BattleEnd(delegate
                {
                    Singleton<BattleManager>.Instance.GetReward = true;
                    Singleton<SkillManager>.Instance.clear();
                    InfocUtils.reportBattleReward(Singleton<TempNetData>.Instance.playerLevel, 2, 1, Singleton<BattleManager>.Instance.RewardCoin, 1, 0, 0);
                    // Here the timer ends inside the BattleEnd callback, whereas RoomNetTimeOver
                    // ends it before calling BattleEnd.
                    GameLogic.UITimeController.EndTime();
                    UIManager.CreateUI(UIType.UI_Team5V5Over);
                });
            });
        }
        else
        {
            Singleton<BattleManager>.Instance.BattleEnd(delegate
            {
                Singleton<BattleManager>.Instance.GetReward = true;
                Singleton<SkillManager>.Instance.clear();
                InfocUtils.reportBattleReward(Singleton<TempNetData>.Instance.playerLevel, 2, 1, Singleton<BattleManager>.Instance.RewardCoin, 1, 0, 0);
                GameLogic.UITimeController.EndTime();
                UIManager.CreateUI(UIType.UI_Team5V5Over);
            });
        }

        #endregion
    }
}

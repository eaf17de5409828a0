/*
 * Drives the end-of-round result panel. On Start it reads the final score and divides out the
 * online and arena multipliers to get the base score. It then counts and saves the round for the
 * current arena, fills the labels, records new best scores, and runs the arena unlock checks and
 * one-time reports. The button handlers leave the panel: return goes to the start screen (asking
 * first in an online team battle), again restarts a round online or offline, and the 5v5 variant
 * counts down and then joins a team. A promo card, when allowed, loads an icon and loops two
 * labels with chained position tweens whose phase is kept in the labels' GameObject names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using static GameLogic;
using Random = UnityEngine.Random;

public class GameOverpanelManager : MonoBehaviour
{
    int rewardMaxNum = 3000;

    /// <summary>
    /// Public UI references are assigned in the Unity inspector. Some are null-checked before use
    /// and others are used directly, so a prefab must supply the ones used directly.
    /// </summary>
    public UILabel title;
    public UILabel Label_score;
    public UILabel score;
    public UILabel onlineLabel;
    public UILabel online;
    public UILabel Label_finalscore;
	public UILabel finalscore;
    public UILabel tips;

    public UIButton button_return;
    public UIButton button_again;
    public UIButton button_skin;

    public UIButton button_match;
    public UILabel Label_return;
    public UILabel Label_again;

    public UILabel rewardLabel;
    public UILabel reward;

    public UILabel label_coundown;
    public UILabel label_time;

    public UISprite rewardBG;
    public UISprite rewardSprite;

    public UILabel m_labelRewardTips;
    public UIButton m_btnInfo;
    public UIButton m_btnMaxInfo;
    public UILabel m_labelInfoGather;
    public UILabel m_labelMaxNum;
    public UILabel m_labelMax;
    public UILabel m_labelInfo;
    public UISprite m_sprGoldIcon;
    public UISprite m_sprGoldIcon100;
    public UISprite m_sprDiamondIcon;
    public UISprite m_sprGoldUpIcon;
    public UILabel m_labelOverLimit;

    public GameObject obj_moreGame;

    /// <summary>
    /// Parsed promo card data, kept after initMoreGameUI so that innerPushGameClick can send its
    /// JSON back to DeviceHelper.
    /// </summary>
    private innerPushGameData _innerPushData;

    /// <summary>
    /// Three vertical stops for the promo label loop: show is label1's laid-out position, start is
    /// 55 units above it and end is 55 units below it.
    /// </summary>
    private Vector3 showAnimationPos;
    private Vector3 startAnimationPos;
    private Vector3 endAnimationPos;
    private UILabel animationLabel1;
    private UILabel animationLabel2;

    /// <summary>
    /// initscore is the final score with the online and arena multipliers divided out, shown as the
    /// base score; nowscore is the stored final score, shown and used for records.
    /// </summary>
    int initscore;
    int nowscore;

    /// <summary>
    /// Seconds left on the 5v5 countdown. Nothing in this class resets it, so the countdown runs
    /// once per panel instance.
    /// </summary>
    int time = 5;

	public GameObject lihua;

    void Start()
    {
        UmengUtils.m_builder.SendMessageByID (GAEventType.SHOW_BILL_INTERFACE);
        // Offline rounds only: the current level is passed to NativeDataManager's one-day max
        // level setter.
        if (!GameValues.Instance.OnNet)
        {
            Singleton<NativeDataManager>.Instance.setABTestOneDayMaxLevel(Singleton<LevelManager>.Instance.getLevel());
        }
        nowscore = UserDataManager.Instance.getFinalScore();
        initscore = nowscore;
        // Integer division truncates. For example, a final score of 6000 with onNetTimes 2 gives
        // 3000, and dividing that by arena times 3 gives 1000. Offline rounds skip the first
        // division.
        if (GameValues.Instance.OnNet)
        {
            initscore /= AgeManager.Instance.onNetTimes;
        }

        initscore /= AgeManager.Instance.getArenaTimes();

        // Counts this round for the arena just played and saves at once, before any UI is built.
        UserDataManager.Instance.arenaData.arenaList[(int)AgeManager.Instance.arenaType].gameNumber++;

        UserDataManager.Instance.SaveArenaData();
        // Must run after initscore and nowscore are set, because initUI displays both and compares
        // nowscore with the stored best scores.
        initUI();
		
		// Copies the fight counts from TempNetData into ConditionManager ahead of the arena unlock
		// checks below.
		Singleton<ConditionManager>.Instance.onLineBeatNum = Singleton<TempNetData>.Instance.fightNum;
		Singleton<ConditionManager>.Instance.onLineAboveMeBeatNum = Singleton<TempNetData>.Instance.topFightNum;

        // All three unlock checks run before any report. The low arena is not checked or reported
        // here.
        checkArena(EArenaType.eHeigh);
        checkArena(EArenaType.eHot);
        checkArena(EArenaType.eDark);
        report(EArenaType.eHeigh);
        report(EArenaType.eHot);
        report(EArenaType.eDark);

        TempNetData.Instance.gameState = GameState.E_Game_Node;
        // Only the match and skin buttons get click handlers in code here. OnButtonReturn and
        // OnButtonAgain are public and are reached from elsewhere.
        UIEventListener.Get(button_match.gameObject).onClick = ButtonMatch;
        UIEventListener.Get(button_skin.gameObject).onClick = OnSkinButton;
        // At the fourth guide step the panel offers only the return button, moved to a fixed
        // position, and reports guide step 6. OnButtonReturn later reports step 7 and ends the
        // guide. Otherwise the end-game interstitial ad check runs.
        if (GuideManager.Instance.guideStep == eGuideStep.StepFourth)
        {
            button_again.gameObject.SetActive(false);
            button_skin.gameObject.SetActive(false);
            button_return.transform.localPosition = new Vector3(340f, -160f, 0f);
            InfocUtils.reportNewUserGuide(6, (byte)LevelManager.Instance.getLevel());
        }
        else
            AdsManager.Instance.endGameAndCheckInsert();

	   FentaRel.eventOfGameOver ();
    }

    /// <summary>
    /// Sends the arena event at most once per arena type. The stored report flag returns early on
    /// later calls, and the flag is set only after a send, so a locked arena is retried on later
    /// game overs.
    /// </summary>
    void report(EArenaType type)
    {
        if (Singleton<NativeDataManager>.Instance.getArena20161115Report(type))
        {
            return;
        }
        if (UserDataManager.Instance.getArenaUnlock(type))
        {
            // The event payload joins the stored value and the arena's enum integer with an
            // underscore. For example, a stored value of 3 with an enum value of 2 gives "3_2".
            string tempStr = Singleton<NativeDataManager>.Instance.getArena20161115().ToString() + "_" + ((int)type).ToString();
            UmengUtils.m_builder.SendMessageByID(GAEventType.ARENANEWGAMER, tempStr);
            Singleton<NativeDataManager>.Instance.setArena20161115Report(type);
        }
    }

    /// <summary>
    /// Arenas already flagged unlocked are skipped. Otherwise ConditionManager decides, and on
    /// success an analytics event is sent, the flag is set and the arena data is saved.
    /// </summary>
    void checkArena(EArenaType type)
    {
        if (!UserDataManager.Instance.arenaData.arenaList[(int)type].unlock)
        {
            bool value = ConditionManager.Instance.checkUnlockTheArena(type);
            if (value)
            {
                // Only the three arenas checked from Start have unlock events; another type would
                // unlock without an event.
                if (type == EArenaType.eHeigh)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.Unlock_high_arena);
                }
                else if (type == EArenaType.eHot)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.Unlock_hot_arena);
                }
                else if (type == EArenaType.eDark)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.Unlock_dark_arena);
                }
                UserDataManager.Instance.arenaData.arenaList[(int)type].unlock = true;
                UserDataManager.Instance.SaveArenaData();
            }
        }
    }

    public UIButton m_btnShare;

    /// <summary>
    /// Opens the share panel and sets it to share the score. Nothing happens if creation fails or
    /// the component is missing.
    /// </summary>
    public void onClickShare()
    {
        UIClass shareUIClass = UIManager.CreateUI(UIType.UI_SharePanel);
        if (shareUIClass != null)
        {
            UISharePanel script = shareUIClass.obj.GetComponent<UISharePanel>();
            if (script)
            {
                script.ShareContentType = SHARE_CONTENT_TYPE.SHARE_CONTENT_TYPE_SCORE;
            }
        }
    }

    void initUI()
    {
        if (m_btnShare != null)
        {
            // The share button is shown only on the TapTap or Ios channels and hidden on every
            // other channel.
            m_btnShare.gameObject.SetActive(UmengUtils.m_channel == ChannelType.TapTap || UmengUtils.m_channel == ChannelType.Ios);
        }
        title.text = LanguageManager.Instance.getLanguageByTID("game_over");
        Label_score.text = LanguageManager.Instance.getLanguageByTID("score");
        Label_finalscore.text = LanguageManager.Instance.getLanguageByTID("finalscore");
        score.text = initscore.ToString();
        finalscore.text = nowscore.ToString();
        onlineLabel.text = LanguageManager.Instance.getLanguageByTID(GameValues.Instance.OnNet ? "online" : "offline");
        // The multiplier label shows "X" plus onNetTimes online, for example "X2", and a fixed
        // "X1" offline, matching the divisions made in Start.
        online.text = GameValues.Instance.OnNet ? "X" + AgeManager.Instance.onNetTimes.ToString() : "X1";
        initRewardUI();
        int beatscore = nowscore * 100 / 100;
        Debugger.Log("beatscore=" + beatscore);
        string beatstr = "1%";
        List<BeatData> beatlist = GameValues.Instance.m_beatList;
        // Picks the "beat" percentage from the list, which is read as sorted by ascending score.
        // Entry i matches when the score lies between its score and the next entry's score, both
        // inclusive. Entry i matches when the score lies between its score and the next entry's
        // score, both inclusive. With scores 0, 100 and 500, a score of 300 matches entry 1, and
        // 100 matches entry 0 first. Only the last entry is open-ended. A score below the first
        // entry keeps "1%".
        for (int i = 0; i < beatlist.Count; i++)
        {
            if (i == beatlist.Count - 1)
            {
                if (beatscore >= beatlist[i].score)
                {
                    beatstr = beatlist[i].ratio;
                    break;
                }
            }
            else if (beatscore >= beatlist[i].score && beatscore <= beatlist[i + 1].score)
            {
                beatstr = beatlist[i].ratio;
                break;
            }
        }
        string tipscontent = LanguageManager.Instance.getLanguageByTID("beat_global");
        // The localized "beat_global" text is a format string whose {0} receives the percentage.
        tipscontent = string.Format(tipscontent, beatstr);
        tips.text = tipscontent;

        Label_return.text = LanguageManager.Instance.getLanguageByTID("home");
        Label_again.text = LanguageManager.Instance.getLanguageByTID("restart");

        if (GameValues.Instance.OnNet)
        {
            // Keeps separate online and offline best scores per arena. The value is saved only
            // when it is strictly greater, so a tie writes nothing.
            if (nowscore > UserDataManager.Instance.arenaData.arenaList[(int)AgeManager.Instance.arenaType].maxonlineScore)
            {
                UserDataManager.Instance.arenaData.arenaList[(int)AgeManager.Instance.arenaType].maxonlineScore = nowscore;
                UserDataManager.Instance.SaveArenaData();
            }
        }
        else
        {
            if (nowscore > UserDataManager.Instance.arenaData.arenaList[(int)AgeManager.Instance.arenaType].maxofflineScore)
            {
                UserDataManager.Instance.arenaData.arenaList[(int)AgeManager.Instance.arenaType].maxofflineScore = nowscore;
                UserDataManager.Instance.SaveArenaData();
            }
        }

        // Runs last, after every score label and record is settled.
        initMoreGameUI();
    }

    void Update()
    {
    }

    public void OnButtonReturn()
    {
        AdsManager.Instance.DestroyBannerAd();

        // Leaving during the fourth guide step ends the guide and reports step 7.
        if (Singleton<GuideManager>.Instance.guideStep == eGuideStep.StepFourth)
        {
            Singleton<GuideManager>.Instance.guideStep = eGuideStep.None;
            InfocUtils.reportNewUserGuide(7, 0);
        }

        TempNetData.Instance.ReviveTimesInARound = 0;
        Singleton<BattleManager>.Instance.resetReward();
        AudioManager.Instance.playButton();
        // In an online team battle whose mode is not limited, a confirmation panel appears and the
        // screen change waits for its callback. Only button 1 leaves: it clears team state and
        // opens the start screen. Any other button leaves the result panel up.
        if ((GameValues.Instance.OnNet) && GameValues.Instance.TeamBattle && !ModeManager.getModeLimited()){
			UIClass uiClass = UIManager.CreateUI( UIType.UI_TeamSelectTips);
			if(uiClass != null)
			{
				TeamTipsSelected script = uiClass.obj.GetComponent<TeamTipsSelected>();
				if(script){
					script.setTips(3);
					script.setButtonCallback((int mode, int button)=>{
						if(button == 1){
							UIManager.PopAll();
							UIManager.CreateUI(UIType.UI_Start);
                            GameValues.Instance.TeamBattle = false;
                            Singleton<TeamManager>.Instance.reset();

                            // TeamBattle is set to false both before and after the TeamManager
                            // reset.
                            GameValues.Instance.TeamBattle = false;
                            AdsManager.Instance.showOpenScreenAds(2);
						}
					});
				}
			}		
		}else{
            // The non-team path clears the weak-network flag, closes every UI, opens the start
            // screen and shows the open-screen ad with argument 2.
            Singleton<CommonHttpManager>.Instance.isShowWeakNet = false;
            UIManager.PopAll();
            UIManager.CreateUI(UIType.UI_Start);
            AdsManager.Instance.showOpenScreenAds(2);
        }

        // Runs in both branches, including right after the team confirmation panel opens and
        // before it is answered. At most one follow-up runs: the seven-day login gift, then the
        // activity panel, and otherwise the forced-guide logic.
        UserDataManager userData = UserDataManager.Instance;
        if( userData.isCurDayFirstInGame() && userData.isNewPlayer && userData.CanAcceptGift())
        {
            userData.GetSevenLoginActivityData();
            // Marks the day as handled only when the seven-day gift path is taken.
            userData.setCurDayFirstInGame();
            return;
        }
        else if(userData.IsShowActivityPanel() > 0)
        {
            userData.GetDoubleEggActivityLogic();
            return;
        }
        userData.StartForceLogic("FOUI_HERO_LEGEND_FIRST_BACK", 2);
    }

    /// <summary>
    /// Opens the hero selection panel on top of the result panel without closing it.
    /// </summary>
    public void OnSkinButton(GameObject obj)
    {
        AdsManager.Instance.DestroyBannerAd();
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_BILL_HERO_BUTTON);
        AudioManager.Instance.playButton();
        UIClass uiClass = UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
    }

    public void OnButtonAgain() 
    {
        AdsManager.Instance.DestroyBannerAd();
        
        Singleton<BattleManager>.Instance.resetReward();
        AudioManager.Instance.playButton();
        // Both revive counters are zeroed before a new round starts, online or offline.
        TempNetData.Instance.ReliveTimes = 0;
        TempNetData.Instance.ReviveTimesInARound = 0;
        Debugger.LogError("--离线复活置零-->" + TempNetData.Instance.ReliveTimes);
        if (GameValues.Instance.OnNet)
        {
            // Sends one analytics event per arena and mode. Any other arena type sends none, and
            // the restart still happens.
            if (AgeManager.Instance.arenaType == EArenaType.eLow)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_low_arena_count_key);
            }
            else if (AgeManager.Instance.arenaType == EArenaType.eHeigh)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_high_arena_count_key);
            }
            else if (AgeManager.Instance.arenaType == EArenaType.eHot)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_hot_arena_count_key);
            }
            else if (AgeManager.Instance.arenaType == EArenaType.eDark)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Online_dark_arena_count_key);
            }
            // A solo online retry registers again with the stored nickname; a team battle restarts
            // through TeamManager with true.
            if (!GameValues.Instance.TeamBattle) {
                BattleStartNet.Instance.requestRegister(TempNetData.Instance.nickName);
            } else {
                Singleton<TeamManager>.Instance.startTeamBattle(true);
            }
        }
        else
        {
            if (AgeManager.Instance.arenaType == EArenaType.eLow)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_low_arena_count_key);
            }
            else if (AgeManager.Instance.arenaType == EArenaType.eHeigh)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_high_arena_count_key);
            }
            else if (AgeManager.Instance.arenaType == EArenaType.eHot)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_hot_arena_count_key);
            }
            else if (AgeManager.Instance.arenaType == EArenaType.eDark)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_dark_arena_count_key);
            }

            // Offline retries rebuild locally in this order: close every UI, pick a map id, reset
            // game values, re-init monsters, send the round event, then build the map.
            UIManager.PopAll();
            MapRandomer.Instance.randomMapId();
            GameValues.Instance.playAgain();
            MonsterManager.Instance.MonsterInit();
            UmengUtils.m_builder.SendMessageByID(GAEventType.GAMENUMBER);
            MapRandomer.Instance.randomMap();
            if (GameValues.Instance.quitGameBtn != null)
            {
                GameValues.Instance.quitGameBtn.SetActive(true);
            }
        }

        // Runs for both online and offline retries.
        TempNetData.Instance.clearFightNumLogic();
    }

    /// <summary>
    /// Toggles the daily total label that goes with the limit info button.
    /// </summary>
    public void onClickLimitInfoBtn()
    {
        if(m_labelInfoGather != null){
            m_labelInfoGather.gameObject.SetActive(!m_labelInfoGather.gameObject.activeSelf);
        }
    }

    void initRewardUI()
    {
        // Shows reward UI only when BattleManager reports a reward for this round. Otherwise it
        // hides the reward widgets and shows the "no reward" tip.
        if (BattleManager.Instance.GetReward)
        {
            if (rewardLabel != null) {
                rewardLabel.gameObject.SetActive(true);
                rewardLabel.text = LanguageManager.Instance.getLanguageByTID("Golden");
            }
            if (m_btnInfo != null)
            {
                // The info button is shown only under the daily limit; over the limit the max info
                // button and the over-limit label replace it.
                m_btnInfo.gameObject.SetActive(!BattleManager.Instance.OverLimit);
            }
            if (reward != null)
            {
                reward.gameObject.SetActive(true);
                // A pending gift box from GameOverGiftManager takes priority over the plain battle
                // coin reward.
                if (Singleton<GameOverGiftManager>.Instance.mGiftBoxData != null)
                {
                    string rewardCoin = string.Empty;
                    // reward == 1 is gold. The shown amount is coinRewardNum, and the user's coin
                    // count is set to the box's coinTotal rather than increased by it. Any reward
                    // value other than 1 or 2 leaves the text as just "+".
                    if (Singleton<GameOverGiftManager>.Instance.mGiftBoxData.reward == 1)
                    {
                        refreshRewardUIOfGold();
                        rewardCoin = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.coinRewardNum.ToString();
                        Singleton<UserDataManager>.Instance.CoinNum = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.coinTotal;
                    }
                    else if (Singleton<GameOverGiftManager>.Instance.mGiftBoxData.reward == 2)
                    {                        
                        m_sprGoldIcon.gameObject.SetActive(false); 
                        m_sprDiamondIcon.gameObject.SetActive(true);
                        if (m_btnInfo != null)
                        {
                            m_btnInfo.gameObject.SetActive(false);
                        }
                        rewardLabel.text = string.Format(LanguageManager.Instance.getLanguageByTID("result_reward_diamond"));
                        rewardCoin = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.diamondRewardNum.ToString();
                        Singleton<UserDataManager>.Instance.DiamondNum = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.diamondTotal;
                        Singleton<NativeDataManager>.Instance.SetPurchaseNotEnough(false);
                    }
                    reward.text = "+" + rewardCoin;
                    Debugger.Log("mira giftReward: " + rewardCoin + " reward: " + Singleton<GameOverGiftManager>.Instance.mGiftBoxData.reward);
                }
                else
                {
                    refreshRewardUIOfGold();
                    reward.text = "+" + BattleManager.Instance.RewardCoin.ToString();
                }
                // The gift box is consumed here, so the next result panel falls back to RewardCoin
                // unless a new box arrives. It is cleared only when the reward label exists.
                Singleton<GameOverGiftManager>.Instance.mGiftBoxData = null;
            }
            if (m_btnMaxInfo != null) {
                m_btnMaxInfo.gameObject.SetActive(BattleManager.Instance.OverLimit);
            }
            if(m_labelOverLimit != null) {
                m_labelOverLimit.gameObject.SetActive(BattleManager.Instance.OverLimit);
                m_labelOverLimit.text = LanguageManager.Instance.getLanguageByTID("goldcoins_reach_daily_max");
            }
            if (m_labelInfoGather != null) {
                m_labelInfoGather.text = BattleManager.Instance.TodayTotalReward.ToString();
            }
            // With a breakthrough card, the daily maximum is wrapped in NGUI color markup, opened
            // by the bracketed hex tag and closed by "[-]", to highlight it. The label reads "/ "
            // plus the maximum, after the daily total.
            if (m_labelMaxNum != null) {
                string leftSyb = string.Empty;
                string rightSyb = string.Empty;
                if (UserDataManager.Instance.haveBreakThroughCard())
                {
                    leftSyb = "[6FD240]";
                    rightSyb = "[-]";
                }
                m_labelMaxNum.text = "/ " + leftSyb + BattleManager.Instance.RewardMax.ToString() + rightSyb;
            }
            if (m_labelMax != null) {
                m_labelMax.text = LanguageManager.Instance.getLanguageByTID("tips_meiri_2_bs");
            }
            if (m_labelInfo) {
                Debugger.Log("video_refresh_time----------------------- " + LanguageManager.Instance.getLanguageByTID("video_refresh_time"));
                m_labelInfo.text = LanguageManager.Instance.getLanguageByTID("video_refresh_time");
            }
        }
        else
        {
            if (m_sprGoldIcon != null)
            {
                m_sprGoldIcon.gameObject.SetActive(false);
            }
            if (reward != null)
            {
                reward.gameObject.SetActive(false);
            }
            if (rewardLabel != null)
            {
                rewardLabel.gameObject.SetActive(false);
            }
            if (m_btnInfo != null)
            {
                m_btnInfo.gameObject.SetActive(false);
            }
            if (m_btnMaxInfo != null)
            {
                m_btnMaxInfo.gameObject.SetActive(false);
            }
            if (m_labelRewardTips != null)
            {
                m_labelRewardTips.gameObject.SetActive(true);
                m_labelRewardTips.text = LanguageManager.Instance.getLanguageByTID("tips_noreward");
            }
        }
        // The info label text is set after the branch as well, so it is filled even when there is
        // no reward.
        if (m_labelInfo)
        {
            Debugger.Log("video_refresh_time----------------------- " + LanguageManager.Instance.getLanguageByTID("video_refresh_time"));
            m_labelInfo.text = LanguageManager.Instance.getLanguageByTID("video_refresh_time");
        }
		// Clears theLastOne on the shared battle data, so it is seen as true by at most one result
		// panel.
		if (Singleton<DataPool>.Instance.battleData != null) {
			if (Singleton<DataPool>.Instance.battleData.theLastOne) {
				Singleton<DataPool>.Instance.battleData.theLastOne = false;
				Debugger.Log ("======================REM 500 REM==========================");
			}
		}
    }

    void reopenButton()
    {
        // Cancels any pending scheduled call of itself before re-enabling the again and return
        // buttons, so a repeated schedule runs only once.
        CancelInvoke("reopenButton");
        button_again.enabled = true;
        button_return.enabled = true;
    }

    /// <summary>
    /// Selects the panel's button layout. An unlisted type changes nothing and keeps the layout
    /// Start set up.
    /// </summary>
    public void switchType(GameConfigs.GameOverType type)
    {
        switch (type)
        {
            case GameConfigs.GameOverType.GameOver:
                button_return.gameObject.SetActive(true);
                button_again.gameObject.SetActive(true);
                button_match.gameObject.SetActive(false);
                label_coundown.gameObject.SetActive(false);
                label_time.gameObject.SetActive(false);
                break;
            case GameConfigs.GameOverType.GameOver_5v5Match:
                button_return.gameObject.SetActive(false);
                button_again.gameObject.SetActive(false);
                button_skin.gameObject.SetActive(false);
                button_match.gameObject.SetActive(true);
                button_match.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Instance.getLanguageByTID("enter_invitation_tips");
                label_coundown.gameObject.SetActive(true);
                label_coundown.GetComponent<UILabel>().text = LanguageManager.Instance.getLanguageByTID("team_5v5_quit_countdown");
                label_time.gameObject.SetActive(true);
                // Starts the countdown at once and then repeats every second. With time at 5, the
                // ticks show 4, 3, 2 and 1, and the fifth tick, about 4 seconds in, joins the
                // team.
                InvokeRepeating("invokeCountDown", 0f, 1.0f);
                break;
        }
    }

    /// <summary>
    /// At zero it joins instead of showing "0", and Join5v5Team cancels further ticks.
    /// </summary>
    void invokeCountDown()
    {
        time--;
        if (time == 0)
        {
            Join5v5Team();
        }
        else
        {
            label_time.text = time.ToString();
        }
    }

    void ButtonMatch(GameObject obj)
    {
        Join5v5Team();
    }

    /// <summary>
    /// Shared by the countdown and the match button. The repeating countdown is cancelled first so
    /// that a click is not followed by a second join from the timer.
    /// </summary>
    void Join5v5Team()
    {
        CancelInvoke("invokeCountDown");
        Singleton<BattleManager>.Instance.resetReward();
        // The result panel is closed and the start screen opened before the join request, so the
        // failure tips below appear over the start screen.
        UIManager.PopAll();
        UIManager.CreateUI(UIType.UI_Start);

        // Joins using the team and user ids stored in Team5v5Manager. Success needs no handling
        // here.
        Singleton<Team5v5Manager>.Instance.joinTeam(Singleton<Team5v5Manager>.Instance.m_strFromTeamId, Singleton<Team5v5Manager>.Instance.m_strFromUserId, (bool bSuccess, Team5v5Manager.ERROR_CODE code) =>
        {
            if (!bSuccess)
            {
                switch (code)
                {
                    case Team5v5Manager.ERROR_CODE.ERROR_CODE_TeamID_error:
                    case Team5v5Manager.ERROR_CODE.ERROR_CODE_USER_ERROR:
                        TipsManager.Instance.showTipOnce(LanguageManager.Instance.getLanguageByTID("join_team_error"),
                            new Vector3(0F, GameConfigs.height / 10f * 2f, 0F));
                        break;
                    case Team5v5Manager.ERROR_CODE.ERROR_CODE_Team_full:
                        TipsManager.Instance.showTipOnce(LanguageManager.Instance.getLanguageByTID("join_team_full"),
                            new Vector3(0F, GameConfigs.height / 10f * 2f, 0F));
                        break;
                    case Team5v5Manager.ERROR_CODE.ERROR_CODE_IN_GAME:
                        TipsManager.Instance.showTipOnce(LanguageManager.Instance.getLanguageByTID("join_team_start_game_tips"),
                            new Vector3(0F, GameConfigs.height / 10f * 2f, 0F));
                        break;
                    case Team5v5Manager.ERROR_CODE.ERROR_CODE_TEAM_PAIRING:
                        TipsManager.Instance.showTipOnce(LanguageManager.Instance.getLanguageByTID("join_team_matching_tips"),
                            new Vector3(0F, GameConfigs.height / 10f * 2f, 0F));
                        break;
                    // Other failure codes show no tip and are only logged.
                    default:
                        break;
                }
                Debugger.Log("jointeam fail, code is " + code);
            }
            return;
        });
    }

    /// <summary>
    /// The promo card shows only if the channel is not CN, the device allows it, InnerPushManager
    /// allows it, the JSON parses and the promoted app is not already installed. Every failed check
    /// returns with the card left as it was, except that the CN channel hides it explicitly.
    /// </summary>
    void initMoreGameUI()
    {
        if (UmengUtils.m_channel == ChannelType.CN)
        {
            if (obj_moreGame != null)
                obj_moreGame.SetActive(false);
            return;
        }
        if (!DeviceHelper.canShowResultInnerCard() || obj_moreGame == null)
        {
            return;
        }

        if (!InnerPushManager.Instance.isCanShowResultInnerPush())
        {
            return;
        }

        //这里获取下载数据
        string doubleInnerCardData = DeviceHelper.getResultInnerCardData();
        _innerPushData = JsonMapper.ToObject<innerPushGameData>(doubleInnerCardData);
        if (_innerPushData == null)
        {
            return;
        }

        // An installed app is detected either by package name or through the full JSON.
        if (DeviceHelper.isAppExsit(_innerPushData.pkg_name) ||
            DeviceHelper.isApplicationExsit(_innerPushData.getJsonString()))
        {
            return;
        }

        obj_moreGame.SetActive(true);
        UITexture icon = null;
        UIScrollView uiRoll = null;
        UIButton bg = null;

        // Each child is looked up by name and is optional, so a missing icon, bg or scroll view
        // just skips the matching setup.
        if (obj_moreGame.transform.FindChild("icon"))
            icon = obj_moreGame.transform.FindChild("icon").GetComponent<UITexture>();
        if (obj_moreGame.transform.FindChild("bg"))
            bg = obj_moreGame.transform.FindChild("bg").GetComponent<UIButton>();
        if (obj_moreGame.transform.FindChild("Scroll View"))
        {
            uiRoll = obj_moreGame.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        }
        if (uiRoll)
        {
            if (uiRoll.transform.FindChild("Label_info"))
                animationLabel1 = uiRoll.transform.FindChild("Label_info").GetComponent<UILabel>();
            if (uiRoll.transform.FindChild("Label_info2"))
                animationLabel2 = uiRoll.transform.FindChild("Label_info2").GetComponent<UILabel>();
        }

        if (icon)
        {
            StartCoroutine(loadImage(icon, _innerPushData.icon_image_path));
        }

        if (bg)
        {
            // Tapping the background reports the click with the card's JSON.
            UIEventListener.Get(bg.gameObject).onClick = innerPushGameClick;
            bg.isEnabled = true;
        }
        if (animationLabel1)
        {
            animationLabel1.text = _innerPushData.title;
        }

        if (animationLabel2)
        {
            animationLabel2.text = _innerPushData.subtitle;
        }

        // The label loop runs only when both labels exist. Label1 starts visible and label2 is
        // parked above it. The first tweens move label1 from show up to start and bring label2 in
        // from end below to show.
        if (animationLabel1 && animationLabel2)
        {
            // A GameObject name is the loop state: "1" means the current tween leaves upward from
            // show to start, and "2" means it enters from end to show.
            animationLabel1.gameObject.name = "1";
            animationLabel2.gameObject.name = "2";
            showAnimationPos = animationLabel1.transform.localPosition;
            startAnimationPos = new Vector3(showAnimationPos.x, showAnimationPos.y + 55f, showAnimationPos.z);
            endAnimationPos = new Vector3(showAnimationPos.x, showAnimationPos.y - 55f, showAnimationPos.z);
            animationLabel1.transform.localPosition = showAnimationPos;
            animationLabel2.transform.localPosition = startAnimationPos;
            resetLabelAnimation(animationLabel1, showAnimationPos, startAnimationPos);
            resetLabelAnimation(animationLabel2, endAnimationPos, showAnimationPos);
        }
    }

    /// <summary>
    /// On finish, label1 flips its phase. After leaving it next enters from below, and after
    /// entering it next leaves upward. Each tween lasts 2.5 seconds, the 2 second delay plus 0.5
    /// seconds of motion.
    /// </summary>
    void onAnimationFinish1()
    {
        Vector3 begainPos = Vector3.zero;
        Vector3 endPos = Vector3.zero;

        switch (animationLabel1.gameObject.name)
        {
            case "1":
                animationLabel1.gameObject.name = "2";
                begainPos = endAnimationPos;
                endPos = showAnimationPos;
                break;
            case "2":
                animationLabel1.gameObject.name = "1";
                begainPos = showAnimationPos;
                endPos = startAnimationPos;
                break;
        }
        resetLabelAnimation(animationLabel1, begainPos, endPos);
    }

    /// <summary>
    /// Mirror of onAnimationFinish1 for label2. Because the two labels start in opposite phases,
    /// one is always leaving while the other enters.
    /// </summary>
    void onAnimationFinish2()
    {
        Vector3 begainPos = Vector3.zero;
        Vector3 endPos = Vector3.zero;

        switch (animationLabel2.gameObject.name)
        {
            case "1":
                animationLabel2.gameObject.name = "2";
                begainPos = endAnimationPos;
                endPos = showAnimationPos;
                break;
            case "2":
                animationLabel2.gameObject.name = "1";
                begainPos = showAnimationPos;
                endPos = startAnimationPos;
                break;
        }
        resetLabelAnimation(animationLabel2, begainPos, endPos);
    }

    /// <summary>
    /// Replaces any existing TweenPosition with a fresh one, so each leg carries its own from, to
    /// and finish callback. The finish callback chains the next leg, and a Once style tween
    /// finishes after one pass, which keeps the loop going.
    /// </summary>
    void resetLabelAnimation(UILabel aniLabel, Vector3 begainPos, Vector3 endPos)
    {
        TweenPosition tp = aniLabel.GetComponent<TweenPosition>();
        if (tp)
        {
            UnityEngine.Object.Destroy(tp);
        }
        tp = aniLabel.gameObject.AddComponent<TweenPosition>();
        tp.from = begainPos;
        tp.to = endPos;
        tp.duration = 0.5f;
        tp.delay = 2f;
        // The finish callback is chosen by label identity, so only the two animation labels should
        // be passed here.
        if (aniLabel == animationLabel1)
        {
            EventDelegate.Add(tp.onFinished, onAnimationFinish1);
        }
        else
        {
            EventDelegate.Add(tp.onFinished, onAnimationFinish2);
        }
        tp.style = UITweener.Style.Once;
        tp.PlayForward();
    }

    IEnumerator loadImage(UITexture ui_texture, string imagePath)
    {
        WWW www = new WWW("file://" + imagePath);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            ui_texture.mainTexture = www.texture;
        }
    }

    void innerPushGameClick(GameObject obj)
    {
        DeviceHelper.clickResultInnerCard(_innerPushData.getJsonString());
    }


    void refreshRewardUIOfGold()
    {
        // Exactly one gold icon ends up active. An active coin multiple above 1 shows the 100
        // icon; otherwise the increase card decides between the up icon and the plain icon.
        if (UserDataManager.Instance.getCoinMultipleOfActive() > 1)
        {
            m_sprGoldIcon100.gameObject.SetActive(true);
            m_sprGoldUpIcon.gameObject.SetActive(false);
            m_sprGoldIcon.gameObject.SetActive(false);
        }
        else
        {
            bool haveIncreaseGoldenCoins = UserDataManager.Instance.haveIncreaseGoldencoinsCard();
            m_sprGoldUpIcon.gameObject.SetActive(haveIncreaseGoldenCoins);
            m_sprGoldIcon.gameObject.SetActive(!haveIncreaseGoldenCoins);
            m_sprGoldIcon100.gameObject.SetActive(false);
        }
    }
	/// <summary>
	/// Shows the loading indicator and requests activity data for the current user.
	/// GetActivityDataLogic hides the indicator when the callback runs.
	/// </summary>
	public void GetActivityData()
	{
        UIManager.showLoading(true);
        JsonObject requestdata = new JsonObject();
        requestdata.encode("user", Singleton<UserDataManager>.Instance.UserId);
		string result = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_Activity_data, requestdata, string.Empty, GetActivityDataLogic);
	}
    public void GetActivityDataLogic(NetData netData)
    {
        UIManager.showLoading(false);
        // A null response or a null payload hides the loading indicator and changes nothing else.
        if (netData != null && netData._data != null)
        {
            SyncActivityDataBase doubleData = JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
            if (doubleData.data != null)
            {
                Debugger.LogError(doubleData.data.activityOfChrisAndNewYear == null);
                if (doubleData.data.activityOfChrisAndNewYear != null)
                {
                    DoubleEggActivityVarDataManger.Instance.activityNum = doubleData.data.activityOfChrisAndNewYear.doubleEggActivityScore;
                    Debugger.LogError("DoubleEggActivityVarDataManger.Instance.activityNum" + DoubleEggActivityVarDataManger.Instance.activityNum);
                    Debugger.LogError("data.acitivityOfChrisAndNewYear.doubleEggActivityScore" + doubleData.data.activityOfChrisAndNewYear.doubleEggActivityScore);
                    // Copies progress and status for each achievement into the item found by its
                    // id. The weekend block below does the same for weekend achievements.
                    for (int i = 0; i < doubleData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; ++i)
                    {
                        DoubleActivityAchievementContent achievementContent = doubleData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];
                        DoubleEggAchievementVarDataItem item = DoubleEggActivityVarDataManger.Instance.GetEggAchievementVarDataItem(achievementContent.achievementId);
                        item.achievementProgress = achievementContent.achievementProgress;
                        item.achievementStatus = achievementContent.achievementStatus;
                    }
                }
                // The weekend block runs independently of the double-egg block, so a response may
                // update either one, both or neither.
                if (doubleData.data.acitivityOfWeekend != null)
                {
                    WeekendActivityVarManger.Instance.weekendScoreNum = doubleData.data.acitivityOfWeekend.weekendScore;
                    for (int i = 0; i < doubleData.data.acitivityOfWeekend.weekendAchievementContent.Length; ++i)
                    {
                        DoubleActivityAchievementContent achievementContent = doubleData.data.acitivityOfWeekend.weekendAchievementContent[i];
                        DoubleEggAchievementVarDataItem item = WeekendActivityVarManger.Instance.GetWeekendAchievementVarDataItem(achievementContent.achievementId);
                        item.achievementProgress = achievementContent.achievementProgress;
                        item.achievementStatus = achievementContent.achievementStatus;
                    }
                }
            }
        }
    }
}

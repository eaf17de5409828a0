/*
 * Shows the end-of-match results for the battle royale mode: this player's rank and kill count,
 * the gold or diamond reward with its daily-limit details, and an optional activity score badge.
 * Awake reads rank and kills from TempNetData and the cached rank list before Start builds the
 * labels, so the two private fields are ready when the UI is filled. The button handlers share the
 * result, return home after resetting the battle reward, or ask the server for a new match.
 * Depending on the returned matching state, a new match request opens the matching panel or goes
 * straight into the game. Static helpers read and store per-day activity score values and compute
 * the score a finished match can earn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UIBattleRoyaleOverPanel : MonoBehaviour {
	public UILabel m_labelTitle;
	public UILabel m_labelRankPrefix;
	public UILabel m_labelRank;
	public UILabel m_labelKillPrefix;
	public UILabel m_labelKill;
	public UILabel m_labelRewardPrefix;
	public UILabel m_labelReward;
	public UISprite m_activeReward;
	public UILabel m_active_Name;
	public UILabel m_active_Reward_Num;
	public GameObject doubleDainerActivityObg;
	
	public UILabel m_labelHome;
	public UILabel m_labelRestart;
	public UIButton m_btnShare;
	public UIButton m_btnInfo;
	public UIButton m_btnMaxInfo;
	public UILabel m_labelInfoGather;
	public UILabel m_labelMaxNum;
	public UILabel m_labelMax;
	public UILabel m_labelInfo;
	public UILabel m_labelOverLimit;
	public UILabel m_labelRewardTips;
	public UISprite m_sprGoldIcon;
	public UISprite m_sprDiamondIcon;
	
	/// <summary>
	/// Rank and kill count of this player, set once in Awake and reused by the labels and the share
	/// panel.
	/// </summary>
	private int m_nRank;
	private int m_nKills;
	
	/// <summary>
	/// Start runs after Awake, so initUI sees the rank and kills already loaded; the ad check is
	/// made only after the panel is built.
	/// </summary>
	void Start ()
	{
		initUI ();
		
		Singleton<AdsManager>.Instance.endGameAndCheckInsert();
	}
	
	/// <summary>
	/// Awake precedes Start on the same object, which is why the data loading is done here rather
	/// than in Start.
	/// </summary>
	void Awake ()
	{
		initData ();
		FentaRel.eventOfGameOver();
	}
	
	void initData ()
	{
		List<ScoreData> listDatas = Singleton<NetDataCache>.Instance.getRankList ();
		ScoreData mine = new ScoreData ();
		// Scans the whole list, so if several entries share this entity id the last one wins; with
		// no match, the kills come from a freshly constructed ScoreData.
		for (int i = 0; i < listDatas.Count; i++) {
			if (Singleton<TempNetData>.Instance.entityId == listDatas [i].eid) {
				mine = listDatas [i];
			}
		}
		m_nKills = mine.killed;
		// Rank comes from TempNetData, not from the list entry, so it is set even when this player
		// has no row in the rank list.
		m_nRank = Singleton<TempNetData>.Instance.EscapeRank;
	}
	
	void initUI ()
	{
        m_labelRank.text = m_nRank.ToString();
		m_labelKill.text = m_nKills.ToString ();
		// The activity badge is set up before the localized texts; initMultilingual then fills the
		// captions and calls initRewardUI last.
		initActiveData ();
		if (m_btnShare != null) {
			// The share button is shown only for two channel types; the null check lets a prefab
			// leave the button out.
			m_btnShare.gameObject.SetActive (UmengUtils.m_channel == ChannelType.TapTap || UmengUtils.m_channel == ChannelType.Ios);
		}
		
		initMultilingual ();
	}
	
	void initMultilingual ()
	{
		m_labelTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("game_over");
		m_labelRankPrefix.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("Top");
		m_labelKillPrefix.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("battle_royale_kill_count");
		m_labelHome.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("home");
		m_labelRestart.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("restart");
		// Default reward caption; initRewardUI overwrites it with the diamond caption when the
		// server reward is diamonds.
		m_labelRewardPrefix.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("Golden");
		initRewardUI ();
	}
	
	void initRewardUI ()
	{
		// GetReward selects between the reward layout and the no-reward tip; each widget is
		// null-checked, so a prefab may leave any of them out.
		if (Singleton<BattleManager>.Instance.GetReward) {
			if (m_labelReward != null) {
				m_labelReward.gameObject.SetActive (true);
				m_labelReward.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("Golden");
			}

			if (m_btnInfo != null) {
				// The info button appears only for a non-diamond reward that is still under the
				// daily limit; when over the limit, the max-info button is shown instead.
				m_btnInfo.gameObject.SetActive (!Singleton<BattleManager>.Instance.OverLimit && Singleton<BattleManager>.Instance.ServerRewardType != RewardType.Diamond);
			}
			
			if (m_sprDiamondIcon != null) {
				// Exactly one of the two currency icons is active, chosen by the server reward
				// type.
				m_sprDiamondIcon.gameObject.SetActive (Singleton<BattleManager>.Instance.ServerRewardType == RewardType.Diamond);
			}
			
			if (m_sprGoldIcon != null) {
				m_sprGoldIcon.gameObject.SetActive (Singleton<BattleManager>.Instance.ServerRewardType != RewardType.Diamond);
			}
			
			if (m_labelRewardPrefix) {
				m_labelRewardPrefix.text = Singleton<BattleManager>.Instance.ServerRewardType == RewardType.Diamond ? Singleton<LanguageManager>.Instance.getLanguageByTID ("result_reward_diamond") : Singleton<LanguageManager>.Instance.getLanguageByTID ("Golden");
			}
			
			if (m_labelReward != null) {
				m_labelReward.gameObject.SetActive (true);
				// Replaces the caption written a few lines above with the amount; for example, a
				// ServerRewardNum of 50 shows "+50".
				m_labelReward.text = "+" + Singleton<BattleManager>.Instance.ServerRewardNum.ToString ();
			}
			
			if (m_btnMaxInfo != null) {
				m_btnMaxInfo.gameObject.SetActive (Singleton<BattleManager>.Instance.OverLimit);
			}
			
			if (m_labelOverLimit != null) {
				m_labelOverLimit.gameObject.SetActive (Singleton<BattleManager>.Instance.OverLimit);
				m_labelOverLimit.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("goldcoins_reach_daily_max");
			}
			
			if (m_labelInfoGather != null) {
				// Today's accumulated reward; onClickRewardInfoBtn toggles this label's
				// visibility.
				m_labelInfoGather.text = Singleton<BattleManager>.Instance.TodayTotalReward.ToString ();
			}
			
			if (m_labelMaxNum != null) {
				string fontColor = string.Empty;
				string lastcolor = string.Empty;
				// With a break-through card, the daily maximum is wrapped in NGUI colour markup:
				// RewardMax 200 gives "/ [6FD240]200[-]", otherwise "/ 200".
				if (Singleton<UserDataManager>.Instance.haveBreakThroughCard ()) {
					fontColor = "[6FD240]";
					lastcolor = "[-]";
				}
				m_labelMaxNum.text = "/ " + fontColor + Singleton<BattleManager>.Instance.RewardMax.ToString () + lastcolor;
			}
			
			if (m_labelMax != null) {
				m_labelMax.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("tips_meiri_2_bs");
			}
			
			if (m_labelInfo) {
				Debugger.Log ("video_refresh_time----------------------- " + Singleton<LanguageManager>.Instance.getLanguageByTID ("video_refresh_time"));
				m_labelInfo.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("video_refresh_time");
			}
		} else {//读到的本局结束奖励为0的时候
			
			// No-reward branch: hides the gold icon, the amount, the caption and both info
			// buttons, then shows the no-reward tip in their place.
			if (m_sprGoldIcon != null) {
				m_sprGoldIcon.gameObject.SetActive (false);
			}
			
			if (m_labelReward != null) {
				m_labelReward.gameObject.SetActive (false);
			}
			
			if (m_labelRewardPrefix != null) {
				m_labelRewardPrefix.gameObject.SetActive (false);
			}
			
			if (m_btnInfo != null) {
				m_btnInfo.gameObject.SetActive (false);
			}
			
			if (m_btnMaxInfo != null) {
				m_btnMaxInfo.gameObject.SetActive (false);
			}
			
			if (m_labelRewardTips != null) {
				m_labelRewardTips.gameObject.SetActive (true);
				m_labelRewardTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("tips_noreward");
			}
		}
		// Runs after both branches, so the refresh-time text is set whether or not a reward was
		// given.
		if (m_labelInfo) {
			Debugger.Log ("video_refresh_time----------------------- " + Singleton<LanguageManager>.Instance.getLanguageByTID ("video_refresh_time"));
			m_labelInfo.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("video_refresh_time");
		}
	}
	
	void Update ()
	{
	
	}
	
	public void onClickShareBtn ()
	{
		// CreateUI may return null, in which case nothing happens; otherwise the share panel gets
		// the rank and kills cached in Awake.
		UIClass ui = UIManager.CreateUI (UIType.UI_SharePanel);
		if (ui != null) {
			UISharePanel panel = ui.obj.GetComponent<UISharePanel> ();
			if (panel) {
				panel.ShareContentType = SHARE_CONTENT_TYPE.SHARE_CONTENT_TYPE_RANK;
				panel.setRankAndKill (m_nRank, m_nKills);
			}
		}
	}
	
	public void onClickSkinBtn ()
	{
		UmengUtils.m_builder.SendMessageByID (GAEventType.CLICK_BILL_HERO_BUTTON);
		Singleton<AudioManager>.Instance.playButton ();
		UIClass uiClass = UIManager.CreateUI (UIType.UI_ChooseHeroPanel);
	}
	
	public void onClickHomeBtn ()
	{
		// The reward held by BattleManager is reset first, then the open UIs are popped and the
		// start screen is created.
		Singleton<BattleManager>.Instance.resetReward ();
		Singleton<AudioManager>.Instance.playButton ();
		UIManager.PopAll ();
		UIManager.CreateUI (UIType.UI_Start);
		//返回主页，展示开屏广告
		Singleton<AdsManager>.Instance.showOpenScreenAds (2);
	}
	
	public void onClickRestartBtn ()
	{
		// The enter click is reported before the network check, so attempts made offline are
		// reported too.
		InfocUtils.reportBattleRoyaleEnter (InfocUtils.BattleRoyaleEnterClickType.BattleRoyaleEnterClickType_Enter);
		if (!DeviceHelper.isNetworkReady ()) {
			// The tip is placed at a fifth of the screen height; for example, a GameConfigs.height
			// of 720 gives y = 144.
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10f * 2f, 0), false);
			return;
		}
        
		BattleRoyaleSendContent sendContent = new BattleRoyaleSendContent ();
		// The callback reports timing and URL, looked up by the request key, and records the
		// protocol even for failed requests; it then parses the JSON reply.
		Singleton<NetManager>.Instance.call (NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, sendContent, delegate(NetData netdata) {
			Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_BattleRoyale, netdata._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netdata._key],Singleton<NetManager>.Instance.m_dicHttpUrls[netdata._key]);
			ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, netdata._key);
            if (!netdata._isSuccess) {
                if (Debugger.ifLog) {
                    Debug.Log ("jdoe : net error");
                }
                return;
            }
            
            JsonData jsonData = JsonMapper.ToObject (netdata._data);
            if (jsonData.Contains ("code")) {
                int code = (int)jsonData ["code"];
                if (code == 0) {
                    JsonData data = jsonData ["data"];
                    int state = (int)data ["state"];//0:未开始 1:匹配中 2:匹配超时 3:匹配成功
                    // States 0 and 1 open the matching panel, which then keeps polling; state 3
                    // enters the match directly; any other state, such as 2, does nothing.
                    if (state == 0 || state == 1) {
                        UIManager.CreateUI (UIType.UI_BattleRoyalePanel);
                    } else if (state == 3) {	
						UIManager.showLoading(true);
                        //匹配成功进入到pos
                        Singleton<TempNetData>.Instance.pairJsonData = JsonMapper.ToObject (NetUtil.replaceString (netdata._data));
                        Debugger.Log (Singleton<TempNetData>.Instance.pairJsonData.ToJson ());
                        Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
						GameLogic.ModeManager.setModeType (EModeType.eBattleRoyale);	
                        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_Paring;
                        //connect
                        Singleton<NetManager>.Instance.onConnectSocket();
                    }
                } else {
                    if (Debugger.ifLog) {
                        Debug.Log ("jdoe : code is " + code);
                    }
                    // A non-zero code and a missing code both show the same no-network tip as the
                    // offline case.
                    Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10f * 2f, 0), false);
                }
            } else {
                Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10f * 2f, 0), false);
                if (Debugger.ifLog) {
                    Debug.Log ("jdoe : code is missing");
                }
            }
		});
		
	}
	
	public void onClickRewardInfoBtn ()
	{
		if (m_labelInfoGather != null) {
			// Each click flips the today's-total label between shown and hidden.
			m_labelInfoGather.gameObject.SetActive (!m_labelInfoGather.gameObject.activeSelf);
		}
	}
	
	//显示特殊处理
	void initActiveData ()
	{
		initActiveDataNew ();
	}
	
	void initActiveDataNew ()
	{
		// Without the badge sprite, the whole activity display is skipped.
		if (m_activeReward == null) {
			return;
		}
		// Both activity widgets start hidden, so the badge only appears when an activity is
		// running.
		m_activeReward.gameObject.SetActive (false);
		doubleDainerActivityObg.SetActive(false);

		// GameConfigs.activityId decides whether any activity is shown, while
		// BattleManager.activityId picks its look; values other than 1 or 2 keep the weekend
		// caption and leave the sprite unchanged.
		if (GameConfigs.activityId != 0) {//活动开启中
			m_active_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("weekend_activity_score");
			m_activeReward.gameObject.SetActive (true);
			if (Singleton<BattleManager>.Instance.activityId == 1) {
				m_activeReward.spriteName = "601";
				m_active_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("weekend_activity_score");
			} else if (Singleton<BattleManager>.Instance.activityId == 2) {
				m_activeReward.spriteName = "602";
				m_active_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("double_egg_score");
			}
			// The earned score is shown at font size 33; once the day's limit is used up
			// (scoreLimit 0 or less), the full-of-score text replaces it at size 25 and the
			// caption is hidden.
			m_active_Reward_Num.text = GameConfigs.changeScore.ToString ();
			m_active_Reward_Num.fontSize = 33;
			
			if (GameConfigs.scoreLimit <= 0) {//满上限
				m_active_Reward_Num.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("full_of_score");
				m_active_Reward_Num.fontSize = 25;
				m_active_Name.gameObject.SetActive (false);
			}
		}
		else {
			m_activeReward.gameObject.SetActive (false);
			doubleDainerActivityObg.SetActive(false);
		}
	}
	
	private static bool isActiveOpen ()
	{
		// True when either the double-egg or the weekend activity flag equals 1.
		return isDoubleEggActive () || isWeekEndActive ();
	}
	
	private static bool isWeekEndActive ()
	{
		return Singleton<WeekendActivityVarManger>.Instance.weekendActivityIsAcitve == 1;
	}
	
	private static int getCurActiveCurDayUpLimitValue ()
	{
		// Double-egg takes precedence: its day score is read whenever it is active; otherwise the
		// weekend value is read, even if the weekend activity is off.
		if (isDoubleEggActive ()) {
			return Singleton<NativeDataManager>.Instance.getDoubleEggCurDayActiveScore ();
		} else {
			return Singleton<NativeDataManager>.Instance.getWeekEndCurDayActiveScore ();
		}
	}
	
	public void changeCurActiveCurDayUpLimitValue (int changeValue)
	{
		// Writes to the same store that getCurActiveCurDayUpLimitValue reads from, with the same
		// double-egg-first choice.
		if (isDoubleEggActive ()) {
			Singleton<NativeDataManager>.Instance.saveDoubleEggCurDayActiveScore (changeValue);
		} else {
			Singleton<NativeDataManager>.Instance.saveWeekEndCurDayActiveScore (changeValue);
		}
	}

	private static bool isDoubleEggActive(){
		return Singleton<DoubleEggActivityVarDataManger>.Instance.isActive == 1;
	}
	
	/// <summary>
	/// Score for a finished match is 10 - rank + 1, floored at 0, plus kills. Rank 3 with 2 kills
	/// gives 8 + 2 = 10; rank 15 gives -4, clamped to 0, so only the kills count.
	/// </summary>
	public static int getCanGetScore ()
	{
		int rank = Singleton<TempNetData>.Instance.EscapeRank;
		List<ScoreData> listDatas = Singleton<NetDataCache>.Instance.getRankList ();
		ScoreData mine = new ScoreData ();
		// Same lookup as initData: the last matching entry wins, and a fresh ScoreData is used
		// when none matches.
		for (int i = 0; i < listDatas.Count; i++) {
			if (Singleton<TempNetData>.Instance.entityId == listDatas [i].eid) {
				mine = listDatas [i];
			}
		}
		int killNum = mine.killed;
		int score = 10 - rank + 1;
		if (score < 0) {
			score = 0;
		}
		score += killNum;
		return score;
	}
}

/*
 * Shows the end-of-match result screen for a 5v5 team battle. Start runs a coroutine that polls
 * the network cache for the player's own team score list, then calls showUI. showUI resets battle
 * state, updates arena play counts, unlocks and analytics, and fills the screen through initUI and
 * init5v5ActivityNew. initMoreGameUI may show a promoted-game card whose two text labels take
 * turns through chained TweenPosition callbacks. Button handlers leave for the start screen or
 * start another match, and the static helpers work out the event score straight from the cache
 * without saving anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using static GameLogic;

public class UITeam5V5OverController : MonoBehaviour
{
	/// <summary>
	/// Holds -1 until showUI copies the entity id from TempNetData; initUI and init5v5ActivityOld
	/// use it to pick the player's side and row.
	/// </summary>
	private long myEntityId = -1;
	/// <summary>
	/// Filled by showUI before initUI runs, because getSkinItemOne searches this list to build each
	/// player's portrait sprite name.
	/// </summary>
	private List<SkinItemConfig> skinConfigList = new List<SkinItemConfig>(); 
	/// <summary>
	/// The own team's score rows, one per player; row i goes into icon slot i. Update does nothing
	/// while this list is empty.
	/// </summary>
	private List<ScoreData> mList5V5Data = new List<ScoreData>();
	public UILabel title;
	public UILabel Label_kill;
	public UILabel Label_kill_number;
	public UILabel Label_allkills;
	public UILabel Label_allkills_number;
	public UILabel Label_coin;
	public UILabel Label_coin_number;
	public List<UISprite> iconList = new List<UISprite>();
	public UIButton button_return;
    public UIButton button_again;
	public UILabel Label_return;
	public UILabel Label_again;
	public GameObject obj_moreGame;
	private innerPushGameData _innerPushData;
	/// <summary>
	/// The three y positions the promo labels cycle through: start is 55 units above the show
	/// position and end is 55 units below it.
	/// </summary>
	private Vector3 showAnimationPos;
	private Vector3 startAnimationPos;
	private Vector3 endAnimationPos;
	private UILabel animationLabel1;
	private UILabel animationLabel2;
	public GameObject gold_node;
	public GameObject diamond_node;
    public UILabel m_labelRewardTips;
	public UIButton m_btnInfo;
	public UIButton m_btnMaxInfo;
    public UILabel m_labelInfoGather;
    public UILabel m_labelMaxNum;
    public UILabel m_labelMax;
    public UILabel m_labelInfo;
    public UILabel m_labelOverLimit;
	public UISprite m_activeReward;
	public UILabel m_active_Name;
	public UILabel m_active_Reward_Num;

    public GameObject doubleDainerActivityObg;
    public UILabel tipOfFull;

	/// <summary>
	/// Written only by init5v5ActivityOld: 10 for a win plus kills capped at 10.
	/// </summary>
	private int finalScore;
	/// <summary>
	/// The player's kill count, taken from their team row in initUI; init5v5ActivityOld reads it
	/// afterwards.
	/// </summary>
	private int m_nKills;
	/// <summary>
	/// The stored final score divided by the online and arena play counts in showUI; nowscore keeps
	/// the undivided value for the best-score records.
	/// </summary>
	private int initscore;
	private int nowscore;

	/// <summary>
	/// Linear search that returns the first config whose id equals the given icon id, or null when
	/// nothing matches.
	/// </summary>
	private SkinItemConfig getSkinItemOne(int id)
	{
		for (int i = 0; i < skinConfigList.Count; i++) 
		{
			SkinItemConfig skin = skinConfigList[i];
			//组队模式玩家头像 显示皮肤
            if (id == skin.id)
			{				
				return skin;
			}
		}
		return null;
	}

	void Start()
	{
		mList5V5Data.Clear();
		// StartCoroutine runs the coroutine up to its first yield at once, so if the team list is
		// already cached, showUI finishes before the next line runs.
		StartCoroutine(showResult5V5());
		FentaRel.eventOfGameOver();
	}

	/// <summary>
	/// Polls once per frame until the own team's list has rows. Because count is checked before it
	/// is incremented, the list is read at most 61 times before showUI runs anyway.
	/// </summary>
	IEnumerator showResult5V5()
	{
		int count = 0;
		// The loop re-reads the team results once per frame until they are present or the count
		// limit of 60 is passed. An empty list still falls through to showUI.
		while (count <= 60)
		{
			// The list is chosen by the side of the local entity id, so only the player's own team
			// appears on this screen.
			if (Utils.isBlue(Singleton<TempNetData>.Instance.entityId))
			{
				mList5V5Data = Singleton<NetDataCache>.Instance.getRank5V5BlueList();
			}
			else
			{
				mList5V5Data = Singleton<NetDataCache>.Instance.getRank5V5RedList();
			}
			count++;

            if (Debugger.ifLog)
            {
			    Debug.Log("QQQ=================================================");
			    Debug.Log("QQQ=========================================" + count);
			    Debug.Log("QQQ=================================================");
            }
			if (mList5V5Data.Count == 0)
			{
				// Yielding 0 makes Unity resume the coroutine on the next frame, which gives the
				// network cache time to fill.
				yield return 0;
				continue;
			}
			break;
		}
		StopCoroutine("showResult5V5");
		showUI();
	}

	void showUI()
	{
		// Clears the stored pairing data and the team-battle flag first, so a finished match is
		// not treated as still in progress.
		Singleton<NativeDataManager>.Instance.set5V5PairData(string.Empty);
		Singleton<GameValues>.Instance.Team5V5Battle = false;

		// These two assignments must come before initUI, which reads both of them.
		skinConfigList = LoadSkill.getSkinConfigList();
		myEntityId = Singleton<TempNetData>.Instance.entityId;

		//程序化处理数据问题
		nowscore = Singleton<UserDataManager>.Instance.getFinalScore();
		// Example: a stored score of 600, with onNetTimes 2 while online and 3 arena plays, gives
		// 600 / 2 / 3 = 100.
		initscore = nowscore;
		if (Singleton<GameValues>.Instance.OnNet)
		{
			initscore /= Singleton<AgeManager>.Instance.onNetTimes;
		}
		initscore /= Singleton<AgeManager>.Instance.getArenaTimes();

		// Adds one play to the match counter of the arena currently selected and saves at once.
		Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].gameNumber++;
		Singleton<UserDataManager>.Instance.SaveArenaData();

		initMoreGameUI();
        initUI();

        // 每次对局成功战胜玩家数目
        Singleton<ConditionManager>.Instance.onLineBeatNum = Singleton<TempNetData>.Instance.fightNum;
        // 每次对局战胜比自己名次高玩家数目
        Singleton<ConditionManager>.Instance.onLineAboveMeBeatNum = Singleton<TempNetData>.Instance.topFightNum;

		// Unlock checks run before the reports, so any arena this match unlocks is already marked
		// before report looks at unlock status.
		checkArena(EArenaType.eHeigh);
		checkArena(EArenaType.eHot);
		checkArena(EArenaType.eDark);

		report(EArenaType.eHeigh);
		report(EArenaType.eHot);
		report(EArenaType.eDark);

		//结算广告
		Singleton<AdsManager>.Instance.endGameAndCheckInsert();

		// Called only after initUI and the arena bookkeeping have read the values it resets.
		Singleton<GameValues>.Instance.resetAndPause(true, true);

		Singleton<NetDataCache>.Instance.clearNetData();

		//test end game time
		if(Singleton<NativeDataManager>.Instance.get5V5StartGameTime() != 0)
		{
            //check current 1970
            DateTime dateStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));// 当地时区
            // Converting Now to text and back drops the fractional seconds before the elapsed time
            // since the local-time epoch is taken.
            DateTime serverDate = DateTime.Parse(DateTime.Now.ToString());
            TimeSpan timeSpan = serverDate.Subtract(dateStart);
            string currentTime = timeSpan.Ticks.ToString();
            // A tick is 100 ns, so removing the last seven digits of the tick count is the same as
            // dividing by 10,000,000, which leaves whole seconds.
            currentTime = currentTime.Substring(0, currentTime.Length - 7);
            Debugger.Log("当前局时间： " + currentTime) ;

            // The match length in seconds: current seconds minus the stored start time in the same
            // unit.
            long time = long.Parse(currentTime) - Singleton<NativeDataManager>.Instance.get5V5StartGameTime();

			// Formats hours, minutes and seconds without zero padding; for example, 3725 seconds
			// becomes "1:2:5".
			string stringFormatString = (time / 3600) + ":" + ((time % 3600) / 60) + ":" + (time % 60);
			UmengUtils.m_builder.SendMessageByID(GAEventType.game_time_5v5,stringFormatString);
		}
		
	}

	//2016-11-15玩家首次进入新舞台
	void report(EArenaType type)
	{
		// Reports each arena type at most once: only when it is unlocked and not yet flagged, and
		// the flag is set right after sending. The payload is the stored counter, an underscore,
		// then the enum's integer value, so 3 and type 2 give "3_2".
		if (!Singleton<NativeDataManager>.Instance.getArena20161115Report(type) && Singleton<UserDataManager>.Instance.getArenaUnlock(type))
		{
			//上报 舞台类型 当前新玩家	1002	20161115	1
			string result = (Singleton<NativeDataManager>.Instance.getArena20161115()).ToString() + "_" + ((int)type).ToString();
			UmengUtils.m_builder.SendMessageByID(GAEventType.ARENANEWGAMER, result);
			Singleton<NativeDataManager>.Instance.setArena20161115Report(type);
		}
	}

	//检测是否解锁新领域
	void checkArena(EArenaType type)
	{
		// An arena that is already unlocked is skipped, so both the unlock event and the save
		// happen only once per arena.
		if (Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)type].unlock)
		{
			return;
		}

		bool result = Singleton<ConditionManager>.Instance.checkUnlockTheArena(type);
		if (result)
		{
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

			// result is true here, so this sets the unlock flag, and it is saved at once.
			Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)type].unlock = result;
			Singleton<UserDataManager>.Instance.SaveArenaData();
		}
	}

	void initUI()
	{
		// maxKill starts as a blank row with zero kills, so it is replaced only by a row with at
		// least one kill.
		List<ScoreData> dataList = mList5V5Data;
		ScoreData maxKill = new ScoreData();
		maxKill.killed = 0;
		int my_kill = 0;
		for (int i = 0; i < dataList.Count; i++)
		{
			if (Singleton<TempNetData>.Instance.entityId == dataList[i].eid)
			{
				my_kill = dataList[i].killed;
				m_nKills = dataList[i].killed;
			}
			// Strict comparison keeps the first row with the highest kill count, but the MVP badge
			// later goes to every row that matches that count.
			if (maxKill.killed < dataList[i].killed )
			{
				maxKill = dataList[i];
			}
		}

		//获取比分大小来确定自己的胜利还是失败 
		bool isMyWin = false;
		// Only the limited 5v5 mode can give a win, and ties count as a win for both sides: with
		// red 20 and blue 20, red and blue players both see WIN. In any other mode isMyWin stays
		// false and the title reads LOSE.
		if (ModeManager.getModeType() == EModeType.e5V5Limited)
		{
			if (Singleton<TempNetData>.Instance.redAllKills >= Singleton<TempNetData>.Instance.blueAllKills && Utils.isRed(myEntityId))
			{
				isMyWin = true;
			}
			else if (Singleton<TempNetData>.Instance.blueAllKills >= Singleton<TempNetData>.Instance.redAllKills && Utils.isBlue(myEntityId))
			{
				isMyWin = true;
			}
		}

		//根据获取资源ID资源装饰结算界面头像
		for (int i=0;i<iconList.Count;i++)
		{
			// Icon slots are matched to rows by index; slots beyond the number of rows are hidden.
			if(i >= dataList.Count)
			{
				iconList[i].gameObject.SetActive(false);
			}else{
				
				UISprite icon = iconList[i];
				if(icon != null)
				{
					SkinItemConfig info5v5 =  getSkinItemOne(dataList[i].icon);
					icon.spriteName = "char_" + info5v5.skinId;
					//MVP
					Transform mvp = icon.transform.Find("mvp_bg");
					mvp.gameObject.SetActive(false);
					// With kills of 3, 5 and 5 both five-kill players get the badge; when nobody
					// has a kill, no badge is shown.
					if(dataList[i].killed == maxKill.killed && maxKill.killed != 0)
					{
						mvp.gameObject.SetActive(true);
					}					
					
					UILabel label_kill = icon.transform.Find("Label_kill").GetComponent<UILabel>();
					label_kill.text = dataList[i].killed.ToString();
					UILabel label_name = icon.transform.Find("Label_name").GetComponent<UILabel>();
					label_name.text = dataList[i].name;
					GameObject my = icon.transform.Find("me").gameObject;
					my.SetActive(false);
					// The local player's row shows the "me" marker and a red name.
					if (dataList[i].eid == myEntityId)
					{
						my.SetActive(true);
						icon.transform.Find("Label_name").GetComponent<UILabel>().color = Color.red;
					}

				}
			}

		}
		//5v5的活动 

		init5v5Activity();

		title.text = isMyWin ? "WIN" : "LOSE";
		// Shows the kill total of the player's own side, chosen the same way the team list was
		// chosen.
		Label_allkills_number.text = string.Empty + (Utils.isRed(myEntityId) ? Singleton<TempNetData>.Instance.redAllKills : Singleton<TempNetData>.Instance.blueAllKills);
		Label_allkills.text = Singleton<LanguageManager>.Instance.getLanguageByTID("team_score_tips");
		Label_kill_number.text = my_kill.ToString();
		Label_kill.text = Singleton<LanguageManager>.Instance.getLanguageByTID("myslfy_score_tips");
		Label_coin.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Golden");
		Label_return.text = Singleton<LanguageManager>.Instance.getLanguageByTID("home");
		UmengUtils.m_builder.SendMessageByID(GAEventType.KILL_THE_NUMBER_5V5, my_kill.ToString());

		// Online and offline bests are kept apart for each arena; the record is overwritten and
		// saved only when this score is strictly higher.
		if (Singleton<GameValues>.Instance.OnNet)
		{
			if (nowscore > Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxonlineScore)
			{
				Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxonlineScore = nowscore;
				Singleton<UserDataManager>.Instance.SaveArenaData();
			}

		}
		else
		{
			if (nowscore > Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxofflineScore)
			{
				Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxofflineScore = nowscore;
				Singleton<UserDataManager>.Instance.SaveArenaData();
			}
		}

        //是否有奖励
        if (Singleton<BattleManager>.Instance.GetReward)
        {
			// The normal info button and the daily-maximum button are mutually exclusive,
			// depending on OverLimit.
			if(m_btnInfo != null)
			{
				m_btnInfo.gameObject.SetActive(!Singleton<BattleManager>.Instance.OverLimit);
			}
			if(m_btnMaxInfo != null)
			{
				m_btnMaxInfo.gameObject.SetActive(Singleton<BattleManager>.Instance.OverLimit);
			}
			if(m_labelOverLimit != null)
			{
				m_labelOverLimit.gameObject.SetActive(Singleton<BattleManager>.Instance.OverLimit);
				m_labelOverLimit.text = Singleton<LanguageManager>.Instance.getLanguageByTID("goldcoins_reach_daily_max");
			}
			if(m_labelInfoGather != null)
			{
				m_labelInfoGather.text = Singleton<BattleManager>.Instance.TodayTotalReward.ToString();
			}
			if(m_labelMaxNum != null)
			{
				string colorPrefix = "";
				string colorSuffix = "";
				// NGUI markup: the bracketed hex tag colours the cap value and "[-]" ends the
				// colour, so the cap is highlighted only when the breakthrough card is owned.
				if(Singleton<UserDataManager>.Instance.haveBreakThroughCard())
				{
					colorPrefix = "[6FD240]";
					colorSuffix = "[-]";
				}
				m_labelMaxNum.text = "/ " + colorPrefix + Singleton<BattleManager>.Instance.RewardMax.ToString() + colorSuffix;
			}
			if(m_labelMax != null)
			{
				m_labelMax.text = Singleton<LanguageManager>.Instance.getLanguageByTID("tips_meiri_2_bs");
			}

            // Gift box data, when present, replaces the normal coin reward display and sets the
            // coin or diamond totals directly.
            if (Singleton<GameOverGiftManager>.Instance.mGiftBoxData != null)
            {
				string num = string.Empty;
                // Reward type 1 updates the coin label and coin total. Type 2 swaps the gold node
                // for the diamond node. For any other type only the log line and the clearing step
                // run.
                if (Singleton<GameOverGiftManager>.Instance.mGiftBoxData.reward == 1)
                {
                    if (Label_coin_number != null)
                    {
						num = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.coinRewardNum.ToString();
                        Label_coin_number.text = num;
						
                        Singleton<UserDataManager>.Instance.CoinNum = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.coinTotal;
						GameObject gold_icon = gold_node.transform.FindChild("sprite").gameObject;
						GameObject gold_icon_up = gold_node.transform.FindChild("sprite_up").gameObject;
						bool openUp = Singleton<UserDataManager>.Instance.haveIncreaseGoldencoinsCard();
						gold_icon.SetActive(!openUp);
						gold_icon_up.SetActive(openUp);
                    }
                }
                else if(Singleton<GameOverGiftManager>.Instance.mGiftBoxData.reward == 2)
                {                
					// Diamonds replace the gold display entirely, and the gold info button is
					// hidden as well.
					gold_node.SetActive(false);
					diamond_node.SetActive(true);
                    if(m_btnInfo != null)
                    {
                        m_btnInfo.gameObject.SetActive(false);
                    }
					     
					UILabel label_reward = diamond_node.transform.FindChild("Label_reward1").GetComponent<UILabel>();
                    label_reward.text = string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("result_reward_diamond"));
					UILabel label_reward_num = diamond_node.transform.FindChild("Label_reward").GetComponent<UILabel>();
					num = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.diamondRewardNum.ToString();
                    label_reward_num.text = num;
					Singleton<UserDataManager>.Instance.DiamondNum = Singleton<GameOverGiftManager>.Instance.mGiftBoxData.diamondTotal;
					Singleton<NativeDataManager>.Instance.SetPurchaseNotEnough(false);
                }
				Debugger.Log("dev 5v5 giftReward: " + num + " reward: " + Singleton<GameOverGiftManager>.Instance.mGiftBoxData.reward);
                // The gift data is cleared once applied, so any later check of it finds null and
                // takes the coin branch.
                Singleton<GameOverGiftManager>.Instance.mGiftBoxData = null;
            }
            else
            {
				// With no gift data, the coin count comes from BattleManager, and the boosted gold
				// icon is shown when the coin-increase card is owned.
				if (Label_coin_number != null)
				{
					GameObject gold_icon = gold_node.transform.FindChild("sprite").gameObject;
					GameObject gold_icon_up = gold_node.transform.FindChild("sprite_up").gameObject;
					bool openUp = Singleton<UserDataManager>.Instance.haveIncreaseGoldencoinsCard();
					gold_icon.SetActive(!openUp);
					gold_icon_up.SetActive(openUp);
					Label_coin_number.text = Singleton<BattleManager>.Instance.RewardCoin.ToString();
				}
			}
        }
        else
        {
            //金币
            if (gold_node != null)
            {
                // No reward: the gold display and both info buttons are hidden, and a no-reward
                // tip is shown.
                gold_node.SetActive(false);
            }
            if (m_labelRewardTips != null)
            {
                m_labelRewardTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID("tips_noreward");
            }
			// update gold info button
			if (m_btnInfo != null)
			{
				m_btnInfo.gameObject.SetActive(false);
			}
			if (m_btnMaxInfo != null)
			{
				m_btnMaxInfo.gameObject.SetActive(false);
			}
        }

        if (m_labelInfo)
        {
            Debugger.Log("video_refresh_time----------------------- " + Singleton<LanguageManager>.Instance.getLanguageByTID("video_refresh_time"));
            //广告刷新时间
            m_labelInfo.text = Singleton<LanguageManager>.Instance.getLanguageByTID("video_refresh_time");
        }
	}

	/// <summary>
	/// Does nothing until the team list has rows. After that it calls onConnectSocket on every
	/// frame while the team state is HasBegin.
	/// </summary>
	void Update()
	{
		if (mList5V5Data.Count == 0)
		{
			return;
		}

		if (Singleton<TeamManager>.Instance.Team_State == TeamManager.TEAM_STATE.TEAM_STATE_HasBegin)
		{
			Singleton<NetManager>.Instance.onConnectSocket();
		}
	}


	/// <summary>
	/// 返回
	/// </summary>
	public void OnButtonReturn()
	{
		// Clears the reward and the rank change values before building the start screen, so they
		// do not carry over to the next result screen.
		Singleton<BattleManager>.Instance.resetReward();
		Rank5V5Manager rank5V5Manager = Singleton<RankManager>.Instance.getRank5V5Manager();
		if (rank5V5Manager != null)
		{
			rank5V5Manager.clearLabelDifValue();
		}
		Singleton<AudioManager>.Instance.playButton();
		UIManager.PopAll();
		UIManager.CreateUI(UIType.UI_Start);
		Singleton<AdsManager>.Instance.showOpenScreenAds(2);
	}

	/// <summary>
	/// 再来一局
	/// </summary>
    public void OnButtonAgain()
	{
		Singleton<BattleManager>.Instance.resetReward();
		Singleton<AudioManager>.Instance.playButton();
        // Starts another match with the same online flag and nickname as the one just finished.
        GameConfigs.StartGame(Singleton<GameValues>.Instance.OnNet, Singleton<TempNetData>.Instance.nickName);
	}

	/// <summary>
	/// 开宝箱
	/// </summary>
	public void OnButtonChest()
	{
		Singleton<AudioManager>.Instance.playButton();
	}

	private void initMoreGameUI()
	{
		// The CN channel always hides the promo card. Elsewhere the card is shown only when the
		// device helper and the push manager allow it, the object exists, the JSON parses and the
		// promoted app is not installed.
		if(UmengUtils.m_channel == ChannelType.CN)
		{
			if(obj_moreGame != null)
				obj_moreGame.SetActive(false);
			return;
		}
		if (!(DeviceHelper.canShowResultInnerCard() && obj_moreGame != null && Singleton<InnerPushManager>.Instance.isCanShowResultInnerPush()))
			return;

		string data = DeviceHelper.getResultInnerCardData();
		_innerPushData = LitJson.JsonMapper.ToObject<innerPushGameData>(data);
		if (_innerPushData == null)
			return;

		//小游戏是否存在，如果存在，不展示
		if (DeviceHelper.isAppExsit(_innerPushData.pkg_name) || DeviceHelper.isApplicationExsit(_innerPushData.getJsonString()))
			return;

		obj_moreGame.SetActive(true);
		
		UITexture icon_ui_texture = null;
		UIScrollView label_info_scroll = null;
		UIButton bg_button = null;

		// Each child is looked up before GetComponent is called, so a prefab missing a child just
		// leaves that element unset.
		if(obj_moreGame.transform.FindChild("icon"))
			icon_ui_texture = obj_moreGame.transform.FindChild("icon").GetComponent<UITexture>();
		if(obj_moreGame.transform.FindChild("bg"))
			bg_button = obj_moreGame.transform.FindChild("bg").GetComponent<UIButton>();
		if(obj_moreGame.transform.FindChild("Scroll View"))
			label_info_scroll = obj_moreGame.transform.FindChild("Scroll View").GetComponent<UIScrollView>();

		if (label_info_scroll)
		{
			if(label_info_scroll.transform.FindChild("Label_info"))
				animationLabel1 = label_info_scroll.transform.FindChild("Label_info").GetComponent<UILabel>();
			if(label_info_scroll.transform.FindChild("Label_info2"))
				animationLabel2 = label_info_scroll.transform.FindChild("Label_info2").GetComponent<UILabel>();
		}

		if (icon_ui_texture)
		{
			// The icon is loaded from a local file path in a coroutine, so the card appears first
			// and its texture is filled in later.
			StartCoroutine(loadImage(icon_ui_texture, _innerPushData.icon_image_path));
		}
	
		if (bg_button)
		{
			UIEventListener.Get(bg_button.gameObject).onClick = innerPushGameClick;
			bg_button.isEnabled = true;
		}
	
		if (animationLabel1)
		{
			animationLabel1.text = _innerPushData.title;
		}
	
		if (animationLabel2)
		{
			animationLabel2.text = _innerPushData.subtitle;
		}

		if (animationLabel1 && animationLabel2)
		{
			// The object names "1" and "2" act as state for the animation callbacks: "1" means the
			// label is about to leave upward, and "2" means it is about to come in from below.
			animationLabel1.gameObject.name = "1";
			animationLabel2.gameObject.name = "2";

			//此处animation1作为参照点
			showAnimationPos = animationLabel1.transform.localPosition;
			startAnimationPos = new Vector3(showAnimationPos.x, showAnimationPos.y + 55, showAnimationPos.z);
			endAnimationPos = new Vector3(showAnimationPos.x, showAnimationPos.y - 55, showAnimationPos.z);

			animationLabel1.transform.localPosition = showAnimationPos;
			animationLabel2.transform.localPosition = startAnimationPos;

			// Label 1 tweens from show to start while label 2 tweens from end to show, so one line
			// scrolls out as the other scrolls in.
			resetLabelAnimation(animationLabel1, showAnimationPos, startAnimationPos);
			resetLabelAnimation(animationLabel2, endAnimationPos, showAnimationPos);
		}
	}

	//TweenPosition动画回调函数

	private void onAnimationFinish1()
	{
		// Swaps label 1's state name and starts its next leg: after leaving it comes back in from
		// end to show, and after arriving it leaves from show to start. This repeats with each
		// finished tween.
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

	private void onAnimationFinish2()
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
	/// Replaces any existing tween with a new one that waits 2 seconds, moves for 0.5 seconds and
	/// plays once. Its finish callback restarts the cycle through onAnimationFinish1 or 2.
	/// </summary>
	private void resetLabelAnimation(UILabel aniLabel, Vector3 begainPos, Vector3 endPos)
	{
		TweenPosition tweenPos = aniLabel.GetComponent<TweenPosition>();
		if (tweenPos)
		{
			Destroy(tweenPos);
		}

		tweenPos = aniLabel.gameObject.AddComponent<TweenPosition>();
		tweenPos.from = begainPos;
		tweenPos.to = endPos;
		tweenPos.duration = 0.5f;
		tweenPos.delay = 2f;
		// The callback is chosen by which label this is, so each label keeps its own cycle.
		if (aniLabel == animationLabel1)
		{
			EventDelegate.Add(tweenPos.onFinished, onAnimationFinish1);
		}
		else
		{
			EventDelegate.Add(tweenPos.onFinished, onAnimationFinish2);
		}
		tweenPos.style = UITweener.Style.Once;
		tweenPos.PlayForward();
	}

	IEnumerator loadImage(UITexture ui_texture, string imagePath)
	{
		// The file scheme lets WWW read the image from the device's local storage.
		WWW www = new WWW("file://" + imagePath);
		yield return www;

		// The texture is assigned only when the load reports no error; otherwise the icon keeps
		// its current texture.
		if (www != null && string.IsNullOrEmpty(www.error))
		{
			ui_texture.mainTexture = www.texture;
		}
	}

	void innerPushGameClick(GameObject obj)
	{
		DeviceHelper.clickResultInnerCard(_innerPushData.getJsonString());
	}

	/// <summary>
	/// Each click toggles the label that shows today's total reward.
	/// </summary>
	public void onClickLimitInfoBtn()
	{
		if(m_labelInfoGather != null)
		{
			m_labelInfoGather.gameObject.SetActive(!m_labelInfoGather.gameObject.activeSelf);
		}
	}

	public void init5v5Activity()
	{
		init5v5ActivityNew();
	}

	public void init5v5ActivityNew()
	{
		// The badge stays hidden when activityId is 0. A non-zero id shows it, with a sprite and
		// title for ids 1 and 2.
		if(m_activeReward == null)
		{
			return;
		}

		m_activeReward.gameObject.SetActive(false);
		if(Singleton<BattleManager>.Instance.activityId != 0)
		{
			m_active_Reward_Num.text = Singleton<BattleManager>.Instance.changeScore.ToString();
			m_active_Reward_Num.fontSize = 40;
			
			m_activeReward.gameObject.SetActive(true);
			if(Singleton<BattleManager>.Instance.activityId == 1)
			{
				m_activeReward.spriteName = "601";
				m_active_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity_score");
			}
			else if(Singleton<BattleManager>.Instance.activityId == 2)
			{
				m_activeReward.spriteName = "602";
				m_active_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_score");
			}
			
			// When the score limit is zero or less, the number is hidden and the title changes to
			// the full-score message.
			if(Singleton<BattleManager>.Instance.scoreLimit <= 0)
			{
				m_active_Reward_Num.gameObject.SetActive(false);
				m_active_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID("full_of_score");
			}
		}
	}

	/// <summary>
	/// Score is 10 for a win plus kills capped at 10, so it ranges from 0 to 20: a win with 13
	/// kills gives 20, and a loss with 4 kills gives 4.
	/// </summary>
	public void init5v5ActivityOld()
	{
		if (Singleton<BattleManager>.Instance.activityId == 1)
		{
			m_activeReward.gameObject.SetActive(true);

			//鸡蛋
            m_activeReward.spriteName = "601";
			m_active_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID("活动积分");

			//检测这边是否有赢了积分双币
			bool isMyWin = false;
			if (ModeManager.getModeType() == EModeType.e5V5Limited)
			{
				if (Singleton<TempNetData>.Instance.redAllKills >= Singleton<TempNetData>.Instance.blueAllKills && Utils.isRed(myEntityId))
				{
					isMyWin = true;
				}
				else if (Singleton<TempNetData>.Instance.blueAllKills >= Singleton<TempNetData>.Instance.redAllKills && Utils.isBlue(myEntityId))
				{
					isMyWin = true;
				}
			}

			if (isMyWin)
			{
				finalScore = 10;
			}
			else
			{
				finalScore = 0;
			}

			if (m_nKills < 10)
			{
				finalScore += m_nKills;
			}
			else
			{
				finalScore += 10;
			}

			m_active_Reward_Num.text = finalScore.ToString();
		}
		else
		{
			m_activeReward.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// An event counts as open when either the double-egg flag or the weekend flag equals 1.
	/// </summary>
	static bool isActiveOpen()
	{
		return isDoubleEggActive() || isWeekEndActive();
	}
	static bool isDoubleEggActive()
	{
		return Singleton<DoubleEggActivityVarDataManger>.Instance.isActive == 1;
	}
	static bool isWeekEndActive()
	{
		return Singleton<WeekendActivityVarManger>.Instance.weekendActivityIsAcitve == 1;
	}

	/// <summary>
	/// Writes to the double-egg daily score when that event is active; otherwise it writes to the
	/// weekend score whether or not that event is on.
	/// </summary>
	public static void changeCurActiveCurDayUpLimitValue(int changeValue)
	{
		if (isDoubleEggActive())
		{
			Singleton<NativeDataManager>.Instance.saveDoubleEggCurDayActiveScore(changeValue);
		}
		else
		{
			Singleton<NativeDataManager>.Instance.saveWeekEndCurDayActiveScore(changeValue);
		}
	}

	/// <summary>
	/// Reads from the store chosen by the same rule as the setter, so the two always use the same
	/// event.
	/// </summary>
	static int getCurActiveCurDayUpLimitValue()
	{
		if (isDoubleEggActive())
		{
			return Singleton<NativeDataManager>.Instance.getDoubleEggCurDayActiveScore();
		}
		else
		{
			return Singleton<NativeDataManager>.Instance.getWeekEndCurDayActiveScore();
		}
	}

	//获取当前获得分数，不保存数据，只用于页面展示
	public static int getCanGetScore()
	{
		// Computes the same score as init5v5ActivityOld from the live cache rather than from
		// instance state, and saves nothing.
		List<ScoreData> dataList = Singleton<NetDataCache>.Instance.getRankList();
		ScoreData maxKill = new ScoreData();
		for (int i = 0; i < dataList.Count; i++)
		{
			if (Singleton<TempNetData>.Instance.entityId == dataList[i].eid)
			{
				maxKill = dataList[i];
			}
		}
		int my_kill = 0;
		//检测这边是否有赢了积分双币
		bool isMyWin = false;
		long myEntityId = Singleton<TempNetData>.Instance.entityId;
		if (ModeManager.getModeType() == EModeType.e5V5Limited)
		{
			if (Singleton<TempNetData>.Instance.redAllKills >= Singleton<TempNetData>.Instance.blueAllKills && Utils.isRed(myEntityId))
			{
				isMyWin = true;
			}
			else if (Singleton<TempNetData>.Instance.blueAllKills >= Singleton<TempNetData>.Instance.redAllKills && Utils.isBlue(myEntityId))
			{
				isMyWin = true;
			}
		}
		//获胜者分数
		int finalScore = 0;
		if (isMyWin)
		{
			finalScore = 10;
		}
		else
		{
			finalScore = 0;
		}
		//非获胜者分数
		List<ScoreData> m_ScoreData5V5;
		// Kills are read from the own team list, chosen by side as in showResult5V5; if the
		// player's row is missing, kills stay 0.
		if (Utils.isBlue(Singleton<TempNetData>.Instance.entityId))
		{
			m_ScoreData5V5 = Singleton<NetDataCache>.Instance.getRank5V5BlueList();
		}
		else
		{
			m_ScoreData5V5 = Singleton<NetDataCache>.Instance.getRank5V5RedList();
		}

		List<ScoreData> list = m_ScoreData5V5;
		for (int i = 0; i < m_ScoreData5V5.Count; i++)
		{
			if (Singleton<TempNetData>.Instance.entityId == list[i].eid)
			{
				my_kill = list[i].killed;
			}
		}

		// Kills add at most 10, so a loss with 7 kills returns 7 and a win with 12 returns 20.
		if (my_kill < 10)
		{
			finalScore += my_kill;
		}
		else
		{
			finalScore += 10;
		}
		return finalScore;
	}
}

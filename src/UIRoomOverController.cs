/*
 * Builds the end-of-match result screen: Awake reads the final score, records the match against
 * the current arena, and fills the MVP, player and coin-reward panels from the cached rank list.
 * It also checks and reports arena unlocks, shows a rotating promo card and an activity badge.
 * switchType changes the layout afterwards: a normal game-over layout, or a 5v5 layout that
 * replaces the buttons with a countdown and rejoins the team when it ends. Per-instance state set
 * in Awake, such as isMvp and m_activi_rank, is read by later steps, so the call order in Awake
 * matters. Static helpers turn the player's rank into an activity score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using static GameLogic;

/// <summary>
/// Every reference field below is assigned in the scene; most methods use them without null checks,
/// except where a check is shown.
/// </summary>
public class UIRoomOverController : MonoBehaviour {
	public UISprite mvp_icon;

	public UILabel Label_MVP_killNum;
	public UILabel Label_MVP_name;
	public UILabel Label_MVP_score;

	public UISprite god_icon;
	public UILabel Label_god_killNum;
	public UILabel Label_god_name;
	public UILabel Label_god_rank;
	public UILabel Label_god_score;

	public UILabel Label_my_killNum;
	public UILabel Label_my_rank;
	public UILabel Label_my_score;

	public UILabel Label_coin_gold;
	public UILabel Label_coin_Finish;
	public UILabel Label_coin_mvp;
	public UILabel Label_coin_good;

	public UILabel title;

	public UIButton button_return;
	public UIButton button_again;
	public UIButton button_match;
	public UIButton button_skin;

	public UILabel Label_return;
	public UILabel Label_again;

	public UILabel Label_my_battleTile;

	public UILabel label_coundown;
	public UILabel label_time;
	public UILabel label_godFlag;

	public GameObject gold_node;
	public GameObject complete_node;
	public GameObject mvp_node;
	public GameObject god_node;
	public GameObject btn_pos_node;
	public UISprite m_activeReward;
	public UILabel m_active_Name;
	public UILabel m_active_Reward_Num;
	public GameObject doubleDainerActivityObg;
	/// <summary>
	/// The player's rank from the rank list. initView or initLimitedView sets it, and
	/// initLlimitActivityOld turns it into a score.
	/// </summary>
	int m_activi_rank;
	int finalScore;
	/*added 17/4/25*/
	public GameObject obj_moreGame;
	/// <summary>
	/// Parsed in initMoreGameUI and kept so the click handler can send the same card data back to
	/// DeviceHelper.
	/// </summary>
	innerPushGameData _innerPushData;
	/// <summary>
	/// Three ticker positions: the visible slot, a slot 55 units above it (start) and a slot 55
	/// units below it (end).
	/// </summary>
	Vector3 showAnimationPos;
	Vector3 startAnimationPos;
	Vector3 endAnimationPos;
	/// <summary>
	/// The two ticker labels take turns in the visible slot. Their GameObject names ("1" or "2")
	/// record which move each is making.
	/// </summary>
	UILabel animationLabel1;
	UILabel animationLabel2;
	/*added end 17/4/25*/

	public UILabel m_labelRewardTips;//No reward notes.
	public UIButton m_btnInfo;//奖励信息按钮
	public UIButton m_btnMaxInfo;//当日上限信息按钮
	public UILabel m_labelInfoGather;//奖励分数
	public UILabel m_labelMaxNum;//每日上限
	public UILabel m_labelMax;//每日金币上限
	public UILabel m_labelInfo;//奖励明细
	public UILabel m_labelOverLimit;//已达上限
	/// <summary>
	/// Seconds left before invokeCountDown auto-joins the 5v5 team.
	/// </summary>
	int time = 5; //退出倒计时

	/// <summary>
	/// Set while the view is built in initUI. initGoldUI reads it to decide whether the MVP reward
	/// node stays visible.
	/// </summary>
	private bool isMvp = false;
	private bool isGod = false;
	/// <summary>
	/// nowscore is the raw final score. initscore is the same score divided down by the online and
	/// arena multipliers in Awake.
	/// </summary>
	int initscore;
	int nowscore;
	/// <summary>
	/// Filled by initData at the start of Awake, before any getSkinCfgByID lookup.
	/// </summary>
	private List<SkinItemConfig> skinConfigList = new List<SkinItemConfig>();

	private ScoreData debugData;
	private ScoreData debugMVPData;
	private ScoreData debugGODData;
	/// <summary>
	/// Puts fixed values into the singletons Awake reads. With these values an online final score
	/// of 1000 divided by onNetTimes 1000 gives initscore 1, before the arena division.
	/// </summary>
	void debug()
	{
		Singleton<UserDataManager>.Instance.setFinalScore(1000);
		Singleton<GameValues>.Instance.OnNet = true;
		Singleton<AgeManager>.Instance.onNetTimes = 1000;
		Singleton<TempNetData>.Instance.fightNum = 1;
		Singleton<TempNetData>.Instance.topFightNum = 1;
		Singleton<TempNetData>.Instance.entityId = 1;
	}

	private void initData()
	{
		skinConfigList = LoadSkill.getSkinConfigList();
	}

	/// <summary>
	/// Linear search that returns the first config whose id matches. It returns null when none
	/// matches, so callers check before using skinId.
	/// </summary>
	private SkinItemConfig getSkinCfgByID(int skinID)
	{
		foreach (SkinItemConfig item in skinConfigList)
		{
			if (item.id == skinID)
			{
				return item;
			}
		}

		return null;
	}

	/// <summary>
	/// The order is fixed. initUI must run before initGoldUI, because the rank views set isMvp and
	/// initGoldUI hides the MVP node from it.
	/// </summary>
	void Awake()
	{
		initData();
		// The divisions are integer divisions and truncate. For example, 1200 online with
		// onNetTimes 2 and arena times 3 gives 200. Both divisors must be nonzero, since int
		// division by zero throws.
		nowscore = Singleton<UserDataManager>.Instance.getFinalScore();
		initscore = nowscore;
		if (Singleton<GameValues>.Instance.OnNet)
		{ 
			initscore /= Singleton<AgeManager>.Instance.onNetTimes;
		}
		initscore /= Singleton<AgeManager>.Instance.getArenaTimes();

		// Counts this match for the current arena and saves it before any UI is built.
		Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].gameNumber += 1;
		Singleton<UserDataManager>.Instance.SaveArenaData();
		initUI();
		initGoldUI();
		// Copied onto ConditionManager before the checkArena calls below, which query the same
		// singleton.
		Singleton<ConditionManager>.Instance.onLineBeatNum = Singleton<TempNetData>.Instance.fightNum;
		Singleton<ConditionManager>.Instance.onLineAboveMeBeatNum = Singleton<TempNetData>.Instance.topFightNum;
		// Each arena is checked for unlock before any report call runs, so the report pass sees
		// flags this match may have just set.
		checkArena(EArenaType.eHeigh);
		checkArena(EArenaType.eHot);
		checkArena(EArenaType.eDark);
		report(EArenaType.eHeigh);
		report(EArenaType.eHot);
		report(EArenaType.eDark);
		Singleton<AdsManager>.Instance.endGameAndCheckInsert();
		setLanguage();

		if (button_skin != null)
		{
			UIEventListener.Get(button_skin.gameObject).onClick = OnSkinButton;
		}

		UmengUtils.m_builder.SendMessageByID(GAEventType.SHOW_BILL_INTERFACE);

		// If the child exists under this path, it replaces whatever was assigned to
		// doubleDainerActivityObg in the inspector.
		if(transform.Find("bg/Double_Egg_Reward") != null)
		{
			doubleDainerActivityObg = transform.Find("bg/Double_Egg_Reward").gameObject;
		}

		FentaRel.eventOfGameOver();
	}

	/// <summary>
	/// Fills the static captions by language key. Each target is looked up by child path, and a
	/// label is set only when it is found.
	/// </summary>
	private void setLanguage()
	{
		if(Label_my_battleTile){
			Label_my_battleTile.text = Singleton<LanguageManager>.Instance.getLanguageByTID("My_Score");
		}

		if(label_godFlag){
			label_godFlag.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Mars");
		}
			
		Transform t = gameObject.transform.FindChild("bg");
		if(t){
			Transform tf = t.FindChild("mvp");
			if(tf){
				setMvpGodMeItemLanguage(tf.gameObject);
			}

			Transform tf1 = t.FindChild("me");
			if(tf1){
				setMvpGodMeItemLanguage(tf1.gameObject);
			}

			Transform tf2 = t.FindChild("coin");
			if(tf2){
				Transform g = tf2.FindChild("Gold_node");
				Transform c = tf2.FindChild("Complete_node");
				Transform r = tf2.FindChild("God_node");
				if(g){
					UILabel l = g.FindChild("Label_reward1").GetComponent<UILabel>();
					if(l){
						l.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Golden");
					}
				}
				if(c){
					UILabel l = c.FindChild("Label_complete").GetComponent<UILabel>();
					if(l){
						l.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Complete_Game");
					}
				}
			}
		}

	}

	/// <summary>
	/// Used for both the "mvp" and "me" panels. In limited mode the score caption is replaced with
	/// a defeated-enemy caption, because that view puts the kill count in the score label.
	/// </summary>
	private void setMvpGodMeItemLanguage(GameObject item)
	{
		UILabel l = item.transform.FindChild("Label_rank").GetComponent<UILabel>();
		if(l){
			l.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Top");
		}

		UILabel o = item.transform.FindChild("Label_kill").GetComponent<UILabel>();
		if(o){
			o.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_unlockHotArenaCondition");
		}

		UILabel t = item.transform.FindChild("Label_score1").GetComponent<UILabel>();
		if(t){
			// The mode decides whether the score caption reads as a kill count or a final score.
			if(ModeManager.getModeType() == EModeType.eOneLimited){
				t.text = Singleton<LanguageManager>.Instance.getLanguageByTID("defeat_enemy_amount");
			}else{
				t.text = Singleton<LanguageManager>.Instance.getLanguageByTID("finalscore");
			}
		}
	}

	/// <summary>
	/// Sends each arena's new-player event once: only when the arena is unlocked and its report
	/// flag is not yet set. The payload is "&lt;count&gt;_&lt;type index&gt;", for example "3_1"
	/// for a stored count of 3 and an arena whose enum value is 1. The flag is saved at the end.
	/// </summary>
	private void report(EArenaType type)
	{
		if (!Singleton<NativeDataManager>.Instance.getArena20161115Report(type)
			&&Singleton<UserDataManager>.Instance.getArenaUnlock(type))
		{
			string num1 = Singleton<NativeDataManager>.Instance.getArena20161115().ToString();
			string num2 =( (int)type).ToString();
			string send = num1+"_"+num2;
			UmengUtils.m_builder.SendMessageByID(GAEventType.ARENANEWGAMER, send);
			Singleton<NativeDataManager>.Instance.setArena20161115Report(type);
		}
	}

	/// <summary>
	/// Only locked arenas are tested. On unlock the matching event is sent for the three known
	/// types, and for any type the flag is set and saved.
	/// </summary>
	private void checkArena(EArenaType type)
	{
		if (!Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)type].unlock)
		{
			bool rt = Singleton<ConditionManager>.Instance.checkUnlockTheArena(type);
			if (rt == true)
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
				Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)type].unlock = true;
				Singleton<UserDataManager>.Instance.SaveArenaData();
			}
		}
		
	}
	
	/// <summary>
	/// The again button is only ever switched on here, and only in limited mode.
	/// </summary>
	void initUI()
	{
		if (ModeManager.getModeType() == EModeType.eOneLimited)
		{
			button_again.gameObject.SetActive(true);
		}
		title.text = Singleton<LanguageManager>.Instance.getLanguageByTID("game_over");
		Label_return.text = Singleton<LanguageManager>.Instance.getLanguageByTID("home");
		Label_again.text = Singleton<LanguageManager>.Instance.getLanguageByTID("restart");

		if (ModeManager.getModeType() == EModeType.eOneLimited)
		{
 			initLimitedView();
 		}else{
 			initView();
		}
		initMoreGameUI();
		initLlimitActivity();
	}

	/// <summary>
	/// Picks the MVP as the entry with the most kills. Because the test is strictly "&lt;", the
	/// first of several tied entries wins.
	/// </summary>
	void initLimitedView()
	{
		List<ScoreData> rankList = Singleton<NetDataCache>.Instance.getRankList();
		if (rankList != null && rankList.Count >= 1)
		{
			ScoreData mvpData = new ScoreData();

			for (int i = 0; i < rankList.Count; i++)
			{
				if (mvpData.killed < rankList[i].killed)
				{
					mvpData = rankList[i];
				}
			}
			if (mvpData.killed == 0)
			{
				int eid = 0;
				for (int i = 0; i < rankList.Count; i++)
				{
					if (eid < rankList[i].eid)
					{
						mvpData = rankList[i];
					}
				}
			}
			// Finds the player's entry by entity id. If the id is absent, myData stays a fresh
			// ScoreData.
			ScoreData myData = new ScoreData();
			for (int i = 0; i < rankList.Count; i++)
			{
				if (Singleton<TempNetData>.Instance.entityId == rankList[i].eid)
				{
					myData = rankList[i];
				}
			}
			// A player who ties the MVP's kill count, with at least one kill, takes the MVP slot
			// instead.
			if (myData.killed == mvpData.killed && myData.killed != 0)
			{
				mvpData = myData;
			}
			// The displayed rank follows the MVP choice. The MVP always shows 1. A non-MVP whose
			// listed rank is 1 takes the MVP's listed rank instead, for example rank 3 if the MVP
			// was listed third.
			if (mvpData.eid == myData.eid)
			{
				myData.rank = 1;
			}
			else
			{
				if (myData.rank == 1)
				{
					myData.rank = mvpData.rank;
				}
			}
			if (mvpData != null)
			{
				Label_MVP_name.text = mvpData.name;
				Label_MVP_score.text = mvpData.killed.ToString();
				SkinItemConfig skinCfg = getSkinCfgByID(mvpData.icon);
				if(skinCfg != null)
				{
					mvp_icon.spriteName = "char_" + skinCfg.skinId;
				}
				if (Singleton<TempNetData>.Instance.entityId == mvpData.eid)
				{
					isMvp = true;
				}
			}
			if (myData != null)
			{
				Label_my_score.text = myData.killed.ToString();
				Label_my_rank.text = myData.rank.ToString();
				// Stored for the rank-based activity score.
				m_activi_rank = myData.rank;

				// Reports the player's kill count and level for the limited mode.
				UmengUtils.m_builder.SendMessageByID(GAEventType.Time_limitKill_the_number,myData.killed.ToString());
				UmengUtils.m_builder.SendMessageByID(GAEventType.Time_limit_level,Singleton<TempNetData>.Instance.playerLevel.ToString());
			}
		}
	}

	/// <summary>
	/// Picks the MVP as the highest score, with the first entry winning ties. If no entry beats the
	/// empty starting value (score 0, eid 0), the first list entry is used.
	/// </summary>
	void initView()
	{
		List<ScoreData> rankList = Singleton<NetDataCache>.Instance.getRankList();
		if (rankList != null && rankList.Count >= 1)
		{
			ScoreData mvpData = new ScoreData();
			for (int i = 0; i < rankList.Count; i++)
			{
				if (mvpData.score < rankList[i].score)
				{
					mvpData = rankList[i];
				}
			}
			if (mvpData.score == 0 && mvpData.eid == 0)
			{
				mvpData = rankList[0];
			}

			if (mvpData != null)
			{
				Label_MVP_name.text = mvpData.name;
				Label_MVP_score.text = mvpData.score.ToString();
				Label_MVP_killNum.text = mvpData.killed.ToString();
				SkinItemConfig skinCfg = getSkinCfgByID(mvpData.icon);
				if(skinCfg != null)
				{
					mvp_icon.spriteName = "char_" + skinCfg.skinId;
				}
				if (Singleton<TempNetData>.Instance.entityId == mvpData.eid)
				{
					isMvp = true;
				}
			}

			ScoreData myData = new ScoreData();
			for (int i = 0; i < rankList.Count; i++)
			{
				if (Singleton<TempNetData>.Instance.entityId == rankList[i].eid)
				{
					myData = rankList[i];
				}
			}

			if (myData != null)
			{
				// The score shown for the player is the local final score, not the score in the
				// rank list. Kills and rank do come from the list.
				Label_my_score.text = nowscore.ToString();
				Label_my_killNum.text = myData.killed.ToString();
				Label_my_rank.text = myData.rank.ToString();
				m_activi_rank = myData.rank;
			}
		}
		// Keeps separate best scores for online and offline play per arena and saves only when the
		// new score is higher. This runs even when the rank list is empty.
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
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Clears the pending battle reward, closes every open UI and returns to the start screen
	/// before requesting the open-screen ad.
	/// </summary>
	public void OnButtonReturn() {
		Singleton<BattleManager>.Instance.resetReward();
		Singleton<AudioManager>.Instance.playButton();
		UIManager.PopAll();
		UIManager.CreateUI(UIType.UI_Start);
		Singleton<AdsManager>.Instance.showOpenScreenAds(2);
	}

	/// <summary>
	/// Bound in Awake when the skin button exists. It opens the hero chooser on top of this screen.
	/// </summary>
	public void OnSkinButton(GameObject obj) {
		UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_BILL_HERO_BUTTON);
		Singleton<AudioManager>.Instance.playButton();
		UIClass ChoosePop = UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
	}

	/// <summary>
	/// The reward is reset and the click sound plays every time. A new game starts only for online,
	/// non-team, limited-mode play.
	/// </summary>
	public void OnButtonAgain() {
		Singleton<BattleManager>.Instance.resetReward();
		Singleton<AudioManager>.Instance.playButton();
		if (Singleton<GameValues>.Instance.OnNet&&!Singleton<GameValues>.Instance.TeamBattle&& ModeManager.getModeType() == EModeType.eOneLimited)
		{
			GameConfigs.StartGame(Singleton<GameValues>.Instance.OnNet, Singleton<TempNetData>.Instance.nickName);
		}
	}

	/// <summary>
	/// Runs after initUI, so isMvp is already known. The node positions read into the array are not
	/// used further here.
	/// </summary>
	public void initGoldUI(){
		Vector3[] Gild_lottie = new Vector3[4];
		Gild_lottie[0] = mvp_node.transform.localPosition;
		Gild_lottie[1] = complete_node.transform.localPosition;
		Gild_lottie[2] = gold_node.transform.localPosition;

		if(!isMvp){
			mvp_node.SetActive(false);
		}

		// The reward branch shows the coin node, with a boosted sprite when the player holds a
		// gold-increase card. It also chooses between the info and daily-limit icons using
		// OverLimit.
		if (Singleton<BattleManager>.Instance.GetReward){
			if(gold_node != null){
				gold_node.SetActive(true);

				GameObject normal = gold_node.transform.FindChild("sprite").gameObject;
				GameObject coin_pluse = gold_node.transform.FindChild("sprite_up").gameObject;

				bool is_pluse = Singleton<UserDataManager>.Instance.haveIncreaseGoldencoinsCard();
				normal.SetActive(!is_pluse);
				coin_pluse.SetActive(is_pluse);
			}
			
			// The info icon and the daily-limit icon are set to opposite states, so exactly one of
			// them shows.
			if(m_btnInfo != null){
				//没超过当日上线 显示图标
				m_btnInfo.gameObject.SetActive(!Singleton<BattleManager>.Instance.OverLimit);
			}

			if(m_btnMaxInfo != null){
				//超过当日上限 显示图标
				m_btnMaxInfo.gameObject.SetActive(Singleton<BattleManager>.Instance.OverLimit);
			}

			if(m_labelOverLimit != null){
				//超过当日上限 显示文字
				m_labelOverLimit.gameObject.SetActive(Singleton<BattleManager>.Instance.OverLimit);
				m_labelOverLimit.text = Singleton<LanguageManager>.Instance.getLanguageByTID("goldcoins_reach_daily_max");
			}

			if(m_labelInfoGather != null){
				m_labelInfoGather.text = Singleton<BattleManager>.Instance.TodayTotalReward.ToString();
			}

			if (m_labelMaxNum != null){
				// NGUI colour tags wrap the daily maximum in green when the player has a
				// break-through card. For example, a maximum of 500 renders as "/ [6FD240]500[-]",
				// where [-] ends the colour. Without the card it renders as "/ 500".
				string colorStart = string.Empty;
				string colorEnd = string.Empty;

				if(Singleton<UserDataManager>.Instance.haveBreakThroughCard()){
					colorStart = "[6FD240]";
					colorEnd="[-]";
				}
			
				m_labelMaxNum.text = "/ " + colorStart + Singleton<BattleManager>.Instance.RewardMax.ToString() + colorEnd;
			}

			if (m_labelMax != null){
				m_labelMax.text = Singleton<LanguageManager>.Instance.getLanguageByTID("tips_meiri_2_bs");
			}

			if (Label_coin_gold != null ) {
				Label_coin_gold.text = Singleton<BattleManager>.Instance.RewardCoin.ToString();
			}
		}else{
			// With no reward, the coin node and both info icons are hidden and the no-reward tip
			// is shown instead.
			if(gold_node != null){
				gold_node.SetActive(false);
			}

			if(m_labelRewardTips != null){
				m_labelRewardTips.gameObject.SetActive(true);
				m_labelRewardTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID("tips_noreward");
			}

			if(m_btnInfo != null){
				m_btnInfo.gameObject.SetActive(false);
			}

			if(m_btnMaxInfo != null){
				m_btnMaxInfo.gameObject.SetActive(false);
			}
		}

		if (m_labelInfo){
			Debugger.Log("video_refresh_time----------------------- "+ Singleton<LanguageManager>.Instance.getLanguageByTID("video_refresh_time"));
			m_labelInfo.text = Singleton<LanguageManager>.Instance.getLanguageByTID("video_refresh_time");
		}

		// The completion reward node only appears in limited mode.
		if(ModeManager.getModeType() != EModeType.eOneLimited){
			//屏蔽限时模式UI元素
			complete_node.SetActive(false);
		}
	}

	//显示奖励明细
	public void onClickLimitInfoBtn(){
		// Flips the visibility of the reward-total label each time the info icon is clicked.
		if (m_labelInfoGather != null){
			//点击 i 图标 显示或者隐藏奖励分数
			m_labelInfoGather.gameObject.SetActive(!m_labelInfoGather.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Applies one of two layouts. The 5v5 layout hides every reward panel and the normal buttons,
	/// binds the match button and starts the countdown. Any other type leaves the screen unchanged.
	/// </summary>
	public void switchType(GameConfigs.GameOverType type) 
	{
		switch (type) 
		{
			case GameConfigs.GameOverType.GameOver:
				button_return.gameObject.SetActive(true);
				button_match.gameObject.SetActive(false);
				label_coundown.gameObject.SetActive(false);
				label_time.gameObject.SetActive(false);
				break;
			case GameConfigs.GameOverType.GameOver_5v5Match:
				button_return.gameObject.SetActive(false);
				button_again.gameObject.SetActive(false);
				if (button_skin != null)
				{
					button_skin.gameObject.SetActive(false);
				}
				button_match.gameObject.SetActive(true);
				UIEventListener.Get(button_match.gameObject).onClick = ButtonMatch;
				button_match.transform.FindChild("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("enter_invitation_tips");
				label_coundown.gameObject.SetActive(true);
				label_coundown.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("team_5v5_quit_countdown");
				label_time.gameObject.SetActive(true);
				gold_node.SetActive(false);
				complete_node.SetActive(false);
				mvp_node.SetActive(false);
				god_node.SetActive(false);
				btn_pos_node.SetActive(false);
				// Zero delay with a one-second repeat means the first tick runs at once. With time
				// 5, the label shows 4, 3, 2, 1, and the join happens about four seconds after the
				// call.
				InvokeRepeating("invokeCountDown",0,1);
				if (m_labelRewardTips != null){
					m_labelRewardTips.gameObject.SetActive(false);
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// When the count reaches 0 the method joins the team and returns before updating the label, so
	/// 0 is never displayed.
	/// </summary>
	void invokeCountDown()
	{
		time--;
		if (time == 0)
		{
			Join5v5Team();
			return;
		}
		label_time.text = time.ToString();
	}

	void ButtonMatch(GameObject obj)
	{
		Join5v5Team();
	}

	/// <summary>
	/// Reached from both the countdown and the match button. Cancelling the repeating invoke first
	/// stops a later tick from joining a second time.
	/// </summary>
	void Join5v5Team()
	{
		CancelInvoke("invokeCountDown");
		Singleton<BattleManager>.Instance.resetReward();
		UIManager.PopAll();
		UIManager.CreateUI(UIType.UI_Start);
		// The join request uses the team and user ids stored on Team5v5Manager. The start screen
		// is already open when the callback arrives.
		Singleton<Team5v5Manager>.Instance.joinTeam(
			Singleton<Team5v5Manager>.Instance.m_strFromTeamId,
			Singleton<Team5v5Manager>.Instance.m_strFromUserId,
			delegate(bool bSuccess, Team5v5Manager.ERROR_CODE code) {   
			// On failure, four known codes show a one-time tip raised by a fifth of the screen
			// height above centre, for example y 256 when the height is 1280. Every failure code
			// is logged.
			if (!bSuccess)
			{
				switch (code)
				{
				case Team5v5Manager.ERROR_CODE.ERROR_CODE_TeamID_error:
				case Team5v5Manager.ERROR_CODE.ERROR_CODE_USER_ERROR:
					Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("join_team_error"), new Vector3(0, GameConfigs.height / 10f * 2f, 0));
					break;
				case Team5v5Manager.ERROR_CODE.ERROR_CODE_Team_full:
					Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("join_team_full"), new Vector3(0, GameConfigs.height / 10f * 2f, 0));
					break;
				case Team5v5Manager.ERROR_CODE.ERROR_CODE_IN_GAME:
					Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("join_team_start_game_tips"), new Vector3(0, GameConfigs.height / 10f * 2f, 0));
					break;
				case Team5v5Manager.ERROR_CODE.ERROR_CODE_TEAM_PAIRING:
					Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("join_team_matching_tips"), new Vector3(0, GameConfigs.height / 10f * 2f, 0));
					break;
				default:
					break;
				}
				Debugger.Log("jointeam fail, code is " + code);                    
			}
		});
	}

	/*init more game view*/
	void initMoreGameUI()
	{
		// On the CN channel the promo card is always hidden.
		if(UmengUtils.m_channel == ChannelType.CN) 
		{
			// On the CN channel the card is hidden and no card data is read.
			if(obj_moreGame != null)
				obj_moreGame.SetActive(false);
			return;
		}
		// If the device, the object or the push manager rules out the card, the method returns
		// without changing the object's active state.
		if (!DeviceHelper.canShowResultInnerCard() || obj_moreGame == null || !Singleton<InnerPushManager>.Instance.isCanShowResultInnerPush())
		{
			return;
		}
		string data = DeviceHelper.getResultInnerCardData();
		// The card data arrives as JSON and is mapped into innerPushGameData. A null result leaves
		// the card alone.
		_innerPushData = JsonMapper.ToObject<innerPushGameData>(data);

		if (_innerPushData == null)
		{
			return;
		}

		// The card is not shown when the promoted game is already installed, checked by package
		// name or by the card's JSON.
		if (DeviceHelper.isAppExsit(_innerPushData.pkg_name) || DeviceHelper.isApplicationExsit(_innerPushData.getJsonString()))
		{
			return;
		}

	    obj_moreGame.SetActive(true);

	    UITexture picWidget = null;
	    UIScrollView telop = null;
	    UIButton mask = null;

	    if (obj_moreGame.transform.FindChild("icon"))
	    {
	        picWidget = obj_moreGame.transform.FindChild("icon").GetComponent<UITexture>();
	    }

	    if(obj_moreGame.transform.FindChild("bg"))
	    {
	    	mask = obj_moreGame.transform.FindChild("bg").GetComponent<UIButton>();
	    }

	    if (obj_moreGame.transform.FindChild("Scroll View"))
	    {
	        telop = obj_moreGame.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
	    }

	    if (telop)
	    {
	        if (telop.transform.FindChild("Label_info"))
	        {
	            animationLabel1 = telop.transform.FindChild("Label_info").GetComponent<UILabel>();
	        }
	        if (telop.transform.FindChild("Label_info2"))
	        {
	            animationLabel2 = telop.transform.FindChild("Label_info2").GetComponent<UILabel>();
	        }
	    }

	    if (picWidget)
	    {
	        // The icon loads asynchronously from a local file, so the texture appears after the
	        // rest of the card.
	        StartCoroutine(loadImage(picWidget, _innerPushData.icon_image_path));
	    }

	    if(mask)
	    {
			UIEventListener.Get(mask.gameObject).onClick = innerPushGameClick;
			mask.isEnabled = true;
	    }
	    if (animationLabel1)
	    {
	        animationLabel1.text = _innerPushData.title;
	    }
	    if (animationLabel2)
	    {
	        animationLabel2.text = _innerPushData.subtitle;
	    }

	 	// Sets up the ticker. Label 1 starts visible, named "1", and will move up out of view.
	 	// Label 2, named "2", will rise from the slot below into view. Both moves wait 2 s and
	 	// then take 0.5 s.
	 	if (animationLabel1 && animationLabel2)
	    {
	        animationLabel1.gameObject.name = "1";
	        animationLabel2.gameObject.name = "2";

	        showAnimationPos = animationLabel1.transform.localPosition;
	        startAnimationPos = new Vector3(showAnimationPos.x, showAnimationPos.y + 55, showAnimationPos.z);
	        endAnimationPos = new Vector3(showAnimationPos.x, showAnimationPos.y - 55, showAnimationPos.z);

	        animationLabel1.transform.localPosition = showAnimationPos;
	        animationLabel2.transform.localPosition = startAnimationPos;

	        resetLabelAnimation(animationLabel1, showAnimationPos, startAnimationPos);
	        resetLabelAnimation(animationLabel2, endAnimationPos, showAnimationPos);
	    }
	}

	/// <summary>
	/// Swaps label 1's role when its move ends. A label that has just left ("1") comes back in from
	/// below as "2". A label that has just entered ("2") leaves upward as "1". The two labels
	/// therefore keep alternating every 2.5 s.
	/// </summary>
	private void onAnimationFinish1()
    {
        Vector3 beginPos = Vector3.zero;
        Vector3 endPos = Vector3.zero;
        switch (animationLabel1.gameObject.name)
        {
            case "1":
                animationLabel1.gameObject.name = "2";
                beginPos = endAnimationPos;
                endPos = showAnimationPos;
                break;
            case "2":
                animationLabel1.gameObject.name = "1";
                beginPos = showAnimationPos;
                endPos = startAnimationPos;
                break;
        }
        resetLabelAnimation(animationLabel1, beginPos, endPos);
    }

    /// <summary>
    /// Same role swap as onAnimationFinish1, for label 2.
    /// </summary>
    private void onAnimationFinish2()
    {
        Vector3 beginPos = Vector3.zero;
        Vector3 endPos = Vector3.zero;
        switch (animationLabel2.gameObject.name)
        {
            case "1":
                animationLabel2.gameObject.name = "2";
                beginPos = endAnimationPos;
                endPos = showAnimationPos;
                break;
            case "2":
                animationLabel2.gameObject.name = "1";
                beginPos = showAnimationPos;
                endPos = startAnimationPos;
                break;
        }
        resetLabelAnimation(animationLabel2, beginPos, endPos);
    }

    /// <summary>
    /// Removes any existing TweenPosition so finished callbacks do not pile up on one label. It
    /// then adds a fresh one-shot tween and chooses the finish handler by which label is passed in.
    /// </summary>
    private void resetLabelAnimation(UILabel aniLabel, Vector3 begainPos, Vector3 endPos)
    {
        TweenPosition twp = aniLabel.GetComponent<TweenPosition>();
        if (twp)
        {
            Destroy(twp);
        }
        twp = aniLabel.gameObject.AddComponent<TweenPosition>();
        twp.from = begainPos;
        twp.to = endPos;
        twp.duration = 0.5f;
        twp.delay = 2f;
        if (aniLabel == animationLabel1)
        {
            EventDelegate.Add(twp.onFinished, new EventDelegate.Callback(onAnimationFinish1));
        }
        else
        {
            EventDelegate.Add(twp.onFinished, new EventDelegate.Callback(onAnimationFinish2));
        }
        twp.style = UITweener.Style.Once;
        twp.PlayForward();
    }

    private IEnumerator loadImage(UITexture ui_texture,string imagePath)
    {
        WWW www = new WWW("file://" + imagePath);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            ui_texture.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// Sends the JSON of the card data parsed in initMoreGameUI.
    /// </summary>
    void innerPushGameClick(GameObject obj)
    {
    	DeviceHelper.clickResultInnerCard(_innerPushData.getJsonString());
    }
	/*init more game view end*/

	public void initLlimitActivity()
	{
		// Delegates to the activityId-driven version.
		initLlimitActivityNew();
	}
	public void initLlimitActivityNew ()  /*change  between weekend activity and double-egg activity for multilang*/
	{
		// Without the badge sprite nothing is changed. Otherwise the badge starts hidden and the
		// name label is moved back to a fixed position.
		if (m_activeReward == null)
		{
			return ;
		}
		m_activeReward.gameObject.SetActive (false);
		m_active_Name.transform.localPosition = new Vector3 (96,-1.5f,0);

		// activityId 1 selects the weekend sprite and text, and 2 selects the double-egg ones. Any
		// other nonzero id shows the badge and the score without setting either.
		if (Singleton<BattleManager>.Instance.activityId != 0)
		{
			m_activeReward.gameObject.SetActive (true);
			if (Singleton<BattleManager>.Instance.activityId == 1)
			{
				/*weekend activity*/
				m_activeReward.spriteName = "601";
				m_active_Name.text =Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity_score");
			}else
			if(Singleton<BattleManager>.Instance.activityId == 2)
			{
				/*double-egg activity*/
				m_activeReward.spriteName = "602";
				m_active_Name.text =Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_score");
			}
			m_active_Reward_Num.text = Singleton<BattleManager>.Instance.changeScore.ToString();

			// Once the daily cap is reached (scoreLimit 0 or less), the number is hidden and the
			// name label shows the "full" text instead.
			if(Singleton<BattleManager>.Instance.scoreLimit <= 0)
			{
				//已经达到每日上限
				m_active_Reward_Num.gameObject.SetActive(false);
				m_active_Name.text =Singleton<LanguageManager>.Instance.getLanguageByTID("full_of_score");
			}

		}else
		{
			m_activeReward.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Older flow that computes the badge score locally from m_activi_rank instead of reading it
	/// from BattleManager.
	/// </summary>
	public void initLlimitActivityOld()
	{
		if (m_activeReward == null)
		{
			return ;
		}
		if (isActiveOpen())
		{
			m_activeReward.gameObject.SetActive (true);
			if (isWeekEndActive())
			{
				/*weekend activity*/
				m_activeReward.spriteName = "601";
			}else
			{
				/*double-egg activity*/
				m_activeReward.spriteName = "602";
			}
			// Two points less per place below first: rank 1 gives 20, rank 4 gives 14, and rank 11
			// or lower gives 0 after the clamp.
			finalScore = 20 - (m_activi_rank - 1) * 2;
			if (finalScore <= 0)
			{
				finalScore = 0;
			}
			m_active_Reward_Num.text = finalScore.ToString();
		}else{
				m_activeReward.gameObject.SetActive (false);
				doubleDainerActivityObg.SetActive(false);
			}
	}


	/// <summary>
	/// Double-egg is tested first, so the helpers below use the double-egg store whenever both
	/// activities are active.
	/// </summary>
	private static bool isActiveOpen()
	{
		return isDoubleEggActive() || isWeekEndActive();
	}

	private static bool isDoubleEggActive()
	{
		return Singleton<DoubleEggActivityVarDataManger>.Instance.isActive == 1;
	}

	private static bool isWeekEndActive()
	{
		return Singleton<WeekendActivityVarManger>.Instance.weekendActivityIsAcitve == 1;
	}

	/// <summary>
	/// Saves to the double-egg store when that activity is active and to the weekend store
	/// otherwise, even when neither activity is active.
	/// </summary>
	public static void changeCurActiveCurDayUpLimitValue( int changeValue)
	{
		if(isDoubleEggActive())
		{
			Singleton<NativeDataManager>.Instance.saveDoubleEggCurDayActiveScore(changeValue);
		}else
		{
			Singleton<NativeDataManager>.Instance.saveWeekEndCurDayActiveScore(changeValue);
		}
	}

	/// <summary>
	/// Reads from the same store that changeCurActiveCurDayUpLimitValue writes to.
	/// </summary>
	private static int getCurActiveCurDayUpLimitValue()
	{
		if(isDoubleEggActive())
		{
			return Singleton<NativeDataManager>.Instance.getDoubleEggCurDayActiveScore();
		}else
		{
			return Singleton<NativeDataManager>.Instance.getWeekEndCurDayActiveScore();
		}
	}

	/// <summary>
	/// Uses the same rank formula as initLlimitActivityOld, but takes the rank from the cached list
	/// instead of the field. It returns 0 when there is no list.
	/// </summary>
	public static  int getCanGetScore()
	{
		ScoreData myData = new ScoreData();
		List<ScoreData> rankList = Singleton<NetDataCache>.Instance.getRankList();
		if(rankList == null)
		{
			return 0 ;
		}
		for (int i = 0; i < rankList.Count; i++)
		{
			if (Singleton<TempNetData>.Instance.entityId == rankList[i].eid)
			{
				myData = rankList[i];
			}
		}
		int rank = myData.rank;
		int finalScore = 20 - (rank - 1) * 2;
		if (finalScore <= 0)
		{
			finalScore = 0;
		}
		return finalScore;
	}
}

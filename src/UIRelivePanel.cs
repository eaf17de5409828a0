/*
 * Runs the revive offer after the player dies: pay diamonds, pay coins or watch a video ad to
 * continue, or let the game end. Start prices both currencies from the shared revive count in
 * TempNetData, fills the labels, picks which buttons show, logs ad-readiness codes and starts a
 * repeating countDown tick that ends the game at zero. The paid and video paths stop the tick,
 * check in online mode how long the panel has been open, and on success call gotoRelive to restore
 * play. Every ending path saves and reports the score through getFinalScore and pops the UI before
 * calling GameConfigs.GameOver.
 */
using UnityEngine;

public class UIRelivePanel : MonoBehaviour {
	/// <summary>
	/// Remaining time in tenths of a second, decremented once per 0.1 s tick, so 90 gives a
	/// nine-second countdown. setCountDownTime replaces it, and the store screens opened from this
	/// panel receive its current value through SetFromType.
	/// </summary>
	private int m_nCountDownTime = 90;
	public UILabel m_labelReliveTips;
	public UILabel m_labelCountDown;
	public UILabel m_labelCountDownShadow;
	public UILabel m_labelReliveCost;
	public UILabel m_labelReliveCost2;
	public UILabel m_labelReliveCoinCost3;
	public UILabel m_labelRelive;
	public UILabel m_labelRelive2;
	public UILabel m_labelFreeRelive;
	public UILabel m_labelCoinRelive;
	/// <summary>
	/// Radial sprite whose fill shows the tenths left in the current second.
	/// </summary>
	public UISprite m_spr360;
	/// <summary>
	/// Which of these four buttons are visible is decided in Start from the free-relive state,
	/// video readiness and battleReviveType.
	/// </summary>
	public UIButton m_btnRelive;
	public UIButton m_btnRelive2;
	public UIButton m_btnFreeRelive;
	public UIButton m_btnReliveCoin;
    /// <summary>
    /// Refreshed after a successful paid relive so the balances shown match UserDataManager.
    /// </summary>
    public UILabel m_labelDiamondNum;
    public UILabel m_labelCoinNum;//金币数

	/// <summary>
	/// Ad-event tracker obtained through its Instance accessor. Start clears its failure flag, and
	/// onClickAdVideBtn records a click and, when no video is ready, a failure.
	/// </summary>
	public GzAdEventSta adEvent = GzAdEventSta.Instance();

	/// <summary>
	/// Wall-clock second when Start ran, from DateTime.Now.Ticks divided by TicksPerSecond. It is
	/// compared against ReviveTimeout on resume, before each paid or video relive, and again in
	/// gotoRelive.
	/// </summary>
	long m_nShowRevivePanelTime;

    /// <summary>
    /// Runs once when the panel is created. The prices are written to TempNetData here and read
    /// back later by the buy buttons, so they must be computed before any click can happen.
    /// </summary>
    void Start()
    {
        //显示
        Singleton<AdsManager>.Instance.ShowBannerAd();
		
		adEvent.clearFail();
        // The first tick fires at once, so m_nCountDownTime drops from 90 to 89 before the first
        // frame shows it.
        InvokeRepeating("countDown", 0f, 0.1f);
		//复活所需钻石
        double DiamondCost = Singleton<TempNetData>.Instance.revieviveBaseDiamoud * System.Math.Pow(Singleton<TempNetData>.Instance.revivePow, Singleton<TempNetData>.Instance.ReliveTimes);
        Debug.LogError("devA --> DiamondCost 钻石显示=" + DiamondCost);
        Singleton<TempNetData>.Instance.ReliveDiamondCost = DiamondCost;
        // Same formula with the coin base, truncated to int by the cast: base 100 and pow 1.5 give
        // 150 at ReliveTimes 1 and 225 at ReliveTimes 2.
        int Coin = (int)(Singleton<TempNetData>.Instance.reviveBaseCoin  * System.Math.Pow(Singleton<TempNetData>.Instance.revivePow, Singleton<TempNetData>.Instance.ReliveTimes));
        Debugger.LogError("devA-->"+ Coin);
        Singleton<TempNetData>.Instance.ReliveCoinCost = Coin;
        // Labels are read back from TempNetData, the same values onClickReliveBtn and
        // onClickReliveByCoin charge.
        m_labelReliveCost.text = Singleton<TempNetData>.Instance.ReliveDiamondCost.ToString();
        Debugger.LogError("钻石按钮显示文本信息" + m_labelReliveCost.text);
        m_labelReliveCoinCost3.text = Singleton<TempNetData>.Instance.ReliveCoinCost.ToString();
		
        m_labelDiamondNum.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
        m_labelCoinNum.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
		
		// Every later timeout check measures elapsed seconds from this stamp.
		long nDateTicks = System.DateTime.Now.Ticks;
		m_nShowRevivePanelTime = nDateTicks / System.TimeSpan.TicksPerSecond;
		
		int nLevel = Singleton<LevelManager>.Instance.getLevel();
		// At or past MaxLevel the generic revive_desc_2 tip is shown and m_expList is not indexed.
		if ( nLevel >= Singleton<LevelManager>.Instance.MaxLevel )
		{
			if (m_labelReliveTips != null)
			{
				m_labelReliveTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID("revive_desc_2");
			}
		}
		else
		{
			// Players within 5 experience of the next level get a tip formatted with the missing
			// experience times ten and the next level name. With m_expList[nLevel] 100 and
			// CurrentExp 97, 97 + 5 ≥ 100, so the tip gets 30 and "Lv" followed by nLevel + 1. At
			// CurrentExp 94 the generic tip shows instead.
			if ( Singleton<LevelManager>.Instance.CurrentExp + 5 >= Singleton<LevelManager>.Instance.m_expList[nLevel] )
			{
				string szContent = Singleton<LanguageManager>.Instance.getLanguageByTID("revive_desc_1");
				if (m_labelReliveTips != null)
				{
					m_labelReliveTips.text = string.Format(szContent, (Singleton<LevelManager>.Instance.m_expList[nLevel] - Singleton<LevelManager>.Instance.CurrentExp) * 10, ("Lv" + (nLevel + 1 )));
				}
			}
			else
			{
				if (m_labelReliveTips != null)
				{
					m_labelReliveTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID("revive_desc_2");
				}
			}
		}
		m_labelRelive.text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_revive");
        m_labelRelive2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_revive");
		m_labelFreeRelive.text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_revive_free_watch_video");
        m_labelCoinRelive.text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_revive");
        //免费复活判断
        int bFirstReliveByAd = Singleton<NativeDataManager>.Instance.getFirstReliveByAd();
        Debugger.Log("devD : bFirstReliveByAd : " + bFirstReliveByAd);
		
		if (bFirstReliveByAd == 1) { //第一次免费复活还在倒计时是不能使用
            // With no video ready the fallback buttons are shown. With one ready, no button is
            // toggled here and only the ready codes are reported.
            if (!Singleton<AdsManager>.Instance.loginVideoIsCanShow())
            { //视频未准备好
                Debugger.Log("devD : 广告未准备好");
                //显示所有
                if (m_btnRelive != null)
                {
                    m_btnRelive.gameObject.SetActive(true);
                }

                // The free button is shown for battleReviveType 1 or any of the listed channel
                // checks. With type 2 and no channel match it is hidden, and any other type leaves
                // it as it already was.
                if (Singleton<TempNetData>.Instance.battleReviveType == 1 || GzAdManager.isOppo() || GzAdManager.isVivo() || GzAdManager.isYingYongBao() || GzAdManager.IsNeedShowVedioAdCN())
                {
                    m_btnFreeRelive.gameObject.SetActive(true);
                }
                else if (Singleton<TempNetData>.Instance.battleReviveType == 2)
                {
                    m_btnFreeRelive.gameObject.SetActive(false);

                }

                if (m_btnRelive2 != null)
                {
                    m_btnRelive2.gameObject.SetActive(false);
                }
                //infoc
                #region
                if (Singleton<GameValues>.Instance.OnNet)
                {
                    // Codes 4 and 7 go out together when no video is ready, and the ready case
                    // below sends 4 and 1 instead. Only the scene, online or offline, changes
                    // between the pairs.
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 4);
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 7);
                }
                else
                {
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 4);
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 7);
                }
                #endregion
            }
            else
            {
                //infoc
                #region
                if (Singleton<GameValues>.Instance.OnNet)
                {
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 4);
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 1);
                }
                else
                {
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 4);
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 1);

                }
                #endregion
            }
        }else
		{//后续免费复活，倒数结束后可用，无视频准备好情况下使用，使用后立刻复活
            bool isNetReady = DeviceHelper.isNetworkReady();
            bool isLoginVideoReady = Singleton<AdsManager>.Instance.loginVideoIsCanShow();
            Debugger.Log("devD : net is " + isNetReady + " video is " + isLoginVideoReady + " revive times is " + Singleton<TempNetData>.Instance.ReliveTimes  + " video index is " + Singleton<TempNetData>.Instance.ReliveByAdVideoIndex);
            // Fallback buttons show when the network or video is unavailable, or when
            // ReliveByAdVideoIndex is nonzero and ShowRevivePanelTimes is not a multiple of it.
            // With index 3, panel counts 4 and 5 fall back while 6 does not. The index is tested
            // for 0 first, so the modulo never divides by zero.
            if ( !isNetReady || !isLoginVideoReady || (Singleton<TempNetData>.Instance.ReliveByAdVideoIndex != 0 && Singleton<TempNetData>.Instance.ShowRevivePanelTimes % Singleton<TempNetData>.Instance.ReliveByAdVideoIndex != 0))
            {
                if (m_btnRelive != null)
                {
                    m_btnRelive.gameObject.SetActive(true);
                }
                if (m_btnFreeRelive != null)
                {
                    // For battleReviveType 1 or a listed channel, the free button replaces the
                    // coin button; for type 2 the coin button is shown instead. Both are toggled
                    // only when m_btnFreeRelive is assigned.
                    if (Singleton<TempNetData>.Instance.battleReviveType == 1||GzAdManager.isOppo() || GzAdManager.isVivo() || GzAdManager.isYingYongBao() || GzAdManager.IsNeedShowVedioAdCN())
                    {
                        m_btnFreeRelive.gameObject.SetActive(true);
                        m_btnReliveCoin.gameObject.SetActive(false);
                    }
                    else if (Singleton<TempNetData>.Instance.battleReviveType == 2)
                    {
                        m_btnReliveCoin.gameObject.SetActive(true);
                        m_btnFreeRelive.gameObject.SetActive(false);
                    }
                }
                if (m_btnRelive2 != null)
                {
                    m_btnRelive2.gameObject.SetActive(false);
                }
            }
            //infoc
            #region
            if (Singleton<TempNetData>.Instance.ReliveByAdVideoIndex == 0 || (Singleton<TempNetData>.Instance.ShowRevivePanelTimes % Singleton<TempNetData>.Instance.ReliveByAdVideoIndex == 0))
            {
                if (!DeviceHelper.isNetworkReady() || !Singleton<AdsManager>.Instance.loginVideoIsCanShow())
                {
                    if (Singleton<GameValues>.Instance.OnNet)
                    {
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 4);
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 7);
                    }
                    else
                    {
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 4);
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 7);
                    }
                }
                else
                {
                    if (Singleton<GameValues>.Instance.OnNet)
                    {
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 4);
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 1);
                    }
                    else
                    {
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 4);
                        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 1);
                    }
                }
            }
            #endregion
        }
    }
	
	/// <summary>
	/// Unity calls this with isPause true when the app goes to the background and false when it
	/// returns. Pausing cancels the tick, so the countdown is frozen; resuming restarts it from the
	/// stored tenths.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if (!isPause)
		{
			long nDateTicks = System.DateTime.Now.Ticks;
			long nSecond = nDateTicks / System.TimeSpan.TicksPerSecond;
			// Elapsed wall time includes time spent in the background. The cutoff is 30 seconds
			// before ReviveTimeout, so with ReviveTimeout 60, returning after more than 30 seconds
			// ends the game. This check runs in offline mode too, unlike the one in the click
			// handlers.
			if ( nSecond - m_nShowRevivePanelTime > (Singleton<TempNetData>.Instance.ReviveTimeout - 30) )
			{
				Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("tips_watch_video_overtime"), new Vector3(0, Screen.height / 10f * 2f, 0), false);
				
				getFinalScore();
				UIManager.PopUI();
				GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
			}
			InvokeRepeating("countDown", 0f, 0.1f);
		}
		else
		{
			CancelInvoke("countDown");
		}
	}

	/// <summary>
	/// Called every 0.1 s by InvokeRepeating. It decrements first, updates the ring, checks for
	/// zero and only then writes the labels, so the labels already show 0 on the tick that ends the
	/// game.
	/// </summary>
	private void countDown()
	{
		m_nCountDownTime--;
		if (m_spr360 != null)
		{
			// The ring tracks tenths within the current second: 87 gives 7, so the fill is 0.7. A
			// whole second such as 80 gives 0 and is drawn as a full ring rather than an empty
			// one.
			int num = m_nCountDownTime % 10;
			m_spr360.fillAmount = num == 0 ? 1.0f : (num * 1.0f / 10);
		}

		if (m_nCountDownTime <= 0)
		{
			// On timeout the score and play time are sent to analytics before the panel is popped.
			// Play time is rounded down to a multiple of 10, so 57 becomes 50.
			int nScore = getFinalScore();
			UmengUtils.m_builder.SendMessageByID(GAEventType.SCORE, nScore.ToString());

			int nPlayTime = Singleton<UmengDataManager>.Instance.getCurrentGameTime();
			nPlayTime = (nPlayTime / 10) * 10;
			UmengUtils.m_builder.SendMessageByID(GAEventType.EACHTIME, nPlayTime.ToString());
			UIManager.PopUI();
			InfocUtils.ReportRelive(InfocUtils.RELIVE_TYPE.RELIVE_TYPE_GIVE_UP);
			GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
		}
		// Whole seconds are shown by rounding up: 87 tenths shows 9, 80 shows 8 and 1 shows 1.
		m_labelCountDown.text =  Mathf.Ceil(m_nCountDownTime * 1.0f / 10).ToString();
		m_labelCountDownShadow.text = Mathf.Ceil(m_nCountDownTime * 1.0f / 10).ToString();
	}
	/// <summary>
	/// Computes, stores and reports the run's final score, then returns it to callers that may
	/// report it again. Online and offline modes use different sources and multipliers and update
	/// different best-score records.
	/// </summary>
	private int getFinalScore()
	{
		int nScore = 0;
		if (Singleton<GameValues>.Instance.OnNet)
		{
			// The online score is the match score multiplied by onNetTimes and then by
			// getArenaTimes: score 50 with 2 and 3 gives 300.
			nScore = Singleton<TempNetData>.Instance.score;
			//乘以仇人次数
			nScore *= Singleton<AgeManager>.Instance.onNetTimes;
			//乘以挑战次数
			nScore *= Singleton<AgeManager>.Instance.getArenaTimes();
			Singleton<UserDataManager>.Instance.setFinalScore(nScore);
			Singleton<UserDataManager>.Instance.setBestScore(nScore);
            
            Singleton<UserDataManager>.Instance.setBattleBestScore(nScore);
			
			// The per-arena record, indexed by the current arenaType, is raised and saved only
			// when the new score beats it.
			if (Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxonlineScore < nScore)
			{
				Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxonlineScore = nScore;
				Singleton<UserDataManager>.Instance.SaveArenaData();
			}
			
			// Rounded down to hundreds for the analytics event, and this rounded value is what the
			// method returns online: 1234 becomes 1200.
			nScore = (nScore / 100) * 100;
			UmengUtils.m_builder.SendMessageByID(GAEventType.NETSCORE, nScore.ToString());

			int nPlayTime = Singleton<UmengDataManager>.Instance.getCurrentGameTime();
			nPlayTime = (nPlayTime / 10) * 10;
			UmengUtils.m_builder.SendMessageByID(GAEventType.NETEACHTIME, nPlayTime.ToString());
		}
		else
		{
			// The offline score is the level manager's totalCount times the arena multiplier, and
			// it is returned unrounded.
			nScore = Singleton<LevelManager>.Instance.totalCount;
			//乘以挑战次数
			nScore *= Singleton<AgeManager>.Instance.getArenaTimes();
			
			if (Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxofflineScore < nScore)
			{
				Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].maxofflineScore = nScore;
				Singleton<UserDataManager>.Instance.SaveArenaData();
			}
            
			Singleton<UserDataManager>.Instance.setFinalScore(nScore);
			Singleton<UserDataManager>.Instance.setBestScore(nScore);
            Singleton<UserDataManager>.Instance.setAIBestScore(nScore);
		}
		return nScore;
	}

    /// <summary>
    /// Giving up resets the revive count to 0, so the next panel's prices return to their base
    /// values. The tick is cancelled before the score is finalised so it cannot end the game a
    /// second time, and the banner ad shown in Start is destroyed.
    /// </summary>
    public void onClickCloseBtn()
    {
        Singleton<TempNetData>.Instance.ReliveTimes = 0;
        Debugger.LogError("关闭置零" + Singleton<TempNetData>.Instance.ReliveTimes);
        InfocUtils.ReportRelive(InfocUtils.RELIVE_TYPE.RELIVE_TYPE_GIVE_UP);
        CancelInvoke("countDown");
        getFinalScore();
        UIManager.PopUI();
        GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
        //隐藏
        Singleton<AdsManager>.Instance.DestroyBannerAd();
    }

    /// <summary>
    /// The price is the value Start stored; it is not recomputed here.
    /// </summary>
    public void onClickReliveBtn()
    {
        //钻石数量
        double nCostDiamond = Singleton<TempNetData>.Instance.ReliveDiamondCost;//复活100%需求
        // Without enough diamonds, online play ends the game at once, while offline play swaps
        // this panel for a purchase prompt.
        if (Singleton<UserDataManager>.Instance.DiamondNum < nCostDiamond)
        {
            //跳转逻辑
            if (Singleton<GameValues>.Instance.OnNet)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("tips_revive_diamond_notenough"), new Vector3(0, Screen.height / 10f * 2f, 0), false);
                
                getFinalScore();
                UIManager.PopUI();
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                return;
            }
            // The tick is stopped and this panel popped before the prompt is created, so the
            // countdown is frozen while the player shops. Its remaining tenths are handed to the
            // store through SetFromType.
            CancelInvoke("countDown");
            UIManager.PopUI();
            UIClass commomTipsUI = UIManager.CreateUI(UIType.UI_CommonTips);
            CommonTips commonTips = commomTipsUI.obj.GetComponent<CommonTips>();
            commonTips.SetTips(TipsType.SINGLE_BUTTON, Singleton<LanguageManager>.Instance.getLanguageByTID("gems_not_enough_desc"), (TpisClickType clickType) =>
            {
                if (clickType == TpisClickType.CENTER_BUTTON)
                {
                    Singleton<AudioManager>.Instance.playButton();
                    UIManager.PopUI();
                    // If the gold coin store is on top once the prompt is popped, it is popped as
                    // well before the diamond store opens.
                    if (UIManager.GetStackTopUIType() == UIType.UI_GlodCoinStore)
                    {
                        UIManager.PopUI();
                    }
                    UIClass storeUI = UIManager.CreateUI(UIType.UI_DiamondStore);
                    StorePanelManager storeManager = storeUI.obj.GetComponent<StorePanelManager>();
					// The store is told which revive panel variant to return to, using the same
					// battleReviveType and channel test as the free button in Start. When neither
					// matches, SetFromType is not called.
					if(Singleton<TempNetData>.Instance.battleReviveType==1||GzAdManager.isOppo() || GzAdManager.isVivo() || GzAdManager.isYingYongBao() || GzAdManager.IsNeedShowVedioAdCN()){//看视频
                        storeManager.SetFromType(UIType.UI_RelivePanel, m_nCountDownTime );
					}else if(Singleton<TempNetData>.Instance.battleReviveType==2){
						storeManager.SetFromType(UIType.UI_RelivePanel2, m_nCountDownTime );
                    }
                }
                else if (clickType == TpisClickType.LEFT_BUTTON) //点击关闭
                {
                    // Two pops: first the prompt, then the screen below it, before the game ends.
                    UIManager.PopUI();
                    getFinalScore();
                    UIManager.PopUI();
                    GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                    return;
                }
            });
            string strButtonName = Singleton<LanguageManager>.Instance.getLanguageByTID("not_enough_button_buy");
            string strCancel = Singleton<LanguageManager>.Instance.getLanguageByTID("button_cancel");
            commonTips.SetSingleButtonText(strButtonName);

            // Joysticks are disabled while the prompt is up; gotoRelive enables them again.
            if (Singleton<GameValues>.Instance.moveJoy)
            {
                Singleton<GameValues>.Instance.moveJoy.GetComponent<EasyJoystick>().enabled = false;
            }
            if (Singleton<GameValues>.Instance.arrowJoy)
            {
                Singleton<GameValues>.Instance.arrowJoy.GetComponent<EasyJoystick>().enabled = false;
            }
            return;
        }
        //如果钻石够，复活
        CancelInvoke("countDown");
        if (Singleton<GameValues>.Instance.OnNet)
        {
            long nDateTicks = System.DateTime.Now.Ticks;
            long nSecond = nDateTicks / System.TimeSpan.TicksPerSecond;
            // Online only, with the same 30-second margin as the resume check: with ReviveTimeout
            // 60, a click more than 30 seconds after the panel opened ends the game instead of
            // charging.
            if (nSecond - m_nShowRevivePanelTime > (Singleton<TempNetData>.Instance.ReviveTimeout - 30))
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("tips_watch_video_overtime"), new Vector3(0, Screen.height / 10f * 2f, 0), false);

                getFinalScore();
                UIManager.PopUI();
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                return;
            }
        }
        //减少更多钻石
        Singleton<CommonHttpManager>.Instance.reliveByDiamond(nCostDiamond, (bool bSuccess, int errorCode) =>
        {
            UIManager.showLoading(false);
            if (bSuccess)
            {
                InfocUtils.ReportRelive(InfocUtils.RELIVE_TYPE.RELIVE_TYPE_DIAMOND);
                InfocUtils.ReportDiamondUse(InfocUtils.DIAMOND_USE_TYPE.DIAMOND_USE_TYPE_RELIVE, (int)nCostDiamond);
                // Balances are read back from UserDataManager after the server confirms.
                m_labelDiamondNum.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
                m_labelCoinNum.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
                
                Singleton<TempNetData>.Instance.addReviveTime();
                // The diamond price is recomputed from ReliveTimes after addReviveTime and stored,
                // so the revive count and the next price move together.
                double DiamondCost = Singleton<TempNetData>.Instance.revieviveBaseDiamoud * System.Math.Pow(Singleton<TempNetData>.Instance.revivePow, Singleton<TempNetData>.Instance.ReliveTimes);
                Debug.LogError("devB --> DiamondCost 钻石显示=" + DiamondCost);
                Singleton<TempNetData>.Instance.ReliveDiamondCost = DiamondCost;
                // gotoRelive runs before PopAll; in online mode it can still end the game if
                // ReviveTimeout has passed or the network is down.
                gotoRelive();
                UIManager.PopAll();
                return;
            }
            getFinalScore();
            UIManager.PopUI();
            GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
        });
    }
	//金币复活
    public void onClickReliveByCoin()
    {//金币升级复活
        // Mirrors the diamond path with coins: the price comes from Start, an offline shortfall
        // opens the store on its gold coin tab, and an online shortfall or timeout ends the game.
        int nCostCoin = Singleton<TempNetData>.Instance.ReliveCoinCost;//复活100%需求
        if (Singleton<UserDataManager>.Instance.CoinNum < nCostCoin)
        {
            //跳转逻辑
            if (Singleton<GameValues>.Instance.OnNet)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("tips_revive_gold_notenough"), new Vector3(0, Screen.height / 10f * 2f, 0), false);
                
                getFinalScore();
                UIManager.PopUI();
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                return;
            }
            CancelInvoke("countDown");
            UIManager.PopUI();
            UIClass commomTipsUI = UIManager.CreateUI(UIType.UI_CommonTips);
            CommonTips commonTips = commomTipsUI.obj.GetComponent<CommonTips>();
            commonTips.SetTips(TipsType.SINGLE_BUTTON, Singleton<LanguageManager>.Instance.getLanguageByTID("coins_not_enough_desc"), (TpisClickType clickType) =>
            {
                if (clickType == TpisClickType.CENTER_BUTTON)
                {
                    Singleton<AudioManager>.Instance.playButton();
                    UIManager.PopUI();
                    UIClass storeUI = UIManager.CreateUI(UIType.UI_DiamondStore);
                    StorePanelManager storeManager = storeUI.obj.GetComponent<StorePanelManager>();
                    // The diamond store UI is reused and switched to its gold coin type before the
                    // return variant is set.
                    storeManager.SetStoreType(UIType.UI_GlodCoinStore);
					if(Singleton<TempNetData>.Instance.battleReviveType==1||GzAdManager.isOppo() || GzAdManager.isVivo() || GzAdManager.isYingYongBao() || GzAdManager.IsNeedShowVedioAdCN()){//看视频
                        storeManager.SetFromType(UIType.UI_RelivePanel, m_nCountDownTime );
					}else if(Singleton<TempNetData>.Instance.battleReviveType==2){
						storeManager.SetFromType(UIType.UI_RelivePanel2, m_nCountDownTime  );
					}
                }
                else if (clickType == TpisClickType.LEFT_BUTTON) //点击关闭
                {
                    UIManager.PopUI();
                    getFinalScore();
                    UIManager.PopUI();
                    GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                    return;
                }
            });
            string strButtonName = Singleton<LanguageManager>.Instance.getLanguageByTID("not_enough_button_buy");
            commonTips.SetSingleButtonText(strButtonName);

            if (Singleton<GameValues>.Instance.moveJoy)
            {
                Singleton<GameValues>.Instance.moveJoy.GetComponent<EasyJoystick>().enabled = false;
            }
            if (Singleton<GameValues>.Instance.arrowJoy)
            {
                Singleton<GameValues>.Instance.arrowJoy.GetComponent<EasyJoystick>().enabled = false;
            }
            return;
        }
        //如果金币够，复活
        CancelInvoke("countDown");
        if (Singleton<GameValues>.Instance.OnNet)
        {
            long nDateTicks = System.DateTime.Now.Ticks;
            long nSecond = nDateTicks / System.TimeSpan.TicksPerSecond;
            if (nSecond - m_nShowRevivePanelTime > (Singleton<TempNetData>.Instance.ReviveTimeout - 30))
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("tips_watch_video_overtime"), new Vector3(0, Screen.height / 10f * 2f, 0), false);
                
                getFinalScore();
                UIManager.PopUI();
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                return;
            }
        }
        //减少金币
        Singleton<CommonHttpManager>.Instance.reliveByCoin(nCostCoin, (bool bSuccess, int errorCode) =>
        {
            UIManager.showLoading(false);
            if (bSuccess)
            {
                //infoc
                InfocUtils.ReportRelive(InfocUtils.RELIVE_TYPE.RELIVE_TYPE_COIN);
                InfocUtils.ReportDiamondUse(InfocUtils.DIAMOND_USE_TYPE.DIAMOND_USE_TYPE_RELIVE, nCostCoin);
                m_labelDiamondNum.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
                m_labelCoinNum.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
                //复活次数增加
                Singleton<TempNetData>.Instance.addReviveTime();
                // The next coin price uses ReliveTimes + 1 as the exponent: base 100, pow 1.5 and
                // ReliveTimes 2 give 100 × 1.5³ = 337.5, truncated to 337.
                int CoinCost = (int)(Singleton<TempNetData>.Instance.reviveBaseCoin * System.Math.Pow(Singleton<TempNetData>.Instance.revivePow, Singleton<TempNetData>.Instance.ReliveTimes + 1));
                Debugger.LogError("devC-->" + CoinCost);
                Singleton<TempNetData>.Instance.ReliveCoinCost = CoinCost;
                gotoRelive();
                UIManager.PopAll();
                return;
            }
            getFinalScore();
            UIManager.PopUI();
            GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
        });
    }

	 /// <summary>
	 /// 点击看视频广告按钮
	 /// </summary>
    public void onClickAdVideBtn()
    {
        // The tick is stopped first. The online timeout check below uses the same 30-second margin
        // as the paid paths.
        CancelInvoke("countDown");
        if (Singleton<GameValues>.Instance.OnNet)
        {
            long nDateTicks = System.DateTime.Now.Ticks;
            long nSecond = nDateTicks / System.TimeSpan.TicksPerSecond;
            if (nSecond - m_nShowRevivePanelTime > (Singleton<TempNetData>.Instance.ReviveTimeout - 30))
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("tips_watch_video_overtime"), new Vector3(0, Screen.height / 10f * 2f, 0), false);
                
                getFinalScore();
                UIManager.PopUI();
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                return;
            }
        }
        Debug.LogError("点击复活");
        // The click is recorded on adEvent before readiness is known, and setIsFail is added only
        // when no video can be shown.
        adEvent.setClickAdVideo();
        bool isLoginVideoReady = Singleton<AdsManager>.Instance.loginVideoIsCanShow();
        if (!isLoginVideoReady)
        {
            adEvent.setIsFail();
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_tips2"),
                new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
            if (Singleton<GameValues>.Instance.OnNet)
            {
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 7);
            }
            else
            {
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 7);
            }
            return;
        }

        // Starting the video does not revive; the revive happens in OnVideoAdComplete. The return
        // value is only logged, and code 2 is reported either way.
        bool loginRet = Singleton<AdsManager>.Instance.showLoginVideo(true);
        Debugger.Log("devD : showLoginVideo : " + loginRet);
        if (Singleton<GameValues>.Instance.OnNet)
        {
            InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 2);
        }
        else
        {
            InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 2);
        }
    }
    //视频广告
    public void OnVideoAdComplete()
    {
        // Reports code 3, counts the revive, pops every UI and then calls gotoRelive. Unlike the
        // paid paths, there is no price to recompute.
        if (Singleton<GameValues>.Instance.OnNet)
        {
            InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ONLINE_RELIVE, 3);
        }
        else
        {
            InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 3);
        }

        Singleton<TempNetData>.Instance.addReviveTime();
        Debugger.Log("devD : relive OnVideoAdComplete");
        UIManager.PopAll();
        InfocUtils.ReportRelive(InfocUtils.RELIVE_TYPE.RELIVE_TYPE_VIDEO);
        gotoRelive();
    }
    /// <summary>
    /// Restores play after any successful revive. Online, the limit here is the full ReviveTimeout,
    /// while the click handlers cut off 30 seconds earlier: with ReviveTimeout 60, a revive started
    /// at 25 seconds and finishing at 50 succeeds, but one finishing at 65 ends the game.
    /// </summary>
    private void gotoRelive()
    {
        if (Singleton<GameValues>.Instance.OnNet)
        {
            long nDateTicks = System.DateTime.Now.Ticks;
            long nSecond = nDateTicks / System.TimeSpan.TicksPerSecond;
            if (nSecond - m_nShowRevivePanelTime > Singleton<TempNetData>.Instance.ReviveTimeout)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("tips_watch_video_overtime"), new Vector3(0, Screen.height / 10f * 2f, 0), false);
                
                getFinalScore();
                UIManager.PopUI();
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                return;
            }
            // An online revive also needs the network at this moment; without it the game ends
            // after the score is saved.
            if ( !DeviceHelper.isNetworkReady() )
            {
                getFinalScore();
                UIManager.PopUI();
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                return;
            }
        }

        // Re-enables the joysticks that the not-enough-currency prompts disabled; each is checked
        // for existence first.
        if (Singleton<GameValues>.Instance.moveJoy)
        {
            Singleton<GameValues>.Instance.moveJoy.GetComponent<EasyJoystick>().enabled = true;
        }
        if (Singleton<GameValues>.Instance.arrowJoy)
        {
            Singleton<GameValues>.Instance.arrowJoy.GetComponent<EasyJoystick>().enabled = true;
        }
        if (Singleton<GameValues>.Instance.OnNet)
        {
            long nDateTicks = System.DateTime.Now.Ticks;
            long nSecond = nDateTicks / System.TimeSpan.TicksPerSecond;

            // Online, the revive time is recorded in seconds, and the dead state is ended through
            // the baby and enemy managers and the UITimeController flag.
            Singleton<TempNetData>.Instance.OnlineReliveSecTime = nSecond;
            Singleton<BabyManager>.Instance.clear();
            Singleton<EnemyManager>.Instance.isShowingMachine = false;
            GameLogic.UITimeController.isDeadTimeEnd = true;
        }
        else
        {
            // Offline, a new player object is created and placed at the saved x and z with y fixed
            // at 1. Its learned skills, score and scale are then restored from TempNetData.
            GameObject player = Singleton<GameValues>.Instance.createPlayer(true);
            if (player != null)
            {
                player.transform.position = new Vector3(Singleton<TempNetData>.Instance.m_offLinePlayerPos.x, 1, Singleton<TempNetData>.Instance.m_offLinePlayerPos.z);
            }
            Singleton<GameValues>.Instance.m_playerEvent.isRelieve = true;
            // Each learned skill is switched back on in list order with ELearnSkillType.eLevel.
            for (int i = 0; i < Singleton<TempNetData>.Instance.m_listLearnedSkills.Count; i++)
            {
                Singleton<GameValues>.Instance.m_skillController.switchSkillType(Singleton<TempNetData>.Instance.m_listLearnedSkills[i], ELearnSkillType.eLevel, false);
            }
            Singleton<GameValues>.Instance.m_skillController.totalCount = Singleton<TempNetData>.Instance.m_nOffLineScore;
            Singleton<SkillManager>.Instance.showSkill();
            Singleton<GameValues>.Instance.player.GetComponent<PlayerEvent>().setPlayerScale(Singleton<TempNetData>.Instance.m_fPlayerScale);
        }
    }

    /// <summary>
    /// Takes a boxed int in tenths, like the field. The unboxing cast throws InvalidCastException
    /// for any other type, including a boxed long, and NullReferenceException for null.
    /// </summary>
    public void setCountDownTime (object param)
    {
        m_nCountDownTime = (int)param;
    }
}

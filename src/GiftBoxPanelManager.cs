/*
 * Runs the post-match chest panel: it opens a reward chest, computes a coin reward capped by a
 * daily maximum, and can raise that reward through a rewarded video. Start caches child objects,
 * fills the best-score header for the current mode, sets a numeric game type for analytics, and
 * schedules OpenGiftBox half a second later. OpenGiftBox uses isRequestGift as a re-entry guard,
 * checks the network and the daily chest count, plays the open animation and shows the reward with
 * either a get-reward or a video button. OnVideoAdComplete multiplies finalReward. Closing passes
 * finalReward to BattleManager.RealBattleEnd before popping the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GiftBoxPanelManager : MonoBehaviour
{

    GameObject mCommonBox; //普通宝箱
    GameObject mMvpBox;

    /// <summary>
    /// Created when the component is constructed; Start clears its failure state, and OnVedioClick
    /// records clicks and failures on it.
    /// </summary>
    GzAdEventSta adEvent = GzAdEventSta.Instance();
    /// <summary>
    /// Although public, Start overwrites this with the Button_Play child found under boxContainer.
    /// </summary>
    public GameObject mVedioBtn;
    private GameObject coin1;
    private GameObject coin2;

    private GameObject gem1;
    private GameObject gem2;

    private GameObject fx_open;
    private GameObject coin_num;
    private GameObject gem_num;

    UILabel coinText;
    UILabel diamondText;
    UILabel labelMaxScore = null;
    UILabel maxScoreTips1 = null;
    UILabel maxScoreTips2 = null;
    UISprite titlebgRight = null;
    UISprite titlebgLeft = null;

    private GameObject closeButton;
    private GameObject boxContainer;

    private GameObject bestScore;
    private UILabel PlayLabel = null;

    public UIButton m_btnGetReward = null;
    public UILabel m_labelGetReward = null;


    /// <summary>
    /// Set only in 5v5 mode by init5v5; PlayGiftBoxAnim uses it to choose which box plays its open
    /// animation.
    /// </summary>
    bool mIsMvp;                        //是否是mvp
    /// <summary>
    /// Once true, showCoinGiftNum and showDiamondGiftNum play the "jiangli2" animation instead of
    /// "jiangli1".
    /// </summary>
    bool isVideoGift = false;           //视频翻倍已经领取
    /// <summary>
    /// OpenGiftBox returns early while this is true. OnVideoAdComplete also sets it, so a later
    /// OpenGiftBox call does nothing.
    /// </summary>
    bool isRequestGift = false;         //领取宝箱中

    /// <summary>
    /// Battle royale maps to 9. Other modes leave it at 0. It is sent as a string with the chest
    /// click analytics events.
    /// </summary>
    int mGameType = 0;    //1 单机 2 5v5匹配
    /// <summary>
    /// OpenGiftBox sets this, OnVideoAdComplete replaces it with the multiplied amount, and
    /// OnCloseClick hands it to RealBattleEnd. It stays 0 if the panel closes before a reward is
    /// computed.
    /// </summary>
    int finalReward; //服务器获取金币总数
    bool isVideoCurrent = false;//不关闭界面

    #region MyRegion
    static BattleManager.BattleResultCallback resultCallback;


    #endregion

    void Start()
    {
        // The banner shown here is destroyed in OnCloseClick.
        Singleton<AdsManager>.Instance.ShowBannerAd();
        adEvent.clearFail();
        isRequestGift = false;

        boxContainer = transform.FindChild("boxContainer").gameObject;
        closeButton = transform.FindChild("returnContainer").FindChild("Return").gameObject;

        // Both the close button and the get-reward button end the battle through OnCloseClick, so
        // either one settles finalReward the same way.
        UIEventListener.Get(closeButton).onClick = OnCloseClick;
        if (m_btnGetReward != null)
        {
            UIEventListener.Get(m_btnGetReward.gameObject).onClick = OnCloseClick;
        }


        mCommonBox = this.boxContainer.transform.FindChild("box").FindChild("box1").gameObject;
        mMvpBox = this.boxContainer.transform.FindChild("box").FindChild("box2").gameObject;

        mVedioBtn = boxContainer.transform.FindChild("scaleContainer/Button_Play").gameObject;
        if (mVedioBtn != null)
        {
            PlayLabel = mVedioBtn.transform.FindChild("PlayLabel").GetComponent<UILabel>();
        }
        //有宝箱或者已达获取上限的情况 不显示双倍按钮
        this.PlayLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("firstpay_dubble_reward");
        // Hides the video button on the CN channel when no video ad is needed and ads are masked.
        // ShowVideoButton checks the same condition again later.
        if (mVedioBtn != null)
        {
            if (UmengUtils.m_channel == ChannelType.CN && !GzAdManager.IsNeedShowVedioAdCN() && GzAdManager.MaskAds())
            {
                mVedioBtn.SetActive(false);
            }
        }

        coin1 = this.boxContainer.transform.FindChild("coin1").gameObject;
        coin2 = this.boxContainer.transform.FindChild("coin2").gameObject;

        gem1 = this.boxContainer.transform.FindChild("gem1").gameObject;
        gem2 = this.boxContainer.transform.FindChild("gem2").gameObject;

        fx_open = this.boxContainer.transform.FindChild("fx_open").gameObject;
        coin_num = this.boxContainer.transform.FindChild("coin_num").gameObject;
        coinText = coin_num.transform.FindChild("Number").GetComponent<UILabel>();

        gem_num = this.boxContainer.transform.FindChild("gem_num").gameObject;
        diamondText = gem_num.transform.FindChild("Number").GetComponent<UILabel>();

        bestScore = boxContainer.transform.Find("scaleContainer/BestScore").gameObject;
        //获取当前玩家的最高分数
        labelMaxScore = boxContainer.transform.Find("scaleContainer/BestScore/score_Label").GetComponent<UILabel>();
        // Integer division truncates the stored score. For example, 900 online with onNetTimes 3
        // gives 300, and getArenaTimes 2 then gives 150.
        int maxscorenow = Singleton<UserDataManager>.Instance.getFinalScore();
        if (Singleton<GameValues>.Instance.OnNet)
        {
            maxscorenow = maxscorenow / Singleton<AgeManager>.Instance.onNetTimes;
        }

        maxscorenow = maxscorenow / Singleton<AgeManager>.Instance.getArenaTimes();

        labelMaxScore.text = maxscorenow.ToString();

        maxScoreTips1 = boxContainer.transform.Find("scaleContainer/BestScore/title_Label").GetComponent<UILabel>();
        maxScoreTips2 = boxContainer.transform.Find("scaleContainer/BestScore/info_Label").GetComponent<UILabel>();

        titlebgRight = bestScore.transform.FindChild("title_bg").GetComponent<UISprite>();
        titlebgLeft = bestScore.transform.FindChild("title_bg (1)").GetComponent<UISprite>();

        // For a lucky chest, recolors both title backgrounds green, enlarges the title label and
        // moves it right, shows the super-luck text and hides the score number.
        if (Singleton<GameOverGiftManager>.Instance.isRandomProbability)
        {
            if (bestScore)
            {
                if (titlebgRight)
                    titlebgRight.color = new Color(97.0f / 255.0f, 169.0f / 255.0f, 81.0f / 255.0f, 1f);
                if (titlebgLeft)
                    titlebgLeft.color = new Color(97.0f / 255.0f, 169.0f / 255.0f, 81.0f / 255.0f, 1f);
            }
            if (maxScoreTips1)
            {
                maxScoreTips1.fontSize = 40;
                // Only x changes, moving the label 67 units right while y and z are kept.
                maxScoreTips1.transform.localPosition = new Vector3(maxScoreTips1.transform.localPosition.x + 67.0f, maxScoreTips1.transform.localPosition.y, maxScoreTips1.transform.localPosition.z);
                //////////跑马灯
                maxScoreTips1.width = 280;
                maxScoreTips1.height = 60;
                string tempstring = Singleton<LanguageManager>.Instance.getLanguageByTID("open_chest_super_luck");
                Debugger.Log("---------------------------->txt:    " + tempstring);
                maxScoreTips1.text = tempstring;
            }
            if (labelMaxScore)
                labelMaxScore.gameObject.SetActive(false);
            // Clears the flag here so the lucky layout applies only to this showing of the panel.
            Singleton<GameOverGiftManager>.Instance.isRandomProbability = false;
            maxScoreTips2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("best_score_chest_desc");
        }
        else
        {
            maxScoreTips1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("best_score_today");
            maxScoreTips2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("best_score_chest_desc");
        }

        // Runs after the header is set up; in 5v5 it swaps the common box for the MVP box when the
        // player is MVP.
        init5v5();

        // Battle royale replaces the score with the escape rank. A rank of 3 or better turns the
        // title backgrounds blue, so rank 2 is blue and rank 4 is green.
        if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
        {
            maxScoreTips1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Top");
            labelMaxScore.text = Singleton<TempNetData>.Instance.EscapeRank.ToString();

            if (titlebgRight)
                titlebgRight.color = (Singleton<TempNetData>.Instance.EscapeRank <= 3) ? new Color(56.0f / 255.0f, 173.0f / 255.0f, 1f) : new Color(97.0f / 255.0f, 169.0f / 255.0f, 81.0f / 255.0f, 1f);
            if (titlebgLeft)
                titlebgLeft.color = (Singleton<TempNetData>.Instance.EscapeRank <= 3) ? new Color(56.0f / 255.0f, 173.0f / 255.0f, 1f) : new Color(97.0f / 255.0f, 169.0f / 255.0f, 81.0f / 255.0f, 1f);
        }

        if (GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimited || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedNew
         || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew)
        {
            mGameType = 1;
        }
        else if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
        {
            mGameType = 2;
        }
        else if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
        {
            mGameType = 9;
        }
        // Reset here; OnVideoAdComplete sets it to true and the OnCloseClick callback clears it
        // again.
        Singleton<BattleManager>.Instance.watchTheVideo = false;

        // Invoke finds the method by its string name, so renaming OpenGiftBox means this string
        // must change too.
        Invoke("OpenGiftBox", 0.5f);
        // SkillManager is cleared here and again at the start of OpenGiftBox.
        Singleton<SkillManager>.Instance.clear();
    }

    void Update()
    {

    }

    /// <summary>
    /// Only 5v5 mode reads the MVP result. Otherwise mIsMvp stays false and the common box is used.
    /// </summary>
    void init5v5()
    {
        if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
        {
            mIsMvp = Singleton<GameOverGiftManager>.Instance.is5V5Mvp();
            if (mIsMvp)
            {
                mCommonBox.SetActive(false);
                mMvpBox.SetActive(true);
            }
        }
    }
    //显示视频按钮
    void ShowVideoButton()
    {
        // On the CN channel with ads masked, this returns before the click handler is attached and
        // before any exposure or ready report is sent.
        if (UmengUtils.m_channel == ChannelType.CN && !GzAdManager.IsNeedShowVedioAdCN() && GzAdManager.MaskAds())
        {
            mVedioBtn.SetActive(false);
            return;
        }


        if (mVedioBtn == null)
        {
            mVedioBtn = transform.FindChild("boxContainer/scaleContainer/Button_Play").gameObject;
        }
        // Assigning onClick replaces any earlier handler, so repeated calls do not stack handlers.
        UIEventListener.Get(mVedioBtn).onClick = OnVedioClick;

        //视频每天观看次数 0 ，用完了就隐藏按钮
        if (Singleton<NativeDataManager>.Instance.GetGiftBoxCountsVideoDay() <= 0)
        {
            mVedioBtn.SetActive(false);
        }
        else
        {
            // The exposure event goes to one ad scene: 5v5, battle royale, other online modes, or
            // the offline chest.
            mVedioBtn.SetActive(true);
            if (Singleton<GameValues>.Instance.OnNet)
            {
                if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_5V5_VIDEO, CWHelper.AdsStatisticsType.HASEXPOSURE);//广告是否曝光
                else if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ROYALE_RESULT_DOUBLE, CWHelper.AdsStatisticsType.HASEXPOSURE);//广告是否曝光
                else
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_ONLINE_VIDEO, CWHelper.AdsStatisticsType.HASEXPOSURE);//广告是否曝光
            }
            else
            {
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_OFFLINE_VIDEO, CWHelper.AdsStatisticsType.HASEXPOSURE);//广告是否曝光
            }
        }

        if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
        {
            // 5v5 hides the best-score block whether or not the video button shows.
            bestScore.SetActive(false);
        }
        // READYSHOW is reported whenever a video ad is loadable, even when the daily video count
        // has already hidden the button.
        if (Singleton<AdsManager>.Instance.loginVideoIsCanShow())
        {
            if (Singleton<GameValues>.Instance.OnNet)
            {
                if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_5V5_VIDEO, CWHelper.AdsStatisticsType.READYSHOW);//广告是否展示
                else if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ROYALE_RESULT_DOUBLE, CWHelper.AdsStatisticsType.READYSHOW);//广告是否展示
                else
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_ONLINE_VIDEO, CWHelper.AdsStatisticsType.READYSHOW);//广告是否展示
            }
            else
            {
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_OFFLINE_VIDEO, CWHelper.AdsStatisticsType.READYSHOW);//广告是否展示
            }
        }

        if (mVedioBtn != null)
        {
            // Shows the multiplier, so a videoGetCoinMultiple of 3 displays "X3".
            Transform number = mVedioBtn.transform.Find("PlayLabel/shuangbei");
            if (number != null && number.GetComponent<UILabel>() != null)
            {
                number.GetComponent<UILabel>().text = "X" + Singleton<UserDataManager>.Instance.videoGetCoinMultiple;
            }
        }
    }
    //关闭宝箱面板
    void OnCloseClick(GameObject obj)
    {
        // The obj argument is ignored, so callers pass null. The loading overlay stays until
        // RealBattleEnd invokes the callback, which clears the video flag, hides loading and pops
        // this panel.
        UIManager.showLoading(true);
        Singleton<AdsManager>.Instance.DestroyBannerAd();
        Singleton<BattleManager>.Instance.RealBattleEnd(finalReward, () =>
        {
            Singleton<BattleManager>.Instance.watchTheVideo = false;
            UIManager.showLoading(false);
            UIManager.PopUI();
        });
    }
    //开始打开宝箱
    void OpenGiftBox()
    {
        // Runs from the delayed Invoke in Start. Only the first call proceeds, because
        // isRequestGift is set before any work.
        Singleton<SkillManager>.Instance.clear();
        if (isRequestGift)
        {
            return;
        }
        isRequestGift = true;
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_CHEST_REWARD_SINGLE, mGameType.ToString());
        //网络错误 不能领取奖励 直接返回
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // With no network, this resets the guard, hides the video button, shows a tip and
            // closes through OnCloseClick while finalReward is still 0.
            Debugger.Log("dev  OnGiftBoxClick  NotReachable");
            isRequestGift = false;
            closeButton.SetActive(true);
            mVedioBtn.SetActive(false);
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10.0f * 2, 0), false);
            OnCloseClick(null);
            return;
        }

        //达到领取奖励上限
        if (Singleton<NativeDataManager>.Instance.GetGiftBoxCountsDay() <= 0)
        {
            // At the daily chest limit it returns with isRequestGift still true. The player must
            // press the now-visible close button, which ends the battle with finalReward 0.
            string tips = Singleton<LanguageManager>.Instance.getLanguageByTID("open_chest_limit_time");
            Singleton<TipsManager>.Instance.showTipOnce(tips, new Vector3(0, GameConfigs.height / 10.0f * 2, 0), false);

            closeButton.SetActive(true);
            mVedioBtn.SetActive(false);
            return;
        }
        mVedioBtn.SetActive(false);
        bestScore.SetActive(false);
        // Records the chest open with NativeDataManager before the reward is computed.
        Singleton<NativeDataManager>.Instance.SetGiftBoxClick();
        PlayGiftBoxAnim();

        coin1.SetActive(true);

        // The cap applies only when something was already earned today. For example, TodayTotal
        // 900, reward 150 and max 1000 give 1050 ≥ 1000, so finalReward becomes 100. When
        // TodayTotal is 0, no cap applies.
        finalReward = Singleton<BattleManager>.Instance.GetAnyTypeCoinReward();
        if (Singleton<BattleManager>.Instance.TodayTotalReward != 0
            && (Singleton<BattleManager>.Instance.TodayTotalReward + finalReward) >= Singleton<BattleManager>.Instance.RewardMax)
        {
            finalReward = Singleton<BattleManager>.Instance.RewardMax - Singleton<BattleManager>.Instance.TodayTotalReward;
        }
        // Offline during the fourth guide step, the reward is forced to 20 after the cap, so the
        // cap cannot lower it.
        if (!Singleton<GameValues>.Instance.OnNet && Singleton<GuideManager>.Instance.guideStep == eGuideStep.StepFourth)
        {
            finalReward = 20;//非登录时候的宝箱奖励为20金币
        }

        // A zero reward, such as when TodayTotalReward already equals RewardMax, skips the display
        // and closes the panel at once.
        if (finalReward == 0)
        {
            isRequestGift = false;
            closeButton.SetActive(false);
            mVedioBtn.SetActive(false);
            OnCloseClick(null);
            return;
        }

        // isVideoGift is still false here, so the "jiangli1" animation plays.
        showCoinGiftNum(finalReward);
        showGetRewardBtn();
        //视频按钮有逻辑，有时候显示有时候不显示
        ShowVideoButton();
        if (mVedioBtn == null)
        {
            mVedioBtn = transform.FindChild("boxContainer/scaleContainer/Button_Play").gameObject;
        }
        // showGetRewardBtn has just activated the get-reward button; this hides it again when the
        // video button is visible, so only one of the two shows.
        if (mVedioBtn != null)
        {
            m_btnGetReward.gameObject.SetActive(!mVedioBtn.activeSelf);
        }
        // 有视频时候显示关闭
        if (mVedioBtn.activeSelf)
        {
            // When a video is offered, the close button waits 3 seconds; otherwise it appears at
            // once.
            Invoke("ShowCloseButtonLogic", 3f);
        }
        else
        {
            ShowCloseButtonLogic();
        }
    }

    /// <summary>
    /// Plays "open" on whichever box init5v5 left selected and turns on the opening effect.
    /// </summary>
    void PlayGiftBoxAnim()
    {
        if (mIsMvp)
        {
            mMvpBox.GetComponent<Animation>().Play("open");
        }
        else
        {
            mCommonBox.GetComponent<Animation>().Play("open");
        }
        fx_open.SetActive(true);
    }

    void showGetRewardBtn()
    {
        // Does nothing when no button is assigned in the inspector. When one is assigned,
        // m_labelGetReward must be assigned as well.
        if (m_btnGetReward != null)
        {
            m_labelGetReward.text = Singleton<LanguageManager>.Instance.getLanguageByTID("firstpay_get_reward");
            m_btnGetReward.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Opens the result panel that matches the current mode. Modes other than the single-player
    /// variants, 5v5 and battle royale do nothing.
    /// </summary>
    public void onClickRecvReward()
    {
        EModeType eMT = GameLogic.ModeManager.getModeType();
        if (eMT == EModeType.eOneUnlimited || eMT == EModeType.eOneUnlimitedNew
            || eMT == EModeType.eOneUnlimitedRoomNew)
        {
            GoGameOverPanel();
        }
        else if (eMT == EModeType.e5V5Limited)
        {
            GoTeam5v5OverPanel();
        }
        else if (eMT == EModeType.eBattleRoyale)
        {
            GameConfigs.GoBattleRoyaleOverPanel();
        }
    }

    /// <summary>
    /// Writes the amount as text before the animation starts, because ScrollCoinOrDiamondNum later
    /// parses that text back to an int.
    /// </summary>
    void showCoinGiftNum(int count)
    {
        coin_num.SetActive(true);
        coinText.text = count + "";
        if (!isVideoGift)
        {
            coin_num.GetComponent<Animation>().Play("jiangli1");
        }
        else
        {
            coin_num.GetComponent<Animation>().Play("jiangli2");
        }
    }

    /// <summary>
    /// Works like showCoinGiftNum for the gem label, and also schedules ShowVideoButton 0.5 seconds
    /// later.
    /// </summary>
    void showDiamondGiftNum(int count)
    {
        gem_num.SetActive(true);
        diamondText.text = count + "";
        if (!isVideoGift)
        {
            gem_num.GetComponent<Animation>().Play("jiangli1");
        }
        else
        {
            gem_num.GetComponent<Animation>().Play("jiangli2");
        }
        Invoke("ShowVideoButton", 0.5f);
    }

    /// <summary>
    /// 打开 结算面板
    /// </summary>
    void GoGameOverPanel()
    {
        // The guard is cleared before this panel is popped, and then the game-over UI is created
        // and switched to its GameOver view.
        isRequestGift = false;
        UIManager.PopUI();
        UIClass _panel = UIManager.CreateUI(UIType.UI_GameOver);
        if (_panel != null)
        {
            GameOverpanelManager gameOver = _panel.obj.GetComponent<GameOverpanelManager>();
            if (gameOver != null)
            {
                gameOver.switchType(GameConfigs.GameOverType.GameOver);
            }
        }
    }

    void GoTeam5v5OverPanel()
    {
        // Clears the guard and pops this panel before the 5v5 result UI is created.
        isRequestGift = false;
        UIManager.PopUI();
        //如果是达到结束条件后按下3倍奖励按钮  跳出时必须取消时间计时器
        GameLogic.UITimeController.EndTime();
        UIManager.CreateUI(UIType.UI_Team5V5Over);
    }

    //显示关闭按钮  逻辑：
    void ShowCloseButtonLogic()
    {
        // Used both directly and through a delayed Invoke by name from OpenGiftBox.
        closeButton.gameObject.SetActive(true);
    }

    void OnVedioClick(GameObject obj)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_CHEST_REWARD_DOUBLE, mGameType.ToString());
        // Offline, this shows the close button and a tip but leaves the video button visible, so
        // the player can try again.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            closeButton.SetActive(true);
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10.0f * 2, 0), false);
            return;
        }
        // Records the open with NativeDataManager again on a video click, in addition to the call
        // in OpenGiftBox.
        Singleton<NativeDataManager>.Instance.SetGiftBoxClick();
        Debugger.Log("dev OnVedioClick");
        Debug.LogError("点击翻倍");
        adEvent.setClickAdVideo();
        // No loadable ad: the failure is marked, a tip is shown, the close button appears at once
        // and NOADINVENTORY is reported.
        bool avaliable = Singleton<AdsManager>.Instance.loginVideoIsCanShow();
        if (!avaliable)
        {
            adEvent.setIsFail();
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_tips2"), new Vector3(0, GameConfigs.height / 10.0f * 2, 0), false);
            ShowCloseButtonLogic();

            if (Singleton<GameValues>.Instance.OnNet)
            {
                if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_5V5_VIDEO, CWHelper.AdsStatisticsType.NOADINVENTORY);//广告无库存
                else if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ROYALE_RESULT_DOUBLE, CWHelper.AdsStatisticsType.NOADINVENTORY);//广告无库存
                else
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_ONLINE_VIDEO, CWHelper.AdsStatisticsType.NOADINVENTORY);//广告无库存
            }
            else
            {
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_OFFLINE_VIDEO, CWHelper.AdsStatisticsType.NOADINVENTORY);//广告无库存
            }
        }
        else
        {
            // The button and best score hide only if showLoginVideo reports that the ad started,
            // but CLICKSHOW is reported either way.
            bool show = Singleton<AdsManager>.Instance.showLoginVideo(true);
            if (show)
            {
                mVedioBtn.SetActive(false);
                bestScore.SetActive(false);

            }

            Debugger.Log("dev showLoginVideo : " + show);

            if (Singleton<GameValues>.Instance.OnNet)
            {
                if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_5V5_VIDEO, CWHelper.AdsStatisticsType.CLICKSHOW);//广告点击显示
                else if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ROYALE_RESULT_DOUBLE, CWHelper.AdsStatisticsType.CLICKSHOW);//广告点击显示
                else
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_ONLINE_VIDEO, CWHelper.AdsStatisticsType.CLICKSHOW);//广告点击显示
            }
            else
            {
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_OFFLINE_VIDEO, CWHelper.AdsStatisticsType.CLICKSHOW);//广告点击显示
            }
        }
    }

    public void OnVideoAdComplete()
    {
        // Offline, this returns before any state changes, so finalReward and the flags keep their
        // earlier values.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10.0f * 2, 0), false);
            return;
        }
        Debugger.Log("dev gift box OnVideoAdComplete");
        isVideoGift = true;
        // Blocks OpenGiftBox from computing the reward again once the video reward has been
        // granted.
        isRequestGift = true;
        UIManager.showLoading(false);
        Singleton<BattleManager>.Instance.watchTheVideo = true;
        // For example, finalReward 100 with multiple 3 gives 300. The cap here uses > instead of
        // OpenGiftBox's ≥, so TodayTotal 800 and max 1000 give 1100 > 1000 and temp becomes 200.
        int temp = finalReward * Singleton<UserDataManager>.Instance.videoGetCoinMultiple;


        if ((Singleton<BattleManager>.Instance.TodayTotalReward != 0)
            && (Singleton<BattleManager>.Instance.TodayTotalReward + temp > Singleton<BattleManager>.Instance.RewardMax))
        {
            temp = Singleton<BattleManager>.Instance.RewardMax - Singleton<BattleManager>.Instance.TodayTotalReward;
        }

        // The label counts up only by the extra amount (200 − 100 = 100 in the example), because
        // it already shows finalReward. finalReward is updated afterwards, and the coroutine never
        // reads it.
        StartCoroutine(ScrollCoinOrDiamondNum(temp - finalReward, true));
        finalReward = temp;
        if (Singleton<GameValues>.Instance.OnNet)
        {
            if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_5V5_VIDEO, CWHelper.AdsStatisticsType.PLAYOVER);//广告播放完成
            else if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_ROYALE_RESULT_DOUBLE, CWHelper.AdsStatisticsType.PLAYOVER);//广告播放完成
            else
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_ONLINE_VIDEO, CWHelper.AdsStatisticsType.PLAYOVER);//广告播放完成
        }
        else
        {
            InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_GIFTBOX_OFFLINE_VIDEO, CWHelper.AdsStatisticsType.PLAYOVER);//广告播放完成
        }
    }

    /// <summary>
    /// Adds count to the chosen label 3 per frame, with a smaller last step. For count 10 the steps
    /// are 3, 3, 3 and then 1, since count goes to −2 and the step becomes −2 + 3. A count of 0 or
    /// less changes nothing.
    /// </summary>
    IEnumerator ScrollCoinOrDiamondNum(int count, bool isCoin)
    {
        while (count > 0)
        {
            int stepNum = 3;
            count -= stepNum;
            if (count < 0)
            {

                stepNum = count + stepNum;
            }
            if (isCoin)
            {
                int currentNum = int.Parse(coinText.text);
                coinText.text = (currentNum + stepNum).ToString();
            }
            else
            {
                int currentNum = int.Parse(diamondText.text);
                diamondText.text = (currentNum + stepNum).ToString();
            }
            // Yielding 0 waits one frame, so the number visibly ticks upward.
            yield return 0;
        }
    }


    /// <summary>
    /// Static and needs no panel instance. It asks the mode's result controller for the score it
    /// can award. eOneUnlimited and any mode not listed return 0.
    /// </summary>
    public static int getActiveScore()
    {
        int activescore = 0;
        EModeType eMT = GameLogic.ModeManager.getModeType();
        switch (eMT)
        {
            case EModeType.eOneLimited:
                activescore = UIRoomOverController.getCanGetScore();
                break;
            case EModeType.eBattleRoyale:
                activescore = UIBattleRoyaleOverPanel.getCanGetScore();
                break;
            case EModeType.e5V5Limited:
                activescore = UITeam5V5OverController.getCanGetScore();
                break;
            case EModeType.eOneUnlimited:
                break;
        }
        return activescore;
    }
}

/*
 * Fills the result screen after a qualifying match. Start subscribes to the touch event (OnDestroy
 * removes it) and reports game over through FentaRel. Callers fill the screen with RefreshPanel
 * (result, kills, score change, money), RefreshSegment (rank from the new score),
 * RefreshPlayerIcon, RefreshMoreGame and RefreshGlodLimit. The reward-info tip opens from either
 * info button and closes on the next touch event. The back button clears battle state and returns
 * to the start UI.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Qualifying;
using UnityEngine;

public class QualifyingOverPanelComponent : MonoBehaviour
{
    [SerializeField]
    [Tooltip("标题")]
    private UILabel _title;
    [SerializeField]
    [Tooltip("玩家Icon列表")]
    private List<QualifyingOverPlayerIconComponent> _playerIconList;
    [SerializeField]
    [Tooltip("团队杀敌数")]
    private UILabel _teamKilledNumber;
    [Tooltip("我的杀敌数")]
    [SerializeField]
    private UILabel _myKilledNumber;
    [SerializeField]
    [Tooltip("积分变化")]
    private UILabel _sorceChange;
    [SerializeField]
    [Tooltip("积分")]
    private UILabel _sorce;
    [Tooltip("金币")]
    [SerializeField]
    private UILabel _money;
    [Tooltip("段位图标")]
    [SerializeField]
    private UISprite _segmentIcon;
    [SerializeField]
    [Tooltip("积分进度条")]
    private UISprite _sorceProgressBar;
    [SerializeField]
    [Tooltip("段位")]
    private UILabel _segment;
    /// <summary>
    /// Optional: RefreshMoreGame does nothing when this is unassigned.
    /// </summary>
    [SerializeField]
    [Tooltip("段位")]
    private MoreGameComponent _moreGameComponent;
    [SerializeField]
    [Tooltip("金币节点")]
    private GameObject _goldNode;
    [SerializeField]
    [Tooltip("宝石节点")]
    private GameObject _DiamondNode;
    [SerializeField]
    [Tooltip("返回首页节点")]
    private GameObject _backNode;
    [SerializeField]
    [Tooltip("再来一局")]
    private GameObject _againNode;
    [SerializeField]
    [Tooltip("奖励信息按钮节点")]
    private GameObject _rewardInfoButtonNode;
    [SerializeField]
    [Tooltip("最大奖励信息按钮节点")]
    private GameObject _rewardMaxInfoButtonNode;
    [Tooltip("奖励信息")]
    [SerializeField]
    private GameObject _rewardInfoNode;
    [Tooltip("段位特效")]
    [SerializeField]
    private GameObject _segmentParticle;
    [Tooltip("分数变化节点")]
    [SerializeField]
    private GameObject _scoreChangeNode;
    [SerializeField]
    [Tooltip("段位节点")]
    private GameObject _segmentNode;
    [Tooltip("loading节点")]
    [SerializeField]
    private GameObject _loadingNode;
    [Tooltip("金币信息节点")]
    [SerializeField]
    private GameObject _glodInfoNode;
    [Tooltip("最大金币信息节点")]
    [SerializeField]
    private GameObject _glodMaxInfoNode;

    [SerializeField]
    [Tooltip("当前金币")]
    private UILabel _curLable;
    [Tooltip("最大金币")]
    [SerializeField]
    private UILabel _maxLabel;
    #region  私有变量

    /// <summary>
    /// Set only through SetVisibleTips, so it always matches whether _rewardInfoNode is active.
    /// </summary>
    private bool _isShowTips;
    #endregion

    private void Start()
    {
        EventDispatcher.instance.AddEventListener(EventNameList.eEventOnTouch, OnTouch);
        FentaRel.eventOfGameOver();
    }

    private void OnDestroy()
    {
        // Removes the listener added in Start, so the dispatcher keeps no reference to a destroyed
        // panel.
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventOnTouch, OnTouch);
    }

    private void OnTouch(object data)
    {
        if (_isShowTips)
        {
            SetVisibleTips(false);
        }
    }

    public void OnClickBackHome()
    {
        // Clears rank views and battle rewards before PopAll and CreateUI replace the screen, then
        // resets the qualifying client status to NONE.
        Singleton<RankManager>.Instance.clearAllView();
        Singleton<BattleManager>.Instance.resetReward();
        Singleton<AudioManager>.Instance.playButton();
        UIManager.PopAll();
        UIManager.CreateUI(UIType.UI_Start);
        Singleton<AdsManager>.Instance.showOpenScreenAds(2);
        Singleton<QualifyingDataManager>.Instance.CurClientStatus = QualifyingClientStatus.NONE;
    }

    public void OnClickRewardInfo()
    {
        SetVisibleTips(true);
    }

    public void OnClickRewardMaxInfo()
    {
        SetVisibleTips(true);
    }

    public void RefreshPanel(bool isLoading, bool isWin, int teamKilledNumber, int myKilledNumber, int sorceChange, int money)
    {
        // While loading, the score and segment nodes keep their scene state. Nothing here hides
        // them again, so once shown they stay shown.
        if (!isLoading)
        {
            _scoreChangeNode.SetActive(true);
            _segmentNode.SetActive(true);
            _loadingNode.SetActive(false);
        }
        _title.text = isWin ? "WIN" : "LOSE";
        _teamKilledNumber.text = teamKilledNumber.ToString();
        _myKilledNumber.text = myKilledNumber.ToString();
        _sorceChange.text = sorceChange.ToString();
        _money.text = money.ToString();
    }

    public void RefreshSegment(int newScore)
    {
        // A score of zero or less leaves the whole segment display as it was.
        if (newScore <= 0)
        {
            return;
        }
        var netQualifyingRankData = Singleton<QualifyingDataManager>.Instance.GetSegment(newScore);
        _sorce.text = newScore.ToString();
        _segmentIcon.spriteName = QualifyingConfig.GetSegmentIconName(netQualifyingRankData.segment);
        _segment.text = Singleton<LanguageManager>.Instance.getLanguageByTID(QualifyingConfig.GetSegmentTid(netQualifyingRankData.segment)) + netQualifyingRankData.index;
        // The fill rate comes from GetScoreRate for the segment that holds newScore.
        _sorceProgressBar.fillAmount = Singleton<QualifyingDataManager>.Instance.GetScoreRate(netQualifyingRankData);
        _sorceProgressBar.color = QualifyingConfig.GetSorceProgressBarColor(netQualifyingRankData.segment);

        // With no stored earlier score there is nothing to compare, so the rank-up particle stays
        // off.
        if (Singleton<UserDataManager>.Instance.QualifyingScore <= 0)
        {
            return;
        }

        var myOldSegment = Singleton<QualifyingDataManager>.Instance.GetSegment(Singleton<UserDataManager>.Instance.QualifyingScore);
        // Only a higher segment counts; a move between indexes in the same segment shows no
        // particle. This works only while QualifyingScore still holds the score from before the
        // match.
        if (netQualifyingRankData.segment > myOldSegment.segment)
        {
            _segmentParticle.SetActive(true);
        }
    }

    public void RefreshMoreGame()
    {
        if (_moreGameComponent == null)
        {
            return;
        }

        string json = DeviceHelper.getResultInnerCardData();
        // A null JSON result is logged through DebugLog, which prints only when QualifyingNetLog
        // is defined.
        if (json == null)
        {
            QualifyingNetManager.Instance.DebugLog("RefreshMoreGame", "getResultInnerCardData is null");
            return;
        }
        innerPushGameData innerPushGameData_ = JsonMapper.ToObject<innerPushGameData>(json);
        if (innerPushGameData_ == null)
        {
            return;
        }
        // If the promoted app is already installed, the card is never activated.
        if ((DeviceHelper.isAppExsit(innerPushGameData_.pkg_name)) || DeviceHelper.isApplicationExsit(innerPushGameData_.getJsonString()))
        {
            return;
        }
        // The component is activated before Refresh, because Unity cannot start its image
        // coroutine on an inactive object.
        _moreGameComponent.gameObject.SetActive(true);
        _moreGameComponent.Refresh(innerPushGameData_);
    }

    public void RefreshPlayerIcon(List<ScoreData> myScoreDataLists)
    {
        // Moves the local player's entry to index 0. Example: [A, B, Me, C] matches at i = 2 and
        // becomes [Me, B, A, C]. An entry already at 0 is not moved.
        for (int i = 1; i < myScoreDataLists.Count; i++)
        {
            if (myScoreDataLists[i].eid == Singleton<TempNetData>.Instance.entityId)
            {
                ScoreData temp = myScoreDataLists[0];
                myScoreDataLists[0] = myScoreDataLists[i];
                myScoreDataLists[i] = temp;
            }
        }

        var skinIdSkinItemConfigDic = new Dictionary<int, SkinItemConfig>();
        var skinConfigItemlist = Singleton<ConditionManager>.Instance.getSkinConfigItem();
        for (int i = 0; i < skinConfigItemlist.Count; i++)
        {
            // Dictionary.Add throws if two skin configs share an id.
            skinIdSkinItemConfigDic.Add(skinConfigItemlist[i].id, skinConfigItemlist[i]);
        }


        for (int i = 0; i < myScoreDataLists.Count; i++)
        {
            var netScoreData = myScoreDataLists[i];
            // Entries beyond the number of icon slots are not shown.
            if (i >= _playerIconList.Count)
            {
                break;
            }
            var playerIcon = _playerIconList[i];
            SkinItemConfig skinItemConfig;
            // If the icon id matches no skin config, that slot keeps its earlier content.
            if (skinIdSkinItemConfigDic.TryGetValue(netScoreData.icon, out skinItemConfig))
            {
                playerIcon.Refresh(Utils.GetHeroIconName(skinItemConfig.skinId), netScoreData.name, netScoreData.killed);
            }
        }
    }

    public void RefreshGlodLimit()
    {
        // The labels are set inside the callback, after the limit check answers. Example: a total
        // of 120 and a max of 500 show as "120" and "/500".
        Singleton<GameOverGiftManager>.Instance.requestIfOverLimit(
            isOverLimit =>
            {
                _glodInfoNode.SetActive(!isOverLimit);
                _glodMaxInfoNode.SetActive(isOverLimit);
                _curLable.text = Singleton<BattleManager>.Instance.TodayTotalReward.ToString();
                _maxLabel.text = "/" + Singleton<BattleManager>.Instance.RewardMax.ToString();
            });
    }

    private void SetVisibleTips(bool isVisible)
    {
        _isShowTips = isVisible;
        _rewardInfoNode.SetActive(isVisible);
    }
}

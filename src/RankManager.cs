/*
 * Defines the ranking entry types and a singleton that owns the ranking panel for the current
 * match. initView clears the cache and any earlier panel, picks a prefab by online state and mode,
 * places it under the UI root and initialises its manager. onUpdate forwards each refresh to that
 * manager using the same mode tests, and MeItem returns that manager's local player entry.
 * clearAllView nulls each panel field after removing its panel.
 */
using UnityEngine;

/// <summary>
/// Pairs a scene object with a display name, score and entity id.
/// </summary>
public class ScoreClass
{
    public GameObject obj;
    public string name;
    public int score;
    public long eid;      //实体id，唯一标示
}

/// <summary>
/// One ranking row. Because it is a class, the panel managers copy fields into their own instances,
/// and MeItem returns a live instance that later updates overwrite.
/// </summary>
public class ScoreData
{
    public long eid;      //实体id，唯一标示
    public int score;
    public int killed;
    /// <summary>
    /// 击杀野怪数
    /// </summary>
    public int killMonsterNum;
    /// <summary>
    /// An entry never filled from the cache keeps rank 100, so LimitedManager's ranked view shows
    /// 100 for the local player until they appear in the list.
    /// </summary>
    public int rank = 100;
    public string name = string.Empty;
    public int icon = 1;
}

/// <summary>
/// 排行榜管理类
/// </summary>
public class RankManager : Singleton<RankManager>
{
    /// <summary>
    /// There is one field per panel kind, and each initView call creates at most one of these
    /// panels.
    /// </summary>
    SingleRanking _singleRanking = null;
    LimitedManager _limitedManager = null;
    Rank5V5Manager _rank5V5Manager = null;
    MonsterRankManager _monsterRankManager = null;
    RoyaleRankManager _royaleRankManager = null;
    QualifyingRankPanelComponent _qualifyingRankPanelComponent = null;

    void Start()
    {
    }

    public Rank5V5Manager getRank5V5Manager()
    {
        return _rank5V5Manager;
    }
    #region 初始化
    /// <summary>
    /// Removing old panels first means a second call replaces the panel rather than adding another.
    /// </summary>
    public void initView()
    {
        removeRankingListView();

        GameObject rankObject = null;

        EModeType currentModeType = GameLogic.ModeManager.getModeType();

        // Offline play uses SingleRanking whatever the mode. Prefabs in this chain are created at
        // the origin with no parent and are attached to the UI root by the final else below.
        if (!GameValues.Instance.OnNet || currentModeType == EModeType.eOneUnlimited || currentModeType == EModeType.eTeamLimited)
        {
            GameObject go = Singleton<ResourcesManager>.Instance.getObject("UIPanels/BattleRankingList/rank");
            rankObject = Instantiate(go, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
            _singleRanking = rankObject.GetComponent<SingleRanking>();
            _singleRanking.initView();
        }
        else if (currentModeType == EModeType.eOneLimited)
        {
            GameObject go = Singleton<ResourcesManager>.Instance.getObject("UIPanels/BattleRankingList/rankTimer");
            rankObject = Instantiate(go, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
            _limitedManager = rankObject.GetComponent<LimitedManager>();
            _limitedManager.initView();
        }
        else if (currentModeType == EModeType.e5V5Limited)
        {
            GameObject go = Singleton<ResourcesManager>.Instance.getObject("UIPanels/BattleRankingList/rank5v5");
            rankObject = NGUITools.AddChild(GameValues.Instance.UIRoot, go);
            // The manager is on a child named rank5v5 of the added object, not on its root.
            _rank5V5Manager = rankObject.transform.Find("rank5v5").GetComponent<Rank5V5Manager>();
            _rank5V5Manager.initView();
        }
        else if (currentModeType == EModeType.eQualifying)  // 排位赛
        {
            // No initView call is made for this panel.
            if(_qualifyingRankPanelComponent == null)
            {
                GameObject go = Singleton<ResourcesManager>.Instance.getObject("UIPanels/BattleRankingList/rank5v5_");
                rankObject = NGUITools.AddChild(GameValues.Instance.UIRoot, go);
                _qualifyingRankPanelComponent = rankObject.GetComponent<QualifyingRankPanelComponent>();
            }
        }

        // This chain is separate from the one above. Its else runs offline and for every online mode
        // except the two new-unlimited modes and battle royale, and reparents rankObject. rankObject is null when
        // no panel was created, including the qualifying case above.
        if (GameValues.Instance.OnNet && (currentModeType == EModeType.eOneUnlimitedNew || currentModeType == EModeType.eOneUnlimitedRoomNew))
        {
            GameObject go = Singleton<ResourcesManager>.Instance.getObject("UIPanels/BattleRankingList/rankExpandMap");
            rankObject = NGUITools.AddChild(GameValues.Instance.UIRoot, go);
            _monsterRankManager = rankObject.GetComponent<MonsterRankManager>();
            _monsterRankManager.initView();
        }
        else if (GameValues.Instance.OnNet && currentModeType == EModeType.eBattleRoyale)
        {
            // 吃鸡模式 刷新留活数量
            GameObject go = Singleton<ResourcesManager>.Instance.getObject("UIPanels/BattleRankingList/rankBattleRoyale");
            rankObject = NGUITools.AddChild(GameValues.Instance.UIRoot, go);
            _royaleRankManager = rankObject.GetComponent<RoyaleRankManager>();
            // Adds the component when the prefab lacks it, so initView below always has a manager
            // to call.
            if (_royaleRankManager == null)
            {
                _royaleRankManager = rankObject.AddComponent<RoyaleRankManager> ();
            }
            _royaleRankManager.initView();
        }
        else
        {
            rankObject.transform.parent = GameValues.Instance.UIRoot.transform;
        }
    }

    public void removeRankingListView() {
        NetDataCache.Instance.clearRankData();
        clearAllView();
    }

    /// <summary>
    /// Unity's bool test on each field skips panels that are already destroyed. Nulling each field
    /// afterwards makes onUpdate skip that panel until initView creates a new one.
    /// </summary>
    public void clearAllView() {
        if (_singleRanking) {
            _singleRanking.removeView();
            _singleRanking = null;
        }
        if (_limitedManager) {
            _limitedManager.removeView();
            _limitedManager = null;
        }
        if (_rank5V5Manager) {
            _rank5V5Manager.removeView();
            _rank5V5Manager = null;
        }
        if (_monsterRankManager) {
            _monsterRankManager.removeView();
            _monsterRankManager = null;
        }
        if (_royaleRankManager) {
            _royaleRankManager.removeView();
            _royaleRankManager = null;
        }
        if(_qualifyingRankPanelComponent)
       {
            _qualifyingRankPanelComponent.removeView();
            _qualifyingRankPanelComponent = null;
        }
    }
    #endregion

    /// <summary>
    /// Offline, only SingleRanking is refreshed, from local data. Online, the mode picks the panel,
    /// and the call is skipped when that panel doesn't exist.
    /// </summary>
    public void onUpdate() {
        if (!GameValues.Instance.OnNet) {
            if (_singleRanking) {
                _singleRanking.updateScoresOffline();
            }
            return;
        }
        EModeType currentModeType = GameLogic.ModeManager.getModeType();
        if (currentModeType == EModeType.eOneUnlimited || currentModeType == EModeType.eTeamLimited)
        {
            if (_singleRanking) {
                // This panel is given the rank list, whereas LimitedManager and MonsterRankManager
                // fetch it themselves in onRankingUpdate.
                _singleRanking.updateScoresOnline(NetDataCache.Instance.getRankList());
            }
        }
        else if (currentModeType == EModeType.eOneLimited)
        {
            if (_limitedManager)
            {
                _limitedManager.onRankingUpdate();
            }
        }
        else if (currentModeType == EModeType.e5V5Limited)
        {
            if (_rank5V5Manager)
            {
                _rank5V5Manager.update5V5Online();
            }
        }
        else if (currentModeType == EModeType.eOneUnlimitedNew || currentModeType == EModeType.eOneUnlimitedRoomNew)
        {
            if (_monsterRankManager)
            {
                _monsterRankManager.onRankingUpdate();
            }
        }
        else if (currentModeType == EModeType.eBattleRoyale)
        {
            if (_royaleRankManager)
            {
                _royaleRankManager.updateAliveCount();
            }
        }
        else if (currentModeType == EModeType.eQualifying)
        {
            if (_qualifyingRankPanelComponent != null)
            {
                _qualifyingRankPanelComponent.Refresh();
            }
        }
    }

    #region 宝箱奖励

    /// <summary>
    /// Returns a member of the panel that initView made: offline the single panel, whatever the
    /// mode, else whichever panel matches the current mode.
    /// </summary>
    public ScoreData MeItem
    {
        get
        {
            if (!GameValues.Instance.OnNet)
            {
                // No branch checks for null, so initView must have created the panel for the
                // current mode before this is read.
                return _singleRanking.MeItem;
            }
            else if (GameLogic.ModeManager.getModeType() == EModeType.eOneLimited)
            {
                return _limitedManager.MeItem;
            }
            else if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
            {
                return _rank5V5Manager.MeItem;
            }
            else if (GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedNew || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew)
            {
                return _monsterRankManager.MeItem;
            }
            else if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
            {
                return _royaleRankManager.MeItem;
            }
            else if (GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
            {
                return _qualifyingRankPanelComponent.MeItem;
            }
            else
            {
                // Online modes without a branch above, such as eOneUnlimited and eTeamLimited,
                // fall back to the SingleRanking panel.
                return _singleRanking.MeItem;
            }
        }
    }
    #endregion
}

/*
 * Drives the qualifying entry button on the start screen. It shows the player's segment, score and
 * progress from UserDataManager and QualifyingDataManager, and switches between an open state and
 * a countdown based on the shared OpenTime. On click it asks QualifyingNetManager to create a
 * team, and opens the ready panel when the reply arrives. The language listener lives from Start
 * to OnDestroy, while the team and open-time listeners follow OnEnable and OnDisable.
 */
using System.Collections;
using UnityEngine;

public class QualifyingEnterComponent : MonoBehaviour
{
    [Tooltip("段位节点")]
    [SerializeField]
    private GameObject _segmenNode;
    [Tooltip("加载中节点")]
    [SerializeField]
    private GameObject _loadingNode;
    [Tooltip("开启节点")]
    [SerializeField]
    private GameObject _openNode;
    [Tooltip("倒计时节点")]
    [SerializeField]
    private GameObject _timeNode;
    [Tooltip("等待节点")]
    [SerializeField]
    private GameObject _waitNode;

    [Tooltip("倒计时文字")]
    [SerializeField]
    private UILabel _time;
    [Tooltip("段位")]
    [SerializeField]
    private UILabel _segment;
    [Tooltip("分数")]
    [SerializeField]
    private UILabel _score;

    [Tooltip("段位图标")]
    [SerializeField]
    private UISprite _segmentIcon;
    [Tooltip("积分进度条")]
    [SerializeField]
    private UISprite _sorceProgressBar;

    /// <summary>
    /// Held so that a new countdown can stop the running one.
    /// </summary>
    private Coroutine _refreshTimeCoroutine;

    void Start()
    {
        EventDispatcher.instance.AddEventListener(EventNameList.eEventRefreshLanguage, OnRefreshLanguage);
        RefresgSegnent();
        CheckOpenTime(null);
    }

    void OnDestroy()
    {
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventRefreshLanguage, OnRefreshLanguage);
    }

    public void OnClickQualifying()
    {
        // Returns silently unless the start panel exists, has a LoginPanelManager, and
        // CheckInputname passes.
        GameObject startPanel = UIManager.GetUI(UIType.UI_Start);
        if (startPanel == null)
        {
            return;
        }
        LoginPanelManager loginPanel = startPanel.GetComponent<LoginPanelManager>();
        if (loginPanel == null)
        {
            return;
        }
        if (!loginPanel.CheckInputname())
        {
            return;
        }
        QualifyingNetManager.Instance.C2S_CreateTeam();
    }

    void OnEnable()
    {
        QualifyingNetManager.Instance.CreateTeamHandle += S2C_CreateTeamHandle;
        EventDispatcher.instance.AddEventListener(EventNameList.eEventRefreshQualifyingOpenTime, CheckOpenTime);
    }

    void OnDisable()
    {
        QualifyingNetManager.Instance.CreateTeamHandle -= S2C_CreateTeamHandle;
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventRefreshQualifyingOpenTime, CheckOpenTime);
    }

    void RefresgSegnent()
    {
        // A score of 0 is treated as not yet received and shows the loading node instead.
        if (Singleton<UserDataManager>.Instance.QualifyingScore == 0)
        {
            _segmenNode.SetActive(false);
            _loadingNode.SetActive(true);
            return;
        }
        _segmenNode.SetActive(true);
        _loadingNode.SetActive(false);
        // Without parsed rank data the nodes still switch, but the labels keep their old values.
        if (Singleton<QualifyingDataManager>.Instance.StaticRankData == null)
        {
            return;
        }
        int score = Singleton<UserDataManager>.Instance.QualifyingScore;
        Qualifying.QualifyingRankData data = Singleton<QualifyingDataManager>.Instance.GetSegment(score);
        _score.text = score.ToString();
        _segmentIcon.spriteName = Qualifying.QualifyingConfig.GetSegmentIconName(data.segment);
        _sorceProgressBar.fillAmount = Singleton<QualifyingDataManager>.Instance.GetScoreRate(data);
        _sorceProgressBar.color = Qualifying.QualifyingConfig.GetSorceProgressBarColor(data.segment);
        // Shows the localized segment name followed by the section index, which counts down within
        // a segment.
        _segment.text = Singleton<LanguageManager>.Instance.getLanguageByTID(Qualifying.QualifyingConfig.GetSegmentTid(data.segment)) + data.index.ToString();

    }

    void CheckOpenTime(object obj)
    {
        // With OpenTime at 0 or below, the open and timer nodes are left as they are.
        if (Singleton<QualifyingDataManager>.Instance.OpenTime > 0)
        {
            _openNode.SetActive(false);
            _timeNode.SetActive(true);
            // Only one countdown coroutine runs at a time; it lowers OpenTime by 1 per second.
            if (_refreshTimeCoroutine != null)
            {
                StopCoroutine(_refreshTimeCoroutine);
            }
            _refreshTimeCoroutine = StartCoroutine(RefreshTime());
        }
        RefresgSegnent();
    }

    IEnumerator RefreshTime()
    {
        // OpenTime is decremented on the shared singleton, so the remaining seconds persist if
        // this object is rebuilt. At 0 the open node replaces the timer.
        while (Singleton<QualifyingDataManager>.Instance.OpenTime > 0)
        {
            _time.text = FormatTime(Singleton<QualifyingDataManager>.Instance.OpenTime);
            Singleton<QualifyingDataManager>.Instance.OpenTime--;
            yield return new WaitForSeconds(1);
        }
        _openNode.SetActive(true);
        _timeNode.SetActive(false);
        yield return null;
    }

    void OnRefreshLanguage(object obj)
    {
        RefresgSegnent();
    }

    string FormatTime(long time)
    {

        // time is in seconds, so 90061 gives "01d01h:01m:01s".
        System.TimeSpan t = System.TimeSpan.FromSeconds(time);
        return string.Format("{0:D2}d{1:D2}h:{2:D2}m:{3:D2}s", t.Days, t.Hours, t.Minutes, t.Seconds);
    }

    void S2C_CreateTeamHandle(QualifyingNetConfig.CreateTeamBase obj)
    {

        // Creates the ready panel and fills in the team members from the reply.
        QualifyingReadyPanelComponent comp = UIManager.CreateUI(UIType.UI_QualifyingReady).obj.GetComponent<QualifyingReadyPanelComponent>();
        comp.RefreshPlayerIcon(obj.data.members);
    }
}

/*
 * Displays a qualifying result on a season panel: rank label, score, segment icon and name, and a
 * progress bar whose fill and colour come from the segment data QualifyingDataManager returns for
 * the score.
 */
using UnityEngine;
using Qualifying;

public class QualifyingSeasonPanelComponent : MonoBehaviour
{
    [SerializeField]
    [Tooltip("标题")]
    private UILabel _title;

    [Tooltip("段位")]
    [SerializeField]
    private UILabel _segment;

    [SerializeField]
    [Tooltip("全球排名标题")]
    private UILabel _globalRankTile;

    [Tooltip("分数")]
    [SerializeField]
    private UILabel _score;

    [SerializeField]
    [Tooltip("全球排名")]
    private UILabel _globalRank;

    [Tooltip("段位图标")]
    [SerializeField]
    private UISprite _segmentIcon;

    [Tooltip("积分进度条")]
    [SerializeField]
    private UISprite _sorceProgressBar;

    private void Start()
    {
    }

    public void Refresh(int score, long globalRank)
    {
        // A negative rank, such as the default -1, or a missing label leaves the rank text as it
        // was.
        if (globalRank >= 0 && _globalRank != null)
        {
            _globalRank.text = globalRank.ToString();
        }

        // Zero or negative scores skip the segment lookup, so all score widgets keep their prefab
        // values.
        if (score > 0)
        {
            QualifyingRankData rankData = Singleton<QualifyingDataManager>.Instance.GetSegment(score);
            _score.text = score.ToString();
            _segmentIcon.spriteName = QualifyingConfig.GetSegmentIconName(rankData.segment);
            _sorceProgressBar.fillAmount = Singleton<QualifyingDataManager>.Instance.GetScoreRate(rankData);
            _sorceProgressBar.color = QualifyingConfig.GetSorceProgressBarColor(rankData.segment);
            // The segment label is the localized segment name followed directly by the index
            // within that segment, with no separator.
            _segment.text = Singleton<LanguageManager>.Instance.getLanguageByTID(QualifyingConfig.GetSegmentTid(rankData.segment)) + rankData.index.ToString();
        }
    }
}

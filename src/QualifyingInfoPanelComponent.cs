/*
 * Runs the season settlement screen as a three-step sequence: last season result, reward panel,
 * then new season result, advanced by the next button. _nextType holds the step the next Refesh
 * call will show, and each Refesh case both displays its step and sets _nextType to the following
 * one. Once it reaches NONE, a further click removes the whole UI. Steps that call StartShowNext
 * hide the next button and reveal it after _showTime seconds; in the reward step the button only
 * comes back when the reward panel calls StartShowNext after its reward arrives.
 */
using UnityEngine;

public class QualifyingInfoPanelComponent : MonoBehaviour
{
    public enum SeasonType
    {
        NONE,
        LAST_SEASON,
        REWARD,
        NEW_SEASON,
    }

    [SerializeField]
    [Tooltip("赛季结算")]
    private QualifyingSeasonPanelComponent _lastSeasonPanel;

    [SerializeField]
    [Tooltip("新赛季")]
    private QualifyingSeasonPanelComponent _newSeasonPanel;

    [SerializeField]
    [Tooltip("奖励领取面板")]
    private QualifyingSeasonRewardPanelComponent _qualifyingSeasonRewardPanelComponent;

    [SerializeField]
    [Tooltip("下一步按钮")]
    private GameObject _nextButton;

    [SerializeField]
    [Tooltip("按钮显示时间")]
    private int _showTime;

    private QualifyingSeasonPanelComponent _curShowPanel;
    /// <summary>
    /// Starts at LAST_SEASON so the Refesh call in Start shows the settlement first.
    /// </summary>
    private SeasonType _nextType = SeasonType.LAST_SEASON;

    public void OnClickNext()
    {
        if (_nextType == SeasonType.NONE)
        {
            RemoveSelf();
        }
        else
        {
            // Needed for the REWARD step, which does not call StartShowNext itself, so the button
            // stays hidden until the reward panel triggers it.
            _nextButton.SetActive(false);
            Refesh(_nextType, Singleton<UserDataManager>.Instance.GlobalRank);
        }
    }

    private void Awake()
    {
        _curShowPanel = _lastSeasonPanel;
    }

    private void Start()
    {
        Refesh(_nextType, Singleton<UserDataManager>.Instance.GlobalRank);
    }

    private void ShowNext()
    {
        _nextButton.SetActive(true);
    }

    public void StartShowNext()
    {
        CancelInvoke("ShowNext");
        // Invoke takes seconds, so _showTime counts whole seconds; cancelling first keeps only the
        // latest pending reveal.
        Invoke("ShowNext", _showTime);
        _nextButton.SetActive(false);
    }

    /// <summary>
    /// globalRank defaults to -1, which the season panels treat as no rank and leave their rank
    /// label as it was.
    /// </summary>
    public void Refesh(SeasonType type, long globalRank = -1)
    {
        switch (type)
        {
            case SeasonType.LAST_SEASON:
                _nextType = SeasonType.REWARD;
                _lastSeasonPanel.Refresh(Singleton<UserDataManager>.Instance.QualifyingScore, globalRank);
                StartShowNext();
                break;
            case SeasonType.REWARD:
                _nextType = SeasonType.NEW_SEASON;
                if (_lastSeasonPanel != null)
                {
                    _lastSeasonPanel.gameObject.SetActive(false);
                }
                if (_qualifyingSeasonRewardPanelComponent != null)
                {
                    _qualifyingSeasonRewardPanelComponent.gameObject.SetActive(true);
                }
                break;
            case SeasonType.NEW_SEASON:
                _nextType = SeasonType.NONE;
                if (_qualifyingSeasonRewardPanelComponent != null)
                {
                    _qualifyingSeasonRewardPanelComponent.gameObject.SetActive(false);
                }
                if (_newSeasonPanel != null)
                {
                    _newSeasonPanel.gameObject.SetActive(true);
                }
                _newSeasonPanel.Refresh(Singleton<UserDataManager>.Instance.QualifyingScore, globalRank);
                StartShowNext();
                break;
            default:
                break;
        }
    }

    private void ShowQualifyingSeasonRewardPanel()
    {
        if (_qualifyingSeasonRewardPanelComponent != null)
        {
            _qualifyingSeasonRewardPanelComponent.gameObject.SetActive(true);
        }
        if (_lastSeasonPanel != null)
        {
            _lastSeasonPanel.gameObject.SetActive(false);
        }
    }

    public void RemoveSelf()
    {
        // Closing goes through UIManager with the settlement UI type rather than destroying this
        // object directly.
        UIManager.RemoveUI(UIType.UI_QualifyingSeasonSettlement);
    }
}

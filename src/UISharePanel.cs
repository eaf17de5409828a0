using UnityEngine;

/// <summary>
/// The share panel of the result screens: the score, or the rank and kills, with share and close.
/// </summary>
public class UISharePanel : MonoBehaviour
{
    public UILabel scoreLabel;
    public UILabel rankLabel;
    public UILabel killLabel;
    public GameObject shareButton;
    public GameObject closeButton;

    /// <summary>Set by the opener before the panel's first frame.</summary>
    public SHARE_CONTENT_TYPE ShareContentType;

    void Start()
    {
        bool isRank = ShareContentType == SHARE_CONTENT_TYPE.SHARE_CONTENT_TYPE_RANK;
        scoreLabel.gameObject.SetActive(!isRank);
        rankLabel.gameObject.SetActive(isRank);
        killLabel.gameObject.SetActive(isRank);
        scoreLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("currentscore") + Singleton<UserDataManager>.Instance.getFinalScore();
        UIEventListener.Get(shareButton).onClick = OnShare;
        UIEventListener.Get(closeButton).onClick = (go) => UIManager.PopUI();
    }

    public void setRankAndKill(int rank, int kill)
    {
        rankLabel.text = rank.ToString();
        killLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("battle_royale_kill_count") + kill;
    }

    private void OnShare(GameObject go)
    {
        Singleton<AudioManager>.Instance.playButton();
        if (ShareUtils.m_builder != null)
        {
            ShareUtils.m_builder.OnShareText();
        }
    }
}

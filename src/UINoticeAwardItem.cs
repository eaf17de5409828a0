using UnityEngine;

/// <summary>
/// One reward of an award notice: its text and the button that claims it.
/// </summary>
public class UINoticeAwardItem : MonoBehaviour
{
    public UILabel descLabel;
    /// <summary>Carries a UIButton and a child "label"; the notice panel greys it once claimed.</summary>
    public GameObject receiveButton;

    public UINoticePanel noticePanel;
    public UINoticeActivePanel noticeActivePanel;
    public AnnounceActiveBean activeContent;
    public AnnounceActiveType activeItemContent;
    public int panelId;

    /// <summary>Shows the reward; status 1 means it was claimed before.</summary>
    public void Init()
    {
        descLabel.text = activeItemContent.docName;
        if (activeItemContent.status == 1)
        {
            ShowReceived();
            return;
        }
        receiveButton.transform.Find("label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("firstpay_get_reward");
        UIEventListener.Get(receiveButton).onClick = OnReceive;
    }

    public void ShowReceived()
    {
        receiveButton.GetComponent<UIButton>().isEnabled = false;
        receiveButton.transform.Find("label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_reward_collected");
    }

    private void OnReceive(GameObject go)
    {
        noticePanel.fromObj = receiveButton;
        noticePanel.NoticeReceiveReward(activeItemContent.id, activeContent.labelType, activeContent.bussId, activeItemContent.type, panelId, noticeActivePanel.OnVerify);
    }
}

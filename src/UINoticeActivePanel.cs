using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An award notice: its icon, its lines of text and one UINoticeAwardItem a reward, which the
/// notice panel fills in.
/// </summary>
public class UINoticeActivePanel : MonoBehaviour
{
    public UISprite icon;
    public UILabel[] textList;
    public GameObject gridObj;

    public AnnounceActiveBean activeContent;
    public int panelId;
    /// <summary>The reward items by their id, the id the server's claim answers name.</summary>
    public Dictionary<int, UINoticeAwardItem> awardItemList = new Dictionary<int, UINoticeAwardItem>();

    void Start()
    {
        gridObj.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// The claim answer's verdict on a reward: a reward now claimed, or found already claimed, shows
    /// as collected.
    /// </summary>
    public void OnVerify(int id, bool isReceive)
    {
        UINoticeAwardItem item;
        if (isReceive && awardItemList.TryGetValue(id, out item))
        {
            item.ShowReceived();
        }
    }
}

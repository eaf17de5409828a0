using UnityEngine;

/// <summary>
/// The Christmas login-reward panel: a row for each daily and each total login log the server
/// answered, with its reward and, once received, the received mark.
/// </summary>
public class ChristmasPanel : MonoBehaviour
{
    public GameObject closeButton;
    public UIGrid everyDayGrid;
    public UIGrid totalGrid;
    public GameObject logItem;

    void Start()
    {
        UIEventListener.Get(closeButton).onClick = (go) => UIManager.PopUI();
        ChristmasRecvContent recv = Singleton<UserDataManager>.Instance.ChristmasRecvData;
        if (recv == null || recv.data == null)
        {
            return;
        }
        if (recv.data.everyDayLoginLog != null)
        {
            foreach (ChristmasActivityData.EveryDayLoginLog log in recv.data.everyDayLoginLog)
            {
                AddLog(everyDayGrid, log.totalDays, log.rewardType, log.rewardNum, log.receive);
            }
        }
        if (recv.data.totalLoginLog != null)
        {
            foreach (ChristmasActivityData.TotalLoginLog log in recv.data.totalLoginLog)
            {
                AddLog(totalGrid, log.totalDays, log.rewardType, log.rewardNum, log.receive);
            }
        }
        everyDayGrid.Reposition();
        totalGrid.Reposition();
    }

    /// <summary>
    /// A row named after its day: "Day 1: 100 Coins", and "Collected" when receive is 1.
    /// </summary>
    void AddLog(UIGrid grid, int day, int rewardType, int rewardNum, int receive)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject, logItem);
        item.name = day.ToString();
        item.SetActive(true);
        string rewardName = Singleton<LanguageManager>.Instance.getLanguageByTID("xmas_reward_type_" + rewardType);
        item.GetComponent<UILabel>().text = string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("xmas_login_day_reward"), day, rewardNum, rewardName);
        GameObject received = item.transform.Find("received").gameObject;
        received.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_reward_collected");
        received.SetActive(receive == 1);
    }

    /// <summary>
    /// Opens the panel by itself only when the activity data just received holds a daily or a
    /// total login reward that is not yet claimed.
    /// </summary>
    public static void CheckDataAndOpenUI()
    {
        ChristmasRecvContent recv = Singleton<UserDataManager>.Instance.ChristmasRecvData;
        if (recv == null || recv.data == null)
        {
            return;
        }
        bool waiting = false;
        if (recv.data.everyDayLoginLog != null)
        {
            waiting = recv.data.everyDayLoginLog.Exists(log => log.receive == 0);
        }
        if (!waiting && recv.data.totalLoginLog != null)
        {
            waiting = recv.data.totalLoginLog.Exists(log => log.receive == 0);
        }
        if (waiting)
        {
            UIManager.CreateUI(UIType.UI_ChristmasPanel);
        }
    }
}

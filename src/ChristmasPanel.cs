using UnityEngine;

/// <summary>
/// The Christmas login-reward panel.
/// </summary>
public class ChristmasPanel : MonoBehaviour
{
    public GameObject closeButton;

    void Start()
    {
        UIEventListener.Get(closeButton).onClick = (go) => UIManager.PopUI();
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

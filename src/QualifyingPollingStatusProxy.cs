/*
 * Polls the server once a second for the ranked team's match status and reacts to each answer.
 * StartPolling subscribes OnPollingStatus to the answers before starting the repeating Poll, so
 * the first answer is heard. Each answer either stops polling, hands the game over to the battle
 * socket, or updates the hero pick panel. m_bPolling is the shared flag: it blocks a second start
 * and makes late answers count for nothing.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Follows a ranked team's match by polling HttpTaskType_Qualifying_PollingStatus each second.
/// Status 0: nothing going on, polling stops. 1: matching, the hero pick panel shows the team.
/// 2: matched, the pick panel counts down waitDiffTime seconds. 3: the room is ready, polling
/// stops and the battle socket pairs the ranked match.
/// </summary>
public class QualifyingPollingStatusProxy : Singleton<QualifyingPollingStatusProxy>
{
    const float POLLING_INTERVAL = 1f;

    private bool m_bPolling;

    public void StartPolling()
    {
        // Without this guard, a second start would add the handler twice and run a second repeat,
        // so each answer would be handled twice.
        if (m_bPolling)
        {
            return;
        }
        m_bPolling = true;
        QualifyingNetManager.Instance.PollingStatusHandle += OnPollingStatus;
        InvokeRepeating("Poll", 0f, POLLING_INTERVAL);
    }

    /// <summary>At login: a ranked match saved as under way is looked up again.</summary>
    public void OnStartCheckStatus()
    {
        if (!string.IsNullOrEmpty(Singleton<QualifyingDataManager>.Instance.GetSaveData()))
        {
            StartPolling();
        }
    }

    private void Poll()
    {
        QualifyingNetManager.Instance.C2S_PollingStatus();
    }

    private void StopPolling()
    {
        m_bPolling = false;
        CancelInvoke("Poll");
        QualifyingNetManager.Instance.PollingStatusHandle -= OnPollingStatus;
    }

    private void OnPollingStatus(string json)
    {
        // An answer to a request sent before StopPolling can still arrive, and it is dropped here.
        if (!m_bPolling)
        {
            return;
        }
        QualifyingNetConfig.PollingStatusBase status = JsonMapper.ToObject<QualifyingNetConfig.PollingStatusBase>(json);
        // A failed answer, missing data or status 0 each end polling, with no panel change.
        if (!QualifyingNetManager.Instance.IsDataSuccess(status) || status.data == null || status.data.status == 0)
        {
            StopPolling();
            return;
        }
        // Only the first room in the list is used; room is null when the list is missing or empty.
        QualifyingNetConfig.QualifyingPollingStatus room = status.data.dataList != null && status.data.dataList.Count > 0 ? status.data.dataList[0] : null;
        if (status.data.status == 3)
        {
            StopPolling();
            // With no room entry, RoomId is set to 0.
            Singleton<QualifyingDataManager>.Instance.RoomId = room != null ? room.roomId : 0;
            GameLogic.ModeManager.setModeType(EModeType.eQualifying);
            Singleton<GameValues>.Instance.OnNet = true;
            Singleton<TempNetData>.Instance.gameState = GameState.E_Game_Paring;
            UIManager.showLoading(true);
            Singleton<NetManager>.Instance.onConnectSocket();
            return;
        }
        GameObject selectUI = UIManager.GetUI(UIType.UI_QualifyingSelect);
        // If the pick panel is not open, the ready panel is closed first, then the pick panel is
        // created.
        if (selectUI == null)
        {
            if (UIManager.GetUI(UIType.UI_QualifyingReady) != null)
            {
                UIManager.PopUI(UIType.UI_QualifyingReady);
            }
            UIClass created = UIManager.CreateUI(UIType.UI_QualifyingSelect);
            selectUI = created != null ? created.obj : null;
        }
        QualifyingSelectPanelComponent select = selectUI != null ? selectUI.GetComponent<QualifyingSelectPanelComponent>() : null;
        // If there is no pick panel component, nothing is shown for this answer, but polling goes
        // on.
        if (select == null)
        {
            return;
        }
        if (room != null && room.teamMembers != null)
        {
            select.RefreshPlayerIcon(room.teamMembers);
        }
        if (status.data.status == 2)
        {
            select.StopShowCloseButton();
            select.StartCountDown(status.data.waitDiffTime);
        }
    }
}

using LitJson;
using Qualifying;
using UnityEngine;

public class QualifyingNetManager
{
    #region instance

    private static QualifyingNetManager _instance;

    private QualifyingNetManager()
    {
    }

    public static QualifyingNetManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new QualifyingNetManager();
            }
            return _instance;
        }
    }

    #endregion

    public bool IsDataSuccess(ServerDataBaseContent netData)
    {
        if (netData.code == 0)
        {
            return true;
        }

        UnityEngine.Debug.LogFormat("key = {0} code = {1} message = {2}", netData.key, netData.code, netData.message);
        return false;
    }

    public void DebugLog(string tag, string str)
    {
#if QualifyingNetLog
        Debugger.Log("devuser", "qq", tag + ":" + str);
#endif
    }

    #region 排位赛赛季校验
    public delegate void S2C_SeasonRewardHandle(QualifyingNetConfig.SeasonRewardBase data);
    public S2C_SeasonRewardHandle SeasonRewardHandle { get; set; }

    public void C2S_SeasonReward()
    {
        UIManager.showLoading(true);
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        string key = Singleton<NetManager>.Instance.call(
            NetConfig.HttpTaskType.HttpTaskType_Qualifying_SeasonReward,
            json,
            string.Empty,
            S2C_SeasonReward);
        DebugLog("C2S_SeasonReward", key);
    }

    public void S2C_SeasonReward(NetData netData)
    {
        UIManager.showLoading(false);
        DebugLog("S2C_SeasonReward", netData._data);
        var netSeasonRewardBase =
            JsonMapper.ToObject<QualifyingNetConfig.SeasonRewardBase>(netData._data);
        if (SeasonRewardHandle != null)
        {
            SeasonRewardHandle(netSeasonRewardBase);
        }
    }
    #endregion

    #region 创建队伍
    public delegate void S2C_CreateTeamHandle(QualifyingNetConfig.CreateTeamBase data);
    public S2C_CreateTeamHandle CreateTeamHandle { get; set; }

    public void C2S_CreateTeam()
    {
        UIManager.showLoading(true);
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        json.encode("skinId", Singleton<UserDataManager>.Instance.getSkinId());
        string key = Singleton<NetManager>.Instance.call(
            NetConfig.HttpTaskType.HttpTaskType_Qualifying_CreateTeam,
            json,
            string.Empty,
            S2C_CreateTeam);
        DebugLog("C2S_CreateTeam", key);
    }

    public void S2C_CreateTeam(NetData netData)
    {
        UIManager.showLoading(false);
        DebugLog("S2C_CreateTeam", netData._data);
        var netCreateTeamBase =
            JsonMapper.ToObject<QualifyingNetConfig.CreateTeamBase>(netData._data);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_Qualifying_CreateTeam, netData._key);
        if (IsDataSuccess(netCreateTeamBase))
        {
            Singleton<QualifyingDataManager>.Instance.TeamId = netCreateTeamBase.data.teamId;
            Singleton<UserDataManager>.Instance.QualifyingScore = netCreateTeamBase.data.score;

            EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshQualifyingOpenTime, null);

            if (netCreateTeamBase.data.state == 0)
            {
                if (CreateTeamHandle != null)
                {
                    CreateTeamHandle(netCreateTeamBase);
                }
            }
            else
            {
                Singleton<QualifyingPollingStatusProxy>.Instance.StartPolling();
            }
        }
        else if (netCreateTeamBase.code == -205)
        {
            UIManager.CreateUI(UIType.UI_QualifyingSeasonSettlement);
        }
    }
    #endregion

    #region 开始匹配
    public delegate void S2C_StartMatchTeamHandle(QualifyingNetConfig.StartMatchTeamBase data);
    public S2C_StartMatchTeamHandle StartMatchTeamHandle { get; set; }

    public void C2S_StartMatchTeam()
    {
        UIManager.showLoading(true);
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        json.encode("teamId", Singleton<QualifyingDataManager>.Instance.TeamId);
        string key = Singleton<NetManager>.Instance.call(
            NetConfig.HttpTaskType.HttpTaskType_Qualifying_StartMatchTeam,
            json,
            string.Empty,
            S2C_StartMatchTeam);
        DebugLog("C2S_StartMatchTeam", key);
    }

    public void S2C_StartMatchTeam(NetData netData)
    {
        UIManager.showLoading(false);
        DebugLog("S2C_StartMatchTeam", netData._data);
        var netStartMatchTeamBase =
            JsonMapper.ToObject<QualifyingNetConfig.StartMatchTeamBase>(netData._data);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_Qualifying_StartMatchTeam, netData._key);
        if (IsDataSuccess(netStartMatchTeamBase))
        {
            if (StartMatchTeamHandle != null)
            {
                StartMatchTeamHandle(netStartMatchTeamBase);
            }
        }
    }
    #endregion

    #region 取消开始匹配
    public delegate void S2C_CancelMatchTeamHandle(QualifyingNetConfig.CancelMatchTeamBase data);
    public S2C_CancelMatchTeamHandle CancelMatchTeamHandle { get; set; }

    public void C2S_CancelMatchTeam(QualifyingNetConfig.QualifyingOperatorType operatorType)
    {
        UIManager.showLoading(true);
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        json.encode("teamId", Singleton<QualifyingDataManager>.Instance.TeamId);
        json.encode("operatorType", (int)operatorType);
        string key = Singleton<NetManager>.Instance.call(
            NetConfig.HttpTaskType.HttpTaskType_Qualifying_CancelMatchTeam,
            json,
            string.Empty,
            S2C_CancelMatchTeam);
        DebugLog("C2S_CancelMatchTeam", key);
    }

    public void S2C_CancelMatchTeam(NetData netData)
    {
        UIManager.showLoading(false);
        DebugLog("S2C_CancelMatchTeam", netData._data);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_Qualifying_CancelMatchTeam, netData._key);
        var netCancelMatchTeamBase =
            JsonMapper.ToObject<QualifyingNetConfig.CancelMatchTeamBase>(netData._data);
        if (IsDataSuccess(netCancelMatchTeamBase))
        {
            if (CancelMatchTeamHandle != null)
            {
                CancelMatchTeamHandle(netCancelMatchTeamBase);
            }
        }
    }
    #endregion

    #region 轮询状态
    public delegate void S2C_PollingStatusHandle(string json);
    public S2C_PollingStatusHandle PollingStatusHandle { get; set; }

    public void C2S_PollingStatus()
    {
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        json.encode("teamId", Singleton<QualifyingDataManager>.Instance.TeamId);
        json.encode("roomType", 10);
        json.encode("pairType", 10);
        json.encode("skinId", Singleton<UserDataManager>.Instance.getSkinId());
        Singleton<QualifyingDataManager>.Instance.SaveData(json.getJsonString());
        GzTimeManage.Instance.addStartTime(NetConfig.HttpTaskType.HttpTaskType_Qualifying_PollingStatus.ToString());

        string key = Singleton<NetManager>.Instance.call(
            NetConfig.HttpTaskType.HttpTaskType_Qualifying_PollingStatus,
            json,
            string.Empty,
            S2C_PollingStatus);
        DebugLog("C2S_PollingStatus", key);
    }

    public void S2C_PollingStatus(NetData netData)
    {
        DebugLog("S2C_PollingStatus", netData._data);

        GzTimeManage.Instance.LogDiffTimeStr("接收排位赛时间", NetConfig.HttpTaskType.HttpTaskType_Qualifying_PollingStatus.ToString(), true);

        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_Qualifying_PollingStatus, netData._key);
        if (PollingStatusHandle != null)
        {
            PollingStatusHandle(netData._data);
        }
        Singleton<QualifyingDataManager>.Instance.IsReceiveNet = true;
    }
    #endregion

    #region 游戏结算
    public delegate void S2C_SettlementHandle(QualifyingNetConfig.QualifyingSettlementBase data);
    public S2C_SettlementHandle SettlementHandle { get; set; }

    public void C2S_Settlement()
    {
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        string key = Singleton<NetManager>.Instance.call(
            NetConfig.HttpTaskType.HttpTaskType_Qualifying_Settlement,
            json,
            string.Empty,
            S2C_Settlement);
        DebugLog("C2S_Settlement", key);
    }

    public void S2C_Settlement(NetData netData)
    {
        DebugLog("S2C_Settlement", netData._data);
        Debugger.LogError("当前转圈已经结束了===============");
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_Qualifying_Settlement, netData._key);
        var netQualifyingSettlementBase =
            JsonMapper.ToObject<QualifyingNetConfig.QualifyingSettlementBase>(
                netData._data);
        if (IsDataSuccess(netQualifyingSettlementBase))
        {
            if (SettlementHandle != null)
            {
                SettlementHandle(netQualifyingSettlementBase);
            }
        }
    }
    #endregion
}

using System;
using LitJson;

/// <summary>
/// The player's 5v5 team: making one, joining one from an invitation, and going back into a 5v5
/// match that is still running. The team last made or joined is remembered so the results screen
/// can join it again.
/// </summary>
public class Team5v5Manager : Singleton<Team5v5Manager>
{
    /// <summary>
    /// The server's answer codes for team requests; NET_ERROR stands for no answer.
    /// </summary>
    public enum ERROR_CODE
    {
        ERROR_CODE_NET_ERROR = -1,
        ERROR_CODE_SUCCESS = 0,
        ERROR_CODE_TeamID_error = 1,
        ERROR_CODE_USER_ERROR = 2,
        ERROR_CODE_Team_full = 3,
        ERROR_CODE_IN_GAME = 4,
        ERROR_CODE_TEAM_PAIRING = 5,
    }

    public delegate void EventHandler(bool bSuccess, ERROR_CODE code);

    public string m_strFromTeamId = string.Empty;
    public string m_strFromUserId = string.Empty;

    public void createTeam(EventHandler handler)
    {
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        json.encode("nickName", Singleton<NativeDataManager>.Instance.GetTempNickName());
        json.encode("skinId", Singleton<UserDataManager>.Instance.getSkinId());
        request(NetConfig.HttpTaskType.HttpTaskType_Create5v5Team, json, Singleton<UserDataManager>.Instance.UserId.ToString(), false, handler);
    }

    /// <summary>
    /// Joins the team teamId that userId invited the player into; on success the team panel opens.
    /// </summary>
    public void joinTeam(string teamId, string userId, EventHandler handler)
    {
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        json.encode("nickName", Singleton<NativeDataManager>.Instance.GetTempNickName());
        json.encode("skinId", Singleton<UserDataManager>.Instance.getSkinId());
        json.encode("teamId", teamId);
        json.encode("inviterId", userId);
        request(NetConfig.HttpTaskType.HttpTaskType_Join5v5Team, json, userId, true, handler);
    }

    private void request(NetConfig.HttpTaskType type, JsonObject json, string fromUserId, bool openPanel, EventHandler handler)
    {
        Singleton<NetManager>.Instance.call(type, json, string.Empty, new NetManager.EventHandler(delegate(NetData netData)
        {
            ERROR_CODE code = ERROR_CODE.ERROR_CODE_NET_ERROR;
            string teamId = string.Empty;
            if (netData._isSuccess)
            {
                JsonData content = JsonMapper.ToObject(netData._data);
                code = (ERROR_CODE)(int)content["code"];
                if (code == ERROR_CODE.ERROR_CODE_SUCCESS)
                {
                    teamId = content["data"]["teamId"].ToString();
                }
            }
            bool success = code == ERROR_CODE.ERROR_CODE_SUCCESS;
            if (success)
            {
                m_strFromTeamId = teamId;
                m_strFromUserId = fromUserId;
                if (openPanel)
                {
                    UIManager.CreateUI(UIType.UI_Team5V5Panel);
                }
            }
            if (handler != null)
            {
                handler(success, code);
            }
        }));
    }

    /// <summary>
    /// Offers to go back into the 5v5 match the player left, while it can still be running.
    /// </summary>
    public void check5V5Game()
    {
        long startTime = Singleton<NativeDataManager>.Instance.get5V5StartGameTime();
        if (startTime == 0)
        {
            return;
        }
        if (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - startTime < UITimeController.TIME)
        {
            UIManager.CreateUI(UIType.UI_Team5V5Return);
        }
        else
        {
            Singleton<NativeDataManager>.Instance.set5V5StartGameTime(0);
        }
    }

    /// <summary>
    /// Still in the match: only the battle socket is connected again.
    /// </summary>
    public void reconnectionRequest()
    {
        Singleton<NetManager>.Instance.onConnectSocket();
    }

    /// <summary>
    /// Back into the 5v5 match from the lobby: the battle socket is connected again, and the
    /// server's next frame puts the hero back into the room.
    /// </summary>
    public void returnGameRequest()
    {
        GameLogic.ModeManager.setModeType(EModeType.e5V5Limited);
        Singleton<GameValues>.Instance.OnNet = true;
        Singleton<GameValues>.Instance.Team5V5Battle = true;
        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_Paring;
        Singleton<NetManager>.Instance.onConnectSocket();
    }
}

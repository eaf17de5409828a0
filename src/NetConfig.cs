using System;

/// <summary>
/// Where the game server is and which requests it takes. The base address comes from the
/// environment variable GAME_SERVER_URL (default http://127.0.0.1:8090/), read each time an address
/// is built; each HttpTaskType is the path api/&lt;its name without the HttpTaskType_ prefix&gt;.
/// </summary>
public class NetConfig
{
    public enum HttpTaskType
    {
        HttpTaskType_REGISTER,
        HttpTaskType_Config,
        HttpTaskType_SyncData,
        HttpTaskType_BattleResult,
        HttpTaskType_OperateDiamond,
        HttpTaskType_FirstCharge,
        HttpTaskType_Get_Activity_data,
        HttpTaskType_New_Player_Card,
        HttpTaskType_UseActivityEgg,
        HttpTaskType_Marquee,
        HttpTaskType_BattleRoyale,
        HttpTaskType_CancelBattleRoyale,
        HttpTaskType_BattleRoyaleGiftInfo,
        HttpTaskType_GetVedioCountDown,
        HttpTaskType_Qualifying_SeasonReward,
        HttpTaskType_Qualifying_CreateTeam,
        HttpTaskType_Qualifying_StartMatchTeam,
        HttpTaskType_Qualifying_CancelMatchTeam,
        HttpTaskType_Qualifying_PollingStatus,
        HttpTaskType_Qualifying_Settlement,
        HttpTaskType_Get_Email_Data,
        HttpTaskType_Get_New_Email,
        HttpTaskType_Get_Email_Reward,
        HttpTaskType_Delete_Email,
        HttpTaskType_Exchange_Prop,
        HttpTaskType_Achievement_Prop,
        HttpTaskType_Buy_Shop,
        HttpTaskType_Synthesis_Skin,
        HttpTaskType_SevenLoginActivity,
        HttpTaskType_ChristmasActivityData,
        HttpTaskType_NewNoticeReward,
        HttpTaskType_Report_Http,
        HttpTaskType_Report_Websocket,
        HttpTaskType_Test_Buy,
        HttpTaskType_test_216,
        HttpTaskType_Create5v5Team,
        HttpTaskType_Join5v5Team,
        HttpTaskType_GameOverLimit,
    }

    /// <summary>Name of the short-connection (HTTP) task loop.</summary>
    public const string HttpName = "http";

    /// <summary>Name of the long-connection (battle socket) task loop.</summary>
    public const string SocketName = "socket";

    /// <summary>The account's id type sent with the user data (0: device id).</summary>
    public const string platform = "0";

    /// <summary>The server's base address, always ending in '/'.</summary>
    public static string HttpUrl
    {
        get
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(url))
            {
                url = "http://127.0.0.1:8090/";
            }
            return url.EndsWith("/") ? url : url + "/";
        }
    }

    public static string GetHttpUrl(HttpTaskType type)
    {
        return HttpUrl + "api/" + type.ToString().Substring("HttpTaskType_".Length);
    }

    /// <summary>The battle socket: the base address with ws:// (wss://) in place of http:// (https://).</summary>
    public static string SocketUrl
    {
        get
        {
            string url = HttpUrl;
            if (url.StartsWith("https://")) return "wss://" + url.Substring("https://".Length) + "battle";
            if (url.StartsWith("http://")) return "ws://" + url.Substring("http://".Length) + "battle";
            return url + "battle";
        }
    }
}

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The game's line to its server. Short connection: call() posts a request's JSON to
/// NetConfig's address for its HttpTaskType and hands the answer to the callback as a NetData.
/// Long connection: the battle socket, read on a background task and handed to the battle on the
/// main thread in Update; when it can't connect or drops, the network-failure notice opens.
/// </summary>
public class NetManager : Singleton<NetManager>
{
    public delegate void EventHandler(NetData netData);

    /// <summary>Error code of a request that got no answer at all.</summary>
    public const long NO_ANSWER = 600;

    const float MAX_DISPLACEMENT = 5f;

    /// <summary>The address and the start time (NetUtil.GetTimeStamp) of each request, by key, for the delay reports.</summary>
    public Dictionary<string, string> m_dicHttpUrls = new Dictionary<string, string>();
    public Dictionary<string, long> httpRequestTime = new Dictionary<string, long>();

    public NetState netState = NetState.E_Connent_None;

    /// <summary>Requests whose answer is still awaited; clearTaskCache drops them.</summary>
    private HashSet<string> m_setHttpTasks = new HashSet<string>();

    private float m_fDisplacement;
    private bool m_bDisplacementOverLarge;

    #region http
    public string call(NetConfig.HttpTaskType type, JsonObject request, string urlParam, EventHandler handler)
    {
        return send(type, request.getJsonString(), urlParam, handler);
    }

    public string call(NetConfig.HttpTaskType type, Serialize request, EventHandler handler)
    {
        return send(type, request.encode(), string.Empty, handler);
    }

    /// <summary>Sends a batch of delay samples; nothing waits for the answer.</summary>
    public string reportNetworkDelay(NetConfig.HttpTaskType type, int code, string content)
    {
        JsonData body = new JsonData();
        body["code"] = code;
        body["content"] = content;
        return send(type, body.ToJson(), string.Empty, null);
    }

    public void RemoveRegisterHttpTime(string key)
    {
        httpRequestTime.Remove(key);
        m_dicHttpUrls.Remove(key);
    }

    /// <summary>Forgets the requests still under way on the named loop: their callbacks will not run.</summary>
    public void clearTaskCache(string name)
    {
        if (name == NetConfig.HttpName)
        {
            m_setHttpTasks.Clear();
        }
    }

    private string send(NetConfig.HttpTaskType type, string body, string urlParam, EventHandler handler)
    {
        string key = Guid.NewGuid().ToString("N");
        string url = NetConfig.GetHttpUrl(type) + urlParam;
        m_dicHttpUrls[key] = url;
        httpRequestTime[key] = NetUtil.GetTimeStamp();
        m_setHttpTasks.Add(key);
        ProtocolDataManage.putStartProtocol(type, key);
        StartCoroutine(request(key, url, body, handler));
        return key;
    }

    private IEnumerator request(string key, string url, string body, EventHandler handler)
    {
        UnityWebRequest www = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(body)));
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        if (!m_setHttpTasks.Remove(key))
        {
            yield break;
        }
        ProtocolDataManage.putGetProtocolOfGuid(key);
        bool isSuccess = !www.isNetworkError && !www.isHttpError;
        string data = www.downloadHandler.text;
        if (!isSuccess && string.IsNullOrEmpty(data))
        {
            data = www.error;
        }
        if (handler == null)
        {
            RemoveRegisterHttpTime(key);
            yield break;
        }
        handler(new NetData(key, isSuccess, data, www.isNetworkError ? NO_ANSWER : www.responseCode));
    }

    /// <summary>Measures the delay to the cloud-configured delay server and posts it to its report server.</summary>
    public void networkChect(string delayServerUrl, string reportServerUrl, string reportToken)
    {
        StartCoroutine(checkDelay(delayServerUrl, reportServerUrl, reportToken));
    }

    private IEnumerator checkDelay(string delayServerUrl, string reportServerUrl, string reportToken)
    {
        long start = NetUtil.GetTimeStamp();
        WWW ping = new WWW(delayServerUrl);
        yield return ping;
        if (ping.error != null)
        {
            yield break;
        }
        WWWForm form = new WWWForm();
        form.AddField("token", reportToken);
        form.AddField("delay", (NetUtil.GetTimeStamp() - start).ToString());
        yield return new WWW(reportServerUrl, form);
    }
    #endregion

    #region battle socket
    /// <summary>One connection of the battle socket; its background tasks fill received and set open/closed.</summary>
    private class SocketLink
    {
        public ClientWebSocket ws = new ClientWebSocket();
        public CancellationTokenSource cts = new CancellationTokenSource();
        public ConcurrentQueue<string> received = new ConcurrentQueue<string>();
        public Task sending = Task.CompletedTask;
        public volatile bool open;
        public volatile bool closed;
    }

    private SocketLink m_link;
    private bool m_bWaitingPair;

    /// <summary>
    /// Connects the battle socket, or, when it is already open and a match is being paired, asks
    /// the server for the match again; otherwise does nothing (callers may call it every frame).
    /// </summary>
    public void onConnectSocket()
    {
        if (m_link != null)
        {
            if (m_link.open && Singleton<TempNetData>.Instance.gameState == GameState.E_Game_Paring && !m_bWaitingPair)
            {
                sendJoin();
            }
            return;
        }
        SocketLink link = new SocketLink();
        m_link = link;
        netState = NetState.E_Connenting;
        Singleton<NetDataCache>.Instance.clearNetData();
        string url = NetConfig.SocketUrl;
        Task.Run(() => runSocket(link, url));
    }

    public bool GetSocketState()
    {
        return netState == NetState.E_Connent_Success;
    }

    /// <summary>Leaves the named loop; for the socket loop the connection is closed.</summary>
    public void quitTaskLoop(string name)
    {
        if (name == NetConfig.SocketName)
        {
            closeSocket();
        }
    }

    /// <summary>Takes the player out of the match on the server and closes the socket.</summary>
    public void outPlayer()
    {
        JsonData msg = new JsonData();
        msg["type"] = "out";
        msg["entityId"] = Singleton<TempNetData>.Instance.entityId;
        sendSocket(msg);
        closeSocket();
    }

    /// <summary>Sends one message (a JSON object) on the battle socket, after those sent before it.</summary>
    public void sendSocket(JsonData msg)
    {
        SocketLink link = m_link;
        if (link == null || !link.open)
        {
            return;
        }
        ArraySegment<byte> bytes = new ArraySegment<byte>(Encoding.UTF8.GetBytes(msg.ToJson()));
        link.sending = link.sending.ContinueWith(t => link.ws.SendAsync(bytes, WebSocketMessageType.Text, true, link.cts.Token)).Unwrap();
    }

    public void setDisplacement(float distance)
    {
        m_fDisplacement = distance;
    }

    public float getMaxDisplacement()
    {
        return MAX_DISPLACEMENT;
    }

    public void setDisplacementOverLarge(bool over)
    {
        m_bDisplacementOverLarge = over;
    }

    private void sendJoin()
    {
        m_bWaitingPair = true;
        JsonData msg = new JsonData();
        msg["type"] = "join";
        msg["userId"] = Singleton<TempNetData>.Instance.userId;
        // The battle royale and ranked routes set no match name: theirs is the player's own.
        msg["nickName"] = string.IsNullOrEmpty(Singleton<TempNetData>.Instance.nickName) ? Singleton<UserDataManager>.Instance.NickName : Singleton<TempNetData>.Instance.nickName;
        msg["skinId"] = Singleton<UserDataManager>.Instance.SkinId;
        msg["mode"] = (int)GameLogic.ModeManager.getModeType();
        sendSocket(msg);
    }

    private void closeSocket()
    {
        SocketLink link = m_link;
        m_link = null;
        m_bWaitingPair = false;
        netState = NetState.E_Connent_None;
        if (link != null)
        {
            link.sending.ContinueWith(t =>
            {
                link.cts.CancelAfter(1000);
                return link.ws.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, link.cts.Token);
            }).Unwrap().ContinueWith(t => link.ws.Dispose());
        }
    }

    private static async Task runSocket(SocketLink link, string url)
    {
        byte[] buffer = new byte[16 * 1024];
        List<byte> message = new List<byte>();
        try
        {
            await link.ws.ConnectAsync(new Uri(url), link.cts.Token);
            link.open = true;
            while (link.ws.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await link.ws.ReceiveAsync(new ArraySegment<byte>(buffer), link.cts.Token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                message.AddRange(new ArraySegment<byte>(buffer, 0, result.Count));
                if (result.EndOfMessage)
                {
                    link.received.Enqueue(Encoding.UTF8.GetString(message.ToArray()));
                    message.Clear();
                }
            }
        }
        catch (Exception)
        {
        }
        link.closed = true;
    }

    void Update()
    {
        SocketLink link = m_link;
        if (link == null)
        {
            return;
        }
        if (link.open && netState == NetState.E_Connenting)
        {
            netState = NetState.E_Connent_Success;
            sendJoin();
        }
        string text;
        while (m_link == link && link.received.TryDequeue(out text))
        {
            onSocketMessage(JsonMapper.ToObject(text));
        }
        if (m_link == link && link.closed && link.received.IsEmpty)
        {
            m_link = null;
            m_bWaitingPair = false;
            netState = NetState.E_Connent_Fail;
            UIManager.CreateUI(UIType.UI_NetBadTips);
            return;
        }
        if (netState == NetState.E_Connent_Success && Singleton<TempNetData>.Instance.gameState == GameState.E_Game_In_Game)
        {
            BattleManager battle = Singleton<BattleManager>.Instance;
            battle.onEnemysMove();
            battle.updateBattleRankingList();
            battle.checkLimitedNetOver();
            battle.onUpdate();
        }
    }

    private void onSocketMessage(JsonData msg)
    {
        string type = (string)msg["type"];
        JsonData data = msg["data"];
        TempNetData temp = Singleton<TempNetData>.Instance;
        temp.serverTime = NetClassData.getLong(data, "serverTime");
        if (type == "pair")
        {
            m_bWaitingPair = false;
            temp.pairJsonData = msg;
            temp.circleStartTime = NetClassData.getLong(data, "circleStartTime");
            temp.circleEndTime = NetClassData.getLong(data, "circleEndTime");
            temp.roomCreateTime = NetClassData.getLong(data, "roomCreateTime");
            temp.roomEnterTime = temp.serverTime;
            Singleton<NetDataCache>.Instance.setTimeTriaEnd(0);
            Singleton<BattleManager>.Instance.initData();
            Singleton<BattleManager>.Instance.onCreateHeros();
        }
        else if (type == "frame")
        {
            HerosList frame = NetClassData.getHerosList(data);
            NetDataCache cache = Singleton<NetDataCache>.Instance;
            if (temp.gameState == GameState.E_Game_In_Game)
            {
                cache.addNetData(frame);
            }
            cache.setRankData(NetClassData.getRankList(data, "ranks"), NetClassData.getRankList(data, "blueRanks"), NetClassData.getRankList(data, "redRanks"));
            if (NetClassData.getLong(data, "timeEnd") == 1 && cache.getTimeTriaEnd() == 0)
            {
                cache.setTimeTriaEnd(1);
            }
            int alive = (int)NetClassData.getLong(data, "alive");
            temp.EscapeAlivePlayer = alive;
            if (frame.heros.ContainsKey(temp.entityId))
            {
                temp.EscapeRank = alive;
            }
        }
    }

    void OnDestroy()
    {
        closeSocket();
    }
    #endregion
}

/*
 * Checks the HTTP layer against real sockets. It covers how NetConfig builds addresses from the
 * GAME_SERVER_URL variable, a full round trip through NetManager.call to a GameServer on a free
 * port, and a call to a port where nothing listens. Each call test pumps EngineLoop until its
 * callback has run, then checks what the callback captured.
 */
using System;
using LitJson;
using UnityEngine;
using Xunit;
using T = NetConfig.HttpTaskType;

public class NetTests
{
    [Fact]
    public void NetConfig_BuildsEachAddressFromTheServerSettingOfTheMoment()
    {
        // The variable is process-wide, so its earlier value is kept and put back in the finally
        // block for the tests that follow.
        string saved = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        try
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            Assert.Equal("http://127.0.0.1:8090/api/Get_Email_Data", NetConfig.GetHttpUrl(NetConfig.HttpTaskType.HttpTaskType_Get_Email_Data));

            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:5123");
            Assert.Equal("http://127.0.0.1:5123/api/REGISTER", NetConfig.GetHttpUrl(NetConfig.HttpTaskType.HttpTaskType_REGISTER));
            // An http base turns into a ws socket address on the same host and port, ending in
            // /battle.
            Assert.Equal("ws://127.0.0.1:5123/battle", NetConfig.SocketUrl);

            // An https base with a path and a trailing slash gives wss, keeps the path and adds no
            // second slash.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "https://127.0.0.1:9443/root/");
            Assert.Equal("wss://127.0.0.1:9443/root/battle", NetConfig.SocketUrl);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", saved);
        }
    }

    [Fact]
    public void Call_HandsTheServersAnswerToTheCallback_WithTheRequestsAddressAndStartTimeRecorded()
    {
        EngineLoop.Reset();
        int port = TestGame.FreePort();
        using (new GameServer(port))
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
            JsonObject request = new JsonObject();
            request.encode("userId", -1);
            request.encode("hardid", "phone-1");
            request.encode("nickName", "Ann");
            NetData answer = null;
            string url = null;
            long started = 0;
            // The lookups run inside the callback, so they prove that the address and start-time
            // entries still exist under the answer's key when it is delivered.
            string key = NetManager.Instance.call(T.HttpTaskType_REGISTER, request, string.Empty, d =>
            {
                answer = d;
                url = NetManager.Instance.m_dicHttpUrls[d._key];
                started = NetManager.Instance.httpRequestTime[d._key];
            });
            // RunUntil returning false, when the limit runs out with no answer, fails the test.
            Assert.True(EngineLoop.RunUntil(() => answer != null, 10f));

            Assert.True(answer._isSuccess);
            Assert.Equal(key, answer._key);
            Assert.Equal(10001, (int)JsonMapper.ToObject(answer._data)["data"]);
            Assert.Equal("http://127.0.0.1:" + port + "/api/REGISTER", url);
            // The start time must be no later than now and no more than 10000 timestamp units
            // earlier.
            Assert.InRange(started, NetUtil.GetTimeStamp() - 10000, NetUtil.GetTimeStamp());
        }
        EngineLoop.Reset();
    }

    [Fact]
    public void Call_ARefusedConnectionReachesTheCallbackOnceAsAFailure_AndCountsAsSentWithoutAnswerUntilThen()
    {
        EngineLoop.Reset();
        // FreePort returns a port that was just released, so with no server behind it the
        // connection is refused.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + TestGame.FreePort() + "/");
        ProtocolDataManage protocols = ProtocolDataManage.Instance;
        // ProtocolDataManage is a singleton whose counts carry over between tests, so only the
        // change from these baselines is checked.
        int waiting = protocols.GetAllOnlySendCount(), answered = protocols.getAllOnlyGetCount();
        int calls = 0;
        NetData answer = null;
        NetManager.Instance.call(T.HttpTaskType_Marquee, new JsonObject(), string.Empty, d => { calls++; answer = d; });
        // The pending count rises as soon as call returns, before any frame has run.
        Assert.Equal(waiting + 1, protocols.GetAllOnlySendCount());
        Assert.True(EngineLoop.RunUntil(() => calls > 0, 10f));
        // The extra frames give a second callback a chance to show up; the count must still be
        // one.
        EngineLoop.RunFrames(10);

        Assert.Equal(1, calls);
        Assert.Equal(waiting, protocols.GetAllOnlySendCount());
        Assert.Equal(answered + 1, protocols.getAllOnlyGetCount());
        Assert.False(answer._isSuccess);
        Assert.Equal(NetManager.NO_ANSWER, answer._errorCode);
        EngineLoop.Reset();
    }
}

using System;
using LitJson;
using QualifyingNetConfig;
using UnityEngine;
using Xunit;
using T = NetConfig.HttpTaskType;

public class NetTests
{
    [Fact]
    public void NetConfig_BuildsEachAddressFromTheServerSettingOfTheMoment()
    {
        string saved = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        try
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            Assert.Equal("http://127.0.0.1:8090/api/Get_Email_Data", NetConfig.GetHttpUrl(NetConfig.HttpTaskType.HttpTaskType_Get_Email_Data));

            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:5123");
            Assert.Equal("http://127.0.0.1:5123/api/REGISTER", NetConfig.GetHttpUrl(NetConfig.HttpTaskType.HttpTaskType_REGISTER));
            Assert.Equal("ws://127.0.0.1:5123/battle", NetConfig.SocketUrl);

            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "https://127.0.0.1:9443/root/");
            Assert.Equal("wss://127.0.0.1:9443/root/battle", NetConfig.SocketUrl);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", saved);
        }
    }

    /// <summary>A request body as a script's JsonObject or Serialize gives it.</summary>
    sealed class Body : Serialize
    {
        readonly string json;
        public Body(string json) { this.json = json; }
        public override string encode() { return json; }
    }

    static NetData Send(T type, string body)
    {
        NetData answer = null;
        NetManager.Instance.call(type, new Body(body), d => answer = d);
        Assert.True(EngineLoop.RunUntil(() => answer != null, 10f), type + " got no answer");
        return answer;
    }

    /// <summary>Sends a request and parses its answer into the class its callback parses it into; checks the answer's code.</summary>
    static R Ask<R>(T type, string body, int code = 0)
    {
        NetData answer = Send(type, body);
        Assert.True(answer._isSuccess, type + ": " + answer._data);
        Assert.True(code == (int)JsonMapper.ToObject(answer._data)["code"], type + ": " + answer._data);
        return JsonMapper.ToObject<R>(answer._data);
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
            string key = NetManager.Instance.call(T.HttpTaskType_REGISTER, request, string.Empty, d =>
            {
                answer = d;
                url = NetManager.Instance.m_dicHttpUrls[d._key];
                started = NetManager.Instance.httpRequestTime[d._key];
            });
            Assert.True(EngineLoop.RunUntil(() => answer != null, 10f));

            Assert.True(answer._isSuccess);
            Assert.Equal(key, answer._key);
            Assert.Equal(10001, (int)JsonMapper.ToObject(answer._data)["data"]);
            Assert.Equal("http://127.0.0.1:" + port + "/api/REGISTER", url);
            Assert.InRange(started, NetUtil.GetTimeStamp() - 10000, NetUtil.GetTimeStamp());
        }
        EngineLoop.Reset();
    }

    [Fact]
    public void Call_ARefusedConnectionReachesTheCallbackOnceAsAFailure()
    {
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + TestGame.FreePort() + "/");
        int calls = 0;
        NetData answer = null;
        NetManager.Instance.call(T.HttpTaskType_Marquee, new JsonObject(), string.Empty, d => { calls++; answer = d; });
        Assert.True(EngineLoop.RunUntil(() => calls > 0, 10f));
        EngineLoop.RunFrames(10);

        Assert.Equal(1, calls);
        Assert.False(answer._isSuccess);
        Assert.Equal(NetManager.NO_ANSWER, answer._errorCode);
        EngineLoop.Reset();
    }

    /// <summary>
    /// Each request type with the body its script builds, in an order a player could send them;
    /// each answer parses into the class (or the JSON keys) that its script's callback reads.
    /// </summary>
    [Fact]
    public void EveryRequestTheScriptsSend_IsAnsweredInTheShapeItsCallbackReads()
    {
        EngineLoop.Reset();
        int port = TestGame.FreePort();
        using (new GameServer(port))
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
            int id = (int)JsonMapper.ToObject(Send(T.HttpTaskType_REGISTER, "{\"userId\":-1,\"hardid\":\"d1\",\"oldHardid\":\"u1\",\"nickName\":\"Ann\"}")._data)["data"];
            string user = "{\"userId\":" + id + "}", device = "\"userId\":" + id + ",\"deviceId\":\"d1\",\"oldHardid\":\"u1\",\"idType\":0";

            Assert.NotEmpty(Ask<GameConfigRecvContent>(T.HttpTaskType_Config, "{\"userId\":" + id + ",\"version\":25,\"isDomestic\":0}").data.skillDatas);
            Assert.Equal(100, Ask<SyncUserDataContent>(T.HttpTaskType_SyncData, new SendUserDataContent { userId = id, coin = 100, diamond = 50 }.encode()).data.gamedata.coin);
            Assert.Contains("Ann", Ask<MarqueeServerInfo>(T.HttpTaskType_Marquee, "{\"lan\":\"EN\",\"key\":\"pmd\"}").data.value);
            Assert.Equal(5, Ask<VedioAdCountDown>(T.HttpTaskType_GetVedioCountDown, "{" + device + "}").data.a_times);
            Assert.Equal(52, Ask<DiamondOperate>(T.HttpTaskType_OperateDiamond, "{" + device + ",\"operateType\":1001,\"type\":1,\"num\":2,\"business\":\"\"}").data.diamond);
            Assert.Equal(1000, Ask<DiamondOperate>(T.HttpTaskType_OperateDiamond, "{" + device + ",\"operateType\":2001,\"business\":\"{\\\"pid\\\":\\\"gold_1000\\\"}\",\"num\":10,\"type\":0}").data.coin - 100);
            Assert.True(Ask<FirstChargeRewardRecvContent>(T.HttpTaskType_FirstCharge, user).data.diamond > 0);
            Assert.Equal(1, Ask<NewPlayerCardDataBase>(T.HttpTaskType_New_Player_Card, user).data.activityStatus);
            Assert.NotNull(Ask<SyncActivityDataBase>(T.HttpTaskType_Get_Activity_data, "{\"user\":" + id + "}").data);
            Assert.Equal(0, Ask<ChristmasRecvContent>(T.HttpTaskType_ChristmasActivityData, "{\"userId\":" + id + ",\"clientVersion\":\"1.0\",\"systemType\":\"android\",\"channelId\":\"gp\",\"hardId\":\"d1\"}").data.everyDayLoginLog[0].receive);
            Assert.Equal(1, Ask<ScenveDayAwardConfig>(T.HttpTaskType_SevenLoginActivity, "{\"userId\":" + id + ",\"day\":\"1\"}").data.type);
            Ask<ServerDataBaseContent>(T.HttpTaskType_Test_Buy, "{\"propId\":500,\"num\":20}");
            Ask<ServerDataBaseContent>(T.HttpTaskType_test_216, "{\"user\":" + id + ",\"index\":\"3\"}");
            Assert.Equal(1, Ask<NewEmailDataBase>(T.HttpTaskType_Get_New_Email, "{\"channelID\":1}").data.num);
            EmailData mail = Ask<OpenEmailDataBase>(T.HttpTaskType_Get_Email_Data, "{\"langID\":1,\"recivetime\":0,\"mailIDs\":\"\",\"channelID\":1}").data.mailContent[0];
            Assert.Equal(mail.rewardStr, Ask<GetEmainRewardDataBase>(T.HttpTaskType_Get_Email_Reward, "{\"version\":\"1.0\",\"mailID\":" + mail.mailID + ",\"channelID\":1}").data.changeValue);
            Assert.Equal(mail.mailID.ToString(), Ask<DeleteEmailDataBase>(T.HttpTaskType_Delete_Email, "{\"mailIDs\":\"" + mail.mailID + "\",\"channelID\":1}").data.mailIDs);
            Ask<BiuShopDataContent>(T.HttpTaskType_Buy_Shop, "{\"shopId\":1,\"num\":1}");
            Ask<OpenActivityEggDataBase>(T.HttpTaskType_UseActivityEgg, "{\"eggId\":500,\"boxId\":1,\"num\":1,\"openType\":1}");
            Ask<DouActivityExchangePropDataBase>(T.HttpTaskType_Exchange_Prop, "{\"user\":" + id + ",\"exchangeId\":1,\"activityId\":2}", -1005);
            Ask<GetAchievementDataBase>(T.HttpTaskType_Achievement_Prop, "{\"user\":" + id + ",\"id\":1,\"activityId\":2}");
            Ask<SynthesisSkinDataBase>(T.HttpTaskType_Synthesis_Skin, "{\"pieceId\":1001}", 1);
            Ask<NoticePanelReceiveData>(T.HttpTaskType_NewNoticeReward, "{\"actBussId\":1,\"userId\":" + id + ",\"labelType\":\"a\",\"bussId\":1,\"clientVersion\":\"1.0\",\"deviceId\":\"d1\",\"type\":1,\"tabId\":2}");
            Assert.Equal(id, Ask<BattleResultContent>(T.HttpTaskType_BattleResult, new BattleResultUploadData { userId = id, roomId = 7, coinNum = 50, score = 10 }.encode()).data.userId);
            Assert.Equal(1, Ask<BattleRoyaleRecvContent>(T.HttpTaskType_BattleRoyale, "{\"userId\":" + id + ",\"nickName\":\"Ann\",\"skinId\":1}").data.state);
            Ask<ServerDataBaseContent>(T.HttpTaskType_CancelBattleRoyale, user);
            Assert.Equal(100, Ask<BattleRoyaleOverGiftData>(T.HttpTaskType_BattleRoyaleGiftInfo, "{\"userId\":" + id + ",\"teamId\":0,\"roomId\":7,\"rank\":1}").data.gold);
            Ask<SeasonRewardBase>(T.HttpTaskType_Qualifying_SeasonReward, user, 1);
            string team = Ask<CreateTeamBase>(T.HttpTaskType_Qualifying_CreateTeam, "{\"userId\":" + id + ",\"skinId\":1}").data.teamId;
            Ask<StartMatchTeamBase>(T.HttpTaskType_Qualifying_StartMatchTeam, "{\"userId\":" + id + ",\"teamId\":\"" + team + "\"}");
            Assert.Equal(1, Ask<PollingStatusBase>(T.HttpTaskType_Qualifying_PollingStatus, "{\"userId\":" + id + ",\"teamId\":\"" + team + "\",\"roomType\":10,\"pairType\":10,\"skinId\":1}").data.status);
            Assert.Equal(1, Ask<CancelMatchTeamBase>(T.HttpTaskType_Qualifying_CancelMatchTeam, "{\"userId\":" + id + ",\"teamId\":\"" + team + "\",\"operatorType\":1}").data.operatorType);
            Ask<QualifyingSettlementBase>(T.HttpTaskType_Qualifying_Settlement, user);
            string team5v5 = JsonMapper.ToObject(Send(T.HttpTaskType_Create5v5Team, "{\"userId\":" + id + ",\"nickName\":\"Ann\",\"skinId\":1}")._data)["data"]["teamId"].ToString();
            Ask<ServerDataBaseContent>(T.HttpTaskType_Join5v5Team, "{\"userId\":" + id + ",\"nickName\":\"Ann\",\"skinId\":1,\"teamId\":\"" + team5v5 + "\",\"inviterId\":\"" + id + "\"}");
            Ask<ServerDataBaseContent>(T.HttpTaskType_Join5v5Team, "{\"userId\":" + id + ",\"teamId\":\"nobody's\"}", 1);
            Assert.Equal(50, Ask<GameOverLimitData>(T.HttpTaskType_GameOverLimit, user).data.coinDayNum);
            Ask<ServerDataBaseContent>(T.HttpTaskType_Report_Http, "{\"code\":1,\"content\":\"[]\"}");
            Ask<ServerDataBaseContent>(T.HttpTaskType_Report_Websocket, "{\"code\":1000,\"content\":\"[]\"}");
        }
        EngineLoop.Reset();
    }
}

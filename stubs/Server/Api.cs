// Stand-in for the game server: one handler a request type (the game's NetConfig.HttpTaskType names
// without the HttpTaskType_ prefix). Each answers, from the request and the state it keeps for the
// player, the JSON that the calling script parses: mostly the envelope {key, code, message, data}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public sealed class Api
{
    const int FirstUserId = 10001, AdsADay = 5, ChestsADay = 10, CoinsADay = 2000, ConfigVersion = 33, FirstChargeSkin = 2, FirstChargeDiamond = 240;
    static readonly int[] Activities = { 2, 1 };        // 2: the holiday activity, 1: the weekend one

    // The seven-day login rewards: day, type (1 coin, 2 diamond, 3 skin, 4 egg coin), amount or skin id.
    static readonly int[,] SevenDays = { { 1, 1, 100 }, { 2, 3, 15 }, { 3, 2, 10 }, { 4, 1, 200 }, { 5, 4, 5 }, { 6, 2, 20 }, { 7, 3, 16 } };
    // The ranked segments (bronze .. legend), each the start scores of its sub-tiers.
    const string ScoreDan = "[[1,100,200],[300,400,500],[600,700,800],[900,1000,1100],[1200,1300,1400],[1500,1600,1700],[1800]]";
    const string SeasonRewards = "[{\"minScore\":1,\"rewards\":[{\"type\":\"1\",\"coinNum\":\"200\",\"diamondNum\":\"0\",\"skinIds\":\"\"}]},"
        + "{\"minScore\":600,\"rewards\":[{\"type\":\"2\",\"coinNum\":\"0\",\"diamondNum\":\"50\",\"skinIds\":\"\"}]}]";
    static readonly Dictionary<string, string> Marquees = new Dictionary<string, string>
    {
        { "CN", "欢迎来到竞技场，{0}！" }, { "EN", "Welcome to the arena, {0}!" },
    };

    readonly int port;
    readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
    readonly Dictionary<string, Func<Player, JsonObject, JsonNode>> handlers;
    readonly Dictionary<string, List<int>> teams5v5 = new Dictionary<string, List<int>>();   // team id -> members
    readonly Random random = new Random();
    Player last;
    int rooms = 1000, reports;

    public Api(int port)
    {
        this.port = port;
        handlers = new Dictionary<string, Func<Player, JsonObject, JsonNode>>
        {
            { "REGISTER", Register }, { "Config", Config }, { "SyncData", SyncData },
            { "BattleResult", BattleResult }, { "OperateDiamond", OperateDiamond }, { "FirstCharge", FirstCharge },
            { "Get_Activity_data", GetActivityData }, { "New_Player_Card", NewPlayerCard }, { "UseActivityEgg", UseActivityEgg },
            { "Marquee", Marquee }, { "BattleRoyale", BattleRoyale }, { "CancelBattleRoyale", CancelBattleRoyale },
            { "BattleRoyaleGiftInfo", BattleRoyaleGiftInfo }, { "GetVedioCountDown", GetVedioCountDown },
            { "Qualifying_SeasonReward", SeasonReward }, { "Qualifying_CreateTeam", CreateTeam },
            { "Qualifying_StartMatchTeam", StartMatchTeam }, { "Qualifying_CancelMatchTeam", CancelMatchTeam },
            { "Qualifying_PollingStatus", PollingStatus }, { "Qualifying_Settlement", Settlement },
            { "Get_Email_Data", GetEmailData }, { "Get_New_Email", GetNewEmail }, { "Get_Email_Reward", GetEmailReward },
            { "Delete_Email", DeleteEmail }, { "Exchange_Prop", ExchangeProp }, { "Achievement_Prop", AchievementProp },
            { "Buy_Shop", BuyShop }, { "Synthesis_Skin", SynthesisSkin }, { "SevenLoginActivity", SevenLoginActivity },
            { "ChristmasActivityData", ChristmasActivityData }, { "NewNoticeReward", NewNoticeReward },
            { "Report_Http", Report }, { "Report_Websocket", Report }, { "Test_Buy", TestBuy }, { "test_216", Test216 },
            { "Create5v5Team", Create5v5Team }, { "Join5v5Team", Join5v5Team }, { "GameOverLimit", GameOverLimit },
        };
    }

    /// <summary>The answer to one request, or null for a task name the game does not have.</summary>
    public JsonNode Answer(string task, JsonObject request)
    {
        Func<Player, JsonObject, JsonNode> handler;
        if (!handlers.TryGetValue(task, out handler)) return null;
        lock (players)
        {
            Player player = Find(request, task == "REGISTER");
            player.NewDay();
            last = player;
            return handler(player, request);
        }
    }

    /// <summary>
    /// The player a request is about: the id it carries (scripts name it userId, uid or user), made
    /// anew when unknown; a register without an id finds the device's player or makes a new one; a
    /// request that names nobody (mail, shop, eggs) belongs to the player last heard from.
    /// </summary>
    Player Find(JsonObject request, bool register)
    {
        int id = Int(request, "userId", Int(request, "uid", Int(request, "user", 0)));
        Player player;
        if (id > 0 && players.TryGetValue(id, out player)) return player;
        if (id <= 0 && !register && last != null) return last;
        string hardid = Str(request, "hardid");
        if (id <= 0 && hardid.Length > 0 && (player = players.Values.FirstOrDefault(p => p.hardid == hardid)) != null) return player;
        player = new Player { id = id > 0 ? id : Math.Max(FirstUserId, players.Keys.DefaultIfEmpty(0).Max() + 1) };
        players[player.id] = player;
        long now = Now;
        player.mails.Add(new Player.Mail { id = ++player.lastMailId, title = "Welcome", content = "A gift for your first days in the arena.",
            reward = "401:100,402:10", createTime = now, destroyTime = now + 30L * 24 * 3600 * 1000 });
        return player;
    }

    // ---- the account -------------------------------------------------------------------------

    JsonNode Register(Player p, JsonObject r)
    {
        string nick = Str(r, "nickName");
        if (nick.Length > 0) p.nickName = nick;
        if (Str(r, "hardid").Length > 0) p.hardid = Str(r, "hardid");
        return Envelope(0, string.Empty, p.id);
    }

    JsonNode Config(Player p, JsonObject r)
    {
        var skills = Skills();
        if (skills.Count == 0) return Envelope(1, "no game config", null);
        return Envelope(0, string.Empty, new JsonObject
        {
            ["version"] = ConfigVersion, ["skillDatas"] = skills,
            ["insertScreenInterval"] = 0, ["insertScreenValidTime"] = 0, ["insertScreenAdOverTime"] = 0,
            ["homeModeRun"] = 1, ["reliveLevel"] = 0, ["reliveByAdVideoIndex"] = 0, ["reliveTimesInOneRound"] = 1,
            ["reviveTimeout"] = 60, ["battleRoyaleCDTime"] = 0,
        });
    }

    /// <summary>The skills of the game's skill table, by the SkillData field names of its header.</summary>
    static JsonArray Skills()
    {
        string[] ints = { "type", "ContentID", "maxLevel", "level" }, texts = { "icon", "path" };
        string[] doubles = { "ModiHit", "ModiDefence", "ModiSpeed", "ModiDistance", "ModiArrowSpeed", "ModiHitInter", "ModiHP",
            "rate", "value1", "value2", "value3", "value4", "repel", "arrowScale" };
        var lines = GameTables.Lines("skill");
        var skills = new JsonArray();
        if (lines.Count == 0 || !lines[0].Contains("type")) return skills;
        foreach (string[] row in lines.Skip(1))
        {
            var skill = new JsonObject();
            for (int i = 0; i < lines[0].Length && i < row.Length; i++)
            {
                string name = lines[0][i];
                if (ints.Contains(name)) skill[name] = GameTables.Int(row, i);
                else if (texts.Contains(name)) skill[name] = row[i];
                else if (doubles.Contains(name)) skill[name] = double.TryParse(row[i], out double d) ? d : 0.0;
            }
            skills.Add(skill);
        }
        return skills;
    }

    JsonNode SyncData(Player p, JsonObject r)
    {
        // The client is the one that plays offline, so what it sends is its state.
        p.coin = Int(r, "coin", p.coin);
        p.diamond = Int(r, "diamond", p.diamond);
        p.skinId = Int(r, "currentSkinId", p.skinId);
        p.played |= Int(r, "isNewUser", 0) == 1;
        foreach (JsonNode skin in r["skinData"] as JsonArray ?? new JsonArray())
            if (Int(skin as JsonObject, "unlock", 0) == 1) p.skins.Add(Int(skin as JsonObject, "id", 0));
        if (r["arenaData"]?["list"] is JsonArray list) p.arena = (JsonArray)list.DeepClone();
        p.loginDays.Add(Player.Today);

        var gamedata = new JsonObject
        {
            ["coin"] = p.coin, ["diamond"] = p.diamond, ["skinList"] = string.Join(",", p.skins),
            ["arenaList"] = string.Join(",", p.arena.Where(a => Int(a as JsonObject, "unlock", 0) == 1).Select(a => Int(a as JsonObject, "arenaId", 0))),
        };
        int rank = 1 + players.Values.Count(o => o.qScore > p.qScore);
        var data = new JsonObject
        {
            ["gamedata"] = gamedata, ["arenaData"] = p.arena.DeepClone(),
            ["skinData"] = new JsonArray(p.skins.Select(s => (JsonNode)new JsonObject { ["id"] = s, ["unlock"] = 1 }).ToArray()),
            ["isFirstLogin"] = 0, ["boxTimeOver"] = ChestsADay, ["videoTimeOver"] = AdsADay, ["levelLimit"] = 0, ["boxTime"] = 0,
            ["perpetual"] = 0, ["firstCharge"] = 0, ["commonRemain"] = -1, ["advanceRemain"] = -1, ["common"] = 0, ["advance"] = 0,
            ["isNewUser"] = p.played ? 1 : 0, ["adDiamondNum"] = 2,
            ["limitHeroToday"] = 0, ["limitHeroRemainSecond"] = 0, ["limitHeroStatus"] = -1, ["limitHeroProductCode"] = string.Empty,
            ["reviveBaseCoin"] = 25, ["settlementCoinMultiple"] = 3, ["battleReviveType"] = 1, ["reviveNumEveryBattle"] = 1,
            ["revivePow"] = 1.5, ["reviveBaseDiamond"] = 2.5,
            ["qualifyingOpenTime"] = "0", ["qualifyingScoreRank"] = rank.ToString(), ["qualifyingGameScoreDan"] = ScoreDan,
            ["qualifyingGameSeasonReward"] = SeasonRewards, ["qualifyingGameMatchTimeOut"] = 15000, ["qualifyingScore"] = p.qScore,
            ["canReceiveSeasonReward"] = p.seasonReward ? 1 : 0, ["qualifyingKilledNum"] = 0, ["qualifyingUserCount"] = 0,
            ["qualifyingSettleSecond"] = 0,
            ["saleActive"] = new JsonObject { ["saleActiveOpen"] = 0 },
            ["sevenLoginConfigs"] = SevenDayConfigs(), ["userSevenLoginCount"] = Math.Min(7, p.loginDays.Count),
            ["userSevenDrawLoginCount"] = p.drawCount, ["userSevenDrawLoginRecord"] = p.drawRecord,
            ["summerOpen"] = 0, ["propAllStr"] = p.PropStr(),
            ["acitivityOfChrisAndNewYear"] = ActivityAll(p, 2), ["acitivityOfWeekend"] = ActivityAll(p, 1),
            ["boxIsActive"] = GameTables.Rows("box_limit_config").Count > 0 ? 1 : 0, ["boxContent"] = Boxes(p),
        };
        return Envelope(0, string.Empty, data);
    }

    static string SevenDayConfigs()
    {
        var days = new JsonArray();
        for (int i = 0; i < 7; i++)
        {
            int type = SevenDays[i, 1], n = SevenDays[i, 2];
            days.Add(new JsonObject
            {
                ["day"] = SevenDays[i, 0].ToString(), ["type"] = type.ToString(),
                ["coinNum"] = (type == 1 ? n : 0).ToString(), ["diamondNum"] = (type == 2 ? n : 0).ToString(),
                ["skinId"] = type == 3 ? n.ToString() : string.Empty, ["gameCoinNum"] = (type == 4 ? n : 0).ToString(),
            });
        }
        return days.ToJsonString();
    }

    JsonNode SevenLoginActivity(Player p, JsonObject r)
    {
        int day = Int(r, "day", 0);
        if (day < 1 || day > 7 || day > Math.Min(7, p.loginDays.Count) || (p.drawRecord & (1 << (day - 1))) != 0)
            return Envelope(1, "no reward for day " + day, null);
        int type = SevenDays[day - 1, 1], n = SevenDays[day - 1, 2];
        if (type == 1) p.coin += n;
        else if (type == 2) p.diamond += n;
        else if (type == 3) p.skins.Add(n);
        else p.Give(500, n);
        p.drawRecord |= 1 << (day - 1);
        p.drawCount++;
        return Envelope(0, string.Empty, new JsonObject
        {
            ["type"] = type, ["coin"] = p.coin, ["diamond"] = p.diamond, ["skin"] = type == 3 ? n.ToString() : string.Empty, ["gameCoin"] = p.Prop(500),
        });
    }

    /// <summary>The holiday login gifts: a daily log for each day the player came, none received yet.</summary>
    JsonNode ChristmasActivityData(Player p, JsonObject r)
    {
        var days = p.loginDays.OrderBy(d => d).Select((d, i) => (JsonNode)new JsonObject
        {
            ["id"] = i + 1, ["activeType"] = 1, ["totalDays"] = i + 1, ["receive"] = 0, ["rewardType"] = 2, ["rewardNum"] = 100, ["userId"] = p.id,
        });
        return Envelope(0, string.Empty, new JsonObject
        {
            ["saleActiveUser"] = new JsonObject { ["userId"] = p.id, ["loginCount"] = p.loginDays.Count },
            ["everyDayLoginLog"] = new JsonArray(days.ToArray()), ["totalLoginLog"] = new JsonArray(),
        });
    }

    JsonNode NewPlayerCard(Player p, JsonObject r)
    {
        // activityStatus 1: the card is on sale; cardStatus 0: not bought (a purchase answers unpaid).
        return Envelope(0, string.Empty, new JsonObject { ["activityStatus"] = 1, ["cardStatus"] = 0, ["endtime"] = "0", ["remainingtime"] = "0" });
    }

    JsonNode FirstCharge(Player p, JsonObject r)
    {
        // Purchases are not reported to this server (a purchase answers unpaid), so the offer stays open.
        return Envelope(0, string.Empty, new JsonObject { ["skinId"] = FirstChargeSkin, ["diamond"] = FirstChargeDiamond });
    }

    JsonNode Marquee(Player p, JsonObject r)
    {
        string text;
        if (!Marquees.TryGetValue(Str(r, "lan"), out text)) text = Marquees["EN"];
        return Envelope(0, string.Empty, new JsonObject { ["value"] = string.Format(text, p.nickName.Length > 0 ? p.nickName : "#" + p.id) });
    }

    // ---- diamonds, coins, ads ----------------------------------------------------------------

    JsonNode GetVedioCountDown(Player p, JsonObject r)
    {
        return Envelope(0, string.Empty, new JsonObject { ["a_times"] = AdsADay - p.adUsed, ["utc"] = Now });
    }

    /// <summary>
    /// operateType 1001: an ad watched, adds num diamonds while the day's ads last. 2001: buys the
    /// coin product business.pid for num diamonds. Any other: type 1 adds num diamonds, type 0 spends
    /// them (and unlocks business.skinId if it names one). op_code 0 done, -1 not enough diamonds,
    /// -2 no ads left today (code 1), 3 unknown product.
    /// </summary>
    JsonNode OperateDiamond(Player p, JsonObject r)
    {
        int operateType = Int(r, "operateType", 0), num = Math.Max(0, Int(r, "num", 0)), opCode = 0;
        JsonObject business = null;
        try { business = JsonNode.Parse(Str(r, "business")) as JsonObject; } catch (Exception) { }
        string pid = Str(business, "pid");
        if (operateType == 1001)
        {
            if (p.adUsed >= AdsADay) opCode = -2;
            else { p.adUsed++; p.diamond += num; }
        }
        else if (operateType == 2001)
        {
            var products = GameTables.Lines("store_gold_config");
            int idCol = products.Count > 0 ? Array.IndexOf(products[0], "id") : -1, countCol = products.Count > 0 ? Array.IndexOf(products[0], "count") : -1;
            string[] product = idCol < 0 || countCol < 0 ? null : products.Skip(1).FirstOrDefault(row => row[idCol] == pid);
            if (product == null) opCode = 3;
            else if (p.diamond < num) opCode = -1;
            else { p.diamond -= num; p.coin += GameTables.Int(product, countCol); }
        }
        else if (Int(r, "type", 0) == 1) p.diamond += num;
        else if (p.diamond < num) opCode = -1;
        else
        {
            p.diamond -= num;
            if (Int(business, "skinId", 0) > 0) p.skins.Add(Int(business, "skinId", 0));
        }
        return Envelope(opCode == -2 ? 1 : 0, opCode == 0 ? string.Empty : "refused", new JsonObject
        {
            ["operateType"] = operateType, ["op_code"] = opCode, ["diamond"] = p.diamond, ["coin"] = p.coin, ["pid"] = pid, ["utc"] = Now,
        });
    }

    JsonNode TestBuy(Player p, JsonObject r)
    {
        p.Give(Int(r, "propId", 0), Int(r, "num", 0));
        return Envelope(0, string.Empty, new JsonObject { ["finalValue"] = p.PropStr() });
    }

    JsonNode Test216(Player p, JsonObject r)
    {
        return Envelope(0, string.Empty, new JsonObject { ["index"] = Str(r, "index") });
    }

    JsonNode Report(Player p, JsonObject r)
    {
        // The log tells each batch of delay samples in one line.
        Console.WriteLine("report " + (reports + 1) + " from " + p.id + ": code " + Int(r, "code", 0));
        return Envelope(0, string.Empty, new JsonObject { ["received"] = ++reports });
    }

    // ---- battles -------------------------------------------------------------------------------

    JsonNode BattleResult(Player p, JsonObject r)
    {
        if (Int(r, "userId", 0) <= 0) return Envelope(203, "unknown user", null);
        p.played = true;
        int gain = Math.Max(0, Math.Min(Int(r, "coinNum", 0), CoinsADay - p.dayCoins));
        p.coin += gain;
        p.dayCoins += gain;
        var data = new JsonObject { ["coin"] = p.coin, ["roomId"] = Int(r, "roomId", 0), ["userId"] = p.id, ["dayLimit"] = CoinsADay, ["dayNum"] = p.dayCoins };
        AddScore(p, Int(r, "score", 0), data);
        return Envelope(0, string.Empty, data);
    }

    /// <summary>Adds battle points to the first running activity and says so in data.</summary>
    void AddScore(Player p, int points, JsonObject data)
    {
        int activity = Activities.FirstOrDefault(a => Active(a));
        data["activityId"] = activity;
        data["changeScore"] = activity == 0 ? 0 : Math.Max(0, points);
        data["scoreLimit"] = 0;
        if (activity != 0) { p.score[activity] = Score(p, activity) + Math.Max(0, points); p.earned[activity] = Earned(p, activity) + Math.Max(0, points); }
        data["finalScore"] = Score(p, activity);
    }

    /// <summary>The day's coin limit of battle rewards and how much of it is used.</summary>
    JsonNode GameOverLimit(Player p, JsonObject r)
    {
        return Envelope(0, string.Empty, new JsonObject { ["coinLimit"] = CoinsADay, ["coinDayNum"] = p.dayCoins, ["upperLimit"] = p.dayCoins >= CoinsADay });
    }

    JsonNode BattleRoyaleGiftInfo(Player p, JsonObject r)
    {
        int room = Int(r, "roomId", 0), rank = Int(r, "rank", 0);
        bool had = !p.royaleGifts.Add(room);
        int gold = had || rank < 1 || rank > 10 ? 0 : (11 - rank) * 10;
        p.coin += gold;
        var data = new JsonObject { ["isHave"] = had ? 1 : 0, ["gold"] = gold, ["session"] = room + "-" + p.id };
        AddScore(p, had ? 0 : Int(r, "score", 0), data);
        return Envelope(0, string.Empty, data);
    }

    /// <summary>
    /// Battle royale matching: the first request starts it (state 1) with the player alone, each
    /// poll brings four more players in, and the third poll answers matched (state 3); the battle
    /// socket then pairs the room when the client joins it.
    /// </summary>
    JsonNode BattleRoyale(Player p, JsonObject r)
    {
        string nick = Str(r, "nickName");
        if (nick.Length > 0) p.nickName = nick;
        p.skinId = Int(r, "skinId", p.skinId);
        p.played = true;
        int state = ++p.royalePolls >= 3 ? 3 : 1;
        var team = new JsonArray(new JsonObject { ["userId"] = p.id, ["nickName"] = p.nickName, ["skinId"] = p.skinId });
        for (int i = 1; i <= p.royalePolls * 4; i++)
            team.Add(new JsonObject { ["userId"] = -i, ["nickName"] = "Player " + i, ["skinId"] = 1 + i % 4 });
        if (state == 3) p.royalePolls = -1;
        return Envelope(0, string.Empty, new JsonObject { ["state"] = state, ["team"] = team });
    }

    JsonNode CancelBattleRoyale(Player p, JsonObject r)
    {
        p.royalePolls = -1;
        return Envelope(0, string.Empty, new JsonObject { ["state"] = 0 });
    }

    // ---- 5v5 teams: codes as the game's Team5v5Manager reads them (1 no such team, 3 full) ------

    JsonNode Create5v5Team(Player p, JsonObject r)
    {
        string teamId = "5v5-" + p.id;
        teams5v5[teamId] = new List<int> { p.id };
        return Envelope(0, string.Empty, new JsonObject { ["teamId"] = teamId });
    }

    JsonNode Join5v5Team(Player p, JsonObject r)
    {
        string teamId = Str(r, "teamId");
        List<int> team;
        if (!teams5v5.TryGetValue(teamId, out team)) return Envelope(1, "no such team", null);
        if (!team.Contains(p.id) && team.Count >= 5) return Envelope(3, "the team is full", null);
        if (!team.Contains(p.id)) team.Add(p.id);
        return Envelope(0, string.Empty, new JsonObject { ["teamId"] = teamId });
    }

    // ---- ranked (qualifying) -------------------------------------------------------------------
    // qState as PollingStatus tells it: 0 nothing going on, 1 matching, 2 matched (a
    // countdown of waitDiffTime seconds), 3 the room is ready (until its settlement, or
    // the player leaves it).

    JsonNode CreateTeam(Player p, JsonObject r)
    {
        if (p.seasonReward) return Envelope(-205, "season reward to collect", null);
        p.skinId = Int(r, "skinId", p.skinId);
        p.teamId = "team" + p.id;
        if (p.qState == 3 && BattleSocket.LeftRoom(p.id)) p.qState = 0;
        return Envelope(0, string.Empty, new JsonObject
        {
            ["teamId"] = p.teamId, ["state"] = p.qState, ["number"] = 1, ["leaderUserId"] = p.id, ["roomType"] = 10,
            ["members"] = new JsonArray(Member(p)), ["score"] = p.qScore,
        });
    }

    static JsonObject Member(Player p)
    {
        return new JsonObject { ["userId"] = p.id, ["nickName"] = p.nickName, ["skinId"] = p.skinId, ["status"] = 1, ["inviteId"] = 0 };
    }

    JsonNode StartMatchTeam(Player p, JsonObject r)
    {
        if (Str(r, "teamId") != p.teamId) return Envelope(-201, "no such team", null);
        p.qState = 1;
        p.qPolls = 0;
        return Envelope(0, string.Empty, null);
    }

    JsonNode CancelMatchTeam(Player p, JsonObject r)
    {
        if (p.qState == 1 || p.qState == 2) p.qState = 0;
        return Envelope(0, string.Empty, new JsonObject { ["operatorType"] = Int(r, "operatorType", 0) });
    }

    JsonNode PollingStatus(Player p, JsonObject r)
    {
        p.skinId = Int(r, "skinId", p.skinId);
        if (p.qState == 3 && BattleSocket.LeftRoom(p.id)) p.qState = 0;
        if (p.qState == 1 && ++p.qPolls >= 2) { p.qState = 2; p.qPolls = 0; p.qRoom = ++rooms; }
        else if (p.qState == 2 && ++p.qPolls >= 3) p.qState = 3;
        var list = new JsonArray();
        if (p.qState > 0)
        {
            list.Add(new JsonObject
            {
                ["leaderUserId"] = p.id, ["number"] = 1, ["roomId"] = p.qRoom, ["roomType"] = Int(r, "roomType", 10), ["roomMapId"] = 1,
                ["status"] = p.qState, ["teamId"] = p.teamId, ["teamMembers"] = new JsonArray(Member(p)),
            });
        }
        var data = new JsonObject
        {
            ["waitDiffTime"] = p.qState == 2 ? 3 - p.qPolls : 0, ["operatorType"] = 0, ["status"] = p.qState, ["playerCount"] = 1,
            ["websocketUrl"] = "ws://127.0.0.1:" + port + "/battle", ["networkCheckUrl"] = "http://127.0.0.1:" + port + "/",
            ["framePerMilliseconds"] = "50", ["dataList"] = list,
        };
        return Envelope(0, string.Empty, data);
    }

    JsonNode Settlement(Player p, JsonObject r)
    {
        // A finished room counts once, as the battle socket saw its end: won (the team had more kills)
        // 10 points and 20 coins, lost 10 points off (the score stays at least 1) and 10 coins; later
        // polls repeat the totals.
        if (p.qState == 3)
        {
            bool won = BattleSocket.TeamWon(p.id);
            p.qState = 0;
            p.season = Player.Month;
            p.qScore = Math.Max(1, p.qScore + (won ? 10 : -10));
            p.coin += won ? 20 : 10;
        }
        return Envelope(0, string.Empty, new JsonObject { ["coin"] = p.coin, ["score"] = p.qScore });
    }

    JsonNode SeasonReward(Player p, JsonObject r)
    {
        if (!p.seasonReward) return Envelope(1, "no season reward", null);
        p.seasonReward = false;
        var skins = new List<string>();
        foreach (JsonNode band in JsonNode.Parse(SeasonRewards).AsArray().Where(b => p.qScore >= (int)b["minScore"]))
            foreach (JsonNode reward in band["rewards"].AsArray())
            {
                p.coin += int.Parse((string)reward["coinNum"]);
                p.diamond += int.Parse((string)reward["diamondNum"]);
                foreach (string skin in ((string)reward["skinIds"]).Split('|', StringSplitOptions.RemoveEmptyEntries)) { p.skins.Add(int.Parse(skin)); skins.Add(skin); }
            }
        p.qScore = 1;
        return Envelope(0, string.Empty, new JsonObject { ["coin"] = p.coin, ["diamond"] = p.diamond, ["skin"] = string.Join(",", skins), ["score"] = p.qScore });
    }

    // ---- mail ------------------------------------------------------------------------------------

    JsonNode GetNewEmail(Player p, JsonObject r)
    {
        return Envelope(0, string.Empty, new JsonObject
        {
            ["recivetime"] = p.mails.Select(m => m.createTime).DefaultIfEmpty(0).Max(), ["num"] = p.mails.Count(m => m.status == 0),
        });
    }

    JsonNode GetEmailData(Player p, JsonObject r)
    {
        long since = Long(r, "recivetime");
        var asked = Str(r, "mailIDs").Split(',', StringSplitOptions.RemoveEmptyEntries);
        int lang = Int(r, "langID", 0);
        return Envelope(0, string.Empty, new JsonObject
        {
            ["recivetime"] = p.mails.Select(m => m.createTime).DefaultIfEmpty(since).Max(),
            ["mailIDs"] = string.Join(",", p.mails.Select(m => m.id)),
            ["mailById"] = new JsonArray(p.mails.Where(m => asked.Contains(m.id.ToString())).Select(m => MailData(m, lang)).ToArray()),
            ["mailContent"] = new JsonArray(p.mails.Where(m => m.createTime > since).Select(m => MailData(m, lang)).ToArray()),
        });
    }

    static JsonNode MailData(Player.Mail m, int lang)
    {
        return new JsonObject
        {
            ["mailID"] = m.id, ["title"] = m.title, ["content"] = m.content, ["rewardStr"] = m.reward, ["status"] = m.status,
            ["createTime"] = m.createTime, ["destoryTime"] = m.destroyTime, ["version"] = string.Empty, ["langID"] = lang, ["langIDs"] = string.Empty,
        };
    }

    JsonNode GetEmailReward(Player p, JsonObject r)
    {
        Player.Mail mail = p.mails.FirstOrDefault(m => m.id == Int(r, "mailID", 0));
        if (mail == null) return Envelope(-1008, "no such mail", null);
        if (mail.status != 0 || mail.reward.Length == 0) return Envelope(-1010, "no reward to collect", null);
        mail.status = 1;
        p.Give(mail.reward);
        return Envelope(0, string.Empty, new JsonObject
        {
            ["changeValue"] = mail.reward, ["finalValue"] = p.PropStr(), ["mailID"] = mail.id, ["version"] = Str(r, "version"),
        });
    }

    JsonNode DeleteEmail(Player p, JsonObject r)
    {
        var ids = Str(r, "mailIDs").Split(',', StringSplitOptions.RemoveEmptyEntries);
        p.mails.RemoveAll(m => ids.Contains(m.id.ToString()));
        return Envelope(0, string.Empty, new JsonObject { ["mailIDs"] = string.Join(",", ids) });
    }

    // ---- activities: exchange, achievements, eggs, skins from pieces -----------------------------
    // An activity runs when the game's tables (integral_config, achievement_config) list rows for it.

    static List<string[]> Exchanges(int activity) { return GameTables.Rows("integral_config").Where(e => GameTables.Int(e, 7) == activity).ToList(); }
    static List<string[]> Achievements(int activity) { return GameTables.Rows("achievement_config").Where(a => GameTables.Int(a, 3) == activity).ToList(); }
    static bool Active(int activity) { return Exchanges(activity).Count > 0 || Achievements(activity).Count > 0; }
    static int Score(Player p, int activity) { int n; return p.score.TryGetValue(activity, out n) ? n : 0; }
    static int Earned(Player p, int activity) { int n; return p.earned.TryGetValue(activity, out n) ? n : 0; }
    static int Times(Player p, int exchange) { int n; return p.exchanged.TryGetValue(exchange, out n) ? n : 0; }

    /// <summary>1 achieving, 2 achieved and not collected, 3 collected; progress counts the points won.</summary>
    static int AchievementStatus(Player p, string[] row)
    {
        int id = GameTables.Int(row, 0);
        return p.achieved.Contains(id) ? 3 : Earned(p, GameTables.Int(row, 3)) >= GameTables.Int(row, 2) ? 2 : 1;
    }

    static JsonArray AchievementList(Player p, int activity)
    {
        return new JsonArray(Achievements(activity).Select(a => (JsonNode)new JsonObject
        {
            ["achievementId"] = GameTables.Int(a, 0), ["achievementProgress"] = Math.Min(Earned(p, activity), GameTables.Int(a, 2)).ToString(),
            ["achievementStatus"] = AchievementStatus(p, a),
        }).ToArray());
    }

    static JsonArray ExchangeList(Player p, int activity)
    {
        return new JsonArray(Exchanges(activity).Select(e => (JsonNode)new JsonObject
        {
            ["exchangeId"] = GameTables.Int(e, 0), ["exchangeNum"] = Times(p, GameTables.Int(e, 0)),
            ["exchangeStatus"] = Times(p, GameTables.Int(e, 0)) < GameTables.Int(e, 6) ? 1 : 0,
        }).ToArray());
    }

    /// <summary>An activity as SyncData tells it (null when it is not running); it scores on the timed match (activityGame 3).</summary>
    static JsonObject ActivityAll(Player p, int activity)
    {
        if (!Active(activity)) return null;
        string start = CalendarDay(0), end = CalendarDay(7);
        string[] keys = activity == 2
            ? new[] { "doubleEggActivityIsActive", "startDate", "endDate", "doubleEggActivityScore", "doubleEggExchangeIsActive", "doubleEggExchangeStartDate", "doubleEggExchangeEndDate", "doubleActivityExchangeContent", "doubleActivityAchievementContent" }
            : new[] { "weekendActivityIsActive", "weekendStartDate", "weekendEndDate", "weekendScore", "weekendExchangeIsActive", "weekendExchangeStartDate", "weekendExchangeEndDate", "weekendExchangeContent", "weekendAchievementContent" };
        return new JsonObject
        {
            [keys[0]] = 1, [keys[1]] = start, [keys[2]] = end, [keys[3]] = Score(p, activity), [keys[4]] = 1, [keys[5]] = start, [keys[6]] = end,
            [keys[7]] = ExchangeList(p, activity), [keys[8]] = AchievementList(p, activity), ["scoreLimit"] = 0, ["activityGame"] = 3,
        };
    }

    JsonNode GetActivityData(Player p, JsonObject r)
    {
        var data = new JsonObject();
        if (Active(2)) data["activityOfChrisAndNewYear"] = new JsonObject { ["doubleEggActivityScore"] = Score(p, 2), ["doubleActivityAchievementContent"] = AchievementList(p, 2) };
        if (Active(1)) data["acitivityOfWeekend"] = new JsonObject { ["weekendScore"] = Score(p, 1), ["weekendAchievementContent"] = AchievementList(p, 1) };
        return Envelope(0, string.Empty, data);
    }

    JsonNode ExchangeProp(Player p, JsonObject r)
    {
        int id = Int(r, "exchangeId", 0);
        string[] row = GameTables.Row("integral_config", id);
        int activity = GameTables.Int(row, 7), cost = GameTables.Int(row, 2);
        if (row == null || Score(p, activity) < cost || Times(p, id) >= GameTables.Int(row, 6)) return Envelope(-1005, "cannot exchange", null);
        p.score[activity] = Score(p, activity) - cost;
        p.exchanged[id] = Times(p, id) + 1;
        string reward = GameTables.Int(row, 3) + ":" + GameTables.Int(row, 4);
        p.Give(reward);
        return Envelope(0, string.Empty, new JsonObject
        {
            ["code"] = 1, ["activityId"] = activity, ["exchangeId"] = id, ["totalNum"] = Times(p, id), ["changeValue"] = reward,
            ["finalValue"] = p.PropStr(), ["exchangeStatus"] = Times(p, id) < GameTables.Int(row, 6) ? 1 : 0, ["curScore"] = Score(p, activity),
        });
    }

    JsonNode AchievementProp(Player p, JsonObject r)
    {
        int id = Int(r, "id", 0);
        string[] row = GameTables.Row("achievement_config", id);
        bool ok = row != null && AchievementStatus(p, row) == 2;
        if (ok) { p.achieved.Add(id); p.Give(row[4]); }
        return Envelope(0, string.Empty, new JsonObject
        {
            ["code"] = ok ? 1 : 0, ["achievementId"] = id, ["activityId"] = GameTables.Int(row, 3),
            ["changeValue"] = ok ? row[4] : string.Empty, ["finalValue"] = p.PropStr(),
        });
    }

    /// <summary>The start of the server's calendar day that many days on, as the activities and boxes date themselves.</summary>
    static string CalendarDay(int days)
    {
        return Player.Calendar.Date.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>The egg boxes of box_limit_config with the draws left today (by coin and by ad).</summary>
    static JsonArray Boxes(Player p)
    {
        string start = CalendarDay(0), end = CalendarDay(7);
        return new JsonArray(GameTables.Rows("box_limit_config").Select(b => (JsonNode)new JsonObject
        {
            ["boxId"] = GameTables.Int(b, 0), ["startDate"] = start, ["endDate"] = end, ["isActive"] = 1,
            ["coinLimit"] = Left(p.boxCoinUsed, b), ["advLimit"] = Left(p.boxAdUsed, b), ["cost"] = GameTables.Int(b, 6),
        }).ToArray());
    }

    static int Left(Dictionary<int, int> used, string[] box)
    {
        int n;
        return GameTables.Int(box, 4) - (used.TryGetValue(GameTables.Int(box, 0), out n) ? n : 0);
    }

    /// <summary>openType 1 spends num egg coins (prop 500), 2 is a draw for an ad, 3 a draw for coins.</summary>
    JsonNode UseActivityEgg(Player p, JsonObject r)
    {
        int boxId = Int(r, "boxId", 0), openType = Int(r, "openType", 1), num = openType == 1 ? Math.Max(1, Int(r, "num", 1)) : 1;
        string[] box = GameTables.Row("box_limit_config", boxId);
        var pool = GameTables.Rows("box_config").Where(row => GameTables.Int(row, 4) == boxId).ToList();
        var used = openType == 2 ? p.boxAdUsed : p.boxCoinUsed;
        bool can = box != null && pool.Count > 0 && (openType == 1 ? p.Prop(500) >= num
            : Left(used, box) > 0 && (openType == 2 || p.coin >= GameTables.Int(box, 10)));
        if (!can) return Envelope(1, "cannot open", null);
        if (openType == 1) p.Give(500, -num);
        else
        {
            used[boxId] = (used.TryGetValue(boxId, out int n) ? n : 0) + 1;
            if (openType == 3) p.coin -= GameTables.Int(box, 10);
        }
        var rewards = Enumerable.Range(0, num).Select(i => pool[random.Next(pool.Count)]).Select(row => row[1] + ":" + row[2]).ToList();
        foreach (string reward in rewards) p.Give(reward);
        string rewardValue = string.Join(",", rewards);
        return Envelope(0, string.Empty, new JsonObject
        {
            ["code"] = 1, ["changeValue"] = rewardValue, ["finalValue"] = p.PropStr(), ["rewardValue"] = rewardValue, ["exchangeValue"] = rewardValue,
            ["openType"] = openType, ["lastNum"] = openType == 1 ? p.Prop(500) : Left(used, box), ["boxId"] = boxId,
        });
    }

    /// <summary>Buys num egg coins (prop 500) at the box's diamond price.</summary>
    JsonNode BuyShop(Player p, JsonObject r)
    {
        int shopId = Int(r, "shopId", 0), num = Math.Max(0, Int(r, "num", 0));
        string[] box = GameTables.Row("box_limit_config", shopId) ?? GameTables.Rows("box_limit_config").FirstOrDefault();
        int cost = GameTables.Int(box, 9) * num;
        bool ok = box != null && num > 0 && p.diamond >= cost;
        if (ok) { p.diamond -= cost; p.Give(500, num); }
        return Envelope(0, string.Empty, new JsonObject
        {
            ["code"] = ok ? 1 : 0, ["shopId"] = shopId, ["rewardValue"] = ok ? "500:" + num : string.Empty,
            ["changeValue"] = ok ? "402:" + (-cost) + ",500:" + num : string.Empty, ["finalValue"] = p.PropStr(),
        });
    }

    JsonNode SynthesisSkin(Player p, JsonObject r)
    {
        int pieceId = Int(r, "pieceId", 0);
        string[] row = GameTables.Rows("skin_piece_config").FirstOrDefault(s => GameTables.Int(s, 1) == pieceId);
        int need = GameTables.Int(row, 2);
        if (row == null || p.Prop(pieceId) < need) return Envelope(1, "not enough pieces", new JsonObject { ["code"] = 0 });
        p.Give(pieceId, -need);
        p.skins.Add(GameTables.Int(row, 0));
        return Envelope(0, string.Empty, new JsonObject
        {
            ["code"] = 1, ["changeValue"] = pieceId + ":" + (-need), ["finalValue"] = p.PropStr(), ["skinId"] = GameTables.Int(row, 0),
        });
    }

    /// <summary>
    /// Gives an award of the notice board (cdn/notice.json: the award actBussId of the tab tabId,
    /// with its coin and diamond), once: 500 when taken already, 501 when the board has no such award.
    /// </summary>
    JsonNode NewNoticeReward(Player p, JsonObject r)
    {
        int tabId = Int(r, "tabId", 0), actBussId = Int(r, "actBussId", 0);
        string board = GameTables.Find("cdn") == null ? null : System.IO.Path.Combine(GameTables.Find("cdn"), "notice.json");
        JsonNode tab = board == null || !System.IO.File.Exists(board) ? null
            : JsonNode.Parse(System.IO.File.ReadAllText(board))["data"]["tabs"].AsArray().FirstOrDefault(t => Int(t as JsonObject, "id", 0) == tabId);
        JsonObject award = tab?["announceActive"]?["announceActiveTypes"]?.AsArray().FirstOrDefault(a => Int(a as JsonObject, "id", 0) == actBussId) as JsonObject;
        if (award == null) return Envelope(501, actBussId.ToString(), null);
        if (!p.notices.Add(tabId + "/" + actBussId)) return Envelope(500, actBussId.ToString(), null);
        int coin = Int(award, "coin", 0), diamond = Int(award, "diamond", 0);
        p.coin += coin;
        p.diamond += diamond;
        return Envelope(0, string.Empty, new JsonObject { ["actBussId"] = actBussId, ["coin"] = coin, ["diamond"] = diamond });
    }

    // ---- helpers ---------------------------------------------------------------------------------

    static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }

    static JsonObject Envelope(int code, string message, JsonNode data)
    {
        var answer = new JsonObject { ["key"] = 0, ["code"] = code, ["message"] = message };
        if (data != null) answer["data"] = data;
        return answer;
    }

    /// <summary>A number the scripts sent as a number or as text; def when absent.</summary>
    static int Int(JsonObject o, string key, int def)
    {
        long n = Long(o, key, def);
        return n > int.MaxValue || n < int.MinValue ? def : (int)n;
    }

    static long Long(JsonObject o, string key, long def = 0)
    {
        JsonNode node = o?[key];
        if (node is JsonValue v)
        {
            if (v.TryGetValue(out long n)) return n;
            if (v.TryGetValue(out double d)) return (long)d;
            if (v.TryGetValue(out string s) && long.TryParse(s, out n)) return n;
        }
        return def;
    }

    static string Str(JsonObject o, string key)
    {
        JsonNode node = o?[key];
        return node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : string.Empty;
    }
}

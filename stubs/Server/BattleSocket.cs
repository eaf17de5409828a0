// Stand-in for the game server's battle socket (the real server can't be had here). Each connection
// is one plain match: on "join" the player's hero (entity 1) and a few bots (entities 2 and up; in
// 5v5 and ranked play 1-5 are red, 6-10 blue) are placed, a "pair" message answers, and every tick
// a "frame" tells where everything is: the player's hero where its moves put it (eating a food it
// reaches: the food is gone for a while and the hero scores), bots circling, spikes rising and
// falling, two circling saws, the battle royale's shrinking circle, the rank lists, the end of a
// limited-time match, and in the classic arena (modes 0 and 8) the player's hero falling to the
// first bot (it leaves the frames, told as a kill broadcast). Every so often (until a timed match
// ends) one bot falls to another, in team play to one of the other team: in the battle royale it
// leaves the match (the last one to the player), elsewhere it is back at once. A team match's end
// is kept for its settlement. The times come from the environment (SERVER_MATCH_SECONDS,
// SERVER_FALL_SECONDS, SERVER_KILL_SECONDS); tests may shorten them. SERVER_ERROR ("CODE CONTENT",
// e.g. "5 room closed") makes a match's frames after its first seconds carry that error code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public static class BattleSocket
{
    const int TickMs = 100;
    const long FoodBackMs = 5000;
    const float Reach = 1.5f, FoodY = 5f;
    public static long LimitedMatchMs = Ms("SERVER_MATCH_SECONDS", 30);
    public static long PlayerFallsAfterMs = Ms("SERVER_FALL_SECONDS", 20);
    public static long HeroFallsEveryMs = Ms("SERVER_KILL_SECONDS", 5);
    public static string Error = Environment.GetEnvironmentVariable("SERVER_ERROR");
    const long ErrorAfterMs = 3000;
    /// <summary>By user: whether the team of their last team match's end had more kills.</summary>
    static readonly ConcurrentDictionary<int, bool> teamWon = new ConcurrentDictionary<int, bool>();
    /// <summary>By user: whether they left their last match ("out"), so they are in no room.</summary>
    static readonly ConcurrentDictionary<int, bool> leftRoom = new ConcurrentDictionary<int, bool>();
    static readonly int[] EscapeTime = { 0, 45, 60, 100, 110, 150, 160, 200, 210, 250, 255, 300, 310 };
    static readonly float[] SmokeRadius = { 90, 50, 35, 25, 15, 8, 0 };
    static int nextRoomId;

    class Hero
    {
        public long entityId;
        public int userId;
        public string nickName;
        public int skinId;
        public int hp = 100;
        public float x, y;
        public int fightNum, topFightNum, eaten;
        public bool Red { get { return entityId <= 5; } }
    }

    class Match
    {
        public int roomId, mode;
        public long created;
        public Hero me;
        public List<Hero> heros = new List<Hero>();
        public List<object> kills = new List<object>();
        public long[] foodEaten = new long[5];     // when each food was last eaten
        public Random random = new Random();
        public bool pairPending;
        public int fallen;

        public bool Limited { get { return mode == 2 || mode == 3 || mode == 5 || mode == 10; } }
        public bool Teams { get { return mode == 5 || mode == 10; } }
        public bool Royale { get { return mode == 9; } }
        public bool Classic { get { return mode == 0 || mode == 8; } }
    }

    public static async Task Handle(HttpListenerContext context)
    {
        WebSocket ws = (await context.AcceptWebSocketAsync(null)).WebSocket;
        object gate = new object();
        Match match = null;
        Task receiving = Receive(ws, msg =>
        {
            lock (gate)
            {
                string type = msg.GetProperty("type").GetString();
                if (type == "join") match = Join(msg);
                else if (match != null && type == "move" && msg.GetProperty("entityId").GetInt64() == match.me.entityId)
                {
                    match.me.x = msg.GetProperty("x").GetSingle();
                    match.me.y = msg.GetProperty("y").GetSingle();
                }
                else if (match != null && type == "out")
                {
                    match.heros.Remove(match.me);
                    leftRoom[match.me.userId] = true;
                }
            }
        });
        try
        {
            while (ws.State == WebSocketState.Open && !receiving.IsCompleted)
            {
                string text = null;
                lock (gate)
                {
                    if (match != null) text = Message(match, Now());
                }
                if (text != null) await ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None);
                await Task.WhenAny(receiving, Task.Delay(TickMs));
            }
            if (ws.State == WebSocketState.CloseReceived) await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
        }
        catch (WebSocketException)
        {
        }
        finally
        {
            ws.Dispose();
        }
    }

    static async Task Receive(WebSocket ws, Action<JsonElement> onMessage)
    {
        byte[] buffer = new byte[8192];
        List<byte> message = new List<byte>();
        try
        {
            while (ws.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close) return;
                message.AddRange(new ArraySegment<byte>(buffer, 0, result.Count));
                if (!result.EndOfMessage) continue;
                using (JsonDocument doc = JsonDocument.Parse(message.ToArray())) onMessage(doc.RootElement);
                message.Clear();
            }
        }
        catch (WebSocketException)
        {
        }
    }

    static Match Join(JsonElement msg)
    {
        Match m = new Match
        {
            roomId = Interlocked.Increment(ref nextRoomId),
            mode = msg.GetProperty("mode").GetInt32(),
            created = Now(),
            pairPending = true,
        };
        m.me = new Hero
        {
            entityId = 1,
            userId = msg.GetProperty("userId").GetInt32(),
            nickName = msg.GetProperty("nickName").GetString(),
            skinId = msg.GetProperty("skinId").GetInt32(),
        };
        leftRoom[m.me.userId] = false;
        Console.WriteLine("battle: " + m.me.nickName + " (" + m.me.userId + ") joins a mode " + m.mode + " match");
        m.heros.Add(m.me);
        int bots = m.Teams || m.Royale ? 9 : 4;
        for (int i = 0; i < bots; i++)
        {
            m.heros.Add(new Hero { entityId = i + 2, userId = -(i + 1), nickName = "Bot" + (i + 1), skinId = 1 });
        }
        return m;
    }

    /// <summary>The next message for the match: its pair the first time, then a frame.</summary>
    static string Message(Match m, long now)
    {
        float t = (now - m.created) / 1000f;
        for (int i = 1; i < m.heros.Count; i++)
        {
            Hero bot = m.heros[i];
            float radius = 8f + 4f * bot.entityId, angle = t * 0.3f + bot.entityId;
            bot.x = radius * (float)Math.Cos(angle);
            bot.y = radius * (float)Math.Sin(angle);
        }
        long played = m.Limited ? Math.Min(now - m.created, LimitedMatchMs) : now - m.created;
        while (HeroFallsEveryMs > 0 && played >= (m.fallen + 1) * HeroFallsEveryMs && m.heros.Any(h => h != m.me))
        {
            m.fallen++;
            List<Hero> bots = m.heros.Where(h => h != m.me).ToList();
            Hero dead = bots[m.random.Next(bots.Count)];
            List<Hero> killers = bots.Where(h => h != dead && (!m.Teams || h.Red != dead.Red)).ToList();
            if (m.Royale) m.heros.Remove(dead);
            Fall(m, dead, killers.Count > 0 ? killers[m.random.Next(killers.Count)] : m.me);
        }
        for (int i = 0; i < m.foodEaten.Length; i++)
        {
            if (now - m.foodEaten[i] < FoodBackMs || !m.heros.Contains(m.me) || Math.Abs(m.me.x - FoodX(i)) > Reach || Math.Abs(m.me.y - FoodY) > Reach) continue;
            m.foodEaten[i] = now;
            m.me.eaten++;
        }
        if (m.Classic && m.heros.Count > 1 && m.heros.Contains(m.me) && now - m.created >= PlayerFallsAfterMs)
        {
            m.heros.Remove(m.me);
            Fall(m, m.me, m.heros[0]);
        }
        bool timeEnd = m.Limited && now - m.created >= LimitedMatchMs;
        if (m.Teams && timeEnd) teamWon[m.me.userId] = m.heros.Where(h => h.Red).Sum(h => h.fightNum) > m.heros.Where(h => !h.Red).Sum(h => h.fightNum);
        string[] error = !string.IsNullOrEmpty(Error) && now - m.created >= ErrorAfterMs ? Error.Split(' ', 2) : new[] { "0", "" };
        Dictionary<string, object> data = new Dictionary<string, object>
        {
            ["codeData"] = new { code = int.Parse(error[0]), content = error.Length > 1 ? error[1] : "" },
            ["room"] = new { roomId = m.roomId, roomMap = 1 },
            ["serverTime"] = now,
            ["heros"] = m.heros.Select(h => new { h.entityId, h.userId, h.nickName, h.skinId, h.hp, point = new { h.x, h.y }, h.fightNum, h.topFightNum }).ToList(),
            ["objs"] = Enumerable.Range(0, 5).Where(i => now - m.foodEaten[i] >= FoodBackMs).Select(i => new { id = i, type = 0, x = FoodX(i), y = FoodY }).ToList(),
            ["spikes"] = new[] { new { idx = 0, state = (int)(t / 3) % 2 + 1 }, new { idx = 1, state = (int)(t / 3 + 1) % 2 + 1 } },
            ["circularSaws"] = new[] { Saw(0, -20f, t), Saw(1, 20f, t) },
            ["toxicSmogs"] = m.Royale ? new[] { new { x = 0f, y = 0f, radius = SmokeAt(t) } } : new object[0],
            ["killBroadCasts"] = m.kills.ToList(),
            ["ranks"] = Ranks(m.heros),
            ["blueRanks"] = m.Teams ? Ranks(m.heros.Where(h => !h.Red)) : Ranks(new Hero[0]),
            ["redRanks"] = m.Teams ? Ranks(m.heros.Where(h => h.Red)) : Ranks(new Hero[0]),
            ["alive"] = m.heros.Count(h => h.hp > 0),
            ["timeEnd"] = timeEnd ? 1 : 0,
        };
        m.kills.Clear();
        string type = "frame";
        if (m.pairPending)
        {
            m.pairPending = false;
            type = "pair";
            data["roomCreateTime"] = m.created;
            data["circleStartTime"] = m.created;
            data["circleEndTime"] = m.created + EscapeTime[EscapeTime.Length - 1] * 1000L;
            data["toxicSmogInfos"] = Enumerable.Range(0, EscapeTime.Length).Select(a => new
            {
                sTime = EscapeTime[a],
                wTime = a + 1 < EscapeTime.Length ? EscapeTime[a + 1] - EscapeTime[a] : 0,
                type = a % 2,
                radius = SmokeRadius[Math.Min(a / 2 + 1, SmokeRadius.Length - 1)],
            }).ToList();
        }
        return JsonSerializer.Serialize(new Dictionary<string, object> { ["type"] = type, ["data"] = data });
    }

    /// <summary>Whether the team of the user's last team match won it by kills (a tie is not a win).</summary>
    public static bool TeamWon(int userId)
    {
        bool won;
        return teamWon.TryGetValue(userId, out won) && won;
    }

    public static bool LeftRoom(int userId)
    {
        bool left;
        return leftRoom.TryGetValue(userId, out left) && left;
    }

    static void Fall(Match m, Hero dead, Hero killer)
    {
        killer.fightNum++;
        killer.topFightNum = Math.Max(killer.topFightNum, killer.fightNum);
        m.kills.Add(new { killerName = killer.nickName, deadName = dead.nickName });
    }

    static float FoodX(int i)
    {
        return 6f * i - 12f;
    }

    static object Saw(int idx, float cx, float t)
    {
        float angle = t * 0.8f;
        return new { idx, x = cx + 6f * (float)Math.Cos(angle), y = 6f * (float)Math.Sin(angle), mx = -(float)Math.Sin(angle), my = (float)Math.Cos(angle) };
    }

    /// <summary>The circle's radius t seconds in: held at each stage, then shrunk linearly to the next.</summary>
    static float SmokeAt(float t)
    {
        for (int a = 0; a + 1 < EscapeTime.Length; a++)
        {
            if (t > EscapeTime[a + 1]) continue;
            float from = SmokeRadius[a / 2];
            if (a % 2 == 0) return from;
            float to = SmokeRadius[a / 2 + 1];
            return from - (from - to) * (t - EscapeTime[a]) / (EscapeTime[a + 1] - EscapeTime[a]);
        }
        return SmokeRadius[SmokeRadius.Length - 1];
    }

    static List<object> Ranks(IEnumerable<Hero> heros)
    {
        return heros.OrderByDescending(h => h.fightNum).ThenByDescending(h => h.eaten).Select((h, i) => (object)new
        {
            eid = h.entityId,
            score = (h.fightNum + h.eaten) * 10,
            killed = h.fightNum,
            killMonsterNum = 0,
            rank = i + 1,
            name = h.nickName,
            icon = h.skinId,
        }).ToList();
    }

    /// <summary>The setting's seconds (else the default) in milliseconds.</summary>
    static long Ms(string setting, double seconds)
    {
        double set;
        return (long)(1000 * (double.TryParse(Environment.GetEnvironmentVariable(setting), NumberStyles.Float, CultureInfo.InvariantCulture, out set) ? set : seconds));
    }

    static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

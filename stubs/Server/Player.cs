// Stand-in for the game server: what the server keeps in memory for one player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

public sealed class Player
{
    public sealed class Mail
    {
        public int id;
        public string title, content, reward;
        public int status;              // 0 not collected, 1 collected
        public long createTime, destroyTime;
    }

    public int id;
    public string nickName = string.Empty, hardid = string.Empty;
    public int coin, diamond, skinId = 1;
    public SortedSet<int> skins = new SortedSet<int> { 1 };
    public SortedDictionary<int, int> props = new SortedDictionary<int, int>();   // all props but coin (401) and diamond (402)
    public JsonArray arena = new JsonArray();
    public bool played;

    public HashSet<string> loginDays = new HashSet<string>();
    public int drawCount, drawRecord;                   // seven-day rewards taken, one bit a day

    public string day = string.Empty;                   // the day the daily counters below belong to
    public int adUsed, dayCoins;
    public Dictionary<int, int> boxCoinUsed = new Dictionary<int, int>(), boxAdUsed = new Dictionary<int, int>();

    public List<Mail> mails = new List<Mail>();
    public int lastMailId;

    public Dictionary<int, int> score = new Dictionary<int, int>(), earned = new Dictionary<int, int>();   // activity id -> points left, points won
    public Dictionary<int, int> exchanged = new Dictionary<int, int>();     // exchange id -> times
    public HashSet<int> achieved = new HashSet<int>();                      // achievement rewards taken
    public HashSet<string> notices = new HashSet<string>();                 // notice awards taken (tab/award)
    public HashSet<int> royaleGifts = new HashSet<int>();                   // rooms whose gift was taken

    public int royalePolls = -1;                        // -1: not matching
    public int qScore = 1, qState, qPolls, qRoom;
    public string teamId = string.Empty, season = string.Empty;   // the month of the last ranked game
    public bool seasonReward;

    /// <summary>
    /// How far the server's calendar runs ahead of the clock: from the start the date and time
    /// SERVER_CALENDAR names (e.g. "2030-01-31 23:59"), then on with the clock; tests move it on to
    /// a new day or season.
    /// </summary>
    public static TimeSpan CalendarAhead = DateTime.TryParse(Environment.GetEnvironmentVariable("SERVER_CALENDAR"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start) ? start - DateTime.Now : TimeSpan.Zero;

    public static DateTime Calendar { get { return DateTime.Now + CalendarAhead; } }

    public static string Today { get { return Calendar.ToString("yyyy-MM-dd"); } }

    public static string Month { get { return Calendar.ToString("yyyy-MM"); } }

    /// <summary>Starts the daily counters again on a new day; a ranked season is a calendar month.</summary>
    public void NewDay()
    {
        if (day == Today) return;
        day = Today;
        if (season.Length > 0 && season != Month) { seasonReward = true; season = string.Empty; }
        adUsed = dayCoins = 0;
        boxCoinUsed.Clear();
        boxAdUsed.Clear();
    }

    public int Prop(int propId)
    {
        if (propId == 401) return coin;
        if (propId == 402) return diamond;
        int n;
        return props.TryGetValue(propId, out n) ? n : 0;
    }

    public void Give(int propId, int num)
    {
        if (propId == 401) coin += num;
        else if (propId == 402) diamond += num;
        else props[propId] = Prop(propId) + num;
    }

    /// <summary>Gives every "id:num" pair of a prop string such as "401:100,402:5".</summary>
    public void Give(string propStr)
    {
        foreach (var pair in Pairs(propStr)) Give(pair.Key, pair.Value);
    }

    public static IEnumerable<KeyValuePair<int, int>> Pairs(string propStr)
    {
        foreach (string part in (propStr ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] idNum = part.Split(':');
            yield return new KeyValuePair<int, int>(int.Parse(idNum[0]), int.Parse(idNum[1]));
        }
    }

    /// <summary>Every prop the player holds as "id:num" pairs, coin and diamond first.</summary>
    public string PropStr()
    {
        return string.Join(",", new[] { "401:" + coin, "402:" + diamond }.Concat(props.Select(kv => kv.Key + ":" + kv.Value)));
    }
}

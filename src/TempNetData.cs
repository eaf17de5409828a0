using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The session's state, not saved: what the server sent and what the current match has counted.
/// </summary>
public class TempNetData : Singleton<TempNetData>
{
    public int userId;
    public string nickName = string.Empty;
    public GameState gameState = GameState.E_Game_Node;
    public CloseType closeType = CloseType.E_Type_None;
    public string loginLogStr = string.Empty;

    // The match found by the server and the room it runs in (times in milliseconds).
    public JsonData pairJsonData;
    public HerosList herosList;
    public bool isInGame;
    public bool isSendCheckProcess;
    public long entityId;
    public int roomId;
    public long roomCreateTime;
    public long roomEnterTime;
    public long enterRoomTime;
    public long serverTime;
    public int playerLevel;
    public int score;
    public List<ScoreData> myScoreData = new List<ScoreData>();

    // Kills: the online counters start at -1 until the server's first count is seen.
    public int fightNum;
    public int topFightNum;
    public int fightStartNum = -1;
    public int topFightStartNum = -1;
    public int myKill;
    public int myAllKills;
    public int enemyAllKills;
    public int redAllKills;
    public int blueAllKills;

    // Battle royale: the poison circle and the places.
    public float circleRadius;
    public float circleRadiusNext;
    public int circleScaleTime;
    public long circleStartTime;
    public long circleEndTime;
    public int EscapeRank;
    public int EscapeAlivePlayer;
    public long BattleRoyaleCDTime;

    // Revives, with the server's rules for them.
    public int ReliveTimes;
    public int ReviveTimesInARound;
    public int ShowRevivePanelTimes;
    public int ReliveLevel;
    public int ReliveTimesInOneRound;
    public int ReliveByAdVideoIndex;
    public int ReviveTimeout;
    public int battleReviveType;
    public int reviveBaseCoin;
    public double revieviveBaseDiamoud;
    public double revivePow;
    public double ReliveDiamondCost;
    public int ReliveCoinCost;
    public long OnlineReliveSecTime;

    // The offline player as it died, so a revive can restore it.
    public Vector3 m_offLinePlayerPos;
    public List<int> m_listLearnedSkills = new List<int>();
    public int m_nOffLineScore;
    public float m_fPlayerScale = 1f;

    // Lobby settings and activities from the server.
    public int OneUnlimitedMode;
    public int m_nFirstChargeRewardSkinId;
    public int m_nFirstChargeRewardDiamond;
    public int summerOpen;
    public SummerActivityContent summerActivity = new SummerActivityContent();
    public int userSevenLoginCount;
    public int userSevenDrawLoginCount;
    public string userSevenDrawRecord = "0000000";
    public List<GetSevenActivityRewardReturn> sevenloginAwardConfig;

    public void addReviveTime()
    {
        ReliveTimes++;
        ReviveTimesInARound++;
    }

    /// <summary>
    /// Forgets the kill counts, so the next server count starts them again.
    /// </summary>
    public void clearFightNumLogic()
    {
        fightNum = 0;
        topFightNum = 0;
        fightStartNum = -1;
        topFightStartNum = -1;
    }

    /// <summary>
    /// Leaves the room: its match, times and place are gone.
    /// </summary>
    public void clear()
    {
        isInGame = false;
        herosList = null;
        pairJsonData = null;
        roomId = 0;
        roomCreateTime = 0;
        roomEnterTime = 0;
        EscapeRank = 0;
        EscapeAlivePlayer = 0;
    }
}

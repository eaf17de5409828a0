using System.Collections.Generic;

/// <summary>
/// The game config answer: the skill table and the ad, relive and battle royale settings. A value
/// of 0 is "not sent".
/// </summary>
public class GameConfigRecvContent : ServerDataBaseContent
{
    public GameConfigRecvData data;
}

public class GameConfigRecvData
{
    public int version;
    public List<SkillData2> skillDatas = new List<SkillData2>();
    public int insertScreenInterval;
    public int insertScreenValidTime;
    public int insertScreenAdOverTime;
    public int homeModeRun;
    public int reliveLevel;
    public int reliveByAdVideoIndex;
    public int reliveTimesInOneRound;
    public int reviveTimeout;
    public long battleRoyaleCDTime;
}

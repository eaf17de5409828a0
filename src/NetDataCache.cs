using System.Collections.Generic;

/// <summary>
/// What the battle socket brought, kept for the battle scripts: the frames not yet applied, the
/// last rank lists (all players, and the 5v5 blue and red sides) and whether the server has
/// ended a limited-time match (0 no, 1 ended, 2 handled by the client).
/// </summary>
public class NetDataCache : Singleton<NetDataCache>
{
    private List<HerosList> m_listFrames = new List<HerosList>();
    private List<ScoreData> m_listRank = new List<ScoreData>();
    private List<ScoreData> m_listBlue = new List<ScoreData>();
    private List<ScoreData> m_listRed = new List<ScoreData>();
    private int m_nTimeTriaEnd = 0;

    public void addNetData(HerosList frame)
    {
        m_listFrames.Add(frame);
    }

    /// <summary>Moves the frames not yet applied into list, oldest first.</summary>
    public void GetNetData(List<HerosList> list)
    {
        list.AddRange(m_listFrames);
        m_listFrames.Clear();
    }

    public void setRankData(List<ScoreData> rank, List<ScoreData> blue, List<ScoreData> red)
    {
        m_listRank = rank;
        m_listBlue = blue;
        m_listRed = red;
    }

    public List<ScoreData> getRankList()
    {
        return m_listRank;
    }

    public List<ScoreData> getRank5V5BlueList()
    {
        return m_listBlue;
    }

    public List<ScoreData> getRank5V5RedList()
    {
        return m_listRed;
    }

    public int getTimeTriaEnd()
    {
        return m_nTimeTriaEnd;
    }

    public void setTimeTriaEnd(int value)
    {
        m_nTimeTriaEnd = value;
    }

    public void clearRankData()
    {
        m_listRank = new List<ScoreData>();
        m_listBlue = new List<ScoreData>();
        m_listRed = new List<ScoreData>();
    }

    /// <summary>Drops the frames not yet applied and the rank lists; the time flag stays until the next match.</summary>
    public void clearNetData()
    {
        m_listFrames.Clear();
        clearRankData();
    }
}

/*
 * Maps the current arena type to its CSV data folder, arena id, display color and unlock
 * description. Every lookup indexes a parallel array by the enum's integer value, so these arrays
 * must stay the same length and in the same order as EArenaType. The path getters append a file
 * name to the arena's folder.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 游戏场景管理器
/// </summary>
public class AgeManager : Singleton<AgeManager>
{
    private EArenaType m_emArenaType = EArenaType.eLow;

    //竞技场TID
    private string[] arenaTID = {string.Empty,
                                 "arena_low",
                                 "arena_heigh",
                                 "arena_hot",
                                 "arena_dark"};

    public string[] arenaPath = {"CSV/",
                                 "CSV/arena_low/",
                                 "CSV/arena_heigh/",
                                 "CSV/arena_hot/",
                                 "CSV/arena_dark/"};

    private Color[] arenaColor ={new Color(0.2627451f,0.5647059f,0.99607843f),
                                new Color(0.2627451f,0.5647059f,0.99607843f),
                                new Color(0.4117647f,0.69803923f,0.18431373f),
                                new Color(0.9137255f,0.827451f,0.24313726f),
                                new Color(0.4509804f,0.2627451f,0.99607843f)};

    /// <summary>
    /// The first two entries are empty, so those arenas show no unlock requirement text.
    /// </summary>
    private string[] arenaUnlockContent = { string.Empty,
                                            string.Empty,
                                            "初级竞技场达到10000分",
                                            "高级竞技场达到20000分",
                                            "火力全开竞技场在线模式击败200个敌人，或离线模式击败400个敌人" };


    //在线开放轮数
    public int onNetTimes = 2;
    //竞技场开放情况
    public int[] arenaTimes = {1, 1, 1, 1, 1};

    public void OnStart()
	{
        
    }

    public EArenaType arenaType
    {
        get
        {
            return m_emArenaType;
        }
        set
        {
            m_emArenaType = value;
        }
    }

    /// <summary>
    /// eALL means "use the current arena". For example, a type with integer value 2 yields
    /// "CSV/arena_heigh/skillcontent".
    /// </summary>
    public string getSkillContentPath(EArenaType type = EArenaType.eALL)
    {
        if (type == EArenaType.eALL)
        {
            type = arenaType;
        }

        return new StringBuilder(arenaPath[(int)type]).Append("skillcontent").ToString();
    }

    public string getSkillListPath(EArenaType type = EArenaType.eALL)
    {
        if (type == EArenaType.eALL)
        {
            type = arenaType;
        }

        return new StringBuilder(arenaPath[(int)type]).Append("skill").ToString();
    }

    /// <summary>
    /// Takes no argument, so it always uses the current arena.
    /// </summary>
    public string getSkillMaskPath()
    {
        return new StringBuilder(arenaPath[(int)arenaType]).Append("skillmask").ToString();
    }

    public string getSkillWeightPath()
    {
        // Offline, in A/B test group 2, the low arena uses the high arena's weight file instead of
        // its own.
        if (!GameValues.Instance.OnNet && NativeDataManager.Instance.getABTest() == 2 && arenaType == EArenaType.eLow)
            return "CSV/arena_heigh/skillweight";

        return new StringBuilder(arenaPath[(int)arenaType]).Append("skillweight").ToString();
    }
	
	public bool getArenaUnlock(EArenaType type)
	{
        // Returns the user data result unchanged.
        bool b = UserDataManager.Instance.getArenaUnlock(type);
        if(b)
            return true;
		return false;
	}

    public int getArenaTimes()
    {
        return arenaTimes[(int)arenaType];
    }

    public string getArenaTID()
    {
        return arenaTID[(int)arenaType];
    }

    /// <summary>
    /// No range check: a type outside 0 to 4 throws IndexOutOfRangeException, as do the two getters
    /// below.
    /// </summary>
    public string getArenaTidByType(int type)
    {
        return arenaTID[type];
    }

    public string getArenaUnlockContent(int type)
    {
        return arenaUnlockContent[type];
    }

    public Color getArenaColor(int type)
    {
        return arenaColor[type];
    }

}

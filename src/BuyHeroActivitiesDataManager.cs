/// <summary>
/// The limited-hero offer as the account sync reports it: today's hero and whether it can be bought.
/// </summary>
public class BuyHeroActivitiesDataManager : Singleton<BuyHeroActivitiesDataManager>
{
    /// <summary>Open while the server says the hero can be bought (status 0) and time remains.</summary>
    public bool IsOpen { get; private set; }

    /// <summary>Skin id of today's limited hero.</summary>
    public int HeroID { get; private set; }

    /// <summary>Set when the player opens the offer panel, as against the panel opening by itself.</summary>
    public bool IsInitiative { get; set; }

    public void AnalysisNetData(RecvUserDataContent data)
    {
        HeroID = data.limitHeroToday;
        IsOpen = data.limitHeroStatus == 0 && data.limitHeroRemainSecond > 0;
    }

    public static void DebugLog(string tag, string str)
    {
        Debugger.Log(tag + ":" + str);
    }
}

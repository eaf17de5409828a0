/// <summary>
/// The ad figures the analytics reports carry.
/// </summary>
public class CWHelper
{
    /// <summary>
    /// What became of an ad at a place in the game: it was ready to show, the player tapped to
    /// watch it, it played to the end, its place was shown, or there was no ad to show.
    /// </summary>
    public enum AdsStatisticsType
    {
        READYSHOW = 1,
        CLICKSHOW = 2,
        PLAYOVER = 3,
        HASEXPOSURE = 4,
        NOADINVENTORY = 7,
    }
}

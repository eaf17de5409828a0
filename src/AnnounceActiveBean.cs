using System.Collections.Generic;

/// <summary>
/// The awards of a notice tab: its icon (1 "laba", 2 "lihe"), its lines of text and the awards
/// that can be claimed, sent back as labelType and bussId with each claim.
/// </summary>
public class AnnounceActiveBean
{
    public int icon;
    public string labelType;
    public int bussId;
    public List<string> docNames;
    public List<AnnounceActiveType> announceActiveTypes;
}

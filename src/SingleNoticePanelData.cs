using System;

/// <summary>
/// One notice tab: type 1 text, 2 image (announceContent is the text or the image's address),
/// 3 awards (announceActive). Tabs sort by id.
/// </summary>
public class SingleNoticePanelData : IComparable<SingleNoticePanelData>
{
    public int id;
    public int tabType;
    public string tabDocName;
    public string subDocName;
    public string announceContent;
    public AnnounceActiveBean announceActive;

    public int CompareTo(SingleNoticePanelData other)
    {
        return id.CompareTo(other.id);
    }
}

using System.Collections.Generic;

/// <summary>The notice board as NetForNotice stores it: one entry a tab.</summary>
public class NoticePanelData
{
    public class Tabs
    {
        public List<SingleNoticePanelData> tabs;
    }

    public Tabs data;
}

/*
 * Unit tests for three small game types. The recent-mates data parses a JSON team array each time
 * r_teams is assigned and adds its members to the existing list rather than replacing it.
 * Version's operators compare dotted parts as numbers. GzNetLogic.LogicUpdate decides whether an
 * upload goes out. The GzNetLogic test sets the shared instance's public fields first, because the
 * instance is a singleton that other code may have changed.
 */
using Xunit;

public class FirstFilesTests
{
    [Fact]
    public void RecentMateList_ParsesTeamsAndAppendsOnEachAssignment()
    {
        RecentMateListData data = new RecentMateListData();
        data.r_teams = "[{\"uid\":7,\"uname\":\"Ann\",\"icon\":3,\"state\":1}]";
        // An empty string adds no member, so the count stays at two across the three assignments.
        data.r_teams = "";
        data.r_teams = "[{\"uid\":8,\"uname\":\"Bo\",\"icon\":4,\"state\":0}]";

        Assert.Equal(2, data.m_mapMembers.Count);
        Assert.Equal("Ann", data.m_mapMembers[0].uname);
        Assert.Equal("Bo", data.m_mapMembers[1].uname);
    }

    [Fact]
    public void Version_ComparesPartsAsNumbers()
    {
        Assert.True(new Version("1.10") > new Version("1.9"));
        Assert.True(new Version("1.2") < new Version("1.2.1"));
        Assert.True(new Version("1.02") == new Version("1.2"));
        Assert.True(new Version("2.0") >= new Version("2.0"));
        Assert.False(new Version("2.0") != new Version("2.0"));
    }

    [Fact]
    public void GzNetLogic_DropsEveryNthUploadUnlessProtected()
    {
        GzNetLogic logic = GzNetLogic.Instance();
        logic.MAX_BREAK_NUM = 1;
        logic.needSend = 0;
        logic.protectedNum = 0;
        Assert.True(logic.LogicUpdate());

        logic.addNum();
        logic.addNum();
        bool[] sent = new bool[6];
        for (int i = 0; i < sent.Length; i++) sent[i] = logic.LogicUpdate();
        Assert.Equal(new[] { true, true, false, true, true, false }, sent);

        logic.setUpdateOfBaby();
        logic.needSend = 2;
        Assert.True(logic.LogicUpdate());
        Assert.True(logic.isNeetUpdate());
        logic.clear();
        Assert.False(logic.isNeetUpdate());
    }
}

/// <summary>
/// Data holders for double-egg exchange entries (id, status, count) and achievements (id, progress
/// text, status).
/// </summary>
public class DoubleEggActivityVarDataItem
{
    public int exChangeId;
    public int exChangeSta;
    public int exchangedNum;
}

public class DoubleEggAchievementVarDataItem
{
    public int achievementId;

    public string achievementProgress;

    /// <summary>
    /// 1 未领取 2 未完成  3已领取
    /// </summary>
    public int achievementStatus;
}

/// <summary>
/// 标准模式游戏结束拉取金币上限机制的类
/// </summary>
public class GameOverLimitData : ServerDataBaseContent
{
    public GameLimitData data;
}
public class GameLimitData
{
    /// <summary>
    /// 金币需求
    /// </summary>
    public int coinLimit;
    /// <summary>
    /// 今日已领取金币积累
    /// </summary>
    public int coinDayNum;
    /// <summary>
    /// 是否上限
    /// </summary>
    public bool upperLimit;
}

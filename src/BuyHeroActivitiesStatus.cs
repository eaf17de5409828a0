/// <summary>
/// 限定购买的英雄状态
/// </summary>
public enum BuyHeroActivitiesStatus
{
    /// <summary>
    /// The values are negative for states that end the flow, and 0 when the page is open.
    /// </summary>
    Bought = -3, // 确认购买未生效，超时了又进来
    Expired = -2, // 超时
    Close = -1, // 操作关闭了
    Open = 0, // 打开页面
}

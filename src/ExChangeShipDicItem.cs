using UnityEngine;

/// <summary>
/// One row of integral_config; the names say exchangePropNum is the points cost and limitType
/// decides how it is spent.
/// </summary>
public class ExChangeShipDicItem
{
    /// <summary>
    /// 兑换项的ID
    /// </summary>
    public int itemId;
    /// <summary>
    /// 兑换项的道具ID
    /// </summary>
    public int exchangePropId;
    /// <summary>
    /// 实际增加的道具ID
    /// </summary>
    public int propId;
    /// <summary>
    /// 兑换项的数量
    /// </summary>
    public int propNum;
    /// <summary>
    /// 1每次兑换只消耗一个 2每次消耗对应的积分数
    /// </summary>
    public int limitType;

    /// <summary>
    ///  该兑换项的兑换次数限制
    /// </summary>
    public int limitNum;

    /// <summary>
    /// 兑换项的基础积分
    /// </summary>
    public int exchangePropNum;

    /// <summary>
    /// 兑换项的活动类型
    /// </summary>
    public int activityType;

    /// <summary>
    /// 兑换项的描述内容
    /// </summary>
    public string eventContent;

    /// <summary>
    /// Display text, e.g. "ID5道具" + content + " : 3" for itemId 5 and propNum 3.
    /// </summary>
    public string getEventContent()
    {
        return "ID" + itemId + "道具" + eventContent + " : " + propNum;
    }

}

using UnityEngine;

/// <summary>
/// One row of box_limit_config, keyed by boxId.
/// </summary>
public class BoxLimitDicItem
{
    /// <summary>
    /// 宝箱id类型
    /// </summary>
    public int boxId;
    /// <summary>
    /// 宝箱名称
    /// </summary>
    public string boxName;
    /// <summary>
    /// 宝箱界面标题 swf 上显示的标志
    /// </summary>
    public string boxTitle;

    /// <summary>
    /// 玩家拥有的钻石数
    /// </summary>
    public int diamondNum;

    /// <summary>
    /// 广告领取多少个
    /// </summary>
    public int adcLimitNum;

    /// <summary>
    /// 金币领取彩蛋个数
    /// </summary>
    public int coinEggNum;

    /// <summary>
    /// 消耗彩蛋数目
    /// </summary>
    public int costEggNums;
}

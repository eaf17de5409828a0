/// <summary>
/// 游戏结束弹出礼包页面的数据拉取
/// </summary>
public class GameOverGiftBoxData : ServerDataBaseContent
{
	public GiftBoxData data;
}
public class GiftBoxData
{
    /// <summary>
    /// 基础游戏局需求金币数量
    /// </summary>
    public int coin;

    /// <summary>
    /// 基础游戏局需求金币数量
    /// </summary>
    public int coinLimit;

    /// <summary>
    /// 基础游戏局可得到金币数量
    /// </summary>
    public int coinRewardNum;

    /// <summary>
    /// 基础游戏局需求钻石数量
    /// </summary>
    public int diamond;

    /// <summary>
    /// 基础游戏局需求钻石数量
    /// </summary>
    public int diamondLimit;

    /// <summary>
    /// 基础游戏局可得到钻石数量
    /// </summary>
    public int diamondRewardNum;

    /// <summary>
    /// 总通关金币
    /// </summary>
    public int coinTotal;

    /// <summary>
    /// 总通关钻石
    /// </summary>
    public int diamondTotal;

    /// <summary>
    /// 记录ID
    /// </summary>
    public int id;

    /// <summary>
    ///（非标准时间 时间戳）数据创建时间（开玩那天时间）
    /// </summary>
    public long created;

    /// <summary>
    ///（非标准时间 时间戳）数据修改时间（最近一次开页面时间）
    /// </summary>
    public long modified;

    /// <summary>
    /// 领取状态 0.未领取 1.已领取
    /// </summary>
    public int reward;

    /// <summary>
    /// 用户ID
    /// </summary>
    public int userId;

    /// <summary>
    /// 看过广告次数
    /// </summary>
    public int watchNum;

    /// <summary>
    /// Kept as sent by the server; nothing here reads it.
    /// </summary>
    public int boxTime;
}

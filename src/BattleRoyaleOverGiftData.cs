/// <summary>
/// 大逃杀结束获取数据的类
/// </summary>
public class BattleRoyaleOverGiftData : ServerDataBaseContent
{
    /// <summary>
    /// Mapped by LitJson from the battle royale end response; its session and gold go to
    /// BattleManager and the user's coins.
    /// </summary>
    public BattleRoyaleGiftData data;

}

public class BattleRoyaleGiftData
{
    public int isHave;//是否领取过礼包，1是0否
    public int gold;//金币
    public string session;

    public int changeScore;
    public int scoreLimit;
    public int finalScore;
    public int activityId;
}

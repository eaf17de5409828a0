/// <summary>Joins (or asks after) the battle royale's queue with the player's name and hero.</summary>
public class BattleRoyaleSendContent : Serialize
{
    public int userId;
    public string nickName;
    public int skinId;

    public BattleRoyaleSendContent()
    {
        userId = Singleton<UserDataManager>.Instance.UserId;
        nickName = Singleton<UserDataManager>.Instance.NickName;
        skinId = Singleton<UserDataManager>.Instance.SkinId;
    }
}

/// <summary>Leaves the battle royale's queue.</summary>
public class CancelBattleRoyaleSendContent : Serialize
{
    public int userId;

    public CancelBattleRoyaleSendContent()
    {
        userId = Singleton<UserDataManager>.Instance.UserId;
    }
}

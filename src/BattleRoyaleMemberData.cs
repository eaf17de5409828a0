/// <summary>A player waiting in the battle royale's queue; index is the order the panel shows them in.</summary>
public class BattleRoyaleMemberData
{
    public int userId;
    public string nickName;
    public int skinId;
    public int index;
}

/// <summary>What the server gave as a battle's reward.</summary>
public enum RewardType
{
    Coin,
    Diamond,
}

namespace Qualifying
{
    /// <summary>A season reward's type, as the number in the reward table's "type".</summary>
    public enum RewardType
    {
        NONE = 0,
        COIN = 1,
        DIAMOND = 2,
        SKIN = 3,
    }
}

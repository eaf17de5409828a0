/// <summary>
/// The lobby entrance that waits for the account sync before it goes on.
/// </summary>
public enum IntoNetEntranceType
{
    None = 0,
    publicPorted,
    ChooseHero,
    TeamBattle,
    TimeLimited,
    Team5v5,
    diamond,
    Gold,
    Notice,
    BattleRoyale,
}

/// <summary>
/// An activity's match id (activityGame), the same numbers as EModeType.
/// </summary>
public enum GameRunningMode
{
    BattleRoyale = 9,
}

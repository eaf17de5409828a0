/// <summary>
/// The match an activity scores on (activityGame): 3 the timed match, 5 the 5v5 match, 9 battle
/// royale.
/// </summary>
public enum ActiveEnum
{
    Limit = 3,
    eTeam = 5,
    Batter = 9,
}

/// <summary>
/// The player's team in an online team battle: whether the team's battle has begun. A team battle
/// is entered through the same matchmaking registration as a solo one.
/// </summary>
public class TeamManager : Singleton<TeamManager>
{
    public enum TEAM_STATE
    {
        TEAM_STATE_None = 0,
        TEAM_STATE_HasBegin = 1,
    }

    public TEAM_STATE Team_State { get; private set; }

    /// <summary>
    /// Begins the team's battle; with register the team is put into matchmaking at once.
    /// </summary>
    public void startTeamBattle(bool register)
    {
        Team_State = TEAM_STATE.TEAM_STATE_HasBegin;
        if (register)
        {
            Singleton<BattleStartNet>.Instance.requestRegister(Singleton<TempNetData>.Instance.nickName);
        }
    }

    public void reset()
    {
        Team_State = TEAM_STATE.TEAM_STATE_None;
    }
}

/// <summary>
/// The player's arenas, indexed by EArenaType; heighFirstUnlock counts up once the high arena's
/// guide has been shown (1: show it).
/// </summary>
public class UserArenaData
{
    public UserArenaOne[] arenaList;
    public int heighFirstUnlock;
}

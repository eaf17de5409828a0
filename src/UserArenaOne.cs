/// <summary>The player's record in one arena, saved locally as JSON.</summary>
public class UserArenaOne
{
    public bool unlock;
    public int maxonlineScore;
    public int maxofflineScore;
    public int killonline;
    public int killoffline;
    public int killonlineover;
    public int killofflineover;
    public int maxHPonline;
    public int maxHPoffline;
    public int gameNumber;
}

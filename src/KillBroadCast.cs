/// <summary>A kill told to everyone in the battle royale.</summary>
public class KillBroadCast
{
    public string killerName;
    public string deadName;
}

/// <summary>A score threshold and the share of players it beats ("35%").</summary>
public class BeatData
{
    public int score;
    public string ratio;
}

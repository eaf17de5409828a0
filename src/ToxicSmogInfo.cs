/// <summary>
/// One phase of the battle royale's circle: it starts sTime seconds after the circle starts, is a
/// wait of wTime seconds (type 0) or a shrink (type 1), toward radius.
/// </summary>
public class ToxicSmogInfo
{
    public int sTime;
    public int wTime;
    public int type;
    public float radius;
}

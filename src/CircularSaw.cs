/// <summary>A circular saw of the map: its index, where it is (y is the world z) and its heading.</summary>
public class CircularSaw
{
    public int idx;
    public float x;
    public float y;
    public float mx;
    public float my;
}

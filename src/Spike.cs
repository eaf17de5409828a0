/// <summary>A spike trap of the map, found by its index; state 1 retracted, otherwise raised.</summary>
public class Spike
{
    public int idx;
    public int state;
}

/// <summary>The battle royale's safe circle now: its centre (y is the world z) and radius.</summary>
public class ToxicSmog
{
    public float x;
    public float y;
    public float radius;
}

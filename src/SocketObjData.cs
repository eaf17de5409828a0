/// <summary>A food on the battle map: its id, its EFoodType and where it lies (y is the world z).</summary>
public class SocketObjData
{
    public int id;
    public int type;
    public float x;
    public float y;
}

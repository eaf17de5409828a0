/// <summary>The room of a battle frame: its id and the map it plays on.</summary>
public class SocketRoomData
{
    public int roomId;
    public int roomMap;
}

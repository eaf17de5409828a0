/// <summary>A battle frame's code: 0 normal, 11 the player died, any other an error told in content.</summary>
public class SocketCodeData
{
    public int code;
    public string content = string.Empty;
}

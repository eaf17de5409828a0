/// <summary>
/// One battle socket sample: the network type, when it was taken, how far the player stands from
/// its last server position, the frame rate and the delay.
/// </summary>
public class WebSocketDelayData
{
    public string netType;
    public long time;
    public float distance;
    public float fps;
    public int delay;

    public WebSocketDelayData(string netType, long time, float distance, float fps, int delay)
    {
        this.netType = netType;
        this.time = time;
        this.distance = distance;
        this.fps = fps;
        this.delay = delay;
    }
}

/// <summary>One HTTP delay sample: the answer's state, the network type, the delay and when it ended.</summary>
public class HttpDelayData
{
    public long state;
    public string netType;
    public long delay;
    public long time;

    public HttpDelayData(long state, string netType, long delay, long time)
    {
        this.state = state;
        this.netType = netType;
        this.delay = delay;
        this.time = time;
    }
}

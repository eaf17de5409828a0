/// <summary>
/// The server's answer on free ad videos: code 0 on success; a_times videos left today, utc the
/// server's time in milliseconds.
/// </summary>
public class VedioAdCountDown
{
    public int code;
    public Data data;

    public class Data
    {
        public int a_times;
        public long utc;
    }
}

public class TimeHelper
{
    /// <summary>Seconds in a day.</summary>
    public const long day = 24 * 60 * 60;
}

/// <summary>
/// IronSource must be told when the game pauses and resumes.
/// </summary>
public class IronSourceUtils
{
    public static void adPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }
}

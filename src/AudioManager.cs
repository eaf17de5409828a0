/// <summary>
/// Plays the game's sound effects. The sounds are art, which this build has none of.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    /// <summary>The click of a button: nothing to hear here.</summary>
    public void playButton()
    {
    }
}

using UnityEngine;

/// <summary>
/// The player's sound and music switches, kept in PlayerPrefs; both start on.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    private const string KEY_SOUND = "sound";
    private const string KEY_MUSIC = "music";

    public bool getSound()
    {
        return PlayerPrefs.GetInt(KEY_SOUND, 1) == 1;
    }

    public bool getMusic()
    {
        return PlayerPrefs.GetInt(KEY_MUSIC, 1) == 1;
    }

    public void changeSound()
    {
        PlayerPrefs.SetInt(KEY_SOUND, getSound() ? 0 : 1);
    }

    public void changeMusic()
    {
        PlayerPrefs.SetInt(KEY_MUSIC, getMusic() ? 0 : 1);
    }
}

using UnityEngine;

/// <summary>
/// The rate buttons of the lobby and the settings: they open the game's page in the phone's store.
/// </summary>
public class RateManager
{
    public static void OpenUrl()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}

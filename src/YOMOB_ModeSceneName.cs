/// <summary>
/// The Yomob scene that plays the game's videos.
/// </summary>
public class YOMOB_ModeSceneName
{
    public static string getScene()
    {
        return YOMOB_Manager.defaultSceneKey;
    }
}

using UnityEngine;

/// <summary>
/// Paces the cross-promotion card of the result screens. Whether there is a card at all, and what
/// it promotes, is the device's data (DeviceHelper); this only spaces the card out.
/// </summary>
public class InnerPushManager : Singleton<InnerPushManager>
{
    private const string KEY_INNERPUSH_GAMEOVER_COUNT = "InnerPushGameOverCount";

    /// <summary>
    /// Each result screen asks once. The game overs are counted across launches and the card is
    /// offered on every second one, so it never follows two games in a row.
    /// </summary>
    public bool isCanShowResultInnerPush()
    {
        int count = PlayerPrefs.GetInt(KEY_INNERPUSH_GAMEOVER_COUNT, 0) + 1;
        PlayerPrefs.SetInt(KEY_INNERPUSH_GAMEOVER_COUNT, count);
        return count % 2 == 0;
    }
}

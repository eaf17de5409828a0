using UnityEngine;

/// <summary>
/// The 5v5 team's panel (UIPanels/Team5V5Panel), opened once the server has made or joined the
/// team: it shows the team, starts the team's 5v5 match, and leaves the team after a confirmation.
/// </summary>
public class Team5V5PanelManager : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel nameLabel;
    public UILabel startLabel;

    void Start()
    {
        titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_5v5_title");
        nameLabel.text = Singleton<NativeDataManager>.Instance.GetTempNickName();
        startLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("start_game");
    }

    /// <summary>
    /// The team's match is paired through the battle socket in the 5v5 mode, under the name the
    /// team was made with.
    /// </summary>
    public void OnStartButton()
    {
        Singleton<AudioManager>.Instance.playButton();
        GameLogic.ModeManager.setModeType(EModeType.e5V5Limited);
        Singleton<GameValues>.Instance.TeamBattle = false;
        Singleton<GameValues>.Instance.Team5V5Battle = true;
        UIManager.showLoading(true);
        GameConfigs.StartGame(true, Singleton<NativeDataManager>.Instance.GetTempNickName());
    }

    public void OnCloseButton()
    {
        Singleton<AudioManager>.Instance.playButton();
        TeamTipsSelected tips = UIManager.CreateUI(UIType.UI_TeamSelectTips).obj.GetComponent<TeamTipsSelected>();
        tips.setTips(2);
        tips.setButtonCallback(delegate (int mode, int button)
        {
            // The tips panel has closed itself; on confirm the team's panel goes too.
            if (button == 1)
            {
                UIManager.PopUI();
            }
        });
    }
}

/*
 * Offers two ways to start an online game. Each button plays the click sound, sets the game mode
 * through ModeManager (eOneLimited for the time button, eOneUnlimited for the traditional one) and
 * asks the start panel's LoginPanelManager to start. The return button plays the sound and pops
 * this panel. initUI fills the mode titles, descriptions and button texts from localized keys.
 */
using UnityEngine;
using static GameLogic;

public class TimeActivityPanel : MonoBehaviour
{
    public UIButton timeStartGameBtn;//进入限时竞技按钮
    public UIButton traditionStartGameBtn;
	
	public UILabel normalTitleLabel;
	public UILabel normalInfoLabel;
	public UILabel normalBtnLabel;
	
	public UILabel testTitleLabel;
	public UILabel testInfoTitleLabel;
	public UILabel testInfoLabel;
	public UILabel testAlertLabel;
	public UILabel testBtnLabel;
	
    // Use this for initialization
    void Start()
    {
        // Either button may be left unassigned; only assigned buttons get a click handler.
        if (timeStartGameBtn)
        {
            UIEventListener.Get(timeStartGameBtn.gameObject).onClick = timeGameControllButtonCallBack;
        }
        if (traditionStartGameBtn)
        {
			UIEventListener.Get(traditionStartGameBtn.gameObject).onClick = traditionGameControllButtonCallBack;
        }
		
    }
	private void initUI(){
		normalTitleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("endless_mode");
		normalInfoLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Traditional_mode");
		normalBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("start_game");
		
		testTitleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("championship_mode");
		testInfoTitleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("test");
		testInfoLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("championship_info");
		testAlertLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("championship_end_time");
		testBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("start_game");
	}
    public void timeGameControllButtonCallBack(GameObject obj)
    {
        // A null sender is ignored, so calling this directly needs a non-null object.
        if (obj != null)
        {
            Singleton<AudioManager>.Instance.playButton();
            ModeManager.setModeType(EModeType.eOneLimited);
            loginPanelStartOnlineGame();
        }

    }
    public void traditionGameControllButtonCallBack(GameObject obj)
    {
        if (obj != null)
        {
            Singleton<AudioManager>.Instance.playButton();
            ModeManager.setModeType(EModeType.eOneUnlimited);
            loginPanelStartOnlineGame();
        }

    }
    /// <summary>
    /// Runs after the mode is set. If the start panel or its LoginPanelManager is absent, the click
    /// has no further effect.
    /// </summary>
    private void loginPanelStartOnlineGame()
    {
        GameObject loginObj = UIManager.GetUI(UIType.UI_Start);
        if (loginObj)
        {
            LoginPanelManager loginManager = loginObj.GetComponent<LoginPanelManager>();
            if (loginManager)
            {
                loginManager.startOnlineGame();
            }
        }
    }
    public void OnReturnBtnClick()
    {
        Singleton<AudioManager>.Instance.playButton();
        UIManager.PopUI();
    }

	// Update is called once per frame
	void Update ()
    {
			
    }
}

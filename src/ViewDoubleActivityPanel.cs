/*
 * Activity panel with two sub-panels. ShowPanelWithPanelType shows fristPanel for
 * ACTIVITY_EXCHANGE_PANEL (1) and secondPanel for ACTIVITY_ACHIEVEMENT_PANEL (2), hiding the other
 * one. Any other value leaves both sub-panels as they were.
 */
using UnityEngine;

public class ViewDoubleActivityPanel : MonoBehaviour {
	public UILabel activityNameLb;
	public UIButton closeBtn;
    public UILabel activityPropNumLb;
    public UISprite leftBtnFrist;
    public UISprite leftBtnSecond;
    public GameObject fristPanel;
    public GameObject secondPanel;

    public const int ACTIVITY_EXCHANGE_PANEL = 1;
    public const int ACTIVITY_ACHIEVEMENT_PANEL = 2;

    public int curPanelType = 1;
	// Use this for initialization
	void Awake () {

	}

	void Start () {
    }

    private void InitUI()
    {
        
    }

    public void ShowPanelWithPanelType(int panelType)
    {
        // The constants must match the values callers pass.
        if (panelType == ACTIVITY_EXCHANGE_PANEL)
        {
            fristPanel.gameObject.SetActive(true);
            secondPanel.gameObject.SetActive(false);
        }
        else if (panelType == ACTIVITY_ACHIEVEMENT_PANEL)
        {
            fristPanel.gameObject.SetActive(false);
            secondPanel.gameObject.SetActive(true);
        }
    }

    private void RefreshPanel()
    {

    }

}

using UnityEngine;

/// <summary>
/// The new player's guide, played in the first offline match: the step it has reached, and the
/// label that points at the skill choice while the guide's third step waits for the first skill
/// (the AI waits too, and the slot machine is open). That choice ends the teaching: the guide's
/// end panel, whose button starts the fourth step, the match against the AI; the game-over panel
/// then ends the guide.
/// </summary>
public class GuideManager : Singleton<GuideManager>
{
    public eGuideStep guideStep = eGuideStep.None;

    private GameObject m_chooseSkillLabel;

    public void startGuide()
    {
        guideStep = eGuideStep.StepThird;
        Singleton<LevelManager>.Instance.skillPoint++;
    }

    public void onSkillChosen()
    {
        if (guideStep != eGuideStep.StepThird)
        {
            return;
        }
        UIClass ui = UIManager.CreateUI(UIType.UI_GuideEnd);
        if (ui == null)
        {
            return;
        }
        Transform button = ui.obj.transform.Find("continueButton");
        button.Find("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_confirm");
        UIEventListener.Get(button.gameObject).onClick = onGuideEndClick;
    }

    private void onGuideEndClick(GameObject button)
    {
        UIManager.PopUI();
        guideStep = eGuideStep.StepFourth;
        Singleton<UserDataManager>.Instance.setIsFirstGame();
        Singleton<AIManager>.Instance.StartAI();
    }

    public void showChooseSkillLabel(GameObject skillObject)
    {
        if (guideStep == eGuideStep.StepThird && m_chooseSkillLabel == null)
        {
            m_chooseSkillLabel = NGUITools.AddChild(skillObject, Resources.Load("prefab/Guide/ChooseSkillLabel") as GameObject);
        }
    }

    public void removeChooseSkillLabel()
    {
        if (m_chooseSkillLabel != null)
        {
            Destroy(m_chooseSkillLabel);
            m_chooseSkillLabel = null;
        }
    }

    /// <summary>
    /// The guide's state, for the test log.
    /// </summary>
    public static string getMessage()
    {
        return "guideStep = " + Instance.guideStep + ", chooseSkillLabel = " + (Instance.m_chooseSkillLabel != null);
    }
}

using UnityEngine;

/// <summary>
/// The new player's guide: the step it has reached, and the label that points at the skill choice
/// while the guide's third step waits for the first skill.
/// </summary>
public class GuideManager : Singleton<GuideManager>
{
    public eGuideStep guideStep = eGuideStep.None;

    private GameObject m_chooseSkillLabel;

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

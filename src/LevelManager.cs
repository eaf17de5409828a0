using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The local hero's level in the match and the skills it learned (GameValues.m_skillController).
/// Experience fills m_expList[level] to reach the next level; totalCount is all the experience of
/// the match, the offline score. The learned skills are kept in TempNetData.m_listLearnedSkills, so
/// a revive can learn them again.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    /// <summary>
    /// Experience needed at each level (the index) to reach the next one; index 0 is unused.
    /// </summary>
    public List<int> m_expList = new List<int> { 0, 10, 15, 20, 25, 30, 40, 50, 60, 70, 80, 90, 100, 120, 140, 160, 180, 200, 230, 260 };

    /// <summary>
    /// Experience gathered towards the next level.
    /// </summary>
    public int CurrentExp;

    public int totalCount;

    /// <summary>
    /// Levels gained that have not yet opened the skill slot machine.
    /// </summary>
    public int skillPoint;

    private int m_nLevel = 1;

    /// <summary>
    /// The highest level; it needs no more experience.
    /// </summary>
    public int MaxLevel
    {
        get { return m_expList.Count; }
    }

    public int getLevel()
    {
        return m_nLevel;
    }

    /// <summary>
    /// Starts a match at level 1 with no experience and no skills.
    /// </summary>
    public void reset()
    {
        Singleton<TempNetData>.Instance.m_listLearnedSkills.Clear();
        m_nLevel = 1;
        CurrentExp = 0;
        totalCount = 0;
        skillPoint = 0;
    }

    /// <summary>
    /// Adds experience and goes up as many levels as it fills, each level a skill point; at MaxLevel
    /// it only counts.
    /// </summary>
    public void addExp(int exp)
    {
        totalCount += exp;
        if (m_nLevel >= MaxLevel)
        {
            return;
        }
        CurrentExp += exp;
        while (m_nLevel < MaxLevel && CurrentExp >= m_expList[m_nLevel])
        {
            CurrentExp -= m_expList[m_nLevel];
            m_nLevel++;
            skillPoint++;
        }
    }

    /// <summary>
    /// The hero learns a skill of the skill list (every caller learns it through a level, without a
    /// tip): its modifiers act on the player's hero; this closes the slot machine.
    /// </summary>
    public void switchSkillType(int skillType, ELearnSkillType learnType, bool showTips)
    {
        SkillData skill = Singleton<SkillManager>.Instance.GetSkillData(skillType);
        if (skill == null)
        {
            return;
        }
        List<int> learned = Singleton<TempNetData>.Instance.m_listLearnedSkills;
        // A revived hero learns the list again (UIRelivePanel): only a new learning is added to it.
        if (Singleton<GameValues>.Instance.player.GetComponent<PlayerController>().learnSkill(skill) > learned.Count)
        {
            learned.Add(skillType);
        }
        Singleton<SkillManager>.Instance.clear();
    }
}

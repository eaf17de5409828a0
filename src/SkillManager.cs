using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skills of the match: the skill list (the current arena's skill table, else the general one,
/// until the server's game config replaces it), the skill collection's contents (likewise), the
/// weights by which skills are offered, and the slot machine (SkillObject) that offers three skills
/// to choose from: a tap on one (its icon skill1..skill3) learns it.
/// </summary>
public class SkillManager : Singleton<SkillManager>
{
    private const int CHOICE_NUMBER = 3;

    private Dictionary<int, SkillData> m_skillList;
    private List<int> m_listSkillContent;
    private Dictionary<int, int> m_skillWeight = new Dictionary<int, int>();
    private GameObject m_skillObject;

    /// <summary>
    /// Skills by skill type.
    /// </summary>
    public Dictionary<int, SkillData> m_SkillList
    {
        get
        {
            if (m_skillList == null)
            {
                Dictionary<int, SkillData> skills = LoadSkill.getSkillDictionary(Singleton<AgeManager>.Instance.getSkillListPath());
                if (skills.Count == 0)
                {
                    skills = LoadSkill.getSkillDictionary(Singleton<AgeManager>.Instance.getSkillListPath(EArenaType.eNormal));
                }
                m_skillList = new Dictionary<int, SkillData>(skills);
            }
            return m_skillList;
        }
        set
        {
            m_skillList = value;
        }
    }

    /// <summary>
    /// The content ids of the skill collection.
    /// </summary>
    public List<int> m_skillContent
    {
        get
        {
            if (m_listSkillContent == null)
            {
                m_listSkillContent = new List<int>();
                List<string[]> rows = LoadSkill.readTable(Singleton<AgeManager>.Instance.getSkillContentPath());
                if (rows.Count == 0)
                {
                    rows = LoadSkill.readTable(Singleton<AgeManager>.Instance.getSkillContentPath(EArenaType.eNormal));
                }
                foreach (string[] r in rows)
                {
                    m_listSkillContent.Add(int.Parse(r[0]));
                }
            }
            return m_listSkillContent;
        }
    }

    public GameObject SkillObject
    {
        get
        {
            if (m_skillObject == null)
            {
                m_skillObject = NGUITools.AddChild(Singleton<GameValues>.Instance.UIRoot, Resources.Load("prefab/Skill/SkillMachine") as GameObject);
                m_skillObject.SetActive(false);
            }
            return m_skillObject;
        }
    }

    public SkillData GetSkillData(int type)
    {
        SkillData data;
        return m_SkillList.TryGetValue(type, out data) ? data : null;
    }

    /// <summary>
    /// Reads the current arena's skill weights (rows: skill type, weight); a skill the table does
    /// not list weighs 1.
    /// </summary>
    public void updateWeightCSV()
    {
        m_skillWeight.Clear();
        foreach (string[] r in LoadSkill.readTable(Singleton<AgeManager>.Instance.getSkillWeightPath()))
        {
            m_skillWeight[int.Parse(r[0])] = int.Parse(r[1]);
        }
    }

    /// <summary>
    /// Opens the slot machine with up to three different skills, each drawn by weight from the
    /// skills the arena offers, for one of the level's skill points; with none to offer it stays
    /// closed.
    /// </summary>
    public void showSkill()
    {
        List<int> pool = new List<int>();
        foreach (int type in m_SkillList.Keys)
        {
            if (getWeight(type) > 0 && LoadSkill.getCanUse(type))
            {
                pool.Add(type);
            }
        }
        List<int> choices = new List<int>();
        while (choices.Count < CHOICE_NUMBER && pool.Count > 0)
        {
            int total = 0;
            foreach (int type in pool)
            {
                total += getWeight(type);
            }
            int roll = Random.Range(0, total);
            for (int i = 0; i < pool.Count; i++)
            {
                roll -= getWeight(pool[i]);
                if (roll < 0)
                {
                    choices.Add(pool[i]);
                    pool.RemoveAt(i);
                    break;
                }
            }
        }
        if (choices.Count == 0)
        {
            return;
        }
        for (int i = 0; i < choices.Count; i++)
        {
            Transform icon = SkillObject.transform.Find("skill" + (i + 1));
            UISprite sprite = icon == null ? null : icon.GetComponent<UISprite>();
            if (sprite != null)
            {
                int type = choices[i];
                sprite.spriteName = m_SkillList[type].icon;
                UIEventListener.Get(icon.gameObject).onClick = go => chooseSkill(type);
            }
        }
        SkillObject.SetActive(true);
        if (Singleton<LevelManager>.Instance.skillPoint > 0)
        {
            Singleton<LevelManager>.Instance.skillPoint--;
        }
        Singleton<EnemyManager>.Instance.isShowingMachine = true;
        Singleton<GuideManager>.Instance.showChooseSkillLabel(SkillObject);
    }

    /// <summary>
    /// Closes the slot machine.
    /// </summary>
    public void clear()
    {
        SkillObject.SetActive(false);
        Singleton<GuideManager>.Instance.removeChooseSkillLabel();
        Singleton<EnemyManager>.Instance.isShowingMachine = false;
    }

    private void chooseSkill(int type)
    {
        Singleton<LevelManager>.Instance.switchSkillType(type, ELearnSkillType.eLevel, false);
        Singleton<GuideManager>.Instance.onSkillChosen();
    }

    private int getWeight(int type)
    {
        int weight;
        return m_skillWeight.TryGetValue(type, out weight) ? weight : 1;
    }
}

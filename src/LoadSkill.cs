using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads the game's data tables from Resources (tab separated, a header row first, a row with an
/// empty first cell skipped) and keeps each one once read. A missing table reads as empty.
/// Skill tables (CSV/skill, and CSV/arena_*/skill): type, ContentID, ModiHit, ModiDefence,
/// ModiSpeed, ModiDistance, ModiArrowSpeed, ModiHitInter, ModiHP, rate, maxLevel, value1..value4,
/// repel, arrowScale, icon, level, path. CSV/skin_config: the SkinItemConfig fields in their order.
/// CSV/ai_attribute and CSV/ai_attribute_b (the B test group's): the AIAttributeData fields.
/// Skill masks (CSV/arena_*/skillmask): the skill types the arena leaves out. CSV/sensitive_word:
/// one word a row.
/// </summary>
public static class LoadSkill
{
    private static Dictionary<string, Dictionary<int, SkillData>> s_skills = new Dictionary<string, Dictionary<int, SkillData>>();
    private static List<SkinItemConfig> s_skinConfigs;

    public static List<string[]> readTable(string path)
    {
        List<string[]> rows = new List<string[]>();
        TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            return rows;
        }
        string[] lines = asset.text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].TrimEnd('\r').Split('\t');
            for (int c = 0; c < cells.Length; c++)
            {
                cells[c] = cells[c].Trim();
            }
            if (cells[0].Length > 0)
            {
                rows.Add(cells);
            }
        }
        return rows;
    }

    /// <summary>
    /// The skills of a skill table, keyed by skill type.
    /// </summary>
    public static Dictionary<int, SkillData> getSkillDictionary(string path)
    {
        Dictionary<int, SkillData> skills;
        if (s_skills.TryGetValue(path, out skills))
        {
            return skills;
        }
        skills = new Dictionary<int, SkillData>();
        foreach (string[] r in readTable(path))
        {
            SkillData skill = new SkillData();
            skill.type = (ESkillType)int.Parse(r[0]);
            skill.ContentID = int.Parse(r[1]);
            skill.ModiHit = float.Parse(r[2], CultureInfo.InvariantCulture);
            skill.ModiDefence = float.Parse(r[3], CultureInfo.InvariantCulture);
            skill.ModiSpeed = float.Parse(r[4], CultureInfo.InvariantCulture);
            skill.ModiDistance = float.Parse(r[5], CultureInfo.InvariantCulture);
            skill.ModiArrowSpeed = float.Parse(r[6], CultureInfo.InvariantCulture);
            skill.ModiHitInter = float.Parse(r[7], CultureInfo.InvariantCulture);
            skill.ModiHP = float.Parse(r[8], CultureInfo.InvariantCulture);
            skill.rate = float.Parse(r[9], CultureInfo.InvariantCulture);
            skill.maxLevel = int.Parse(r[10]);
            skill.value1 = float.Parse(r[11], CultureInfo.InvariantCulture);
            skill.value2 = float.Parse(r[12], CultureInfo.InvariantCulture);
            skill.value3 = float.Parse(r[13], CultureInfo.InvariantCulture);
            skill.value4 = float.Parse(r[14], CultureInfo.InvariantCulture);
            skill.repel = float.Parse(r[15], CultureInfo.InvariantCulture);
            skill.arrowScale = float.Parse(r[16], CultureInfo.InvariantCulture);
            skill.icon = r[17];
            skill.level = int.Parse(r[18]);
            skill.path = r.Length > 19 ? r[19] : string.Empty;
            skills[(int)skill.type] = skill;
        }
        s_skills[path] = skills;
        return skills;
    }

    /// <summary>
    /// Whether the current arena offers the skill type (its skill mask does not leave it out).
    /// </summary>
    public static bool getCanUse(int type)
    {
        foreach (string[] r in readTable(Singleton<AgeManager>.Instance.getSkillMaskPath()))
        {
            if (int.Parse(r[0]) == type)
            {
                return false;
            }
        }
        return true;
    }

    public static List<SkinItemConfig> getSkinConfigList()
    {
        if (s_skinConfigs != null)
        {
            return s_skinConfigs;
        }
        s_skinConfigs = new List<SkinItemConfig>();
        foreach (string[] r in readTable("CSV/skin_config"))
        {
            SkinItemConfig config = new SkinItemConfig();
            config.id = int.Parse(r[0]);
            config.skinId = r[1];
            config.skinIndex = int.Parse(r[2]);
            config.skinType = int.Parse(r[3]);
            config.skinPrice = int.Parse(r[4]);
            config.skinNew = int.Parse(r[5]);
            config.hp = int.Parse(r[6]);
            config.skillIds = r[7];
            config.prefabName = r[8];
            config.spriteType = int.Parse(r[9]);
            config.wuqi_icon = r[10];
            config.buy = int.Parse(r[11]);
            s_skinConfigs.Add(config);
        }
        return s_skinConfigs;
    }

    /// <summary>
    /// The hero or skin of the given id, or null.
    /// </summary>
    public static SkinItemConfig getSkinItemConfigOfKey(int id)
    {
        return getSkinConfigList().Find(config => config.id == id);
    }

    public static Dictionary<int, AIAttributeData> getAIAttribute()
    {
        return readAIAttribute("CSV/ai_attribute");
    }

    public static Dictionary<int, AIAttributeData> getAIAttributeb()
    {
        return readAIAttribute("CSV/ai_attribute_b");
    }

    private static Dictionary<int, AIAttributeData> readAIAttribute(string path)
    {
        Dictionary<int, AIAttributeData> list = new Dictionary<int, AIAttributeData>();
        foreach (string[] r in readTable(path))
        {
            AIAttributeData data = new AIAttributeData();
            data.type = int.Parse(r[0]);
            data.speed = float.Parse(r[1], CultureInfo.InvariantCulture);
            data.viewDistance = float.Parse(r[2], CultureInfo.InvariantCulture);
            data.attackDistance = float.Parse(r[3], CultureInfo.InvariantCulture);
            data.escapeHP = int.Parse(r[4]);
            list[data.type] = data;
        }
        return list;
    }

    public static List<string> GetSensitiveWord()
    {
        List<string> words = new List<string>();
        foreach (string[] r in readTable("CSV/sensitive_word"))
        {
            words.Add(r[0]);
        }
        return words;
    }
}

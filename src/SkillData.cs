/// <summary>
/// One skill of the skill table, or of the server's game config: its modifiers, values and icon.
/// </summary>
public class SkillData
{
    public ESkillType type;
    public int ContentID;
    public float ModiHit = 1.0f;
    public float ModiDefence = 1.0f;
    public float ModiSpeed = 1.0f;
    public float ModiDistance = 1.0f;
    public float ModiArrowSpeed = 1.0f;
    public float ModiHitInter = 1.0f;
    public float ModiHP = 0.0f;
    public float rate = 1.0f;          //触发几率
    public int maxLevel = 0;           //最大等级
    public float value1 = 0;           // 技能数值1
    public float value2 = 0;           // 技能数值2
    public float value3 = 0;           // 技能数值3
    public float value4 = 0;           //附加值4
    public float repel = 1;            // 速度参数   --反弹几率
    public float arrowScale = 1.0f;    // 箭矢大小
    public string icon;                //技能栏特技角标
    public int level = 1;              //等级
    public string path = string.Empty; //多资源加载  路径

    /// <summary>
    /// Copies every field from the server's SkillData2; type is cast back to ESkillType.
    /// </summary>
    public static SkillData create(SkillData2 _data)
    {
        SkillData skill = new SkillData();
        skill.type = (ESkillType)_data.type;
        skill.ContentID = _data.ContentID;
        skill.ModiHit = (float)_data.ModiHit;
        skill.ModiDefence = (float)_data.ModiDefence;
        skill.ModiSpeed = (float)_data.ModiSpeed;
        skill.ModiDistance = (float)_data.ModiDistance;
        skill.ModiArrowSpeed = (float)_data.ModiArrowSpeed;
        skill.ModiHitInter = (float)_data.ModiHitInter;
        skill.ModiHP = (float)_data.ModiHP;
        skill.rate = (float)_data.rate;
        skill.maxLevel = _data.maxLevel;
        skill.value1 = (float)_data.value1;
        skill.value2 = (float)_data.value2;
        skill.value3 = (float)_data.value3;
        skill.value4 = (float)_data.value4;
        skill.repel = (float)_data.repel;
        skill.arrowScale = (float)_data.arrowScale;
        skill.icon = _data.icon;
        skill.level = _data.level;
        skill.path = _data.path;
        return skill;
    }
}

/// <summary>
/// How a skill is learned: eLevel, through levelling up.
/// </summary>
public enum ELearnSkillType
{
    eLevel = 0,
}

/// <summary>
/// Pickups and skills. The pickups carry EEatType's numbers; a skill's number is its type id in
/// the skill table (SkillManager.m_SkillList is keyed by it).
/// </summary>
public enum ESkillType
{
    Exp = 1,
    HP = 2,
    Exp2 = 3,
    HP2 = 4,
    SkillObj = 5,
    ChestObj = 6,
    Change_Radial = 7,
}

/// <summary>
/// One row of the hero and skin table: a hero's or skin's look, price, health and skills.
/// </summary>
public class SkinItemConfig
{
    public int id;
    /// <summary>The art id ("char_" + skinId is its sprite); numeric, kept as text as in the table.</summary>
    public string skinId;
    public int skinIndex;
    /// <summary>Shop tab: 1 normal heroes, 2 super heroes.</summary>
    public int skinType;
    public int skinPrice;
    /// <summary>1 marks the skin as new (red dot, listed first).</summary>
    public int skinNew;
    public int hp;
    /// <summary>Skill ids separated by ';'.</summary>
    public string skillIds;
    /// <summary>Prefab id of the battle model, "-1" when the skin id itself names it.</summary>
    public string prefabName;
    /// <summary>HeroSkinManager.NORMAL_SPRITE_TYPE or BIG_SPRITE_TYPE.</summary>
    public int spriteType;
    /// <summary>Weapon icon shown in place of the first skill icon, "-1" or empty when none.</summary>
    public string wuqi_icon;
    /// <summary>How it is obtained: 0 login, 1 coins, 2 diamonds, 3 limited buy, 4/5 activities, 6 pieces, 7/8 double points.</summary>
    public int buy;

    public bool hasWiQiIcon()
    {
        return !string.IsNullOrEmpty(wuqi_icon) && wuqi_icon != "-1";
    }
}

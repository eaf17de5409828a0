/*
 * Static dictionary entry for one prop, filled from a config row.
 */
using UnityEngine;

// 道具字典
public class PropDicItem{

    public int propId;
    public string propSprite;
    public string propName;
    public int propTagType;    // tag类型
    public int propType;
    public int vaid;      
}

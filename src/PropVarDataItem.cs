/*
 * A held prop: its id and count, with its dictionary entry found by id.
 */
using UnityEngine;

// 道具字典
public class PropVarDataItem{

    //当前道具ID 
    public int propId;

    //道具数量
    public int propNum;

    //根据propId获取道具的PropDicItem
    public PropDicItem GetPropDicItem()
    {
        return PropDicDataManager.Instance.getPropDicItemOfKey(propId);
    }
}

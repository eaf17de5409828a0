/*
 * Holds the prop dictionary, loaded on first access from the tab-separated CSV/prop_config text
 * asset and cached in allPropItems. Only rows whose valid column equals IS_VAID are kept, and for
 * a repeated id the first row wins. Lookups scan the list and return a placeholder with sprite
 * "weizhi" for an unknown id, so callers always get an item.
 */
using System.Collections.Generic;
using UnityEngine;

// 物品道具管理字典
public class PropDicDataManager : Singleton<PropDicDataManager>
{

    public PropDicItem getPropDicItemOfKey(int propId)
    {
        // GetAllPropItems returns the cached list once it holds any item, so the file is not
        // reparsed on each iteration.
        for(int i = 0; i < GetAllPropItems().Count; i++)
        {
			PropDicItem item = GetAllPropItems()[i];
            if (item.propId == propId)
            {
                return item;
            }
        }

        return new PropDicItem() { propSprite = "weizhi" };

    }
	
    // 扭蛋币名字  , 读表的时候需要这这个来判断扭蛋币
    public const string eggCoin = "扭蛋币";
    // 是否有效
    public const int IS_VAID = 1;

    public List<PropDicItem> allPropItems = new List<PropDicItem>();
    
    public List<PropDicItem> GetAllPropItems()
    {

        if (allPropItems.Count >0)
        {
            return allPropItems;
        }

        string dicPath = "CSV/prop_config";

        TextAsset ta = (TextAsset)Resources.Load(dicPath);

        string txt = ta.text;

        string[] str = txt.Split('\n');
        //去掉无效数据
        for (int i = 1, len = str.Length; i < len; i++)
        {
            if (str[i] == string.Empty)
                continue;
            string[] temp = str[i].Split('\t');
            if (temp[0] == string.Empty)
                continue;
            PropDicItem item = new PropDicItem();
            item.propId = int.Parse(temp[0]);
            item.propType = int.Parse(temp[1]);
            item.propName = temp[2];
            item.propTagType = int.Parse(temp[3]);
            item.vaid = int.Parse(temp[4]);
            item.propSprite = temp[5].Trim();
            //设置为有效的
            if(item.vaid == IS_VAID)
            {
                PutPropItemData(item);
            }
               
        }

        return allPropItems;
    }

    public void PutPropItemData(PropDicItem item)
    {
        if (!HasHavePropItem(item))
        {
            allPropItems.Add(item);
        }
    }

   
    public bool HasHavePropItem(PropDicItem item)
    {
        for (int i = 0; i < allPropItems.Count; i++)
        {
            if (allPropItems[i].propId == item.propId)
            {
                return true;
            }
        }

        return false;
    }
}

/*
 * Keeps the player's held props as a list of id and count, with PutPropItemData keeping one entry
 * per id. Server strings in "id:num,id:num" form feed it: RefreshAllPropStr adds amounts,
 * InitDataFromHttp40 and RefreshCoinAndDiamondAndEgg overwrite counts, and GetPropItemsFromPropStr
 * only parses. Lookups are linear scans that return null for a missing id.
 */
using System.Collections.Generic;
using UnityEngine;

// 物品道具管理字典
public class PropVarDataManger : Singleton<PropVarDataManger>
{

    /// <summary>
    /// InitDataFromHttp40 replaces this list with a new one on an empty string, so code holding the
    /// old list reference keeps the old contents.
    /// </summary>
    public List<PropVarDataItem> allPropLst = new List<PropVarDataItem>();
    
    public List<PropVarDataItem> GetAllPropDataItems()
    {
        return allPropLst;
    }

	/// <summary>
	/// Puts the prop item data.
	/// </summary>
	/// <param name="item">Item.</param>
    public void PutPropItemData(PropVarDataItem item)
    {
        // A new id appends the given object itself; a known id has its count overwritten, not
        // added to.
        if (!HasHavePropItem(item))
        {
            allPropLst.Add(item);
        }
        else
        {
            PropVarDataItem temp = GetPropVarDataItemOfPropId(item.propId);

            if (temp != null)
            {
                temp.propNum = item.propNum;
            }
        }
    }

	/// <summary>
	/// Gets the prop var data item of prop identifier.
	/// </summary>
	/// <returns>The prop var data item of prop identifier.</returns>
	/// <param name="propId">Prop identifier.</param>
    public PropVarDataItem GetPropVarDataItemOfPropId(int propId)
    {

        for (int i = 0; i < allPropLst.Count; i++)
        {
            if (allPropLst[i].propId == propId)
            {
                return allPropLst[i];
            }
        }

        return null;
    }

	/// <summary>
	/// Determines whether this instance has have prop item the specified item.
	/// </summary>
	/// <returns><c>true</c> if this instance has have prop item the specified item; otherwise, <c>false</c>.</returns>
	/// <param name="item">Item.</param>
    public bool HasHavePropItem(PropVarDataItem item)
    {
        for (int i = 0; i < allPropLst.Count; i++)
        {
            if (item.propId == allPropLst[i].propId)
            {
                return true;
            }
        }

        return false;
    }

   // 道具数目改变
    public void RefreshAllPropStr(string changeStr)
    {
		// Adds deltas: for example, 10 of 239 held plus "239:5,240:2" give 15 of 239 and a new
		// entry for 240 with 2. An empty string changes nothing.
		List<PropVarDataItem> changeData = new List<PropVarDataItem>();
		if(changeStr != string.Empty)
		{
			Debugger.LogError(changeStr==null);
			string[] changeArr = changeStr.Split(',');
			
			for(int i = 0; i<changeArr.Length; i++)
			{
				PropVarDataItem item = new PropVarDataItem();
				string[] idAndNumStr =  changeArr[i].Split(':');
				item.propId =int.Parse( idAndNumStr[0]);
				item.propNum = int.Parse(idAndNumStr[1]);
				changeData.Add(item);
			}
		}
     
        for(int i = 0; i < changeData.Count; i++)
        {
            PropVarDataItem item = changeData[i];
 
            PropVarDataItem tempItem =GetPropVarDataItemOfPropId(item.propId);
			
            if (tempItem != null)
            {
                tempItem.propNum += item.propNum;
            }
            else
            {
                PutPropItemData(item);
            }
        }
    }

    /// <summary>
    /// Overwrites the counts only for 401, 402 and 500 through PutPropItemData, which adds an id the
    /// player does not hold yet; other ids are parsed and dropped.
    /// </summary>
    public void RefreshCoinAndDiamondAndEgg(string propStr)
    {
		//  101:100,102,100,50
        if (propStr != string.Empty)
        {
            Debugger.LogError(propStr == null);

            string[] strArr = propStr.Split(',');

						
            // The count is parsed only for the three kept ids, so other entries need only a
            // parsable id.
            for (int i = 0; i < strArr.Length; i++)
            {
                PropVarDataItem temp = new PropVarDataItem();
                string[] idAndNumStr = strArr[i].Split(':');
                temp.propId = int.Parse(idAndNumStr[0]);
				if(temp.propId == ActivityConstant.PROP_DIAMOND_ID )
                {
                    temp.propNum = int.Parse(idAndNumStr[1]);
                    PutPropItemData(temp);
                }
				else if(temp.propId == ActivityConstant.PROP_COIN_ID)
				{
					temp.propNum = int.Parse(idAndNumStr[1]);
					PutPropItemData(temp);
				}
                else if(temp.propId == ActivityConstant.PROP_ID_EGG_NIU)
                {
                    temp.propNum = int.Parse(idAndNumStr[1]);
                    PutPropItemData(temp);
                }
            }
        }
    }
	
	public List<PropVarDataItem> InitDataFromHttp40(string propStr)
	{
		// Treats the string as absolute counts, overwriting each id through PutPropItemData and
		// returning the parsed entries. An empty string replaces the list with an empty one, while
		// null leaves it untouched and returns an empty list.
		List<PropVarDataItem> changeData = new List<PropVarDataItem>();
		
		if(propStr != string.Empty)
		{
			if(propStr != null){
				string[] strArr = propStr.Split(',');
				for(int i = 0; i<strArr.Length; i++){
					PropVarDataItem temp = new PropVarDataItem();
					string[] idAndNumStr =  strArr[i].Split(':');
					temp.propId =int.Parse( idAndNumStr[0]);
					temp.propNum = int.Parse(idAndNumStr[1]);
					this.PutPropItemData(temp);
					changeData.Add(temp);
					
				}
			}
		}else
		{
			allPropLst = new List<PropVarDataItem>();
		}
		
		return changeData;
	}
	
	/// <summary>
	/// 获得字符串中的物品列表 propStr格式: 239:1,210:2,213:3
	/// </summary>
	/// <param name="propStr"></param>
	public List<PropVarDataItem> GetPropItemsFromPropStr(string propStr)
	{
		
		// Parses without touching the held list; int.Parse runs on both parts of every entry, so
		// each one needs an id and a count.
		List<PropVarDataItem> itemList = new List<PropVarDataItem>();
		
		string[] strArr = propStr.Split(',');
		for(int i = 0; i<strArr.Length; i++)
		{
			PropVarDataItem otherItem = new PropVarDataItem();
			string[] idAndNumStr =  strArr[i].Split(':');
			otherItem.propId =int.Parse( idAndNumStr[0]);
			otherItem.propNum = int.Parse(idAndNumStr[1]);
			itemList.Add(otherItem);
		}
		
		return itemList;
	}
	
}

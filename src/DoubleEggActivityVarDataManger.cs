/*
 * Holds the double-egg activity state: on/off flags and date strings for the activity and its
 * exchange shop, plus lists of exchange entries and achievements. Entries are added through
 * PutItemData and PutAchievementItemData, which keep the first object per id and ignore later
 * ones. Status changes must therefore be made on the stored object returned by
 * getDoubleEggActivityItemOfKey or GetEggAchievementVarDataItem. Reads return freshly built,
 * ordered lists for display, and the flag checks compare isActive and exchangeIsActive with 1.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class DoubleEggActivityVarDataManger : Singleton<DoubleEggActivityVarDataManger>
{
    /// <summary>
    ///  1 彩蛋开启，则判断数据状态；未开启，则顶部活动栏不展示活动入口，镜头、惊喜、大厅活动蛋不掉落。
    /// </summary>
    public int isActive;

    /// <summary>
    /// 活动开始时间
    /// </summary>
    public string startDate = string.Empty;

    /// <summary>
    /// 活动结束时间
    /// </summary>
    public string endDate = string.Empty;

    /// <summary>
    /// 0:不开启商城兑换 1：开启商城兑换
    /// </summary>
    public int exchangeIsActive;

    /// <summary>
    /// 兑换开始时间(yyyymmdd)
    /// </summary>
    public string exchangeStartDate = string.Empty;

    /// <summary>
    /// 兑换结束时间
    /// </summary>
    public string exchangeEndDate  = string.Empty;

    public int activityNum;

    /// <summary>
    /// 活动期间通关同一个镜头最少获得彩蛋个数
    /// </summary>
    public int scoreLimit;

    /// <summary>
    ///活动期间能获得彩蛋数量 
    /// </summary>
    public int activityGame;

    /// <summary>
    /// 双旦活动派发的彩蛋奖励的数据列表
    /// </summary>
    public List<DoubleEggActivityVarDataItem> doubleEggActivityVarDataItems = new List<DoubleEggActivityVarDataItem>();

    /// <summary>
    /// Achievements in insertion order, unique by achievementId when added through
    /// PutAchievementItemData; SortAchievementData reads from here.
    /// </summary>
    public List<DoubleEggAchievementVarDataItem> allAchievementItems = new List<DoubleEggAchievementVarDataItem>();

    public List<DoubleEggActivityVarDataItem> GetAllExchangeItems()
    {
        // Returns the live list, not a copy, so changes made by callers alter the stored data.
        return doubleEggActivityVarDataItems;
    }

	//将兑换物品排序
    public List<DoubleEggActivityVarDataItem> GetAllOrderExchangeItems()
    {
        // Two passes: status 1 entries first, then status 0, each keeping list order; any other
        // status is left out. Example: statuses [0, 1, 2, 1] yield the second, fourth and first
        // entries.
        List<DoubleEggActivityVarDataItem> items = new List<DoubleEggActivityVarDataItem>();
        for (int i = 0; i < GetAllExchangeItems().Count; i++)
        {
            DoubleEggActivityVarDataItem item = GetAllExchangeItems()[i];
            if (item.exChangeSta == 1)
            {
                items.Add(item);
            }
        }

        for (int i = 0; i < GetAllExchangeItems().Count; i++)
        {
            DoubleEggActivityVarDataItem item = GetAllExchangeItems()[i];
            if (item.exChangeSta == 0)
            {
                items.Add(item);
            }
        }

        return items;
    }

    /// <summary>
    /// 双旦活动是否开启
    /// </summary>
    /// <returns></returns>
    public int DoubleEggActivityActive()
    {
        // Maps the on flag to 2 and anything else to 0.
        bool isOpen =IsActivityOpen();
        if (isOpen )
        {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// 双旦活动是否已经开启
    /// </summary>
    /// <returns></returns>
    public bool IsActivityOpen()
    {
        // Only exactly 1 counts as on; 0 or any other value means off.
        return isActive == 1 ;
    }

    /// <summary>
    /// 获取 活动成就 的列表数据
    /// </summary>
    /// <returns></returns>
    public List<DoubleEggAchievementVarDataItem> GetAchievementItemsOfDoubleEgg()
    {
       // Builds a new ordered list on each call through SortAchievementData.
       return  SortAchievementData();
    }

    /// <summary>
    /// 放置成就数据
    /// </summary>
    /// <param name="item"></param>
    public void PutAchievementItemData(DoubleEggAchievementVarDataItem item)
    {
        // An achievement whose id is already stored is ignored, even if its status or progress
        // differs.
        if (!HasHaveAchievementItem(item))
        {
            allAchievementItems.Add(item);
        }
    }
    /// <summary>
    /// 放置 兑换物品数据
    /// </summary>
    /// <param name="item"></param>
    public void PutItemData(DoubleEggActivityVarDataItem item)
    {
        // Same rule for exchange entries, keyed by exChangeId.
        if (!HasHaveItem(item))
        {
            doubleEggActivityVarDataItems.Add(item);
        }
    }
	
    public List<DoubleEggAchievementVarDataItem> GetSortAchievementItems()
    {
        return new List<DoubleEggAchievementVarDataItem>();
    }


    /// <summary>
    /// 按状态 2、1、3 的顺序排列成就
    /// </summary>
    /// <returns></returns>
    public List<DoubleEggAchievementVarDataItem> SortAchievementData()
    {
        // Keeps list order within each status and drops statuses outside 1 to 3. Example: statuses
        // [3, 1, 2, 2] come out as the third, fourth, second and first items. The list is new, but
        // the items are the stored objects.
        List<DoubleEggAchievementVarDataItem> alls = new List<DoubleEggAchievementVarDataItem>();
        for (int i = 0; i < allAchievementItems.Count; i++)
        {
            if (allAchievementItems[i].achievementStatus == 2)
            {
                alls.Add(allAchievementItems[i]);
            }
        }
        for (int i = 0; i < allAchievementItems.Count; i++)
        {
            if (allAchievementItems[i].achievementStatus == 1)
            {
                alls.Add(allAchievementItems[i]);
            }
        }
        for (int i = 0; i < allAchievementItems.Count; i++)
        {
            if (allAchievementItems[i].achievementStatus == 3)
            {
                alls.Add(allAchievementItems[i]);
            }
        }
        
        return alls;
    }

    /// <summary>
    /// 依据id 获取 双旦活动成就的对应的类
    /// </summary>
    /// <param name="achievementId"></param>
    /// <returns></returns>
    public DoubleEggAchievementVarDataItem GetEggAchievementVarDataItem(int achievementId)
    {
        // Linear search returning the first match, or null.
        for (int i = 0; i < allAchievementItems.Count; i++)
        {
            if (achievementId == allAchievementItems[i].achievementId)
            {
                return allAchievementItems[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 依据兑换项id 获取双旦活动对应的兑换信息
    /// </summary>
    /// <param name="exchangeId"></param>
    /// <returns></returns>
    public DoubleEggActivityVarDataItem getDoubleEggActivityItemOfKey(int exchangeId)
    {
        // Same linear search over exchange entries by exChangeId; null when absent.
        for (int i = 0; i < doubleEggActivityVarDataItems.Count; i++)
        {
            if (exchangeId == doubleEggActivityVarDataItems[i].exChangeId)
            {
                return doubleEggActivityVarDataItems[i];
            }
        }
        return null;        
    }


    /// <summary>
    /// 判断是否已经存在
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool HasHaveAchievementItem(DoubleEggAchievementVarDataItem item)
    {
        for (int i = 0; i < allAchievementItems.Count; i++)
        {
            if (item.achievementId == allAchievementItems[i].achievementId)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断是否已经存在
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool HasHaveItem(DoubleEggActivityVarDataItem item)
    {
        for (int i = 0; i < doubleEggActivityVarDataItems.Count; i++)
        {
            // Identity is the id alone; other fields are not compared.
            if (item.exChangeId == doubleEggActivityVarDataItems[i].exChangeId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 商城兑换是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsExchangeIsOpen()
    {
        // Only exactly 1 opens the shop exchange; it is checked independently of isActive.
        if (exchangeIsActive == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否 顶层活动入口开启
    /// </summary>
    /// <returns></returns>
    public bool IsShowActivity()
    {
        bool isShow = false;

        // The top entry shows when either the activity or the shop exchange is on, e.g. isActive 0
        // with exchangeIsActive 1 still returns true.
        if (isActive == 1)
        {
            isShow = true;
        }
        else if (exchangeIsActive == 1)
        {
            isShow = true;
        }
        else
        {
            isShow = false;
        }
        // The result is written to the error log on every call.
        Debugger.LogError("return isShow;\t\treturn isShow;\t\treturn isShow;\t\t" + isShow + "exchangeIsActive" + exchangeIsActive);
        return isShow;
    }
}

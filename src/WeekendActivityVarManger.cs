using System;
using System.Collections.Generic;

/// <summary>
/// Weekend activity variable manger.
/// </summary>
public class WeekendActivityVarManger : Singleton<WeekendActivityVarManger>
{
    /// <summary>
    /// The weekend score number.
    /// </summary>
    public Int32 weekendScoreNum;

    /// <summary>
    /// The weekend start date.
    /// </summary>
    public String weekendStartDate = string.Empty;

    /// <summary>
    /// The weekend end date.
    /// </summary>
    public String weekendEndDate = string.Empty;
    /// <summary>
    /// Weekends the exchange start date.
    /// </summary>
    public String weeknedExchangeStartDate = string.Empty;

    /// <summary>
    /// The weenkend exchange end date.
    /// </summary>
    public String weenkendExchangeEndDate = string.Empty;

    /// <summary>
    /// The weekend activity is acitve.
    /// </summary>
    public Int32 weekendActivityIsAcitve;

    /// <summary>
    /// The weekend exchange status.
    /// </summary>
    public Int32 weekendExchangeStatus;

    /// <summary>
    /// The score limit.
    /// </summary>
    public Int32 scoreLimit;

    /// <summary>
    /// The activity game.
    /// </summary>
    public Int32 activityGame;

    /// <summary>
    /// All weekend exchange items.
    /// </summary>
    public List<DoubleEggActivityVarDataItem> allWeekendExchangeItems = new List<DoubleEggActivityVarDataItem>();

    /// <summary>
    /// All weekend achievement items.
    /// </summary>
    public List<DoubleEggAchievementVarDataItem> allWeekendAchievementItems = new List<DoubleEggAchievementVarDataItem>();

    /// <summary>
    /// Puts the weekend item.
    /// </summary>
    /// <param name="item">Item.</param>
    public void PutWeekendItem(DoubleEggActivityVarDataItem item)
    {
        // Exchange items are unique by exChangeId; the first item put in wins, and later ones with
        // the same id are dropped.
        if (!HasHaveExchangeItem(item))
        {
            allWeekendExchangeItems.Add(item);
        }
    }

    /// <summary>
    /// Haves the have exchange item.
    /// </summary>
    /// <returns><c>true</c>, if have exchange item was haved, <c>false</c> otherwise.</returns>
    /// <param name="item">Item.</param>
    public Boolean HasHaveExchangeItem(DoubleEggActivityVarDataItem item)
    {
        for (int i = 0; i < allWeekendExchangeItems.Count; i++)
        {
            if (item.exChangeId == allWeekendExchangeItems[i].exChangeId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sorts the achievement data.
    /// </summary>
    /// <returns>The achievement data.</returns>
    public List<DoubleEggAchievementVarDataItem> SortAchievementData()
    {

        // The result is a new list ordered claimable (2), then in progress (1), then claimed (3),
        // with list order kept inside each group. Status 0, locked, and any other value never
        // appears in it.
        List<DoubleEggAchievementVarDataItem> items = new List<DoubleEggAchievementVarDataItem>();

        //成就状态0锁定  1:未达成   2:完成 可领取   3:已完成 领取过
        for (int i = 0; i < allWeekendAchievementItems.Count; i++)
        {
            if (allWeekendAchievementItems[i].achievementStatus == 2)
            {
                items.Add(allWeekendAchievementItems[i]);
            }
        }

        for (int i = 0; i < allWeekendAchievementItems.Count; i++)
        {
            if (allWeekendAchievementItems[i].achievementStatus == 1)
            {
                items.Add(allWeekendAchievementItems[i]);
            }
        }

        for (int i = 0; i < allWeekendAchievementItems.Count; i++)
        {
            if (allWeekendAchievementItems[i].achievementStatus == 3)
            {
                items.Add(allWeekendAchievementItems[i]);
            }
        }


        return items;
    }

    /// <summary>
    /// Haves the have achievement item.
    /// </summary>
    /// <returns><c>true</c>, if have achievement item was haved, <c>false</c> otherwise.</returns>
    /// <param name="item">Item.</param>
    public Boolean HasHaveAchievementItem(DoubleEggAchievementVarDataItem item)
    {
        for (int i = 0; i < allWeekendAchievementItems.Count; i++)
        {
            if (item.achievementId == allWeekendAchievementItems[i].achievementId)
            {
                return true;
            }
        }
        return false;
    }

    //周末活动领取次数
    public Int32 WeekendActivityIsOpen()
    {
        // Returns a count-like 1 or 0 derived only from weekendActivityIsAcitve.
        if (IsActivityOpen())
        {
            return 1;
        }
        else 
        {
            return 0;
        }
    }

    //周末是否领取
    public Boolean IsExchangeIsOpen()
    {
        if (weekendExchangeStatus == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //周末是否开始
    public Boolean IsActivityOpen()
    {
        if (weekendActivityIsAcitve == 1)
        {
            return true;
        }
        else 
        {
            return false;
        }
    } 
        
    /// <summary>
    /// Puts the achievement item data.
    /// </summary>
    /// <param name="item">Item.</param>
    public void PutAchievementItemData(DoubleEggAchievementVarDataItem item)
    {
        // Achievements are unique by achievementId, so a later update for the same id is ignored
        // rather than replacing the stored one.
        if (!HasHaveAchievementItem(item))
        {
            allWeekendAchievementItems.Add(item);
        }
    }

    /// <summary>
    /// Gets all weekend achievement items.
    /// </summary>
    /// <returns>The all weekend achievement items.</returns>
    public List<DoubleEggAchievementVarDataItem> GetAllWeekendAchievementItems()
    {
        // Each call builds a fresh sorted list; changing that list does not change the stored
        // items.
        return SortAchievementData();
    }

    /// <summary>
    /// Gets the weekend achievement variable data item.
    /// </summary>
    /// <returns>The weekend achievement variable data item.</returns>
    /// <param name="achievementId">Achievement identifier.</param>
    public DoubleEggAchievementVarDataItem GetWeekendAchievementVarDataItem(Int32 achievementId)
    {
        for (int i = 0; i < allWeekendAchievementItems.Count; i++)
        {
            if (achievementId == allWeekendAchievementItems[i].achievementId)
            {
                return allWeekendAchievementItems[i];
            }
        }
        return null;
    }






    //-----------------------------------------------------兑换物品---------------------------------------
    /// <summary>
    /// Gets all weekend exchange items of weekend.
    /// </summary>
    /// <returns>The all weekend exchange items of weekend.</returns>
    public List<DoubleEggActivityVarDataItem> GetAllWeekendExchangeItemsOfWeekend()
    {
        // Returns the stored list itself, so callers that change it change the manager's data.
        return allWeekendExchangeItems;
    }

    /// <summary>
    /// Gets all order weekend exchange items of weekend.
    /// </summary>
    /// <returns>The all order weekend exchange items of weekend.</returns>
    public List<DoubleEggActivityVarDataItem> GetAllOrderWeekendExchangeItemsOfWeekend()
    {
        // Status 1 items come first, then status 0; items with any other status are left out.
        List <DoubleEggActivityVarDataItem> items = new List<DoubleEggActivityVarDataItem>();
        for (int i = 0; i < GetAllWeekendExchangeItemsOfWeekend().Count; i++)
        {
            DoubleEggActivityVarDataItem item = GetAllWeekendExchangeItemsOfWeekend()[i];
            if (item.exChangeSta == 1)
            {
                items.Add(item);
            }
        }

        for (int i = 0; i < GetAllWeekendExchangeItemsOfWeekend().Count; i++)
        {
            DoubleEggActivityVarDataItem item = GetAllWeekendExchangeItemsOfWeekend()[i];
            if (item.exChangeSta == 0)
            {
                items.Add(item);
            }
        }

        return items;
    }

    /// <summary>
    /// Gets the weekend exchange item of exchange identifier.
    /// </summary>
    /// <returns>The weekend exchange item of exchange identifier.</returns>
    /// <param name="exchangeId">Exchange identifier.</param>
    public DoubleEggActivityVarDataItem GetWeekendExchangeItemOfExchangeId(Int32 exchangeId)
    {
        for (int i = 0; i < allWeekendExchangeItems.Count; i++)
        {
            if (exchangeId == allWeekendExchangeItems[i].exChangeId)
            {
                return allWeekendExchangeItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 是否显示活动
    /// </summary>
    /// <returns><c>true</c>, if show activity was ised, <c>false</c> otherwise.</returns>
    public bool IsShowActivity()
    {
        // The activity shows while either the event or its exchange window is active.
        bool isShow = false;

        if (weekendActivityIsAcitve == 1)
        {
            isShow = true;
        }
        else if (weekendExchangeStatus == 1)
        {
            isShow = true;
        }
        else 
        {
            isShow = false;
        }

        UnityEngine.Debug.LogError("isShowisShowisShowisShow========" + isShow);
        return isShow;
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// isCanExchange counts only exchangeStatus 1 as exchangeable.
/// </summary>
public class AllActivityExchangeItem
{
    /// <summary>
    /// The exchange identifier.
    /// </summary>
    public Int32 exchangeId;

    /// <summary>
    /// The exchange prop identifier.
    /// </summary>
    public Int32 exchangePropId;

    /// <summary>
    /// The exchange number.
    /// </summary>
    public Int32 exchangePropNum;

    /// <summary>
    /// The prop identifier.
    /// </summary>
    public Int32 propId;

    /// <summary>
    /// The prop number.
    /// </summary>
    public Int32 propNum;

    /// <summary>
    /// The type of the limit.
    /// </summary>
    public Int32 limitType;

    /// <summary>
    /// The limit number.
    /// </summary>
    public Int32 limitNum;

    /// <summary>
    /// The exchange number.
    /// </summary>
    public Int32 exchangeNum;

    /// <summary>
    /// The exchange status.
    /// </summary>
    public Int32 exchangeStatus;

    /// <summary>
    /// Gets the exchange identifier.
    /// </summary>
    /// <returns>The exchange identifier.</returns>
    public Int32 GetExchangeId()
    {
        return exchangeId;
    }

    /// <summary>
    /// Determines if is can exchange.
    /// </summary>
    /// <returns><c>true</c> if is can exchange; otherwise, <c>false</c>.</returns>
    public Boolean isCanExchange()
    {
        return exchangeStatus == 1;
    }

}

/// <summary>
/// All activity variable item.
/// </summary>
public class AllActivityVarItem 
{
    /// <summary>
    /// The activity identifier.
    /// </summary>
    public Int32 activityId;

    /// <summary>
    /// The type of the activity.
    /// </summary>
    public Int32 activityType;

    /// <summary>
    /// The activity is active.
    /// </summary>
    public Int32 activityIsActive;

    /// <summary>
    /// The score.
    /// </summary>
    public Int32 score;

    /// <summary>
    /// The exchange is active.
    /// </summary>
    public Int32 exchangeIsActive;

    /// <summary>
    /// The start date.
    /// </summary>
    public String startDate = string.Empty;

    /// <summary>
    /// The end date.
    /// </summary>
    public String endDate = string.Empty;

    /// <summary>
    /// The exchange start date.
    /// </summary>
    public String exchangeStartDate = string.Empty;

    /// <summary>
    /// The exchange end date.
    /// </summary>
    public String exchangeEndDate = string.Empty;

    /// <summary>
    /// The score limit.
    /// </summary>
    public Int32 scoreLimit;

    /// <summary>
    /// All exchange items.
    /// </summary>
    public List<AllActivityExchangeItem> allexchangeItems = new List<AllActivityExchangeItem>();

    /// <summary>
    /// Gets the activity identifier.
    /// </summary>
    /// <returns>The activity identifier.</returns>
    public Int32 GetActivityId()
    {
        return activityId;
    }

    /// <summary>
    /// Gets all exchange items.
    /// </summary>
    /// <returns>The all exchange items.</returns>
    public List<AllActivityExchangeItem> GetAllExchangeItems()
    {
        return allexchangeItems;
    }

    //添加每个活动的兑换数据
    public void PutExchangeData(AllActivityExchangeItem item)
    {
        // Unlike the weekend manager, this has no duplicate check, so a repeated exchangeId is
        // stored twice and lookup returns the first match.
        allexchangeItems.Add(item);
    }

    //取得兑换的值

    /// <summary>
    /// Gets the exchange item of key.
    /// </summary>
    /// <returns>The exchange item of key.</returns>
    /// <param name="exchangeId">Exchange identifier.</param>
    public AllActivityExchangeItem GetExchangeItemOfKey(Int32 exchangeId)
    {
        // Linear search that returns the first match, or null when the id is not found.
        for (int i = 0; i < GetAllExchangeItems().Count; i++)
        {
            if (GetAllExchangeItems()[i].exchangeId == exchangeId)
            {
                return GetAllExchangeItems()[i];
            }
        }
        return null;
    }
}

/// <summary>
/// All activity variable system.
/// </summary>
public class AllActivityVarSystem : Singleton<AllActivityVarSystem>
{
    /// <summary>
    /// All activity items.
    /// </summary>
    public List<AllActivityVarItem> allActivityItems = new List<AllActivityVarItem>();

    /// <summary>
    /// Gets all activity variable item.
    /// </summary>
    /// <returns>The all activity variable item.</returns>
    public List<AllActivityVarItem> GetAllActivityVarItem()
    {
        return allActivityItems;
    }

    /// <summary>
    /// Puts all activity data.
    /// </summary>
    /// <param name="item">Item.</param>
    public void PutAllActivityData(AllActivityVarItem item)
    {
        // Items are appended with no id check; GetAllActivityVarItemOfKey returns the earliest
        // item with a given id.
        allActivityItems.Add(item);
    }

    //取得所有的活动[客户端取得的是否正在进行中的活动]

    /// <summary>
    /// Gets all activity variable item of key.
    /// </summary>
    /// <returns>The all activity variable item of key.</returns>
    /// <param name="activityId">Activity identifier.</param>
    public AllActivityVarItem GetAllActivityVarItemOfKey(Int32 activityId)
    {
        for (int i = 0; i < GetAllActivityVarItem().Count; i++)
        {
            if (GetAllActivityVarItem()[i].activityId == activityId)
            {
                return GetAllActivityVarItem()[i];
            }
        }
        return null;
    }

}

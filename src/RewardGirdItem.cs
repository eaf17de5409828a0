/*
 * Holds one reward as a prop id and a count, with helpers to look up its prop entry and to parse a
 * single reward.
 */
using System.Collections.Generic;
using System;

public class RewardGirdItem
{
    public int propId;
    public int propNum;


    public PropDicItem GetPropDicItem()
    {
        // Returns the prop entry for propId, or logs an error and returns null when none exists.
        PropDicItem item = PropDicDataManager.Instance.getPropDicItemOfKey(propId);
        if (item == null)
        {
            Debugger.LogError("当前 没有 这个 PropId ========" + this.propId + " 的物品");
        }
        else 
        {
            return item;
        }
        return null;
    }


    public List<RewardGirdItem> GetAllRewardGirdItems(string rewardStr)
    {
        List<RewardGirdItem> GetAllRewardGirdItems = new List<RewardGirdItem>();
        RewardGirdItem item = new RewardGirdItem();
        // Expects exactly one "id:count" pair; for example, "101:5" gives a single item (101,5).
        // Comma-separated lists are not split here.
        string[] subRewardItem = rewardStr.Split(':');
        item.propId = int.Parse(subRewardItem[0]);
        item.propNum = int.Parse(subRewardItem[1]);
        GetAllRewardGirdItems.Add(item);
        return GetAllRewardGirdItems;
    }
}

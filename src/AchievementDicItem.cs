/*
 * Holds one static achievement entry and turns its reward string into reward items.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementDicItem 
{
    public int achievementId;
    public int achievementType;
    public int requireNum;
    public int activityId;
    public string rewardStr;
    public string achievementDesc;
    public string achievementName;

    public AchievementDicItem()
	{

    }

    /// <summary>
    /// rewardStr is a comma-separated list of id:count pairs; "101:5,102:3" yields two items,
    /// (101,5) and (102,3). Each pair needs a colon and two integers, or int.Parse throws.
    /// </summary>
    public List<RewardGirdItem> GetAllRewardGirdItems()
    {
        List<RewardGirdItem> GetAllRewardGirdItems = new List<RewardGirdItem>();
        string[] rewardGirdItems = this.rewardStr.Split(',');
        for (int i = 0; i < rewardGirdItems.Length; i++)
        {
            RewardGirdItem item = new RewardGirdItem();
            string[] subRewardItem = rewardGirdItems[i].Split(':');
            item.propId = int.Parse(subRewardItem[0]);
            item.propNum = int.Parse(subRewardItem[1]);
            GetAllRewardGirdItems.Add(item);
        }


        return GetAllRewardGirdItems;
    }

}

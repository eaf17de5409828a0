/*
 * Loads achievement definitions from a tab-separated text resource into a cached list, and finds
 * entries in that list by id. GetAllAchievementDicItemData parses the resource on first use and
 * returns the cache after that. PutAchievementItemData and HasHaveAchievementItem keep the ids
 * unique.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementDicDataManger :Singleton<AchievementDicDataManger>
{
    /// <summary>
    /// A non-empty list is what stops re-parsing, so a resource with no data rows is read again on
    /// every call.
    /// </summary>
    public List<AchievementDicItem> allAchievementDicItemLst = new List<AchievementDicItem>();

    public List<AchievementDicItem> GetAllAchievementDicItemData()
    {
        if (allAchievementDicItemLst.Count > 0)
        {
            return allAchievementDicItemLst;
        }
        string path = "CSV/achievement_config";
        TextAsset binAsset = (TextAsset)Resources.Load(path);
        string str = binAsset.text;
        string[] array = str.Split("\n"[0]);
        // Starts at 1 to skip the header row; blank lines and rows with an empty first field are
        // skipped.
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i] == string.Empty)
            {
                continue;
            }
            string[] c = array[i].Split('\t');
            if (c[0] == string.Empty)
            {
                continue;
            }

            AchievementDicItem propItem = new AchievementDicItem();
            // Columns are read by position, e.g. a row "1001\t1\t5\t3\t..." gives id 1001, type 1,
            // requireNum 5, activityId 3.
            propItem.achievementId = int.Parse(c[0]);
            propItem.achievementType = int.Parse(c[1]);
            propItem.requireNum = int.Parse(c[2]);
            propItem.activityId = int.Parse(c[3]);
            propItem.rewardStr = c[4];
            propItem.achievementName = c[5];
            propItem.achievementDesc = c[6];
            
            // A row that repeats an earlier achievementId is dropped, so the first one wins.
            PutAchievementItemData(propItem);
        }
        return allAchievementDicItemLst;
    }

    public  void PutAchievementItemData(AchievementDicItem item)
    {
        if (!HasHaveAchievementItem(item))
        {
            allAchievementDicItemLst.Add(item);
        }
    }

    //通过id查找
    public AchievementDicItem getPropDicItemOfKey(int achievementId)
    {
        AchievementDicItem tItem = new AchievementDicItem();
        for (int i = 0; i < GetAllAchievementDicItemData().Count; i++)
        {
            if (GetAllAchievementDicItemData()[i].achievementId == achievementId)
            {
                return GetAllAchievementDicItemData()[i];
            }
        }

        // Returns null when no loaded entry has this id.
        return null;
    }

    public bool HasHaveAchievementItem(AchievementDicItem item)
    {
        for (int i = 0; i < allAchievementDicItemLst.Count; i++)
        {
            if (allAchievementDicItemLst[i].achievementId == item.achievementId)
            {
                return true;
            }
        }
        return false;
    }
}

/*
 * Holds the reward rows of one box type, offers lookup by row id and adds a row only when its id
 * is not yet present.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxEggActivityDicSystem
{
    /// <summary>
    /// 宝箱类型
    /// </summary>
    public int boxType;

    /// <summary>
    /// Rows in CSV order; PueItemData refuses ids already listed, keeping the first row seen.
    /// </summary>
    public List<BoxEggActivityDicItem> allBoxLst = new List<BoxEggActivityDicItem>();

    /// <summary>
    /// 通过宝箱的id类型 获取宝箱物体的类
    /// </summary>
    /// <returns></returns>
    public BoxEggActivityDicItem GetBoxEggActivityDicItemOfId(int id)
    {
        // Linear scan; returns the first match, or null when the id is absent.
        for (int i = 0; i < allBoxLst.Count; i++)
        {
            if (allBoxLst[i].id == id)
            {
                return allBoxLst[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 放置所有的宝箱物体类
    /// </summary>
    /// <param name="item"></param>
    public void PueItemData(BoxEggActivityDicItem item)
    {
        if (!HasHaveBoxEggActivityItem(item))
        {
            allBoxLst.Add(item);
        }
    }
    /// <summary>
    /// 判断是否已经存在 相应的
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool HasHaveBoxEggActivityItem(BoxEggActivityDicItem item)
    {
        // Compares ids only, so a different object with the same id counts as present.
        for (int i = 0; i < allBoxLst.Count; i++)
        {
            if (item.id == allBoxLst[i].id)
            {
                return true;
            }
        }
        return false;
    }
}

/*
 * Loads and caches the per-box limit table from the tab-separated resource CSV/box_limit_config
 * and looks rows up by boxId. GetBoxLimitDicItemOfBoxId goes through GetAllListBoxLimitDicItem, so
 * the first lookup loads the file by itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxLimitDicManager : Singleton<BoxLimitDicManager>
{
    public List<BoxLimitDicItem> allBoxLimitDicItems = new List<BoxLimitDicItem>();

    public List<BoxLimitDicItem> GetAllListBoxLimitDicItem()
    {
        // An empty cache triggers loading; a file with no data rows is therefore read again on
        // each call.
        if (allBoxLimitDicItems.Count <=0)
        {
            string path_temp = "CSV/box_limit_config";
            TextAsset csvText_temp = (TextAsset)Resources.Load(path_temp);
            string[] lines = csvText_temp.text.Split('\n');

            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i] == string.Empty)
                {
                    continue;
                }
                string[] words = lines[i].Split('\t');
                if (words[0] == string.Empty)
                {
                    continue;
                }
                BoxLimitDicItem item = new BoxLimitDicItem();
                // Column map: 0 boxId, 4 adcLimitNum, 6 costEggNums, 7 boxName, 8 boxTitle, 9
                // diamondNum, 10 coinEggNum; a non-numeric value in a parsed column throws
                // FormatException.
                item.boxId = int.Parse(words[0]);
                item.boxName = words[7];
                item.boxTitle = words[8];
                item.adcLimitNum = int.Parse(words[4]);
                item.diamondNum = int.Parse(words[9]);
                item.coinEggNum = int.Parse(words[10]);
                item.costEggNums = int.Parse(words[6]);
                PutItemData(item);
            }
        }
        return allBoxLimitDicItems;
    }


    public void PutItemData(BoxLimitDicItem item)
    {
        // A later row with a boxId already stored is dropped, so the first row for each box wins.
        if (!HasHaveBoxLimitDicItem(item))
        {
            allBoxLimitDicItems.Add(item);
        }
    }
    /// <summary>
    /// 判断是否已经存在
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool HasHaveBoxLimitDicItem(BoxLimitDicItem item)
    {
        for (int i = 0; i < allBoxLimitDicItems.Count; i++)
        {
            if (item.boxId == allBoxLimitDicItems[i].boxId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 依据id 获取 对应宝箱的控制类
    /// </summary>
    /// <param name="boxId"></param>
    /// <returns></returns>
    public BoxLimitDicItem GetBoxLimitDicItemOfBoxId(int boxId)
    {
        // Each pass calls GetAllListBoxLimitDicItem, which returns the cached list once it is
        // loaded; the result is null when no row has the boxId.
        for (int i = 0; i < GetAllListBoxLimitDicItem().Count; i++)
        {

            if (boxId == GetAllListBoxLimitDicItem()[i].boxId)
            {
                return GetAllListBoxLimitDicItem()[i];
            }
        }
        return null;
    }

}

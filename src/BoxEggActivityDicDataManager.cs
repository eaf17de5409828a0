/*
 * Builds the static box reward table from the tab-separated resource CSV/box_config the first time
 * it is requested, grouping rows into one BoxEggActivityDicSystem per box type taken from column
 * 4. GetAllActivityEggSystems does the loading and fills the list through
 * GetBoxEggActivityDicSystemOfBoxType and PutItemData. The other lookups only search what is
 * already loaded, so that call must come first. Duplicates are kept out by box type here and by
 * item id inside each system.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxEggActivityDicDataManager : Singleton<BoxEggActivityDicDataManager>
{
    /// <summary>
    /// Loaded cache; a non-empty list is taken as fully loaded, so a table with no data rows is
    /// re-read on every call.
    /// </summary>
    public List<BoxEggActivityDicSystem> allActivityEggSystems = new List<BoxEggActivityDicSystem>();

    public List<BoxEggActivityDicSystem> GetAllActivityEggSystems()
    {

        if (allActivityEggSystems.Count <=0)
        {
            string path_temp = "CSV/box_config";
            TextAsset csvText_temp = (TextAsset)Resources.Load(path_temp);
            string[] lines = csvText_temp.text.Split('\n');

            // Starts at 1 to skip the header row; blank lines and rows with an empty first column
            // are skipped.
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
                // Column 4 decides the group: rows 101 and 102 that both carry 2 there end up in
                // the same system with boxType 2, created the first time 2 is seen.
                int priority = int.Parse(words[4]);
                BoxEggActivityDicSystem boxEggSystem = GetBoxEggActivityDicSystemOfBoxType(priority);
                if (boxEggSystem == null)
                {
                    boxEggSystem = new BoxEggActivityDicSystem();
                    boxEggSystem.boxType = priority;
                    PutItemData(boxEggSystem);
                }
                BoxEggActivityDicItem tempActivityDicItem = new BoxEggActivityDicItem();
                tempActivityDicItem.id = int.Parse(words[0]);
                tempActivityDicItem.propId = int.Parse(words[1]);
                tempActivityDicItem.propNum = int.Parse(words[2]);
                // Columns 0 to 2 give id, propId and propNum; a repeated id within the same box
                // type is dropped.
                boxEggSystem.PueItemData(tempActivityDicItem);
            }
        }
        return allActivityEggSystems;
    }

    /// <summary>
    /// 通过 箱子的类型 获取宝箱物体的类
    /// </summary>
    /// <returns></returns>
    public BoxEggActivityDicSystem GetBoxEggActivityDicSystemOfBoxType(int boxType)
    {
        for (int i = 0; i < allActivityEggSystems.Count; i++)
        {
            if (boxType == allActivityEggSystems[i].boxType)
            {
                return allActivityEggSystems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 将该箱子物体的类  不存在时放置
    /// </summary>
    /// <param name="sys"></param>
    public void PutItemData(BoxEggActivityDicSystem sys)
    {
        if (!HasHaveCurActivityEggTypeSystem(sys))
        {
            allActivityEggSystems.Add(sys);
        }
    }

    /// <summary>
    /// 判断改箱子此时 是否已经存在
    /// </summary>
    /// <param name="system"></param>
    /// <returns></returns>
    public bool HasHaveCurActivityEggTypeSystem(BoxEggActivityDicSystem system)
    {
        for (int i = 0; i < allActivityEggSystems.Count; i++)
        {
            if (system.boxType == allActivityEggSystems[i].boxType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 列表里 藏了多少个类
    /// </summary>
    /// <returns></returns>
    public int GetBoxTypeNums()
    {
        return allActivityEggSystems.Count;
    }
}

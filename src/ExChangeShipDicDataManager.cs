/*
 * Loads the exchange definitions once from the tab-separated resource CSV/integral_config, keeps
 * them in a list unique by itemId, and serves lookups and display text by id.
 * GetExChangeDicItemOfId triggers the load through GetAllExChangeDicItems, and
 * getExchangeEventContent builds on that lookup.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class ExChangeShipDicDataManager : Singleton<ExChangeShipDicDataManager>
{

    public List<ExChangeShipDicItem> allExChangeDicItems = new List<ExChangeShipDicItem>();
	
	//ID	       exchangePropId	exchangePropNum	propId	 propNum	limit_type	limit_num	activity_type	origen_price	event_content
    public List<ExChangeShipDicItem> GetAllExChangeDicItems()
    {
        // A non-empty list counts as loaded; a file with no data rows is read again on later
        // calls.
        if (allExChangeDicItems.Count > 0)
        {
            return allExChangeDicItems;
        }
        string path_temp = "CSV/integral_config";
        TextAsset csvText_temp = (TextAsset)Resources.Load(path_temp);
        string[] lines = csvText_temp.text.Split('\n');

        // Index 1 skips the header row listed above; blank lines and rows with an empty first
        // column are skipped.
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
            var item = new ExChangeShipDicItem();
            // Columns 0 to 7 are parsed as integers in header order and column 9 becomes
            // eventContent; a non-numeric cell throws FormatException.
            item.itemId = int.Parse(words[0]);
            item.exchangePropId = int.Parse(words[1]);
            item.exchangePropNum = int.Parse(words[2]);
            item.propId = int.Parse(words[3]);
            item.propNum = int.Parse(words[4]);
            item.limitType = int.Parse(words[5]);
            item.limitNum = int.Parse(words[6]);
            item.activityType = int.Parse(words[7]);
            item.eventContent = words[9];
           
            PutExChangeDicData(item);
        }
        return allExChangeDicItems;
    }

    public void PutExChangeDicData(ExChangeShipDicItem item)
    {
        // The first row for an itemId wins; later duplicates are dropped.
        if (!HasHaveExChangeItem(item))
        {
            allExChangeDicItems.Add(item);
        }
    }
    /// <summary>
    /// 判断是否已经存在
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool HasHaveExChangeItem(ExChangeShipDicItem item)
    {
        for (int i = 0; i < allExChangeDicItems.Count; i++)
        {
            if (item.itemId == allExChangeDicItems[i].itemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 通过兑换表的id 获取兑换表对应兑换项的类
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ExChangeShipDicItem GetExChangeDicItemOfId(int id)
    {
		
        // The loop condition loads the table on first use, so the direct field indexing below
        // reads a filled list.
        for (int i = 0; i < GetAllExChangeDicItems().Count; i++)
        {
            if (allExChangeDicItems[i].itemId == id)
            {
                return allExChangeDicItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 依据兑换表的id获取 对应的兑换项的描述内容
    /// </summary>
    /// <returns></returns>
    public string getExchangeEventContent(int id)
    {
        ExChangeShipDicItem item = GetExChangeDicItemOfId(id);
        if (item ==null )
        {
                // A missing id yields a fallback string with the id appended, e.g. 7 gives
                // 未知的兑换项7; otherwise the item's own text of id, content and propNum is returned.
                return "未知的兑换项"+id;
        }
        return item.getEventContent();
    }
}

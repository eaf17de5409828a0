/*
 * Keeps the active box activities and answers questions about them: which boxes to show, whether
 * box 1 can still be opened by ad or coins, and whether the box 2 activity is on. Entries arrive
 * through PutItemData, which admits only isActive == 1 items and one item per boxId. Lookups by
 * boxId therefore return at most that single entry.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class BoxEggActivityVarSystem : Singleton<BoxEggActivityVarSystem>
{
    /// <summary>
    /// 进入 宝箱活动时  将请求 宝箱活动 存入该列表中  判断那些开启 那些是关闭 的
    /// </summary>
    public List<BoxEggActivityVarItem> allBoxVarItems = new List<BoxEggActivityVarItem>();
	
	/// <summary>
    /// 宝箱活动是否开启
    /// </summary>
    public int boxIsActive;

    /// <summary>
    /// 获取 所有宝箱里包含的 宝箱类
    /// </summary>
    /// <returns></returns>
    public List<BoxEggActivityVarItem> GetAllBoxVarItems()
    {
        // The result holds box 1's entry first, null when box 1 is not stored, followed by at most
        // one other entry: the first stored one whose boxId is not 1. Example: stored boxIds [2,
        // 1, 3] give [box 1, box 2].
        var boxItem = new List<BoxEggActivityVarItem>();
        //先将 切换界面的宝箱类 放置在第一位
        BoxEggActivityVarItem item = GetBoxEggActivityVarItemOfBoxId(1);//检查滑动切换界面显示时的 宝箱类

        boxItem.Add(item);

        for (int i = 0; i < allBoxVarItems.Count; i++) //防止 切换界面的宝箱 被放置了多次
        {
            if (allBoxVarItems[i].boxId != 1)
            {
                boxItem.Add(allBoxVarItems[i]);
                break;
            }
        }
        return boxItem;
    }
    /// <summary>
    /// 宝箱的个数
    /// </summary>
    /// <returns></returns>
    public int Size()
    {
        return allBoxVarItems.Count;
    }
    /// <summary>
    /// 放置宝箱类
    /// </summary>
    /// <param name="varItem"></param>
    public void PutItemData(BoxEggActivityVarItem varItem)
    {
        // Inactive items and repeats of a boxId are ignored, so the first active item for a box
        // stays even if a later one differs.
        if (!HasHaveBoxEggActivityVarItem(varItem) && varItem.isActive == 1)
        {
            allBoxVarItems.Add(varItem);
        }
    }
    /// <summary>
    /// 广告次数判断
    /// </summary>
    public bool HasAdvAndCoinNums()
    {
        if (this.GetBoxEggActivityVarItemOfBoxId(1) == null)
        {
            return false;
        }
        // Ad uses above zero are enough on their own; otherwise box 1 needs coinNum above zero and
        // a coin balance of at least the limit table's coinEggNum, e.g. 300 coins against a
        // coinEggNum of 200 passes.
        if (this.GetBoxEggActivityVarItemOfBoxId(1).advNum > 0)
            return true;

        if (this.GetBoxEggActivityVarItemOfBoxId(1).coinNum > 0 && UserDataManager.Instance.CoinNum >= 
                this.GetBoxEggActivityVarItemOfBoxId(1).GetBoxLimitDicItem().coinEggNum)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    ///  依据 宝箱的 箱子的类型	判断 是否已经 存在
    /// </summary>
    public bool HasHaveBoxEggActivityVarItem(BoxEggActivityVarItem varItm)
    {
        for (int i = 0; i < allBoxVarItems.Count; i++)
        {
            if (varItm.boxId == allBoxVarItems[i].boxId)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 依据宝箱的id 主类型 动态表中为boxId类型
    /// </summary>
    public BoxEggActivityVarItem GetBoxEggActivityVarItemOfBoxId(int boxId)
    {
        for (int i = 0; i < allBoxVarItems.Count; i++)
        {
            if (boxId == allBoxVarItems[i].boxId)
            {
                return allBoxVarItems[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 双蛋活动是否开启
    /// </summary>
	public bool IsDoubleEggOpen()
	{
        bool isShow = false;

        foreach (BoxEggActivityVarItem item in this.allBoxVarItems)
        {
            // Items added through PutItemData are already active; the isActive test repeats that
            // check for entries placed in the list directly.
            if (item.boxId == 2 && item.isActive == 1)
            {
                isShow = true;
                break;
            }
        }
        
        return isShow;
	}
}

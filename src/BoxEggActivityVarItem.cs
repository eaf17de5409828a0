/*
 * Runtime state of one box activity, with a lookup of its static limit row by boxId.
 */
using UnityEngine;

public class BoxEggActivityVarItem
{
    public int isActive;

    public int boxId;

    public string startDate;
    public string endDate;

    public int coinNum;
    public int advNum;
    public int cost;

    public BoxLimitDicItem GetBoxLimitDicItem()
    {
        return BoxLimitDicManager.Instance.GetBoxLimitDicItemOfBoxId(boxId);
    }
}

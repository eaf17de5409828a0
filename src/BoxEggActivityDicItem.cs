/*
 * One reward row of a box: row id, prop id and amount.
 */
using UnityEngine;

public class BoxEggActivityDicItem
{
    
    public int id;
    
    public int propId;

    public int propNum;
}

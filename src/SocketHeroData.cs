using UnityEngine;

/// <summary>
/// A hero in a battle frame: its entity, its player, name and skin, its hp, where it stands
/// (point.y is the world z) and its kill counts (fightNum this life, topFightNum the best streak).
/// </summary>
public class SocketHeroData
{
    public long entityId;
    public int userId;
    public string nickName;
    public int skinId;
    public int hp;
    public Vector2 point;
    public int fightNum;
    public int topFightNum;
}

/*
 * Per-arena and per-skin user records with their arena list holder; all three inherit Serialize,
 * so encode writes every public int field and the nested list array as JSON.
 */
using UnityEngine;

public class ServerUserArenaItemData : Serialize
{
    public int arenaId = 0;
    public int unlock = 0;
    public int maxonlineScore = 0;
    public int maxofflineScore = 0;
    public int killonline = 0;
    public int killoffline = 0;
	public int killonlineover = 0;
	public int killofflineover = 0;
    public int maxHPonline = 0;
    public int maxHPoffline = 0;
    public int gameNumber = 0;
}
public class ServerUserArenaData : Serialize
{
    public int highFirstUnlock = 0;
    public ServerUserArenaItemData[] list;
}

public class SkinData : Serialize
{
    public int id = 0;
    public int unlock = 0;
}

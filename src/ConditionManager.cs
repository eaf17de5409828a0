using System.Collections.Generic;

/// <summary>
/// The heroes' configuration, and the conditions that unlock the arenas. The unlock conditions are
/// the ones the lobby shows under a locked arena: the snow arena needs a best score of
/// GameConfigs.ArenaHeighScore, the hot arena 200 kills in the snow arena and the dark arena 300
/// kills in the hot arena, online and offline together.
/// </summary>
public class ConditionManager : Singleton<ConditionManager>
{
    /// <summary>
    /// Enemies the player beat in the last online match.
    /// </summary>
    public int onLineBeatNum;

    /// <summary>
    /// Enemies ranked above the player that the player beat in the last online match.
    /// </summary>
    public int onLineAboveMeBeatNum;

    public List<SkinItemConfig> getSkinConfigItem()
    {
        return LoadSkill.getSkinConfigList();
    }

    public SkinItemConfig getSkinItemConfig(int id)
    {
        return LoadSkill.getSkinItemConfigOfKey(id);
    }

    public bool checkUnlockTheArena(EArenaType type)
    {
        switch (type)
        {
            case EArenaType.eHeigh:
                return Singleton<UserDataManager>.Instance.getBestScore() >= GameConfigs.ArenaHeighScore;
            case EArenaType.eHot:
                return getKills(EArenaType.eHeigh) >= 200;
            case EArenaType.eDark:
                return getKills(EArenaType.eHot) >= 300;
            default:
                return true;
        }
    }

    private int getKills(EArenaType type)
    {
        UserArenaOne arena = Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)type];
        return arena.killoffline + arena.killonline;
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heroes of an online match as the server's frames list them: the local hero and every other
/// player's hero (an EnemyMove under GameValues.AIObjects, keyed by entity id). A hero the frame no
/// longer lists has left or died and is removed.
/// </summary>
public class EnemyManager : Singleton<EnemyManager>
{
    public Dictionary<long, EnemyMove> enemyDic = new Dictionary<long, EnemyMove>();

    /// <summary>
    /// Set while the skill slot machine is open.
    /// </summary>
    public bool isShowingMachine;

    /// <summary>
    /// Spawns the local hero at its server position.
    /// </summary>
    public GameObject createPlayer(SocketHeroData data)
    {
        GameObject player = Singleton<GameValues>.Instance.createPlayer(false);
        player.transform.position = new Vector3(data.point.x, 1, data.point.y);
        PlayerEvent e = player.GetComponent<PlayerEvent>();
        if (e != null)
        {
            e.setHP(data.hp);
        }
        return player;
    }

    /// <summary>
    /// Builds the other players' heroes at the start of a match; the local hero starts it at level 1,
    /// and a 5v5 match's start time is kept so a player who leaves can come back while it runs.
    /// </summary>
    public void createHttpEnemys(Dictionary<long, SocketHeroData> heros)
    {
        Clear();
        Singleton<LevelManager>.Instance.reset();
        if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited)
        {
            Singleton<NativeDataManager>.Instance.set5V5StartGameTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }
        onEnemyUpdate(heros);
    }

    public void onPlayerUpdate(SocketHeroData data)
    {
        GameObject player = Singleton<GameValues>.Instance.player;
        PlayerEvent e = player == null ? null : player.GetComponent<PlayerEvent>();
        if (e != null)
        {
            e.setHP(data.hp);
        }
    }

    public void onEnemyUpdate(Dictionary<long, SocketHeroData> heros)
    {
        foreach (KeyValuePair<long, SocketHeroData> kv in heros)
        {
            SocketHeroData data = kv.Value;
            if (data.userId == Singleton<TempNetData>.Instance.userId)
            {
                continue;
            }
            EnemyMove enemy;
            if (!enemyDic.TryGetValue(kv.Key, out enemy) || enemy == null)
            {
                enemy = createEnemy(kv.Key, data);
            }
            enemy.setTarget(new Vector3(data.point.x, 1, data.point.y));
            PlayerEvent e = enemy.GetComponent<PlayerEvent>();
            if (e != null)
            {
                e.setHP(data.hp);
            }
        }
        List<long> gone = new List<long>();
        foreach (long entityId in enemyDic.Keys)
        {
            if (!heros.ContainsKey(entityId))
            {
                gone.Add(entityId);
            }
        }
        foreach (long entityId in gone)
        {
            removeEnemy(entityId);
        }
    }

    private EnemyMove createEnemy(long entityId, SocketHeroData data)
    {
        GameObject obj = Singleton<ObjectPool>.Instance.GetObjectByName("player/player0");
        obj.transform.parent = Singleton<GameValues>.Instance.AIObjects.transform;
        PlayerEvent e = obj.GetComponent<PlayerEvent>();
        if (e != null)
        {
            e.initBody();
            e.skinId = data.skinId;
            e.checkOfEmagLogic();
            e.setName(data.nickName);
        }
        else
        {
            obj.name = data.nickName;
        }
        EnemyMove enemy = obj.AddComponent<EnemyMove>();
        enemy.entityId = entityId;
        enemyDic[entityId] = enemy;
        return enemy;
    }

    private void removeEnemy(long entityId)
    {
        EnemyMove enemy = enemyDic[entityId];
        if (enemy != null)
        {
            Destroy(enemy.gameObject);
        }
        enemyDic.Remove(entityId);
    }

    /// <summary>
    /// The local hero has died (the server no longer lists it, or offline its HP ran out): it is
    /// removed once (offline as it stood, so a revive can restore it), and the mode's way on is
    /// started: the death countdown in timed, 5v5 and ranked matches, the end of the match in
    /// battle royale and the online classic arena (its score kept first), and the revive panel
    /// elsewhere (the diamond revive's second panel when the server revives by diamonds).
    /// </summary>
    public void playPlayerDead()
    {
        GameValues values = Singleton<GameValues>.Instance;
        GameObject player = values.player;
        if (player == null)
        {
            return;
        }
        TempNetData data = Singleton<TempNetData>.Instance;
        if (!values.OnNet)
        {
            data.m_offLinePlayerPos = player.transform.position;
            data.m_nOffLineScore = Singleton<LevelManager>.Instance.totalCount;
            data.m_fPlayerScale = player.transform.localScale.x;
        }
        Destroy(player);
        values.player = null;
        Singleton<SkillManager>.Instance.clear();
        UITimeController timer = GameLogic.UITimeController;
        switch (GameLogic.ModeManager.getModeType())
        {
            case EModeType.e5V5Limited:
            case EModeType.eQualifying:
                if (timer != null) timer.start5V5DeadTime();
                break;
            case EModeType.eOneLimited:
            case EModeType.eTeamLimited:
                if (timer != null) timer.startDeadTime();
                break;
            case EModeType.eBattleRoyale:
                GameConfigs.GameOver(GameConfigs.GameOverType.GameOver_BattleRoyale);
                break;
            case EModeType.eOneUnlimited:
            case EModeType.eOneUnlimitedAddition:
                if (values.OnNet)
                {
                    saveOnlineScore(data.score * Singleton<AgeManager>.Instance.onNetTimes * Singleton<AgeManager>.Instance.getArenaTimes());
                    GameConfigs.GameOver(GameConfigs.GameOverType.GameOver);
                    break;
                }
                goto default;
            default:
                data.ShowRevivePanelTimes++;
                UIManager.CreateUI(data.battleReviveType == 2 ? UIType.UI_RelivePanel2 : UIType.UI_RelivePanel);
                break;
        }
    }

    /// <summary>
    /// The final score of an online match, kept as the match's, the day's and the arena's best.
    /// </summary>
    private void saveOnlineScore(int score)
    {
        UserDataManager user = Singleton<UserDataManager>.Instance;
        user.setFinalScore(score);
        user.setBestScore(score);
        user.setBattleBestScore(score);
        UserArenaOne arena = user.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType];
        if (arena.maxonlineScore < score)
        {
            arena.maxonlineScore = score;
            user.SaveArenaData();
        }
    }

    public bool getPlayerIsDead()
    {
        return Singleton<GameValues>.Instance.player == null;
    }

    /// <summary>
    /// The slot machine opens for a living hero with a skill point while it is not already open.
    /// </summary>
    public bool getIsShowSlotMachine()
    {
        return !getPlayerIsDead() && !isShowingMachine && Singleton<LevelManager>.Instance.skillPoint > 0;
    }

    public void Clear()
    {
        foreach (EnemyMove enemy in enemyDic.Values)
        {
            if (enemy != null)
            {
                Destroy(enemy.gameObject);
            }
        }
        enemyDic.Clear();
    }
}

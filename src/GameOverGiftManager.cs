using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The chest offered at the end of a match: whether it is offered, the day's coin limit it is
/// bounded by, and the box the results screens show.
/// </summary>
public class GameOverGiftManager : Singleton<GameOverGiftManager>
{
    /// <summary>
    /// The opened box's reward (1 coins, 2 diamonds) with the new totals; the results screen that
    /// shows it clears it.
    /// </summary>
    public GiftBoxData mGiftBoxData;

    /// <summary>
    /// Set when the box came out as the lucky one; the chest screen styles itself for it once.
    /// </summary>
    public bool isRandomProbability;

    /// <summary>
    /// The chest is offered while the day's chest openings are not used up.
    /// </summary>
    public bool ifShowGiftBox()
    {
        return Singleton<NativeDataManager>.Instance.GetGiftBoxCountsDay() > 0;
    }

    /// <summary>
    /// Asks the server for the day's coin limit, stores it in BattleManager (RewardMax,
    /// TodayTotalReward, OverLimit) and answers whether it is reached; with no answer, not reached.
    /// </summary>
    public void requestIfOverLimit(Action<bool> callback)
    {
        JsonObject json = new JsonObject();
        json.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_GameOverLimit, json, string.Empty, new NetManager.EventHandler(delegate(NetData netData)
        {
            bool isOverLimit = false;
            if (netData._isSuccess)
            {
                GameOverLimitData content = JsonMapper.ToObject<GameOverLimitData>(netData._data);
                if (content.code == 0 && content.data != null)
                {
                    Singleton<BattleManager>.Instance.RewardMax = content.data.coinLimit;
                    Singleton<BattleManager>.Instance.TodayTotalReward = content.data.coinDayNum;
                    Singleton<BattleManager>.Instance.OverLimit = content.data.upperLimit;
                    isOverLimit = content.data.upperLimit;
                }
            }
            callback(isOverLimit);
        }));
    }

    /// <summary>
    /// Whether the player made the most kills of both 5v5 teams (at least one).
    /// </summary>
    public bool is5V5Mvp()
    {
        List<ScoreData> all = new List<ScoreData>(Singleton<NetDataCache>.Instance.getRank5V5RedList());
        all.AddRange(Singleton<NetDataCache>.Instance.getRank5V5BlueList());
        ScoreData top = null;
        foreach (ScoreData data in all)
        {
            if (top == null || data.killed > top.killed)
            {
                top = data;
            }
        }
        return top != null && top.killed > 0 && top.eid == Singleton<BattleManager>.Instance.getEntityIdRecord();
    }
}

/*
 * Keeps state for one qualifying session in a singleton shared by the UI: team, room, match
 * timers, and the countdown to opening that QualifyingEnterComponent lowers each second. A saved
 * JSON string is cached in memory in front of PlayerPrefs. Rank thresholds and season rewards are
 * parsed from JSON. ParseQualifyingRankData must run before GetSegment or GetScoreRate, which read
 * StaticRankData without a null check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 排位赛局内的数据管理
/// </summary>
public class QualifyingDataManager : Singleton<QualifyingDataManager>
{
    /// <summary>
    /// 是否收到过网络请求
    /// </summary>
    public bool IsReceiveNet = false;

    /// <summary>
    /// In-memory copy of the saved JSON, null or empty until GetSaveData or SaveData fills it.
    /// </summary>
    private string _cacheData;

    /// <summary>
    /// 队伍的ID
    /// </summary>
    public string TeamId { get; set; }

    /// <summary>
    /// 是否赛季结算
    /// </summary>
    public bool IsSeasonReward = false;

    /// <summary>
    /// 死亡存储的积分在结算时使用
    /// </summary>
    public int WinKilledNumber;

    /// <summary>
    /// 开启倒计时
    /// </summary>
    public long OpenTime;

    /// <summary>
    /// 房间ID
    /// </summary>
    public int RoomId = 0;
    /// <summary>
    /// 队长开始匹配Time
    /// </summary>
    public long StartMatchTime = 0;
    /// <summary>
    /// 队伍人数
    /// </summary>
    public int QualifyingUserCount = 0;
    /// <summary>
    /// 队长开始匹配到建立房间+入场210+连接Battle服SocketTimeOut30
    /// </summary>
    public int CountDownTime;

    /// <summary>
    /// 客户端当前的自动匹配阶段
    /// </summary>
    public Qualifying.QualifyingClientStatus CurClientStatus;

    public void Reset()
    {

    }

    public void SaveData(string json)
    {
        // Compares with the cache filled by GetSaveData and updates it after a save.
        if (_cacheData != json)
        {
            PlayerPrefs.SetString("QUALIFYING_SAVE_DATA_KEY", json);
            _cacheData = json;
        }
    }

    public string GetSaveData()
    {
        // An empty cached value is read from PlayerPrefs again on each call, so an empty save
        // never stays cached.
        if (string.IsNullOrEmpty(_cacheData))
        {
            _cacheData = PlayerPrefs.GetString("QUALIFYING_SAVE_DATA_KEY");
        }
        return _cacheData;
    }

    /// <summary>
    /// 静态段位数据
    /// </summary>
    public List<List<int>> StaticRankData { get; private set; }

    /// <summary>
    /// 静态奖励信息
    /// </summary>
    public List<Qualifying.QualifyingRewardInfo> StaticRewardInfo { get; private set; }

    /// <summary>
    /// 解析段位数据
    /// </summary>
    /// <param name="jsonStr"></param>
    public void ParseQualifyingRankData(string jsonStr)
    {
        // Null or empty input keeps any earlier data.
        if (string.IsNullOrEmpty(jsonStr))
        {
            return;
        }

        StaticRankData = JsonMapper.ToObject<List<List<int>>>(jsonStr);
        // Each inner list holds the start scores of one segment's sections. This loop appends the
        // next segment's first start as an upper bound, and Int32.MaxValue for the last segment,
        // so [[0,100,200],[300,400]] becomes [[0,100,200,300],[300,400,MaxValue]]. Every inner
        // list after the first must be non-empty.
        for (int i = 0; i < StaticRankData.Count; i++)
        {
            var sectionData = StaticRankData[i];
            if (i == StaticRankData.Count - 1)
            {
                sectionData.Add(Int32.MaxValue);
            }
            else
            {
                sectionData.Add(StaticRankData[i + 1][0]);
            }
        }
    }

    /// <summary>
    /// 赛季奖励
    /// </summary>
    /// <param name="jsonStr"></param>
    public void ParseQualifyingRewardData(string jsonStr)
    {
        // Entries accumulate across calls, since the list is created once and never cleared.
        // minScore is not read, so all segments' rewards are flattened into one list.
        if (StaticRewardInfo == null)
        {
            StaticRewardInfo = new List<Qualifying.QualifyingRewardInfo>();
        }
        List<Qualifying.QualifyingRewardJson> rewards = JsonMapper.ToObject<List<Qualifying.QualifyingRewardJson>>(jsonStr);
        for (int i = 0; i < rewards.Count; i++)
        {
            var rewad = rewards[i];
            var rewardInfoes = rewad.rewards;
            for (int j = 0; j < rewardInfoes.Count; j++)
            {
                var rewardInfo = rewardInfoes[j];
                Qualifying.RewardType type = (Qualifying.RewardType)(int.Parse(rewardInfo.type));
                int number = 0;
                var skinIds = new List<int>();
                switch (type)
                {
                    case Qualifying.RewardType.NONE:
                        break;
                    case Qualifying.RewardType.COIN:
                        number = int.Parse(rewardInfo.coinNum);
                        break;
                    case Qualifying.RewardType.DIAMOND:
                        number = int.Parse(rewardInfo.diamondNum);
                        break;
                    case Qualifying.RewardType.SKIN:

                        // A value of "2021|1029" yields ids 2021 and 1029.
                        string[] datas = rewardInfo.skinIds.Split('|');
                        for (int index = 0; index < datas.Length; index++)
                        {
                            skinIds.Add(int.Parse(datas[index]));
                        }

                        break;
                    default:
                        break;
                }

                StaticRewardInfo.Add(new Qualifying.QualifyingRewardInfo(type, number, skinIds));
            }

        }
    }

    /// <summary>
    /// 获取玩家积分对应的段位数据
    /// </summary>
    /// <param name="score">积分</param>
    /// <returns></returns>
    public Qualifying.QualifyingRankData GetSegment(int score)
    {
        int segment = 0;
        int section = 0;
        int index = 0;
        // Finds the section whose range [start, next start) holds the score. With [0,100,200,300]
        // as segment 1 and a score of 150, j is 1, giving segment 1, section 2 and index 4 - 2 =
        // 2; index counts sections down from the top. A score below every start keeps all three at
        // 0.
        for (int i = 0; i < StaticRankData.Count; i++)
        {
            var sectionData = StaticRankData[i];
            for (int j = 0; j < sectionData.Count - 1; j++)
            {
                if (score >= sectionData[j] && score < sectionData[j + 1])
                {
                    segment = i + 1;
                    section = j + 1;
                    index = sectionData.Count - section;
                    break;
                }
            }
        }
        return new Qualifying.QualifyingRankData(segment, section, score, index);
    }

    /// <summary>
    /// 获取小段位的进度
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public float GetScoreRate(Qualifying.QualifyingRankData data)
    {
        // Requires a segment of 1 or more, since the value minus 1 indexes StaticRankData.
        var sectionData = StaticRankData[((int)data.segment - 1)];

        float rate = 0;
        if (data.segment == Qualifying.Segment.LEGEND && data.section == sectionData.Count - 1)
        {
            //传奇以后无进度条
        }
        else
        {
            // Gives the share of the way through the section: a score of 150 in [100, 200) gives
            // 0.5. The result is then clamped to 0..1.
            rate = (data.scroe - sectionData[data.section - 1]) / (float)(sectionData[data.section] - sectionData[data.section - 1]);
        }

        if (rate > 1)
        {
            rate = 1;
        }
        if (rate < 0)
        {
            rate = 0;
        }
        return rate;
    }
}

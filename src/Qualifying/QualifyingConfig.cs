/*
 * Holds the qualifying data types and static lookup helpers. QualifyingRankData and
 * QualifyingRewardInfo are the parsed forms that QualifyingDataManager produces.
 * QualifyingRewardJson and QualifyingRewardInfoJson mirror the raw reward JSON, with every reward
 * value as a string. QualifyingConfig maps a Segment to its icon name, progress bar color and
 * localization key, and keeps mutable static match settings.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Qualifying
{
    /// <summary>
    /// 段位数据
    /// </summary>
    public struct QualifyingRankData
    {
        /// <summary>
        /// 当前段位
        /// </summary>
        public Segment segment;
        /// <summary>
        /// 小段位
        /// </summary>
        public int section;
        /// <summary>
        /// 分数
        /// </summary>
        public int scroe;
        /// <summary>
        /// 小段位序号
        /// </summary>
        public int index;

        public QualifyingRankData(int segment, int section, int scroe, int index)
        {
            // The int is cast straight to Segment with no range check.
            this.segment = (Segment)segment;
            this.section = section;
            this.scroe = scroe;
            this.index = index;
        }
    }

    public struct QualifyingRewardInfo
    {
        /// <summary>
        /// 奖励类型
        /// </summary>
        public RewardType type;

        /// <summary>
        /// 奖励的个数
        /// </summary>
        public int number;

        /// <summary>
        /// 皮肤时皮肤列表
        /// </summary>
        public List<int> skinIds;

        public QualifyingRewardInfo(RewardType type,int number, List<int> skinIds)
        {
            this.type = type;
            this.number = number;
            this.skinIds = skinIds;
        }
    }

    public class QualifyingRewardJson
    {
        public int minScore;
        public List<QualifyingRewardInfoJson> rewards;
    }

    public class QualifyingRewardInfoJson
    {
        /// <summary>
        /// All fields are strings. QualifyingDataManager parses type and the count field that
        /// matches it, and reads skinIds as '|'-separated integers.
        /// </summary>
        public string type;
        public string coinNum;
        public string diamondNum;
        public string skinIds;
    }

    /// <summary>
    /// 排位系统逻辑配置
    /// </summary>
    public static class QualifyingConfig
    {
        /// <summary>
        /// 结算间隔
        /// </summary>
        public const float QualifyingSettleIntervals = 1.0F;
        /// <summary>
        /// 轮训次数
        /// </summary>
        public const int QualifyingPollingTimes = 3;

        /// <summary>
        /// 进入房间的组队人数 0:1v1 1:5V5
        /// </summary>
        public static int TeamNumber = 0;

        /// <summary>
        /// 服务器关闭按钮倒计时，如果玩家匹配时退出产生的异常
        /// </summary>
        public static int ShowCloseButtonCountDown { get; set; }
        /// <summary>
        /// 是否排位赛开启
        /// </summary>
        public static bool IsOpen { get; set; }

        /// <summary>
        /// 获取段位icon名
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        public static string GetSegmentIconName(Segment segment)
        {
            // Pads to two digits, so a segment value of 3 gives "Qualifying03".
            int index = (int)segment;
            return "Qualifying" + index.ToString("00");
        }

        /// <summary>
        /// 积分进度条颜色
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        public static Color GetSorceProgressBarColor(Segment segment)
        {
            if (segment == Segment.NONE)
            {
                return Color.white;
            }
            // Segment value 1 uses the first table entry. NONE and any value past the seven colors
            // fall back to white.
            int index = (int)segment - 1;
            if (index >= _sorceProgressBarColor.Length)
            {
                return Color.white;
            }

            return _sorceProgressBarColor[index];
        }

        /// <summary>
        /// 积分进度条的颜色
        /// </summary>
        private readonly static Color[] _sorceProgressBarColor = {
            new Color(0.400f,0.682f,1.0f),//银
            new Color(1.000f,0.843f,0.211f),//金
            new Color(0.396f,0.380f,1.0f),//铂金
            new Color(0.443f,0.368f,1.0f),//钻石
            new Color(1.000f,0.796f,0.094f),//大师
            new Color(1.000f,0.854f,0.156f),//传奇
            new Color(0.768f,1.000f,0.141f),//100+
        };

        /// <summary>
        /// Indexed by segment value minus 1, like the color table, with seven entries.
        /// </summary>
        private readonly static string[] _segmentTid =
        {
            "ranked_grading_bronze",
            "ranked_grading_silver",
            "ranked_grading_gold",
            "ranked_grading_platinum",
            "ranked_grading_diamond",
            "ranked_grading_master",
            "ranked_grading_legend",
        };

        /// <summary>
        /// 获取段位名
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        public static string GetSegmentTid(Segment segment)
        {
            // NONE and values past the seven entries return the key "none". Segment value 1 maps
            // to the first entry.
            if (segment == Segment.NONE)
            {
                return "none";
            }
            int index = (int)segment - 1;
            if (index >= _segmentTid.Length)
            {
                return "none";
            }
            return _segmentTid[index];
        }
    }
}

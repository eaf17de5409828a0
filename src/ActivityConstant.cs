/*
 * Groups integer codes for activity types, achievement completion states, prop ids and types,
 * egg-opening buttons and reward tiers, and supported match activity ids, plus two static fields
 * that hold writable shared state for how and which activity panel was opened.
 */
using UnityEngine;

public class ActivityConstant
{
    //活动类型
    public const int ACTIVITY_TYPE_NULL       = 0;
    public const int DOUBLE_ACTIVITY_TYPE     = 2;
    public const int WEEKEND_ACTIVITY_TYPE    = 1;

    //任务完成状态
    public const int ACHIEVEMENT_IS_NOT_ARRIVED = 1;
    public const int ACHIEVEMENT_IS_ARRIVED_NO_GET = 2;
    public const int ACHIEVEMENT_IS_GOT = 3;

    //道具常量
    //金钱
    public const int PROP_COIN_ID  = 401;
    public const int PROP_DIAMOND_ID = 402;
    public const int MONEY_PROP_TYPE        = 1;
    public const int ACTIVITY_SCORE_PROP_TYPE = 2;
    public const int SKIN_PROP_TYPE         = 3;
    public const int SKIN_PROP_SP_TYPE      = 4;
    public const int SKIN_ROLE_TYPE         = 6;
    public const int NIU_EGG_PROP_TYPE      = 5;
    
    public const int PROP_ID_EGG_NIU       = 500;

    //按钮常量
    public const int EGG_ACTIVITY_NUM_ONE = 1;
    public const int EGG_ACTIVITY_NUM_TEN = 10;
    public const int EGG_ACTIVITY_DEFAULT = 1;
    public const int EGG_ACTIVITY_ADS     = 2;
    public const int EGG_ACTIVITY_GOLD    = 3;

    //开蛋奖励档
    public const int EGG_REWARD_LEVEL_1    = 1;
    public const int EGG_REWARD_LEVEL_2    = 2;
    public const int EGG_REWARD_LEVEL_3    = 3;

    //目前支持的活动
    public const int MATCH_TIME_ID      = 3;
    public const int MATCH_5V5_ID       = 5;
    public const int MATCH_BIG_RUN    = 9;


    //从主界面点击图标进入
    public const int FROM_FORCE_OPEN_PANEL = 1;
    /// <summary>
    /// Static and writable, unlike the constants around it; it starts at 0, which matches none of
    /// the FROM_ codes here.
    /// </summary>
    public static int FROM_WHERE_TO_OPEN = 0;

    //选择了那里活动界面
    public static int CurChooseActivityId = 0;
}

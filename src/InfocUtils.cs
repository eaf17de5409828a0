/*
 * Turns each game event into one log line: a typed method hands an event name and its values to
 * report, which writes "infoc", the name, and the values joined by commas. The enums give the
 * reasons and states those methods take. Most methods log an enum member by its name, but the ad
 * overloads log its number.
 */
using UnityEngine;

/// <summary>
/// The game's analytics reports. Each report goes to the log; the analytics service is not part
/// of this build.
/// </summary>
public class InfocUtils
{
    /// <summary>The free video on the start screen: the store was entered, an ad can show, one started.</summary>
    public enum ADS_ARCHIVE_STATE
    {
        ADS_ARCHIVE_STATE_SHOW = 1,
        ADS_ARCHIVE_STATE_START = 2,
        ADS_ARCHIVE_STATE_ENTER = 4,
    }

    public enum BattleRoyaleEnterClickType
    {
        BattleRoyaleEnterClickType_Enter = 1,
        BattleRoyaleEnterClickType_Cancel = 2,
        BattleRoyaleEnterClickType_InBattle = 3,
    }

    public enum BuyHeroActivitiesAction
    {
        ClickShowButton = 1,
    }

    public enum DIAMOND_GET_TYPE
    {
        DIAMOND_GET_TYPE_BUY = 1,
        DIAMOND_GET_TYPE_DOUBLE = 2,
        DIAMOND_GET_TYPE_FIRST_CHARGE = 3,
        DIAMOND_GET_TYPE_ONE_DOLLAR = 4,
        DIAMOND_GET_TYPE_SEVEN_DAY = 5,
        DIAMOND_GET_TYPE_VIDEO_REWARD_Store_Reward = 6,
        DIAMOND_GET_TYPE_VIDEO_REWARD_TOTAL_REWARD = 7,
        DIAMOND_GET_TYPE_WEEKCARD_REWARD_NORMAL = 8,
        DIAMOND_GET_TYPE_WEEKCARD_REWARD_HIGH = 9,
        DIAMOND_GET_TYPE_QUALIFYING_SEASON_REWARD = 10,
    }

    public enum DIAMOND_USE_TYPE
    {
        DIAMOND_USE_TYPE_BUY_COIN = 1,
        DIAMOND_USE_TYPE_RELIVE = 2,
    }

    public enum RELIVE_TYPE
    {
        RELIVE_TYPE_GIVE_UP = 1,
        RELIVE_TYPE_DIAMOND = 2,
        RELIVE_TYPE_COIN = 3,
        RELIVE_TYPE_VIDEO = 4,
    }

    /// <summary>
    /// Each value is written through its ToString, so an enum shows its member name and an int or
    /// byte shows its digits. A call with no values ends the line right after the colon.
    /// </summary>
    private static void report(string name, params object[] values)
    {
        Debug.Log("infoc " + name + ": " + string.Join(",", values));
    }

    /// <summary>
    /// What became of an ad at a place in the game, as numbered in CWHelper.AdsStatisticsType
    /// (14: the capsule machine's ad was watched).
    /// </summary>
    public static void reportAdsArchive(AdsManager.AD_SENCE scene, int state)
    {
        // The scene is an enum and logs by name, while the state is logged as a number, e.g.
        // "infoc ads: <scene name>,14".
        report("ads", scene, state);
    }

    /// <summary>
    /// Both enum overloads cast to int and go through the int form, so the line carries the number,
    /// not the name. ADS_ARCHIVE_STATE_ENTER logs as 4, in the same field where
    /// CWHelper.AdsStatisticsType values appear.
    /// </summary>
    public static void reportAdsArchive(AdsManager.AD_SENCE scene, CWHelper.AdsStatisticsType state)
    {
        reportAdsArchive(scene, (int)state);
    }

    public static void reportAdsArchive(AdsManager.AD_SENCE scene, ADS_ARCHIVE_STATE state)
    {
        reportAdsArchive(scene, (int)state);
    }

    public static void reportBattleReward(int level, int kind, int source, int coin, int times, int score, int rank)
    {
        report("battle_reward", level, kind, source, coin, times, score, rank);
    }

    public static void reportBattleRoyaleEnter(BattleRoyaleEnterClickType click)
    {
        // Logs the member's name, e.g. "infoc battle_royale_enter:
        // BattleRoyaleEnterClickType_Cancel".
        report("battle_royale_enter", click);
    }

    public static void reportNewUserGuide(int step, byte level)
    {
        // The byte level prints as its decimal digits, like the int step beside it.
        report("new_user_guide", step, level);
    }

    /// <summary>action 1: the tab was shown, 2: it was tapped.</summary>
    public static void reportTabShow(TAB_SENCE tab, int action)
    {
        report("tab", tab, action);
    }

    public static void ReportAnnouncementPanel(int panel, int action)
    {
        report("announcement", panel, action);
    }

    public static void ReportBuyHeroActivities(BuyHeroActivitiesAction action)
    {
        report("buy_hero_activity", action);
    }

    public static void ReportClickSummerActivity(int activity)
    {
        report("summer_activity", activity);
    }

    public static void ReportDiamondGet(DIAMOND_GET_TYPE type, int count)
    {
        report("diamond_get", type, count);
    }

    public static void ReportDiamondUse(DIAMOND_USE_TYPE type, int count)
    {
        report("diamond_use", type, count);
    }

    public static void ReportGetSevenDayReward(int day, int type, int count)
    {
        report("seven_day_reward", day, type, count);
    }

    public static void ReportHaveHeroNew(int heroId, int source)
    {
        report("new_hero", heroId, source);
    }

    public static void ReportNoticePanel(int notice, int action, int source)
    {
        report("notice", notice, action, source);
    }

    public static void ReportQualifyingScore(int roomId)
    {
        // The score is read from UserDataManager at the moment of the call, so the report carries
        // the current score rather than one passed in.
        report("qualifying_score", roomId, Singleton<UserDataManager>.Instance.QualifyingScore);
    }

    public static void ReportRelive(RELIVE_TYPE type)
    {
        report("relive", type);
    }

    /// <summary>The player refused the collection of data.</summary>
    public static void ReportSetGDPRSetting()
    {
        // Takes no argument, so the logged value is always 0.
        report("gdpr", 0);
    }

    /// <summary>button 1: cancel, 2: confirm.</summary>
    public static void ReportTwoConfirm(byte button)
    {
        report("two_confirm", button);
    }

    public static void ReportUsedHero()
    {
        // Logs the skin id the player has at the moment of the call.
        report("used_hero", Singleton<UserDataManager>.Instance.getSkinId());
    }
}

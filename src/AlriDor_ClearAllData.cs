/*
 * Holds the PlayerPrefs key strings under which player data is saved, plus static debug helpers
 * that delete or print a few of those entries. clearAllData chains ClearQualifyingData and
 * ClearGameConfig, clearSkin wipes the numbered skin lock keys, and printAllPrefs reads four keys
 * through GetPrefsString and GetPrefsInt and logs them as one message. The class keeps no state of
 * its own; every effect lands in PlayerPrefs.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;
public class AlriDor_ClearAllData {

    /// <summary>
    /// Each value is the literal key a setting is stored under, so changing a value here makes data
    /// already saved under the old key unreachable through this constant.
    /// </summary>
    private const string KEY_USERID = "userId";
    private const string KEY_NICK_NAME = "nickname";
    private const string KEY_COIN_NUM = "goldCoinCount";
    private const string KEY_DIAMOND_NUM = "diamondCount";
    private const string KEY_CUR_SKIN_ID = "skinId";
    private const string KEY_CUR_SKIN_RES_ID = "skinResId";
    private const string KEY_IS_NEW_USER = "guide";
    private const string KEY_BEST_SCORE = "bestScore";
    private const string KEY_FINAL_SCORE = "finalScore";
    private const string KEY_ARENA_TYPE = "arenatype";
    private const string KEY_NEW_SKIN_UNLOCK = "newSkinUnlock";
    private const string KEY_ARENADATA = "ARENADATA";
    private const string KEY_OFFLINE_BEST_SCORE = "AIBestScore";
    private const string KEY_ONLINE_BEST_SCORE = "BattleBestScore";
    private const string KEY_NEW_GAMER = "arenanewgamer";
    private const string KEY_NEW_GAMER_REPORT = "arenanewgamerReport";
    private const string KEY_ON_LINE = "online";
    private const string KEY_FIRST_ACTIVE_DATA = "FistActivateDate";
    private const string KEY_UPLOAD_FIRST_DAY_BEST_SCORE = "isUploadingFistDayBestScore";
    private const string KEY_TOTAL_STARTUP_GAME = "totalStartUpgame";
    private const string KEY_TEST = "test";
    private const string KEY_LANGUAGE = "LANGUAGE";
    private const string KEY_TMP_NICK_NAME = "tempNickName";
    private const string KEY_HOME_VIDEO_COUNT = "LoginVideoCount";
    private const string KEY_INSERTSCREEN_AD = "insertScreenValidNum_AD";
    private const string KEY_INSERTSCREEN_AD_NUM = "insertScreenValidNum_AD_NUM";
    private const string KEY_ARENA_UNLOCK_RIGHT = "arenaunlockright_";
    private const string KEY_BATTLE_RESULT_DATA = "battleresultdata";
    private const string KEY_DIAMOND_LOG = "diamond_log";
    private const string KEY_COIN_LOG = "coin_log";
    private const string KEY_BATTLE_REWARD = "battle_reward";
    private const string KEY_BATTLE_NUM = "battle_num";
    private const string KEY_LASTEST_UTC = "lastest_utc";
    private const string KEY_SIX_VEDIO_UTCTIME = "six_vedio_utctime";
    private const string KEY_NET_CHECK_OUT = "net_check_out";
    private const string KEY_NEW_MONEY_SYSTEM = "newMoneySystem";
    private const string KEY_SKIN_HAS_BUY = "skinHaveBuy";
    private const string KEY_PLAYER_GOLD_UP_TIME = "Player_GoldUpTime";
    private const string KEY_UMENG_TIME_BAR_TOUCH = "umeng_timebartouch";
    private const string KEY_UMENG_TIMER_BAR = "umeng_timebar";
    private const string KEY_ACTIVITY_NOTICE_BOARD_TIME = "activityNoticeBoardTime";
    private const string KEY_5V5_PAIR_DATA = "5V5PairData";
    private const string KEY_5V5_START_TIME = "5v5StartTime";
    private const string KEY_INNERPUSH_GAMEOVER_COUNT = "InnerPushGameOverCount";
    private const string KEY_INNERPUSH_RESULT_SHOW_COUNT = "InnerPushResultShowCount";
    private const string KEY_ACCEPT_AWARD = "ACCEPT_AWARD";
    private const string KEY_SYNC_DATA_SUCCEED = "sync_data_succeed";
    private const string KEY_IS_SHOW_NEW_SKIN_TAB = "is_show_new_skin_tab";
    private const string KEY_IS_OLD_USER_ACCEPT_AWARD = "is_old_user_accept_award";
    private const string KEY_GOLD_MARQUEE_COUNT = "gold_marquee_count";
    private const string KEY_OLD_USER_GAME_NUM = "old_user_game_num";
    private const string KEY_REGISTER_FLAG = "register_flag";
    private const string KEY_AI_ABTEST = "KEY_AI_ABTEST";
    private const string KEY_AI_ABTEST_DATE = "KEY_AI_ABTEST_DATE";
    private const string KEY_AI_ABTEST_DATE_LEVEL = "KEY_AI_ABTEST_DATE_LEVEL";
    private const string KEY_GET_GIFT_BOX_COUNTS_DAY = "key_get_gift_box_counts_day";
    private const string KEY_GET_GIFT_BOX_VIDEO_DAY = "key_get_gift_box_video_day";
    private const string KEY_HAS_CLICK_GIFT_BOX = "key_has_click_gift_box";
    private const string KEY_GET_GIFT_BOX_LEVEL = "key_get_gift_box_level";
    private const string KEY_PURCHASE_NOT_ENOUGH = "key_purchase_not_enough";
    private const string KEY_GAME_CONFIG_VERSION = "key_game_config_version";
    private const string KEY_GAME_CONFIG = "key_game_config";

    private const string KEY_ONLINE_MAXSCORE_DAY = "KEY_ONLINE_MAXSCORE_DAY";
    private const string KEY_OFFLINE_MAXSCORE_DAY = "KEY_OFFLINE_MAXSCORE_DAY";
    private const string KEY_MAXSCORE_DATE = "KEY_MAXSCORE_DATE";
    private const string KEY_LATEST_UPDATETIP_VERSION = "key_latest_updatetip_version";
    private const string KEY_TWO_NEW_HEROS_145_PANEL_SHOW = "KEY_TWO_NEW_HEROS_146_147_PANEL_SHOW";

    private const string KEY_FIRST_AD_RELIVE = "KEY_FIRST_AD_RELIVE";
    private const string KEY_IS_SHOW_LOGIN_GAME_CENTER_DIALOG = "KEY_IS_SHOW_LOGIN_GAME_CENTER_DIALOG";
    private const string KEY_GAME_CENTER_ACCOUNT_ID = "KEY_GAME_CENTER_ACCOUNT_ID";
    private const string KEY_WEEK_CARD_PERPETUAL = "KEY_WEEK_CARD_PERPETUAL";
    private const string KEY_WEEK_CARD_COMMON = "KEY_WEEK_CARD_COMMON";
    private const string KEY_WEEK_CARD_COMMONREMAIN = "KEY_WEEK_CARD_COMMONREMAIN";
    private const string KEY_WEEK_CARD_ADVANCE = "KEY_WEEK_CARD_ADVANCE";
    private const string KEY_WEEK_CARD_ADVANCEREMAIN = "KEY_WEEK_CARD_ADVANCEREMAIN";

    private const string KEY_NOTICE_VERSION = "KEY_NOTICE_VERSION";
    private const string KEY_NOTICE_JSONDATA = "KEY_NOTICE_JSONDATA";
    private const string KEY_LATEST_VERSION = "KEY_LATEST_VERSION";
    
    /// <summary>
    /// Public, unlike the other keys, so code outside this class can address the same qualifying
    /// save entry.
    /// </summary>
    public const string QUALIFYING_SAVE_DATA_KEY = "QUALIFYING_SAVE_DATA_KEY";



    /// <summary>
    /// Deletes only four entries: the qualifying save, the register flag, the game config and its
    /// version; every other key above stays in PlayerPrefs.
    /// </summary>
    public static void clearAllData() {
        ClearQualifyingData();

        ClearGameConfig();


    }


    /// <summary>
    /// Deletes skinIdlock1 through skinIdlock299; the loop starts at 1 and stops before 300, so
    /// skinIdlock0 and ids of 300 or more are left alone. Deleting a key that was never set does
    /// nothing, so the fixed range is harmless for ids that were never used.
    /// </summary>
    public static void clearSkin() {
        for (int i = 1; i < 300; i++) {
            PlayerPrefs.DeleteKey("skinIdlock" + i);
        }
    }

    
 
    /// <summary>
    /// Clears the qualifying save together with the register flag, so both are gone after one call.
    /// </summary>
    public static void ClearQualifyingData() {
        PlayerPrefs.DeleteKey(QUALIFYING_SAVE_DATA_KEY);
        PlayerPrefs.DeleteKey(KEY_REGISTER_FLAG);
    }
    
    //打印所有
    public static void printAllPrefs() {
        // Appends one formatted line per key and logs the whole string once, so the four entries
        // appear together in a single console message.
        string l = string.Empty;
        
        l = l + GetPrefsString(QUALIFYING_SAVE_DATA_KEY);
        // Read as an int, so a user id that was never set prints as 0.
        l = l + GetPrefsInt(KEY_USERID);
        

        l = l + GetPrefsInt(KEY_GAME_CONFIG_VERSION);
        l = l + GetPrefsString(KEY_GAME_CONFIG);
        Debug.LogError(l);
    }


    /// <summary>
    /// Formats one entry as key name, value and a CRLF line end; for key test holding abc the
    /// result is "key test value : abc" followed by \r\n, and a missing key prints an empty value
    /// because GetString defaults to the empty string.
    /// </summary>
    public static string GetPrefsString(string key) {
        string vaule = PlayerPrefs.GetString(key);
        if (vaule == null) {
            vaule = string.Empty;
        }
        vaule = "key " + key + " value : " + vaule + "\r\n";
        return vaule;
    }

    /// <summary>
    /// Same format as GetPrefsString but for an int; a key that was never set prints value 0, e.g.
    /// "key userId value : 0".
    /// </summary>
    public static string GetPrefsInt(string key) {
        string vaule = (PlayerPrefs.GetInt(key)).ToString();
        if (vaule == null) {
            vaule = string.Empty;
        }
        vaule = "key " + key + " value : " + vaule + "\r\n";
        return vaule;
    }

    /// <summary>
    /// Deletes the stored game config and its version number as a pair.
    /// </summary>
    public static void ClearGameConfig() {
        PlayerPrefs.DeleteKey(KEY_GAME_CONFIG);
        PlayerPrefs.DeleteKey(KEY_GAME_CONFIG_VERSION);
    }


}

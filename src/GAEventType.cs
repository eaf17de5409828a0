/*
 * Holds the string keys used to name analytics events and counters, grouped by feature: offline
 * and online play, arena entry and unlocks, the 5v5 match and invite flow, purchases, gold
 * rewards, A/B test branches and monetization screens. Every key is a public static string rather
 * than a const, so its value is set when the type initializes and any code can reassign it at
 * runtime. The class has no methods; callers read a field and pass its value on, so the value, not
 * the field name, is the key that travels.
 */
using UnityEngine;

public class GAEventType
{
    /// <summary>
    /// Several keys come in pairs whose names differ only by a NET prefix, such as GAMENUMBER and
    /// NETGAMENUMBER, so the two sides of each measure stay under separate keys.
    /// </summary>
    public static string EACHTIME = "EACHTIME";
    public static string NETEACHTIME = "NETEACHTIME";
    public static string GAMENUMBER = "GAMENUMBER";
    public static string NETGAMENUMBER = "NETGAMENUMBER";
    public static string SCORE = "SCORE";
    public static string NETSCORE = "NETSCORE";
    public static string SKILLOPEN = "SKILLOPEN";
    public static string ERROENET = "ERROENET";
    public static string ERRORCLIENT = "ERRORCLIENT";
    public static string NETDELAY = "NETDELAY";

    public static string CHECKTIME = "CHECKTIME";
    public static string ChHECKPROCESS = "ChHECKPROCESS";

    public static string POPHTTPID = "POPHTTPID";
    /// <summary>
    /// The value here is FRISTDAYTOPSCORE, without the AI that appears in the field name, so
    /// anything matching on the sent key must use that value.
    /// </summary>
    public static string FRISTDAYAITOPSCORE = "FRISTDAYTOPSCORE";
    public static string FRISTDAYBATTLETOPSCORE = "FRISTDAYBATTLETOPSCORE";

    public static string ARENANEWGAMER = "ARENANEWGAMER";

    /// <summary>
    /// The Offline_ and Online_ prefixes split the same measure by play mode, and the two arena
    /// families below follow the same split.
    /// </summary>
    public static string Offline_DeadLevel = "Offline_DeadLevel";
    public static string Online_DeadLevel = "Online_DeadLevel";


    /// <summary>
    /// The field names end in _count_key but the stored values stop at the arena name, for example
    /// Offline_low_arena; the arenas are low, high, hot and dark in both this block and the online
    /// block.
    /// </summary>
    public static string Offline_low_arena_count_key = "Offline_low_arena";
    public static string Offline_high_arena_count_key = "Offline_high_arena"; 
    public static string Offline_hot_arena_count_key = "Offline_hot_arena"; 
    public static string Offline_dark_arena_count_key = "Offline_dark_arena";

    public static string Online_low_arena_count_key = "Online_low_arena";
    public static string Online_high_arena_count_key = "Online_high_arena";
    public static string Online_hot_arena_count_key = "Online_hot_arena";
    public static string Online_dark_arena_count_key = "Online_dark_arena";



    /// <summary>
    /// Unlock keys reuse the same four arena names, with one key per arena rather than one per play
    /// mode.
    /// </summary>
    public static string Unlock_low_arena = "Unlock_low_arena";
    public static string Unlock_high_arena = "Unlock_high_arena";
    public static string Unlock_hot_arena = "Unlock_hot_arena";
    public static string Unlock_dark_arena = "Unlock_dark_arena";
    public static string Player_Gold = "Player_Gold";
    public static string LIMITTIMEBAR = "LIMITTIMEBAR";
    public static string LIMITTIMEBARTOUCH = "LIMITTIMEBARTOUCH";


    public static string FLASH_GAME_MODE = "Flash_game_mode";
    public static string ONLINE_PORTED_MODE = "Online_ported_mode";


    //匹配模块特殊跳表
    public static string KILL_THE_NUMBER_5V5 = "5v5Kill_the_number";
    public static string ROOM_NUMBER_OF_PLAYERS = "room_number_of_players";//游戏房间人数
    public static string AUTO_CANCEL_MATCH_IN_5v5 = "5v5_auto_cancel_match"; //匹配失败，自动取消游戏匹配
    public static string BEGIN_PLAY_5V5 = "5V5_Began_to_play";  //游戏开始界面
    public static string CLICK_5V5_ENTRANCE = "5V5_entrance"; //点击匹配入口
    public static string QUIT_IN_5V5_PANEL = "5V5_Invite_the_end"; //匹配界面按退出
    public static string MANUAL_CANCEL_MATCH_IN_5V5 = "5V5_manual_cancel_match"; //手动点击取消匹配
    public static string MATCH_MATES_IN_5V5 = "5v5_match_otherplayer_time"; //匹配其他玩家平均时长
    public static string BACK_IN_GAME_5v5 = "5v5_Back_in_game"; //用户是否是被match退后台
    
    public static string Time_limitKill_the_number = "Time_limitKill_the_number";
    public static string Time_limit_level = "Time_limit_level";

    //邀请5v5统计
    public static string INVITE_5V5_MESSAGER = "5V5_faceboob_invitation";  //messager邀请
    public static string INVITE_5V5_QQ = "5v5_QQ_invitation"; //qq邀请
    public static string INVITE_5V5_WECHAT = "5V5_wechat_invitation";   //weixin邀请
    public static string INVITE_5V5_SYSTEM = "5V5_System_to_invite";   //sys分享

    
    public static string MATCH_OTRER_TEAM_5v5_CANCEL = "5v5_Match_other_teams_cancelled"; //匹配中取消
    public static string MATCH_5v5_OTHER_TEAM_TIME = "5v5_Match_other_team_time"; //匹配时长
    public static string SELECT_5V5_ROLE = "5v5_Select_role"; //选择英雄

    public static string INVITE_MESSAGETIPS_SHOW = "5V5_Invitations_displayed";
    public static string INVITE_MESSAGETIPS_AGREE = "5v5_Agree_to_invite";
    public static string INVITE_MESSAGETIPS_CANCLE = "5v5_Ignore_the_invitation";
    public static string INVITE_SEND_MESSAGE = "5v5_Teammate_invited_recently";

    public static string game_time_5v5 = "5v5_Game_time";
    public static string INVITE_5V5_OUTSIDE_AGGREE = "5V5_Agree_to_outside_invite";
    //购买接口统计
    public static string BUY_HERO = "buy_hero";
    public static string BUY_DIAMOND = "buy_diamonds";
    public static string CLICK_FREE_DIAMOND_ICON = "click_free_diamonds_icon";
    public static string BUY_COIN = "buy_goldcoins";

    public static string PAYMENT_FAILED = "payment_failed";

    public static string PAYMENT_RETURN_SUCCESS = "payment_return_success";
    //金币获取统计
    public static string BATTLE_5V5_REWARD = "Get_gold_55";
    public static string BATTLE_ONE_UNLIMIT_ONNET_REWARD = "Get_gold_daluandou";
    public static string BATTLE_OFF_LINE_REWARD = "Get_gold_offline";
    public static string BATTLE_TEAM_REWARD = "Get_gold_team";
    public static string BATTLE_LIMIT_REWARD = "Get_gold_xianshi";
    public static string BATTLE_USE_HERO = "use_hero";

    /// <summary>
    /// ABTest_a and ABTest_b hold their own names as values, one key per test branch.
    /// </summary>
    public static string ABTest_a = "ABTest_a";
    public static string ABTest_b = "ABTest_b";

    //商业化报表
    public static string SHOW_HERO_INTERFACE = "show_hero_interface";
    public static string SHOW_HOME_INTERFACE = "show_home_interface";
    public static string CLICK_HOME_HERO_BUTTON = "click_home_hero_button";
    public static string SHOW_BILL_INTERFACE = "show_bill_interface";
    public static string CLICK_BILL_HERO_BUTTON = "click_bill_hero_button";
    public static string CLICK_CHEST_REWARD_SINGLE = "click_chest_reward_single";
    public static string CLICK_CHEST_REWARD_DOUBLE = "click_chest_reward_dubble";

    public static string GET_CHEST_REWARD_SUCCESS = "get_chest_reward_success";
    public static string CLICK_DIAMONDS_ICON = "click_diamonds_icon";
    public static string CLICK_DIAMONDS_BUY_ICON = "click_diamonds_buy_icon";
    public static string CLICK_COINS_ICON = "click_goldcoins_icon";
    public static string CLICK_COINS_BUY_ICON = "click_goldcoins_buy_icon";

    public static string CLICK_NEW_PLAYER_CARD_ICON = "click_new_player_card_icon";
    public static string CLICK_FIRSTPAY_ICON = "click_firstpay_icon";
    public static string CLICK_THEATRE_ICON = "click_theatre_icon";
    public static string CLICK_START_ADVERTISE = "click_start_advertise";
    public static string CLICK_FIRSTPAY_GOTOPAY_ICON = "click_firstpay_gotopay_icon";
    public static string CLICK_HERO_FIRSTPAY_ICON = "click_hero_firstpay_icon";
    public static string CLICK_FIRST_PAY_SUCCESS = "firstpay_success";
    public static string GET_FIRST_PAY_REWARD = "get_firstpay_reward";

    /// <summary>
    /// Weekly card rewards use separate keys for the normal and high tiers.
    /// </summary>
    public static string GET_WEEKCARD_REWARD_NORMAL = "get_weekcard_reward_normal";
    public static string GET_WEEKCARD_REWARD_HIGH = "get_weekcard_reward_high";
}

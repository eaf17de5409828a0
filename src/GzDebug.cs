/*
 * Holds the switches that steer test and feature behaviour, plus small logging helpers. Static
 * bool fields can be changed while the game runs, while const fields are fixed at compile time and
 * folded into the code that reads them. The helpers prefix messages with a fixed tag, stamp the
 * current local time, flatten LitJson objects into text, and map a skin id to a prefab resource
 * path through ConditionManager's skin table.
 */
using UnityEngine;
using System;
using System.Reflection.Emit;
using LitJson;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// gz debug.
/// 开关设置不一样的开关。
/// </summary>
public class GzDebug {


    //----------------------------------------------------

    //----------------------------------------------------
    // 自己设置的开关开始

    // 总开关，最后做简单打包的时候，要打开。
    public static bool TEST_TRUE = false;  // test
                                           // 让等级16也能去各个区域
    public static bool OPEN_ALL_FIGHT_AREA = false; // 你要去所有区域的时候设为true 
    public static bool LOGIC_NOT_SEND_63 = false;
    public static bool SHOW_LOG_GZ_PANEL = false;
    public static bool TEST_CAN_USE_ALL_HERO = false;
    public static bool TEST_BATTALE_SCORE = false;  // 测试战斗评分表。
    public static bool TEST_NEW_HERO_LOGIC_1220_TEST = false; // 用来通过 读档 获得汉切尔富文本
    public static bool TEST_NEW_HERO_LOGIC_1220_NEW_WEAPON = false; // 用来通过调用 动画事件 获得汉切尔富文本
    public static bool KILL_AI_LOGIC = false;
    public static bool KILL_BROADCAST_LOGIC = false;
    public static bool TEST_UP_LEVEL_USE_SKILL = false;
    public static bool NOT_AI = false;
    /*--------------------------------统一的开关--------------------------------*/
    // 开关，用来孝敬新英雄的开启。
    public static bool FIX_WEAPON_POSITION = true;
    public static float FIX_WEAPON_POSITION_VALUE = 0.01f;
    public static bool TEST_NEW_HERO_LOGIC_1220 = true; // 用于汉切尔的相关特殊逻辑
    public static bool NEW_AI_HERO_LOGIC = true;
    // ----------------------------------------------------
    public static bool ALL_FLAG = true; // 该方法加载，其他开关不能再 show Panel
    /// <summary>
    /// These combined flags read ALL_FLAG while static initializers run in textual order, so
    /// ALL_FLAG must stay declared above them; moved below, they would see its default false.
    /// </summary>
    public static bool gz_test_loadConfig = true && ALL_FLAG;
    public static bool gz_test_protocol_Marquee = true && ALL_FLAG;

    public static bool gz_test_protocol_UpdateTips2 = true && ALL_FLAG;
    /// <summary>
    /// The || makes this true whatever ALL_FLAG holds, unlike the &amp;&amp; flags around it.
    /// </summary>
    public static bool gz_test_protocol_SyncData = ( true || ALL_FLAG );
    public static bool gz_test_protocol_Vidio = true && ALL_FLAG;
    public static bool RUN_LOOP_LOGIC = true; // 跑启动逻辑
    public static bool gz_test_SHOW_SevenLogic = false;
    public static bool gz_test_marquee = false;
    public static bool gz_test_loadUpdateTips = false;
    public static bool TEST_FALSE = false; // test




    //----------------------------------------------------
    // 以下是固定开关
    public const bool LOGIC_NET_MANAGER_SLEEP_TIME = false; // 点十次的延时开关

    /// <summary>
    /// Because these are const, their values are compiled into every place that reads them, so
    /// changing one takes effect only after a rebuild.
    /// </summary>
    public const bool TEST_NO_SUPPORT_CDN = false; // cdn控制

    public const bool LIGHT_SABER_UPDATE = false; // 光剑升级

    public const bool GZ_NET_DATA_MANAGE = false; // 这个开关用于获取本地数据

    public const int HERO_XIAO_MO_NU = 204;
    public const int HERO_HONG_XIN = 141;
    public const int HERO_CLOWN = 122;
    public const int HERO_DEATH = 22;



    public const bool TEST_CDN_CHANNEL = false;
    public const ChannelType TEST_CDN_CHANNEL_VALUE = ChannelType.CN;

    public const string TEST_CDN_SUB_CHANNEL_VALUE = "XIAOMI"; // 测试cdn小米的时候

    // 控制 表现层
    public const bool TEST_TRUE_FIRST_GAME = false; // test

    /// 网络
    public const bool TEST_SOCKET_LOGIC = false; // 根据这个变量，控制 socket 所有的收发.

    /// 特殊功能
    public const bool TEST_SKILL = false; // 根据这个变量，控制雪幽兰的技能时间

    /*--------------------------------控制三级头-------------------------------*/

    public const int TEST_THREE_LV_HEAD_HERO = 202;

    // Activity 控制
    public const bool TEST_TRUE_PUP_SUMMER_ACTIVITY = false; // test

    public const bool TEST_TRUE_PUP_LIMIT_BUY_ACTIVITY = false; // test 

    public const bool TEST_TRUE_PUP_CHRISTMAS_ACTIVITY = false; // test

    public const bool TEST_RANK_SHOW_LOGIC = false; // 排行榜的逻辑 1 只显示前100名和 自己 ； 2 显示五十名

    public const bool TEST_CAN_CREATE_NEW_ID = false; // 主要影响  创建角色和 登陆角色如何取名子。

    public const bool TEST_DEVICE_ID = false; // 根据device id 获取设备

    public const bool TEST_ONLY_THE_DEVICE_ID = false;

    public const bool TEST_SHE_SHOU_LOGIC = false; // 用于测试射手的 射击是可控制的。 // test

    public const bool TEST_PRINT = false; // 打印 开关。 // test
    public const bool NOT_PRINT = false; // 打印 开关。 // test

    public const bool IsNewRandomSkillLogic = false; // 用来使用 新的 技能释放 逻辑. 注意 不能随便开

    public const bool LOGIC_PROTOCOL63_OVER_SEND_40 = true; // 逻辑的63 、40

    public const bool USE_40_NEW_OR_OLD = true; // 逻辑的63 、40

    public const bool NOT_PUP_OLD_ACTIVITY = true; // 脚本的63 、40

    public const bool UseNewSkin = true;

    public const bool IsHalfWeapon = true;

    public const bool USE_NEW_LOAD_CSV_BUFFER_LOGIC = true;

    public const bool USE_NEW_SELECT_HERO_PANEL = true;

    public const bool ONE_DAY_PROTOCOL_GAME_CONFIG = false;  // 如果 收不到表，游戏可正常进入，则 一直正常每天 发送 51 协议
    // ---------------------------------------------------- 

    /// <summary>
    /// 用于测试 特殊功能 的开关
    /// </summary>
    public const bool RUNNING_CHECK = false; // 用于检查是否需要重新下载


    public static void Log(object str)
    {
        // Concatenation turns a null argument into an empty string, so a null leaves only the tag.
        Debug.Log("跟踪日志" + str);
    }

    public static void LogError(object str)
    {
        Debug.Log("跟踪日志" + str);
    }

    /// <summary>
    /// Returns the tagged text without logging it, with a space after the tag, unlike Log.
    /// </summary>
    public static string GetLogError(object str)
    {
        return "跟踪日志 " + str;
    }



    public static string GetLog(object str)
    {
        return "跟踪日志 " + str;
    }

    /// <summary>
    /// Goes through Debug.LogError, so the time shows as an error entry; msg is joined to the time
    /// with no separator when given.
    /// </summary>
    public static void DebugTime(string msg = null)
    {
        DateTime time = DateTime.Now;
        string str = time.ToString();

        if (msg != null)
        {
            str = msg + str;
        }

        Debug.LogError(str);
    }


    public static string GetDebugTime()
    {
        return System.DateTime.Now.ToString();
    }

    /// <summary>
    /// Parses the json message.
    /// </summary>
    /// <param name="jsonData">Json data.</param>
    public static void getJsonMessage(string jsonData)
    {
        JsonData jd = JsonMapper.ToObject(jsonData);
    }


    /// <summary>
    /// Flattens a JSON object into "key : value" lines ended by \r\n, in key order, recursing into
    /// nested objects so that their keys follow their parent's own line. For {"a":1,"b":{"c":2}}
    /// the result is the line for a, then the line for b holding the inner object's text, then "c :
    /// 2".
    /// </summary>
    public static string getJsonDataMessage(JsonData jsonData)
    {
        string jsonDataMessage = string.Empty;

        foreach (string str in jsonData.Keys)
        {

            jsonDataMessage += str + " : " + jsonData[str] + "\r\n";

            // Only object values recurse; array values and scalars stop after their own line.
            if (jsonData[str].GetJsonType() == JsonType.Object)
            {
                jsonDataMessage += getJsonDataMessage(jsonData[str]);
            }
            else if (jsonData[str].GetJsonType() == JsonType.Array)
            {
            }
            else
            {
                continue;
            }
        }


        return jsonDataMessage;
    }


    // 解决取皮肤为 -1 的问题
    public static string getSkinPath(int skinId)
    {
        // Searches the skin config list in order for an entry whose id equals skinId.
        List<SkinItemConfig> skinList = Singleton<ConditionManager>.Instance.getSkinConfigItem();

        SkinItemConfig needSkinItem;

        // Starts from the numeric id, which stays in use when no entry matches, e.g. id 7 with no
        // entry gives player/skin/pp7.
        string idStr = skinId.ToString();
        for (int i = 0; i < skinList.Count; i++)
        {
            needSkinItem = skinList[i];
            if (needSkinItem.id == skinId)
            {
                // A prefabName of "-1" keeps the numeric id; any other name replaces it, so
                // prefabName "x" gives player/skin/ppx.
                if (needSkinItem.prefabName != "-1")
                {
                    idStr = needSkinItem.prefabName.ToString();
                }
                else
                {
                    idStr = skinId.ToString();
                }
                // Stops at the first match, so later entries with the same id are ignored.
                break;
            }
        }

        string skinPath = new StringBuilder("player/skin/pp").Append(idStr).ToString();

        return skinPath;
    }



}

/*
 * Central set of debug switches, one per area such as sockets, protocols, skills, ads and
 * analytics, all false here. Most are const, so a branch guarded by one is decided at compile
 * time, and changing it means rebuilding. The TEST_BATTLE_CREATE_ROLE statics can be changed while
 * the game runs. Two instance methods send fixed test records to Umeng.
 */
using System;
using UnityEngine;



/// <summary>
/// 自定义 Log(用于调试，要方便打开关闭，就是method)
/// 要实现的功能：1.统计协议量，调试一些协议问题(发送顺序、发送间隔等)2.检测socket连接/重连/断开/存储重连队列数据等
/// </summary>

public class GzLog
{
    //测试用标志-新手都具体:成功后会发送MSG_9 + 预期发送改为10的位置
    public const Boolean LOG_ACTIVE_NEW_PLAYER = false;
    //每次获取积分完成的标志
    public const Boolean LOG_ACTIVE_SCORE = false;

    //主角技能道具法师充能飞行磁铁随机判定
    public const Boolean LOG_PROP = false;
    //普通游戏充能逻辑添加时间锁-test
    public const Boolean LOG_BATTLE_GAME_CREATE_HERO = false;
    //battlegame  attack方法，用于检测建立连接后连续攻击2次的断开逻辑
    public const Boolean LOG_BATTLE_ATTACK = false;

    //协议抽象存储数组的调试开关
    public const Boolean DEBUG_NET = false;
    //一般情况，巨大量的log皆在此开关下调试
    public const Boolean LOG_BATTLE_NET = false;

    //技能调试
    public const Boolean LOG_SKILL = false;

    //普通游戏与游戏结束基本信息打印
    public const Boolean TEST_BATTLE_PRINT = false;

    //游戏创建角色打印测试|Created (role == mainCtr)|Created (role != mainCtr)
    public static bool TEST_BATTLE_CREATE_ROLE = false;
    /// <summary>
    /// With no initialiser these start false, like the field above. As statics they are shared by
    /// every reader and can be flipped at runtime.
    /// </summary>
    public static bool TEST_BATTLE_CREATE_ROLE_OF_SELF;
    public static bool TEST_BATTLE_CREATE_ROLE_OF_OTHER;
    
    //击杀打印角色测试
    public const Boolean TEST_BATTLE_KILL_PRINT = false;

    //玩家出奇形武器测试
    public const Boolean LOG_HALF_WEAPON = false;

    //角色死亡逻辑
    public const Boolean LOG_BATTLE_ROLE_DIE_LOGIC = false;

    //添加游戏场景边界测试
    public const Boolean LOG_BATTLE_AREA = false;

    //创建子弹打印信息
    public const Boolean LOG_BATTLE_CREATE_ARROW = false;

    //武器伤害
    public const Boolean LOG_WEAPON_DAMAGE = false;

    //游戏网络数据管理
    public const Boolean LOG_GZ_NET_DATA_MANAGE = false; 

    //socket
    public const Boolean LOG_SOCKET_LOGIC_m_bIsConnectSocket = false;
    //游戏网络协议长度
    public const Boolean LOG_GZ_NET_PROTOCOL_LEN = false;
    //socket连接/断开/重连/接受/发送信息等信息log开关
    public const Boolean LOG_SOCKET = false;

    //测试用，控制游戏具体某个功能的协议统计信息
    public const Boolean LOG_PROTOCOL = false;
    /// <summary>
    /// The _63 switches narrow protocol logging to one protocol id, with the FULL_MESSAGE variant
    /// adding its full content.
    /// </summary>
    public const Boolean LOG_PROTOCOL_63 = false;
    public const Boolean LOG_PROTOCOL_63_FULL_MESSAGE = false;
    public const Boolean LOG_JOY = false;

    //金籍光炎
    public const Boolean LOG_LIGHT_SABER_UPDATE = false;

    //武器皮肤
    public const Boolean LOG_BATTLE_SKIN = false;

    //新皮肤版本
    public const Boolean LOG_NEW_SKIN_EDITION = false;


    public const Boolean LOG_CONFIG = false;
    //cdn
    public const Boolean LOG_CDN = false;
    //玩家存储数据
    public const Boolean LOG_PLAYER_PREFS = false;
    //调试5V5模式
    public const Boolean DEBUG_5V5 = false;

    //log panel打开log
    public const Boolean LOG_UI_OPEN = false;

    public const Boolean LOG_5V5 = false;

    public const Boolean LOG_INFOC = false;

    public const Boolean LOG_DEFALT = false;

    public const Boolean LOG_GAME_OVER = false;

    public const Boolean LOG_EXCEPTION = false;

    //umeng
    public const Boolean LOG_UMENG = false;

    public const Boolean LOG_TALKING_DATA = false;

    //邮箱
    public const Boolean LOG_EMAIL = false;

    //玩家联网彩蛋相关
    public const Boolean LOG_OF_COIN = false;

    //判断程序生成的对象是否成功
    public const Boolean TEST_INSTANCE_PRINT = false;

	/// <summary>
	/// Each call sends a purchase to Umeng.GA.Buy with an empty order id, price 1 and amount 100,
	/// whatever state the game is in.
	/// </summary>
	public void aa(){
		string orderid = string.Empty;
		int price = 1;
		int currencyAmount = 100;
		Umeng.GA.Buy(orderid,price,currencyAmount);
	}

    //输出广告调试信息
    public const Boolean AD_LOG = false;
    //输出强制弹窗调试信息
    public const Boolean LOG_FOUCE_OPEN_PANEL = false;
    public const Boolean BUG_STUCK = false;


    /// <summary>
    /// Sends the single Umeng event "mag_buy_new_card" with no attributes.
    /// </summary>
    public void testBuyUMen()
    {
        Umeng.Analytics.Event("mag_buy_new_card");
    }
}

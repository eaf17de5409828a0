/*
 * Holds feature switches and small PlayerPrefs helpers. A stored short-date string records a
 * configuration day, and isCurDayLogic compares it with today's date. A stored 0 or 1 controls
 * whether protocol 63 is sent, and sending is the default. The component's Update runs the day
 * helpers once per inspector flag for testing.
 */
using UnityEngine;
using System;

public class GzOptimization : MonoBehaviour 
{

	/**
	 * 该功能是为了修复关卡结束后，记录杀死敌人总个数却没有清空的BUG
	 * */
	public const bool FIX_BUG_CLEAR_KILL_NUM_LOGIC = true;
	/**
	 * 新箭塔逻辑
	 * */
	public const bool NEW_ARROW_LOGIC = true;

	/// <summary>
	/// 新箭塔特效
	/// </summary>
	public const bool NEW_ARROW_LOGIC_EFFECT = true;

	/// <summary>
	/// 启动优化每页滑块和卡牌滑块
	/// </summary>
	public static bool NEW_CARD_ACTIVITY = true;
	/**
	 * 发送63协议标示符-KEY
	 * **/
	public const string KEY_SEND_PROTOCOL_63 = "KEY_SEND_PROTOCOL_63";


	/**
	 * 用于判定的当前日期
	 * */
	public static string KEY_GAME_CONFIG_DAY="KEY_GAME_CONFIG_DAY";



	/**
	 * 是否开启新的优化请求人数时间
	 * */
	public const bool IS_OPTIMIZATION_GET_SYCH_INVITATION_TIME = false;
	
	/**
	 * 优化 默认的获取时间
	 * */
	public const int GET_SYCH_INVITATION_TIME_DEFAINT = 10;
	
	/**
	 * 优化之后的请求人数数据量时间
	 * */
	public const int GET_SYCH_INVITATION_TIME_OPTIMIZATION = 15;

	public bool getCurDay;
	public bool delCurDay;
	public bool setCurDay;
	public bool isCurDay;
	// Update is called once per frame
	void Update () 
	{
		// Each flag is cleared before its action, so one set runs the action once.
		if(getCurDay)
		{
			getCurDay = false;
			getCurDayLogic();
		}

		if(delCurDay)
		{
			delCurDay = false;
			delGameConfigDay();
		}

		if(setCurDay)
		{
			setCurDay = false;
			GzOptimization.setGameConfigDay();
		}

		if(isCurDay)
		{
			isCurDay = false;
			Debug.LogError(isCurDayLogic());
		}
	}


	/*
	 *候判定当天获取数据 
	 * */
		public void getCurDayLogic()
		{
			DateTime now =     new   DateTime(DateTime.Now.Ticks);
			
			
			Debug.LogError(now.Date.ToString());
			Debug.LogError(now.ToShortDateString());
	
				Debug.LogError(GzOptimization.getGameConfigDay());
		}

	/// <summary>
	/// 获得游戏配置的天
	/// </summary>
	/// <returns>The game config day.</returns>
	public static string getGameConfigDay()
	{	
		// Returns string.Empty when no day has been stored.
		return PlayerPrefs.GetString(GzOptimization.KEY_GAME_CONFIG_DAY,string.Empty);
	}

	/// <summary>
	/// 设置游戏配置的天
	/// </summary>
	public static void setGameConfigDay()
	{	
		PlayerPrefs.SetString(GzOptimization.KEY_GAME_CONFIG_DAY,GzOptimization.getCurDayStrig());
	}
	
	/// <summary>
	/// 删除游戏配置的天
	/// </summary>
	public static void delGameConfigDay()
	{	
		PlayerPrefs.DeleteKey(GzOptimization.KEY_GAME_CONFIG_DAY);
	}
	
	/// <summary>
	/// 获取当前日期的字符串
	/// </summary>
	/// <returns>The config day.</returns>
	public static  string getCurDayStrig()
	{	
		DateTime now =     new   DateTime(DateTime.Now.Ticks);
		// ToShortDateString uses the current culture's format, so stored and compared strings
		// match only when both were produced under the same culture settings.
		return 	now.ToShortDateString();
	}



	/// <summary>
	/// 根据当前数据判定当前日期
	/// </summary>
	/// <returns><c>true</c> if this instance is cur day logic; otherwise, <c>false</c>.</returns>
	public static bool isCurDayLogic()
	{	

		// Plain string equality, so the result becomes false once the date changes, and stays
		// false until setGameConfigDay runs again.
		return getCurDayStrig() == getGameConfigDay();

	}






	/**
	 * 获取邀请请求的时间CD，返回10秒钟
	 * */		
	public static  int GetSychInvitationNoticeTime()
	{
		//现在为了不想邀请好友界面的好友数量会立刻变更， 所以现在变成了小于10秒的都不请求，这样网盟会立刻返回该玩家可以邀请的数量
		return GET_SYCH_INVITATION_TIME_DEFAINT;
	}
	
	/**
	 * 设置发送协议63的表示符
	 * **/		
	public static void SetSendProtocol63(bool yn)
	{
		PlayerPrefs.SetInt(KEY_SEND_PROTOCOL_63,yn?1:0);
	}
	
	/**
	 * 获取发送协议63的表示符
	 * 默认是发送的
	 * **/		
	public static bool IsSendProtocol63()
	{
		// A missing key reads as 1, so sending stays on until SetSendProtocol63(false) stores 0.
		return PlayerPrefs.GetInt(KEY_SEND_PROTOCOL_63,1)==1?true:false;
	}
	
	/**
	 * 删除发送协议63的表示
	 * **/		
	public static void DeleteSendProtocol63()
	{
		// Removing the key restores the default of sending.
		DeleteKey(KEY_SEND_PROTOCOL_63);
	}





	/**
	 * 清除字段
	 * **/		
	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
}

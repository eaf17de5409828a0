/*
 * Test helpers for a new-player card activity. Three static requests each send the same JSON body
 * through NetManager under the register task type, and differ only in their response handler. The
 * body holds the user id, two device identifiers, a nickname and an extra test field. A successful
 * "has activity" response whose JSON has a data key chains into the activity request.
 * TestNewPlayerCard fires each request, or logs the kill message, once per inspector flag.
 */
using UnityEngine;
using System.Collections;
using LitJson;


#region 连接活动的

public class NewPlayerCardTestProtocol : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	/*
	 * 请求是否有积分墙，回应则说明支持
	 * */
	public static void GetHasActivity()
	{
		JsonObject jsonRequest = new JsonObject();
		jsonRequest.encode("userId",Singleton<UserDataManager>.Instance.UserId);
		string deviceId = DeviceHelper.getDeviceId();
		jsonRequest.encode("hardid",deviceId);
		jsonRequest.encode("oldHardid",SystemInfo.deviceUniqueIdentifier);
		jsonRequest.encode("nickName","测试名字");
		jsonRequest.encode("我给你发了个不认识的","我看我会不会收到");

		// The returned key is not kept here; the response handler records netData._key instead.
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER, jsonRequest, string.Empty, responseGetHasActivity);

	}

	/*
	 * 表示返回
	 * */
	public static void responseGetHasActivity(NetData netData)
	{
		// Recorded before the success check, so failed responses are recorded too.
		ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_REGISTER, netData._key);

		//判断是否有错误
		if(netData._isSuccess == false)
		{
			Debug.LogError("协议错误");

		}else
		{
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(netData._data);

			// A successful response whose JSON lacks a data key ends without any further request.
			if(jsonData!=null && ((IDictionary)jsonData).Contains("data"))
			{
				Debug.LogError("收到了是否支持新活动");
				GetNewPlayerActivity();
			}else
			{
				return;
			}
		}
	}


	//下面的是新手冲级卡活动的

	public static void GetNewPlayerActivity()
	{
		JsonObject jsonRequest = new JsonObject();
		jsonRequest.encode("userId",Singleton<UserDataManager>.Instance.UserId);
		string deviceId = DeviceHelper.getDeviceId();
		jsonRequest.encode("hardid",deviceId);
		jsonRequest.encode("oldHardid",SystemInfo.deviceUniqueIdentifier);
		jsonRequest.encode("nickName","测试名字");
		jsonRequest.encode("我给你发了个不认识的","我看我会不会收到");
		
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER, jsonRequest, string.Empty, responseGetNewPlayerActivity);
		
	}
	
	/*
	 * 表示返回
	 * */
	public static void responseGetNewPlayerActivity(NetData netData)
	{
		//判断是否有错误
		if(netData._isSuccess == false)
		{
			// Neither this handler nor the buy handler reads the response body; both only log the
			// outcome.
			Debug.LogError("协议错误");
			
		}else
		{
			Debug.LogError("收到了新活动信息");
		}

	}

	//下面是购买新活动的

	public static void BuyNewPlayerActivity()
	{
		JsonObject jsonRequest = new JsonObject();
		jsonRequest.encode("userId",Singleton<UserDataManager>.Instance.UserId);
		string deviceId = DeviceHelper.getDeviceId();
		jsonRequest.encode("hardid",deviceId);
		jsonRequest.encode("oldHardid",SystemInfo.deviceUniqueIdentifier);
		jsonRequest.encode("nickName","测试名字");
		jsonRequest.encode("我给你发了个不认识的","我看我会不会收到");
		
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER, jsonRequest, string.Empty, responseBuyNewPlayerActivity);
		
	}
	
	/*
	 * 表示返回
	 * */
	public static void responseBuyNewPlayerActivity(NetData netData)
	{
		//判断是否有错误
		if(netData._isSuccess == false)
		{
			Debug.LogError("协议错误");
			
		}else
		{
			Debug.LogError("购买新活动成功 ");
			
		}

	}

}

public class TestNewPlayerCard : MonoBehaviour 
{
	public bool test1;
	public bool test2;
	public bool test3;
    public bool printCurTopKill;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
    {
		// Each flag is cleared before its call, so setting it once sends exactly one request.
		if(test1)
		{
			test1 = false;
			NewPlayerCardTestProtocol.GetHasActivity();
		}

		if(test2)
		{
			test2 = false;
			NewPlayerCardTestProtocol.GetNewPlayerActivity();
		}

		if(test3)
		{
			test3 = false;
			NewPlayerCardTestProtocol.BuyNewPlayerActivity();
		}
        if (printCurTopKill)
        {
            printCurTopKill = false;
            printCurTopKillLogic();
        }
	}

    private void printCurTopKillLogic()
    {

        // Pulls the kill summary from BattleManager and prints it as an error so it shows in the
        // log.
        string message = Singleton<BattleManager>.Instance.getKillMessage();

        Debug.LogError(message);
    }

}
#endregion

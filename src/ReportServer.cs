/*
 * Collects network-quality samples and uploads them in batches through
 * NetManager.reportNetworkDelay. While the socket is connected, Update calls ReportSocket every
 * 0.17 s. Each call records the network type, the distance between the local player and its last
 * server position, the last FPS value set through FPS, and a delay code, then sends the list once
 * about 60 s of samples have built up. ReportHttp is called per HTTP task with its start time,
 * records the elapsed time and status, and sends its own list once 60 s have passed since the last
 * send.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReportServer : Singleton<ReportServer>
{
	const float REPORTINTERVAL = 60f;
	float m_fReportInterval = REPORTINTERVAL;

	List<WebSocketDelayData> m_listWebSocketDatas = new List<WebSocketDelayData>();

	float fps;
	public float FPS
	{
		set{
			fps = value;
		}
	}

	float oneTime = 0.17f;
	
	List<HttpDelayData> m_listHttpDelayDatas = new List<HttpDelayData>();
	long m_lLastSendHttpDelayDataTime = 0;

	public void OnStart()
	{        
	}

	void Update () {
		if (Singleton<NetManager>.Instance.GetSocketState())
		{
			oneTime -= Time.deltaTime;
			if (oneTime <= 0)
			{
				oneTime = 0.17f;
				ReportSocket();
			}
		}
    }
    
	public void ReportHttp(ReportHttpTaskType reportType, long state, long startTime, string strUrl)
	{
		if (!GzProcessFlag.Instance.canRunReport())
		{
			return;
		}

		JsonObject m_kContentObj = new JsonObject();
    	
		string str_netType;
		long endTime = NetUtil.GetTimeStamp ();
		switch (DeviceHelper.getNetWorkState ())
		{
			case 1:
				str_netType = "2G";
		        break;
			case 2:
				str_netType = "3G";
		        break;
			case 5:
				str_netType = "4G";
		        break;
			default:
				str_netType = "WIFT";
		        break;
		}

		if (!DeviceHelper.isNetworkReady ()) {
			// A status of 601 replaces the caller's state whenever the network is down at the
			// moment of reporting.
			state = 601;
		}
		HttpDelayData data = new HttpDelayData(state,str_netType, endTime - startTime, endTime);
		m_listHttpDelayDatas.Add (data);



		// The first call only starts the clock, so the first HTTP batch goes out no sooner than
		// 60000 (REPORTINTERVAL times 1000) timestamp units later; if the network is down then,
		// samples keep accumulating until a later call finds it ready.
		if (m_lLastSendHttpDelayDataTime == 0) {
			m_lLastSendHttpDelayDataTime = NetUtil.GetTimeStamp ();
		} else {
			if (endTime - m_lLastSendHttpDelayDataTime >= REPORTINTERVAL * 1000 || GzDebug.TEST_FALSE) {
				if ((DeviceHelper.isNetworkReady ()) || GzDebug.TEST_FALSE) {
					m_lLastSendHttpDelayDataTime = endTime;
					ReportHttpContent httpContent = new ReportHttpContent();
					httpContent.list = m_listHttpDelayDatas.ToArray();
					m_listHttpDelayDatas.Clear();
					NetManager.Instance.reportNetworkDelay(NetConfig.HttpTaskType.HttpTaskType_Report_Http, (int)reportType,httpContent.encode());

				}
			}
		}

	}
    
	public void ReportSocket()
	{
		if(Singleton<GameValues>.Instance.player == null)
		{
			return;
		}
		string str_netType;
		long endTime = NetUtil.GetTimeStamp ();
		float posDis = Vector3.Distance(Singleton<GameValues>.Instance.player.transform.position,
		                                      Singleton<BattleManager>.Instance.GetLastPlayerServerPos());
		int lDelay = 200;
		switch (DeviceHelper.getNetWorkState ())
		{
			case 1:
				str_netType = "2G";
		        break;
			case 2:
				str_netType = "3G";
		        break;
			case 5:
				str_netType = "4G";
		        break;
		    case 4:
				lDelay = 602;
		        str_netType = "WIFT";
		        break;
			default:
				str_netType = "WIFT";
		        break;
		}

		WebSocketDelayData data = new WebSocketDelayData(str_netType, endTime, posDis,fps,lDelay);
		m_listWebSocketDatas.Add (data);
		if(m_fReportInterval > 0)
		{
			// Each sample takes 0.17 from the 60 budget, so 353 samples (about 60 s of Update
			// ticks) bring it to zero or below; while the network is not ready the budget stays
			// spent and every following sample retries the send.
			m_fReportInterval -= 0.17f;
		}

		if (m_fReportInterval <= 0) {
			if ((DeviceHelper.isNetworkReady ())) {
				m_fReportInterval = REPORTINTERVAL;

				ReportWebSocketContent webContent = new ReportWebSocketContent();
				webContent.list = m_listWebSocketDatas.ToArray();
				m_listWebSocketDatas.Clear();

				NetManager.Instance.reportNetworkDelay(NetConfig.HttpTaskType.HttpTaskType_Report_Websocket,1000,webContent.encode());
			}

		}
	}

}

/*
 * Runs the battle royale matching screen: it shows twelve player slots and asks the server for the
 * matching state every two seconds. Start seeds the member list with this player, finds the slot
 * widgets and draws them; Update then polls the server. On each reply, responseUpdateState either
 * merges the returned team into the member list through updateList or, on a successful match,
 * stops polling and hands over to the game. updateList keeps members in join order by an
 * increasing index, moves this player to the first slot when present, and redraws only when
 * something changed. onClose asks the server to cancel and closes the panel without waiting for
 * the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class UIBattleRoyalePanel : MonoBehaviour
{
	/// <summary>
	/// Widget references for one slot, filled from a Player_N child; a child without a UIPanel
	/// leaves the fields null.
	/// </summary>
	private struct PlayerUI
	{
		public UISprite avator;
		public UILabel Label_Name;
		public UISprite Search;
		public UISprite me;
	}
	//匹配界面
	public UILabel m_labelTitle;
	public UILabel m_labelMatching;
	public UIWidget m_widgetPlayersContainer;
	
	private List<PlayerUI> m_listUIPlayers = new List<PlayerUI> ();
	/// <summary>
	/// Seconds left until the next poll; reset to 2 each time it runs out.
	/// </summary>
	private float m_fUpdateInterval = 2f;
	/// <summary>
	/// Next join-order index given to members arriving from the server; it only increases and
	/// starts at 0.
	/// </summary>
	private int m_nIndex = 0;
	private List<BattleRoyaleMemberData> m_listDatas = new List<BattleRoyaleMemberData> ();
	private List<SkinItemConfig> m_listSskinConfig = new List<SkinItemConfig> ();
	/// <summary>
	/// Set once a successful match is seen; it stops the polling and makes later replies return at
	/// once.
	/// </summary>
	private bool m_bStopUpdate = false;
	
	void Start ()
	{
		initData ();
		initUI ();
		//默认加入自己
		updateUI ();

	}
	
	void initData ()
	{
		m_listSskinConfig = LoadSkill.getSkinConfigList ();
		// The loop runs once and adds this player with index 0, so the list is not empty at the
		// first reply and updateList's first-update branch is not taken then.
		for (int i = 0; i < 1; i++) {
			BattleRoyaleMemberData data = new BattleRoyaleMemberData ();
			//默认自己,策划要求自己永远放在第一个位置
			if (i == 0) {
                data.userId = Singleton<UserDataManager>.Instance.UserId;
                data.nickName = Singleton<UserDataManager>.Instance.NickName;
                data.skinId = Singleton<UserDataManager>.Instance.SkinId;
				data.index = 0;
			}
			m_listDatas.Add (data);
		}
	}
    
	void initUI ()
	{
		if (m_widgetPlayersContainer != null) {
			// List position i maps to child Player_(i+1); updateUI indexes this list from 0 to 11.
			for (int i = 1; i <= 12; i++) {
				PlayerUI player;
				player = new PlayerUI ();
				string childName = "Player_" + i;
				UIPanel child = m_widgetPlayersContainer.transform.FindChild (childName).gameObject.GetComponent<UIPanel> ();
				if (child != null) {
					player.avator = child.transform.FindChild ("avator").gameObject.GetComponent<UISprite> ();
					player.Label_Name = child.transform.FindChild ("Label_Name").gameObject.GetComponent<UILabel> ();
					player.Search = child.transform.FindChild ("Search").gameObject.GetComponent<UISprite> ();
					player.me = child.transform.FindChild ("me").gameObject.GetComponent<UISprite> ();
				}
				m_listUIPlayers.Add (player);
			}
		}
		if (m_labelTitle != null) {
			m_labelTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("battle_royale_button_1");
		}
		
		if (m_labelMatching != null) {
			m_labelMatching.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("battle_royale_matching");
		}
	}
	
	void Update ()
	{
		if (!m_bStopUpdate) {
			// At 60 fps the interval drops by about 0.0167 per frame, so a request goes out
			// roughly every 120 frames.
			m_fUpdateInterval -= Time.deltaTime;
			if (m_fUpdateInterval <= 0) {
				m_fUpdateInterval = 2f;
				updateState ();
			}
		}
	}
	
	void updateState ()
	{
		BattleRoyaleSendContent sendContent = new BattleRoyaleSendContent ();
		// The reply arrives later through responseUpdateState; a new request is sent every
		// interval whether or not the previous one has been answered.
		string url = Singleton<NetManager>.Instance.call (NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, sendContent, new NetManager.EventHandler (responseUpdateState));
		if (Debugger.ifLog) {
			Debug.Log ("jdoe updatestate url is " + url);
		}
	}
	
	void responseUpdateState (NetData netdata)
	{
        // Replies arriving after a match was found are dropped, including replies to requests sent
        // before the flag was set.
        if (m_bStopUpdate)
        {
            return;
        }

        // Timing and URL are reported, looked up by request key, before the success check, so
        // failed requests are reported too.
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_BattleRoyale, netdata._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netdata._key],Singleton<NetManager>.Instance.m_dicHttpUrls[netdata._key]);
		ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, netdata._key);
		if(!netdata._isSuccess){
			if (Debugger.ifLog) {
				Debug.Log ("jdoe : net error");
			}
			return;
		}
		if (Debugger.ifLog) {
			Debug.Log("jdoe : 匹配数据：" + netdata._data);
		}
		//判断是否是报错
		JsonData jsonData = JsonMapper.ToObject (netdata._data);
		if (jsonData.Contains ("code")) {
			int code = (int)jsonData ["code"];
			if (code == 0) {
				JsonData data = jsonData ["data"];
				int state = (int)data ["state"];//0:未开始 1:匹配中 2:匹配超时 3:匹配成功
				// States 0 and 1 refresh the slot list; state 3 enters the match; state 2 and any
				// other value are ignored, and polling continues.
				if (state == 0 || state == 1) {
					//更新列表
					BattleRoyaleRecvContent recvContent = JsonMapper.ToObject<BattleRoyaleRecvContent> (netdata._data);
					updateList (recvContent);
				} else if (state == 3) {	
					//防止重复匹配成功多次触发
					if (!m_bStopUpdate) {
						// Setting the flag here also stops Update from sending further requests.
						m_bStopUpdate = true;
					} else {
						return;
					}
					//清除所有缓存，开屏广告占用了短连接请求
					Singleton<NetManager>.Instance.clearTaskCache (NetConfig.HttpName);
					UIManager.showLoading(true);
					InfocUtils.reportBattleRoyaleEnter (InfocUtils.BattleRoyaleEnterClickType.BattleRoyaleEnterClickType_InBattle);
					//匹配成功进入到pos
					Singleton<TempNetData>.Instance.pairJsonData = JsonMapper.ToObject (NetUtil.replaceString (netdata._data));
					Debugger.Log (Singleton<TempNetData>.Instance.pairJsonData.ToJson ());
					Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
					GameLogic.ModeManager.setModeType (EModeType.eBattleRoyale);	
					Singleton<TempNetData>.Instance.gameState = GameState.E_Game_Paring;
					Singleton<GameValues>.Instance.OnNet = true;
					//connect
					Singleton<NetManager>.Instance.onConnectSocket();
				}
			} else {
				if (Debugger.ifLog) {
					Debug.Log ("jdoe : code is " + code);
				}
			}
		} else {
			if (Debugger.ifLog) {
				Debug.Log ("jdoe : code is missing");
			}
		}
	}
	
	void updateList (BattleRoyaleRecvContent content)
	{
		// A reply without team data leaves both the list and the slots unchanged.
		if (content == null || content.data == null || content.data.team == null) {
			Debugger.LogError ("UIBattleRoyalePanel.updateList() param content is null !!!");
			return;
		}
		//把接收到的数据转換个hash 表
		Dictionary<int, BattleRoyaleMemberData> dicDatas = new Dictionary<int, BattleRoyaleMemberData> ();
		foreach (BattleRoyaleMemberData r in content.data.team) {
			// Dictionary.Add throws if the team holds the same userId twice.
			dicDatas.Add (r.userId, r);
		}
		bool bNeedUpdate = false;//是否需要更新UI
		//第一次更新
		if (m_listDatas.Count == 0) {
			foreach (BattleRoyaleMemberData r in content.data.team) {
				if (r != null) {
					r.index = m_nIndex++;
					m_listDatas.Add (r);
				}
			}
			if (m_listDatas.Count > 0) {
				bNeedUpdate = true;//数据的Count > 0则更新UI，减少UI刷新
			}
		} else {
			List<BattleRoyaleMemberData> listRemove = new List<BattleRoyaleMemberData> ();
			// Members missing from the reply are queued and removed after the loop. Matched
			// members get their skin and name refreshed and are taken out of the dictionary, so
			// only newcomers remain there afterwards.
			for (int i = 0; i < m_listDatas.Count; i++) {
				if (!dicDatas.ContainsKey (m_listDatas [i].userId)) {//发现多余的
					bNeedUpdate = true;
					listRemove.Add (m_listDatas [i]);
				} else {
					if (m_listDatas [i].skinId != dicDatas [m_listDatas [i].userId].skinId) {
						m_listDatas [i].skinId = dicDatas [m_listDatas [i].userId].skinId;
						bNeedUpdate = true;
					}
					if (m_listDatas [i].nickName != dicDatas [m_listDatas [i].userId].nickName) {
						m_listDatas [i].nickName = dicDatas [m_listDatas [i].userId].nickName;
						bNeedUpdate = true;
					}
					dicDatas.Remove (m_listDatas [i].userId);
				}
			}
			
			foreach (BattleRoyaleMemberData r in listRemove) {
				bNeedUpdate = true;
				m_listDatas.Remove (r);
			}
			
			// Newcomers are appended with fresh indexes, in dictionary enumeration order; for
			// example, with m_nIndex at 3, two newcomers get 3 and 4.
			foreach (KeyValuePair<int, BattleRoyaleMemberData> pair in dicDatas) {
				if (pair.Value != null) {
					bNeedUpdate = true;
					pair.Value.index = m_nIndex++;
					m_listDatas.Add (pair.Value);
				}
			}
			dicDatas.Clear ();
		}
		if (bNeedUpdate) {
			// Sorting by index keeps earlier arrivals ahead of later ones.
			m_listDatas.Sort (delegate(BattleRoyaleMemberData x, BattleRoyaleMemberData y) {				
				return x.index.CompareTo (y.index);
			});
			//这一快确保自己一直处于第一个位置
			if (m_listDatas != null && m_listDatas.Count > 0 && m_listDatas [0].userId != Singleton<UserDataManager>.Instance.UserId) {
				for (int i = 0; i < m_listDatas.Count; i++) {
					if (m_listDatas [i].userId == Singleton<UserDataManager>.Instance.UserId) {
						//声明一个临时的，避免乱搞
						BattleRoyaleMemberData temp = new BattleRoyaleMemberData ();
						temp.userId = m_listDatas [0].userId;
						temp.skinId = m_listDatas [0].skinId;
						temp.nickName = m_listDatas [0].nickName;
						
						//把自己的信息放到第一个位置
						m_listDatas [0].userId = m_listDatas [i].userId;
						m_listDatas [0].skinId = m_listDatas [i].skinId;
						m_listDatas [0].nickName = m_listDatas [i].nickName;
			
						//把第一个位置的信息放到第i个位置
						m_listDatas [i].userId = temp.userId;
						m_listDatas [i].skinId = temp.skinId;
						m_listDatas [i].nickName = temp.nickName;
						break;
					}
				}
			}
			updateUI ();
		}
	}
	
	public void updateUI ()
	{
		// The UI has exactly 12 slots. Members past the twelfth are not shown, and slots past the
		// list count show the searching state.
		for (int i = 0; i < 12; i++) {
			//UI的上限是12人
			if (m_listDatas != null) {
				//这一个if处理列表是空的情况，不过貌似不会发生
				//添加真实数据
				if (i < m_listDatas.Count && m_listDatas [i].userId != 0) {
					m_listUIPlayers [i].avator.gameObject.SetActive (true);
					m_listUIPlayers [i].Label_Name.gameObject.SetActive (true);
					// The avatar sprite is "char_" plus the config's skinId, falling back to
					// char_1 when no config has this id.
					SkinItemConfig cfgData = getSkinCfgByID (m_listDatas [i].skinId);
					if (cfgData != null) {
						m_listUIPlayers [i].avator.spriteName = "char_" + cfgData.skinId;
					} else {
						m_listUIPlayers [i].avator.spriteName = "char_1";
					}
					m_listUIPlayers [i].Label_Name.text = m_listDatas [i].nickName;
					m_listUIPlayers [i].me.gameObject.SetActive (m_listDatas [i].userId == Singleton<UserDataManager>.Instance.UserId);
					m_listUIPlayers [i].Search.gameObject.SetActive (false);
				} else {
					// Empty slots, including entries whose userId is 0, show only the searching
					// marker.
					m_listUIPlayers [i].avator.spriteName = "char_1";
					m_listUIPlayers [i].avator.gameObject.SetActive (false);
					m_listUIPlayers [i].Label_Name.gameObject.SetActive (false);
					m_listUIPlayers [i].me.gameObject.SetActive (false);
					m_listUIPlayers [i].Search.gameObject.SetActive (true);
				}
			}
		}
	}
	
	private SkinItemConfig getSkinCfgByID (int skinID)
	{
		// Linear search by id: the first matching config is returned, and null means no config
		// matched.
		foreach (SkinItemConfig c in m_listSskinConfig) {
			if (c.id == skinID) {
				return c;
			}
		}
		return null;
	}
	
	public void onClose ()
	{
		// The cancel click is reported and the cancel request is sent without a callback; the
		// panel is then popped straight away.
		InfocUtils.reportBattleRoyaleEnter (InfocUtils.BattleRoyaleEnterClickType.BattleRoyaleEnterClickType_Cancel);
		CancelBattleRoyaleSendContent sendContent = new CancelBattleRoyaleSendContent ();
		//不处理返回值，通过长连接接收状态刷新数据
		string url = Singleton<NetManager>.Instance.call (NetConfig.HttpTaskType.HttpTaskType_CancelBattleRoyale, sendContent, null);
		if (Debugger.ifLog) {
			Debug.Log ("jdoe : 取消匹配" + url);
		}
		UIManager.PopUI ();
	}
}

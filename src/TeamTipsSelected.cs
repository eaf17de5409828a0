/*
 * Drives a popup that shows one of several localized prompts and a free-video-for-diamonds offer.
 * setTips has to run before Start, because Start reads the stored mode: mode 2 shows Confirm and
 * Cancel, and any other mode asks the server how many reward videos remain. The count reply, the
 * ad click, the finished video and the diamond grant reply each report their outcome through
 * switchVedioState. That method records the ad state in objFreeVedioType and toggles the buttons.
 * Every button closes the popup and then passes the mode plus 1 or 0 to the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;
public class TeamTipsSelected : MonoBehaviour {
	public UILabel Label_Dissolve;
	public UILabel Label_Leave;
	public UILabel Label_Gohome;
	public UILabel Label_Cancel;
	public UILabel Label_Confirm;
	public UILabel Label_TryAgain;
	public UILabel Label_Gold;
	public UILabel Label_Diamond;
	public UILabel Label_Pay;
	public UILabel Label_Ok;
	//视频相关
	public UILabel Label_FreeAd;
	public UILabel Label_Buy;
	public UILabel label_ZJ;
	private UILabel diamondNum_text;//钻石个数(会创建缓动元素)
	//代码管理按钮
	public UIButton Button_Confirm;
	public UIButton Button_Cancel;
	public UIButton Button_FreeVido;
	public UIButton Button_ZJBuy;
	public UIButton Button_ok;
	public UIButton Button_RtBy;
	public UIButton Button_Return;
	
	private UIType mStoreType;
	//视频广告不同UI的标识枚举
	private storeFreeAdType objFreeVedioType;
	private Transform mDiamondNum;//钻石个数(会创建缓动元素)
	/// <summary>
	/// Seconds left in the current TimeHelper.day period, set whenever the panel enters the
	/// countdown state.
	/// </summary>
	private long countSecond = 0;
	/// <summary>
	/// Code given to setTips; Start branches on it, and every callback call passes it back.
	/// </summary>
	private int mode;
	private List<DiamondItemData> mDiamondConfigList;
	private ButtonCallback buttonCallback;
	
	/// <summary>
	/// Sent as operateType; it also selects the extra reward fields in operateDiamond.
	/// </summary>
	private int DIAMOND_FREE_AD = 1001;
	/// <summary>
	/// Views left as last reported by the server; it stays -1 until a count reply or a grant sets
	/// it.
	/// </summary>
	public int numFreeVedio = -1;
	/// <summary>
	/// Diamonds requested per video. RefeshUI adds this to the shown totals, and it is reported as
	/// the amount gained.
	/// </summary>
	private int WatchVideoRewardBack = 10;

	private List<GameObject> mDiamondItemsList = new List<GameObject> ();
	
	private long utctimeFromServer = -1;	//服务器时间

	public SkinItemConfig config;

	/// <summary>
	/// The callback receives the mode from setTips and 1 for Confirm, RtBy, ZJBuy and ok, or 0 for
	/// Cancel and Return. It runs after the popup has been popped.
	/// </summary>
	public void setButtonCallback(ButtonCallback cback) {
		buttonCallback = cback;
	}


	/// <summary>
	/// Labels are localized and clicks wired here, so setTips must already have stored the code for
	/// the mode branch below.
	/// </summary>
	void Start () {
		initLanguage ();
		UIEventListener.Get (Button_Confirm.gameObject).onClick = buttonClicked;
		UIEventListener.Get (Button_Cancel.gameObject).onClick = buttonClicked;
		UIEventListener.Get (Button_ZJBuy.gameObject).onClick = buttonClicked;
		UIEventListener.Get (Button_ok.gameObject).onClick = buttonClicked;
		UIEventListener.Get (Button_RtBy.gameObject).onClick = buttonClicked;
		UIEventListener.Get (Button_Return.gameObject).onClick = buttonClicked;
		// Mode 2 is a plain confirm/cancel choice, hides ok and never queries video counts.
		if (mode == 2) {
			Button_Confirm.gameObject.SetActive (true);
			Button_Cancel.gameObject.SetActive (true);
			Button_ok.gameObject.SetActive (false);
		} else {
			InitWatchVideNum ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Activates only the label for the given code and leaves the other labels as they are. Codes
	/// outside 1-7 only store the mode. Code 7 needs config set first, because its text is built
	/// from the skin's price, currency and name.
	/// </summary>
	public void setTips(int code){
		mode = code;
		switch(code){
		case 1:
			Label_Dissolve.gameObject.SetActive(true);
			break;
		case 2:
			Label_Leave.gameObject.SetActive(true);
			break;
		case 3:
			Label_Gohome.gameObject.SetActive(true);
			break;
		case 4:
			Label_TryAgain.gameObject.SetActive(true);
			break;
		case 5:
			Label_Gold.gameObject.SetActive(true);
			break;
		case 6:
			Label_Diamond.gameObject.SetActive(true);
			break;
		case 7:
			Label_Pay.gameObject.SetActive(true);

			// buy 1 prices the skin in gold and buy 2 in diamonds. Any other value keeps the
			// label's existing text.
			if (config.buy == 1) {
				Label_Pay.GetComponent<UILabel> ().text = string.Format (Singleton<LanguageManager>.Instance.getLanguageByTID ("store_twice_confirm"), config.skinPrice, Singleton<LanguageManager>.Instance.getLanguageByTID ("Golden"),Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_name_{0}",config.id)));
			} else if(config.buy == 2){
				Label_Pay.GetComponent<UILabel> ().text = string.Format (Singleton<LanguageManager>.Instance.getLanguageByTID ("store_twice_confirm"), config.skinPrice, Singleton<LanguageManager>.Instance.getLanguageByTID ("result_reward_diamond"),Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_name_{0}",config.id)));
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Label_Ok, Label_Buy and label_ZJ share one text key, so the three buy buttons read the same.
	/// </summary>
	private void initLanguage(){
		Label_Dissolve.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("team_tips_selected_dissolve");
		Label_Leave.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("team_tips_selected_leave");
		Label_Gohome.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("team_tips_selected_gohome");
		Label_TryAgain.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection");
		Label_Gold.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("coins_not_enough_desc");
		Label_Diamond.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("gems_not_enough_desc");
		Label_Cancel.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("button_cancel");
		Label_Confirm.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("button_confirm");
		Label_Ok.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("not_enough_button_buy");

		Label_FreeAd.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("buy_label_free");
		Label_Buy.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("not_enough_button_buy");
		label_ZJ.GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("not_enough_button_buy");
	}
	//按钮回调
	void buttonClicked (GameObject obj)
	{
		// Each branch pops this popup before calling back, so the callback runs with the popup
		// already closed. Confirm, RtBy, ZJBuy and ok report 1.
		if (obj == Button_Confirm.gameObject) {
			UIManager.PopUI ();
			if(buttonCallback != null){
				buttonCallback(mode,1);
			}
		}else if(obj == Button_RtBy.gameObject){
			UIManager.PopUI ();
			if(buttonCallback != null){
				buttonCallback(mode,1);
			}
		} else if (obj == Button_Cancel.gameObject) {
			UIManager.PopUI ();
			if(buttonCallback != null){
				buttonCallback(mode,0);
			}
		}else if(obj == Button_Return.gameObject){
			UIManager.PopUI ();
			if(buttonCallback != null){
				buttonCallback(mode,0);
			}
		} else if (obj == Button_ZJBuy.gameObject) {
			UIManager.PopUI ();
			if(buttonCallback != null){
				buttonCallback(mode,1);
			}
		}else if(obj == Button_ok.gameObject){
			UIManager.PopUI ();
			if(buttonCallback != null){
				buttonCallback(mode,1);
			}
		}
	}
	
	//视频点击按钮
	public void InitWatchVideNum()
	{
		// Only sends the count request; the resulting UI changes happen in
		// onResponseVedioCountDown.
		sychVedioCountDown();
	}
	public void onClickAdVideBtnByStore(){
		
		// Without network it shows a tip and forces the NETFAIL state. Otherwise it re-requests
		// the count and acts on objFreeVedioType, and only the SEEVEDIO state tries to play an ad.
		if (!DeviceHelper.isNetworkReady ())
		{
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10 * 2, 0), false);
			switchVedioState (storeFreeAdType.UI_TYPE_NETFAIL,-1);
			return;
		}

		sychVedioCountDown ();
		switch (objFreeVedioType)
		{
		    
		case storeFreeAdType.UI_TYPE_NOVEDIO:case storeFreeAdType.UI_TYPE_COUNTDOWN:case storeFreeAdType.UI_TYPE_NETFAIL:
			//没有视频广告,倒计时中，网络查询失败
			break;
		
		case storeFreeAdType.UI_TYPE_SEEVEDIO:
			
			bool videoIsCanShow=Singleton<AdsManager>.Instance.loginVideoIsCanShow();
			// When no ad is ready, a tip is shown and the store scene is reported before
			// returning.
			if(!videoIsCanShow)
			{
				Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("ads_free_goldencoins_tips2"), new Vector3 (0, GameConfigs.height / 10 * 2, 0), false);
				//无视频广告
				InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_ByStore,7);
				return;
			}
			//有视频广告,去点击
			bool effective=Singleton<AdsManager>.Instance.showLoginVideo(true);
			// The click is reported only when showLoginVideo returns true.
			if(!effective){
				return;
			}
			InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_ByStore,2);
			break;
		
		}
		
		
	}
	private void switchVedioState(storeFreeAdType state,int num)
	{
		// Stores the new state first, then pushes the current numFreeVedio to the start panel
		// before the switch runs. In SEEVEDIO the method stores num and writes it into the times
		// label under bg/Free_button.
		Transform trans=transform.Find("bg/Free_button");
		
		objFreeVedioType=state;
		
		refreshLoginPanelVedioCount();
		
		switch(objFreeVedioType)
		{
		
		case storeFreeAdType.UI_TYPE_SEEVEDIO:
			
			numFreeVedio=num;
			trans.Find("btn_text").FindChild("times").gameObject.GetComponent<UILabel>().text=num+"";
			break;
		
		case storeFreeAdType.UI_TYPE_NOVEDIO:
			
			string foo=Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_watch_button");

			// Swaps the confirm and free-video buttons for the direct buy button.
			Button_ZJBuy.gameObject.SetActive(true);
			Button_Confirm.gameObject.SetActive(false);
			Button_FreeVido.gameObject.SetActive(false);
			
			break;
		
		case storeFreeAdType.UI_TYPE_COUNTDOWN:
			
			// Hides RtBy and the free-video button and shows the direct buy button.
			Button_RtBy.gameObject.SetActive(false);
			Button_FreeVido.gameObject.SetActive(false);
			Button_ZJBuy.gameObject.SetActive(true);
			
			break;
		
		// NETFAIL only records the state and leaves the buttons unchanged.
		case storeFreeAdType.UI_TYPE_NETFAIL:
			
			break;
		
		}
		// On the CN channel the free-video button is hidden in every state. RtBy's local x is
		// subtracted from itself, which moves it to x 0, so a position of (120, -40) becomes (0,
		// -40).
		if (UmengUtils.m_channel == ChannelType.CN) {
			Button_FreeVido.gameObject.SetActive(false);
			Button_RtBy.transform.localPosition -= new Vector3(Button_RtBy.transform.localPosition.x,0,0);
		}
	}
	private void refreshLoginPanelVedioCount(){
		GameObject startPanel=UIManager.GetUI(UIType.UI_Start);
		// Does nothing while the start panel is closed; otherwise it passes numFreeVedio, which
		// can still be -1.
		if(startPanel!=null) {
			LoginPanelManager mLoginPanelManager=startPanel.GetComponent<LoginPanelManager>(); 
			mLoginPanelManager.setVedioAdCount(numFreeVedio);
		}
	}
	//视频广告观看完成，免费领取钻石
	public void OnVideoAdComplete()
	{
		// Requests WatchVideoRewardBack diamonds, closes the popup and refreshes the diamond
		// labels without waiting for the reply. OnOperateDiamondResponse updates the stored total
		// later.
		operateDiamond(DIAMOND_FREE_AD,WatchVideoRewardBack);
		UIManager.PopUI ();

		RefeshUI ();

		InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_ByStore,3);
	}
	//@@加钻石或金币(仅网络请求)
	public void operateDiamond(int type,int diamondNum,string productId="")
	{
		// Shows a loading indicator that OnOperateDiamondResponse hides. For DIAMOND_FREE_AD the
		// request carries the amount fields; other types send only the ids and operateType.
		UIManager.showLoading(true);
		
		JsonObject jsonData = new JsonObject();
		jsonData.encode("userId", Singleton<UserDataManager>.Instance.UserId);
		jsonData.encode("deviceId", DeviceHelper.getDeviceId());
		jsonData.encode("oldHardid" ,SystemInfo.deviceUniqueIdentifier);												 
		jsonData.encode("idType" ,0);
		
		jsonData.encode("operateType",type);
		if(type==DIAMOND_FREE_AD)
		{
			jsonData.encode("type" ,1);
			jsonData.encode("num" ,diamondNum);
			jsonData.encode("business" ,"");
		}
		
		string url=Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_OperateDiamond,jsonData,"",OnOperateDiamondResponse);
	}
	//@@正常网络请求回调
	public void OnOperateDiamondResponse(NetData netData)
	{		
		// Timing data is looked up by netData._key, reported and then removed.
		Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_OperateDiamond, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime [netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls [netData._key]);
		Singleton<NetManager>.Instance.RemoveRegisterHttpTime (netData._key);

		UIManager.showLoading(false);
		string s = "";
		// On failure only a tip is shown, so s stays empty and an empty line is logged.
		if(!netData._isSuccess)
		{
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10 * 2, 0), false);
		}else
		{
			DiamondOperate diamondPackageResult=LitJson.JsonMapper.ToObject<DiamondOperate>(netData._data);
			s = "buy ad diamond success : old gold: "+Singleton<UserDataManager>.Instance.CoinNum+" old diamond: "+Singleton<UserDataManager>.Instance.DiamondNum+" net data: "+netData._data;
			
			// The stored total is replaced only on code 0. OnVedioAdDiamondBack still runs for
			// other codes and switches to NETFAIL.
			if(diamondPackageResult.code==0)
				Singleton<UserDataManager>.Instance.DiamondNum =diamondPackageResult.data.diamond;
			OnVedioAdDiamondBack(diamondPackageResult);
			
			InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_VIDEO_REWARD_Store_Reward,WatchVideoRewardBack);
			EventDispatcher.instance.InvokeEvent (EventNameList.eEventRefreshHomeGlodAndDiamond, null);
			
			//更新视频广告显示次数
			GameObject startPanel=UIManager.GetUI(UIType.UI_Start);
			if(startPanel!=null) {
				LoginPanelManager mLoginPanelManager=startPanel.GetComponent<LoginPanelManager>(); 
				mLoginPanelManager.setVedioAdCount(numFreeVedio);
			}
		}
		
		Utils.saveLog(s);		
	}
	
	//解析服务器返回的对象 统一resultString为空时为网络失败的情况,仅支持钻石返回,因为连接的是钻石表,并非仅限钻石.
	public void OnVedioAdDiamondBack(DiamondOperate content)
	{
		// Only code 0 counts as a grant; any other code moves the panel to NETFAIL.
		if(content.code==0)
		{
			// A remaining count of 1 or less means this view was the last, so the panel enters the
			// countdown state. Example: with utc 90,000,000 and a day of 86400, utctimeFromServer
			// is 90000 and countSecond is 86400 - 3600 = 82800.
			if(numFreeVedio<=1)
			{
				switchVedioState(storeFreeAdType.UI_TYPE_COUNTDOWN,-1);
				utctimeFromServer = content.data.utc / 1000;
				countSecond = TimeHelper.day - utctimeFromServer % TimeHelper.day;
				
			}else 
			{
				// Otherwise one view is used up: 3 left becomes 2, and the times label shows 2.
				numFreeVedio--;
				switchVedioState(storeFreeAdType.UI_TYPE_SEEVEDIO,numFreeVedio);
				
			}
			// Passes the server's new total with isBuy true.
			PurchaseDiamondSuccess ("free_diamond_2", content.data.diamond, true);
		}else 
		{
			switchVedioState(storeFreeAdType.UI_TYPE_NETFAIL,-1);
		}
		RefeshUI ();
		
	}

	/// <summary>
	/// Both labels show the stored total plus WatchVideoRewardBack, so 50 stored shows 60. It reads
	/// the ChooseSkin and Start panels directly, so both must be open. It also reports the reward
	/// each time it runs: from OnVideoAdComplete, from OnVedioAdDiamondBack, and two seconds after
	/// PurchaseDiamondSuccess.
	/// </summary>
	public void RefeshUI(){
		//禁卡选择界面
		ChooseSkinPanelManager mChooseSkinPanelManager = UIManager.GetUI (UIType.UI_ChooseSkinPanel).GetComponent<ChooseSkinPanelManager> ();
		mChooseSkinPanelManager.diamondLabel.text = (Singleton<UserDataManager>.Instance.DiamondNum + WatchVideoRewardBack).ToString ();
		InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_VIDEO_REWARD_Store_Reward,WatchVideoRewardBack);
		//主界面
		LoginPanelManager mLoginPanelManager = UIManager.GetUI (UIType.UI_Start).GetComponent<LoginPanelManager> ();
		mLoginPanelManager.diamondLabel.text = (Singleton<UserDataManager>.Instance.DiamondNum + WatchVideoRewardBack).ToString ();

		Debugger.LogError ("商城面板钻石数"+mChooseSkinPanelManager.diamondLabel.text + "主界面钻石数"+mLoginPanelManager.diamondLabel.text);
	}
	//@@购买钻石成功(isBuy=false时为广告赚钻石)
	public void PurchaseDiamondSuccess(string productId, int playerDiamond,bool isBuy=true)
	{
		// Logs the totals and the server's figure, reports the purchase by productId and refreshes
		// the start panel count.
		string s = "buy diamond success:  "+productId
		+" gold: "+Singleton<UserDataManager>.Instance.CoinNum+" diamond: "
		+Singleton<UserDataManager>.Instance.DiamondNum+" net diamond:  "+playerDiamond;
		Utils.saveLog(s);
		
		GamePurchaseManager.reportDimondById(productId,playerDiamond,isBuy);
		
		refreshLoginPanelVedioCount();

		// Invoke finds RefeshUI by its string name, so renaming that method silently stops this
		// delayed refresh.
		Invoke ("RefeshUI", 2.0f);
	}
	
	private void setPanelDiamond()
	{
		// Needs mDiamondNum to point at a transform with a diamond_label child.
		UILabel mdiamondNum=mDiamondNum.FindChild("diamond_label").GetComponent<UILabel>();
		
		mdiamondNum.text=Singleton<UserDataManager>.Instance.DiamondNum+"";
		
		Debugger.Log("setPanelDiamond:"+mdiamondNum.text);
		
	}
	//钻石增加缓动动画
	private void PlayAddNumAnimation(int count)
	{
		// Spawns the diamond_ani prefab under this panel and sends each of its children toward the
		// diamond sprite. Each finished tween adds one to diamondNum_text, whose text must parse
		// as an int, and destroys its child. The whole prefab is destroyed after two seconds.
		Transform end=transform.FindChild("MoveContainer/Num_diamond/diamond_sprite");
		
		string Path="prefab/Animator/diamond_ani";
		GameObject item=NGUITools.AddChild(gameObject,Resources.Load(Path) as GameObject);
		item.transform.localPosition=Vector3.zero;
		
		for(int i=0;i<item.transform.childCount;i++)
		{
			
			GameObject diamondObj=item.transform.GetChild(i).gameObject;
			diamondObj.SetActive (true);
			
			TweenTransform mTweenTransform= diamondObj.GetComponent<TweenTransform>();
			TweenAlpha mTA=diamondObj.GetComponent<TweenAlpha>();
			
			mTweenTransform.to=end;
			
			
			if(mTA)
			{
				mTA.ResetToBeginning();
				mTA.PlayForward();
			}
			
			EventDelegate.Add(mTweenTransform.onFinished, delegate() {
				
				
				diamondNum_text.text=(int.Parse(diamondNum_text.text)+1).ToString();
				
				Destroy(diamondObj);
				
			});
			
		}
		Destroy(item,2f);
	}
	
	//从server获取(确保有网络的情况下)是否有视频广告
	private void sychVedioCountDown()
	{
		
		// Sends the user and device ids. The reply goes to onResponseVedioCountDown, and the
		// returned url is only logged.
		JsonObject jsonData = new JsonObject();
		jsonData.encode("userId" ,Singleton<UserDataManager>.Instance.UserId);
		jsonData.encode("deviceId" ,DeviceHelper.getDeviceId());														 
		jsonData.encode("oldHardid" ,SystemInfo.deviceUniqueIdentifier);												 
		jsonData.encode("idType" ,0);
		
		string url=Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown,jsonData,"",onResponseVedioCountDown);
		Debugger.Log("sychVedioCountDown url: "+url);
		
	}
	//正常网络回调
	private void onResponseVedioCountDown(NetData netData)
	{
		Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_GetVedioCountDown, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime [netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls [netData._key]);
		Singleton<NetManager>.Instance.RemoveRegisterHttpTime (netData._key);
		
		ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown,netData._key);
		// A transport failure and a non-zero reply code both end in NETFAIL.
		if(!netData._isSuccess)
		{
			switchVedioState(storeFreeAdType.UI_TYPE_NETFAIL,-1);
			return;
		}
		else
		{
			
			VedioAdCountDown content= LitJson.JsonMapper.ToObject<VedioAdCountDown> (netData._data);
			//如果能加载到返回结果的话，
			if(content.code==0)
			{
				
				int count = content.data.a_times;
				// An a_times of 1 or more lets the user watch that many videos. Zero or fewer
				// hides ok and computes countSecond as OnVedioAdDiamondBack does. It then calls
				// updateCountDown by name every second, starting after one second.
				if(count>=1)
				{
					numFreeVedio=count;
					switchVedioState(storeFreeAdType.UI_TYPE_SEEVEDIO,count);
				}
				else
				{
					Button_ok.gameObject.SetActive(false);
					utctimeFromServer = content.data.utc/1000;
					countSecond = TimeHelper.day - utctimeFromServer % TimeHelper.day; 
					switchVedioState(storeFreeAdType.UI_TYPE_COUNTDOWN,-1);
					InvokeRepeating("updateCountDown",1,1);
					
				}
			}else 
			{
				switchVedioState(storeFreeAdType.UI_TYPE_NETFAIL,-1);
			}
		}
	}
}

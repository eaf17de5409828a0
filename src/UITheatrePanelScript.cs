/*
 * Rewarded-video panel that grants diamonds for each watched ad. Start binds child widgets by
 * path, draws an initial state, wires both buttons and asks the server how many views remain. That
 * reply sets currentAdStae and leftAdWatchNum and redraws; if views remain, playback starts at
 * once. The public OnVideoAdComplete sends a diamond-add request. Its reply stores the new
 * balance, lowers the remaining count, updates the state and plays a coin-fly animation.
 * currentAdStae is the shared state that both RefreshUI and WatchAd read.
 */
using UnityEngine;

public class UITheatrePanelScript : MonoBehaviour {

	#region UI控件

	public UILabel Txt_Title;

	public UILabel Txt_GetDiamondNum;

	public UILabel Txt_FreeWatch;

	public UILabel Txt_LeftWatchNum;

	public UIButton Btn_Close;

	public UIButton Btn_Watch;

	public UILabel Txt_GoldNum;

	public UILabel Txt_DiamondNum;

	#endregion
	/// <summary>
	/// Only UI_TYPE_SEEVEDIO enables the watch button and lets WatchAd start playback. Until the
	/// server replies, this field holds the enum's default value.
	/// </summary>
	FreeAdType currentAdStae;

	/// <summary>
	/// Views the server still allows; it is set from the reply's a_times and lowered by one after
	/// each successful reward.
	/// </summary>
	int leftAdWatchNum;

	/// <summary>
	/// Shared ad-event tracker; its fail flag is cleared in Start and set when a video cannot be
	/// shown.
	/// </summary>
	GzAdEventSta adEvent=GzAdEventSta.Instance();
	//观看视频can获得的钻石数量
	int watchAdRewadDiamondNum = 10;

	// Use this for initialization
	void Start () {
		adEvent.clearFail();
		// Widgets must be looked up before RefreshUI writes to them and before listeners are
		// attached. SyncVedioState comes last because its reply redraws the same widgets.
		InitUIComponent ();
		RefreshUI ();
		AddEventListener ();
		SyncVedioState ();

		Singleton<AdsManager>.Instance.ShowBannerAd ();
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Replaces any inspector assignments by finding each widget under fixed child paths, so every
	/// path must match the prefab hierarchy.
	/// </summary>
	private void InitUIComponent(){
		Btn_Close = transform.FindChild ("scaleContainer/Return").GetComponent<UIButton>();
		Btn_Watch = transform.FindChild ("scaleContainer/bg/Free_button").GetComponent<UIButton>();
		Txt_Title = transform.FindChild ("scaleContainer/bg/Label_Title").GetComponent<UILabel>();
		Txt_GetDiamondNum = transform.FindChild ("scaleContainer/bg/sell_count").GetComponent<UILabel>();
		Txt_FreeWatch = transform.FindChild ("scaleContainer/bg/Free_button/btn_text").GetComponent<UILabel>();
		Txt_LeftWatchNum = transform.FindChild ("scaleContainer/bg/Free_button/btn_text/times").GetComponent<UILabel>();
		Txt_GoldNum = transform.FindChild ("MoveContainer/Num_gold/gold_label").GetComponent<UILabel>();
		Txt_DiamondNum = transform.FindChild ("MoveContainer/Num_diamond/diamond_label").GetComponent<UILabel>();
	}

	/// <summary>
	/// Rebuilds every label from the current fields, and any state other than UI_TYPE_SEEVEDIO
	/// disables the button and shows 0. PlayDiamondAnim also reaches this method by name through
	/// Invoke, so renaming it breaks that delayed redraw.
	/// </summary>
	private void RefreshUI(){
		Txt_Title.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("advideo_title");
		Txt_GetDiamondNum.text = watchAdRewadDiamondNum+"";
		Txt_FreeWatch.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("buy_label_free");
		if (currentAdStae == FreeAdType.UI_TYPE_SEEVEDIO) {
			Btn_Watch.state = UIButtonColor.State.Normal;
			Btn_Watch.enabled = true;
			Txt_LeftWatchNum.text = leftAdWatchNum + "";
		} else {
			Btn_Watch.state = UIButtonColor.State.Disabled;
			Btn_Watch.enabled = false;
			Txt_LeftWatchNum.text = "0";;
		}
		Txt_GoldNum.text = Singleton<UserDataManager> .Instance.CoinNum+"";
		Txt_DiamondNum.text = Singleton<UserDataManager> .Instance.DiamondNum+"";
	}

	private void AddEventListener(){
		// Both buttons share one handler, which tells them apart by comparing the clicked
		// GameObject.
		UIEventListener.Get(Btn_Close.gameObject).onClick = OnBtnClick;
		UIEventListener.Get(Btn_Watch.gameObject).onClick = OnBtnClick;
	}

	private void OnBtnClick(GameObject btnObj){
		if (Btn_Close.gameObject == btnObj) {
			// Closing pops this panel off the UI stack and removes the banner shown in Start.
			UIManager.PopUI ();
			Singleton<AdsManager>.Instance.DestroyBannerAd ();
		} else if (Btn_Watch.gameObject == btnObj) {
			UmengUtils.m_builder.SendMessageByID (GAEventType.CLICK_START_ADVERTISE);
			WatchAd ();
		}
	}
    /// <summary>
    /// 发送广告按钮点击消息的接口
    /// </summary>
    private void OnAutoPlayAd()
    {
        // Sends the same analytics event and takes the same path as a manual Watch click, so
        // auto-play after the server reply is counted as a click.
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_START_ADVERTISE);
		WatchAd ();
        // TKEvent自定义事件：点击视频广告“自动播放”。
        FentaRel.TKEvent ("TKE_AD_AUTO_PLAY_AD");
    }
	//请求视频广告状态的接口
	private void SyncVedioState(){
		// Shows the loading overlay; OnResponseVedioState hides it again on every outcome.
		UIManager.showLoading (true);
		JsonObject obj = new JsonObject ();
		obj.encode ("userId", Singleton<UserDataManager>.Instance.UserId);
		obj.encode ("deviceId", DeviceHelper.getDeviceId());
		obj.encode("oldHardid",SystemInfo.deviceUniqueIdentifier);
		obj.encode ("idType", 0);
		// Asynchronous: the reply arrives in OnResponseVedioState with the NetData for this
		// request.
		Singleton<NetManager>.Instance.call (NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, obj, string.Empty, OnResponseVedioState);
	}

	private void OnResponseVedioState(NetData netData){
        // The request's start time and URL are looked up by its key for the report. These lookups
        // must run before RemoveRegisterHttpTime drops the timing entry.
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_GetVedioCountDown, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);

        ProtocolDataManage.putGetProtocol (NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, netData._key);
		UIManager.showLoading (false);
		// A transport failure marks the state UI_TYPE_NETFAIL, which WatchAd treats as not
		// playable.
		if (!netData._isSuccess) {
			currentAdStae = FreeAdType.UI_TYPE_NETFAIL;
            return;
		}
		VedioAdCountDown countDown = LitJson.JsonMapper.ToObject<VedioAdCountDown>(netData._data);
		if (countDown.code == 0) {
			leftAdWatchNum = countDown.data.a_times;
			// The server value wins unless it is 0. With adDiamondNum 0 the reward keeps its
			// current value (10 at first); with 15 it becomes 15.
			watchAdRewadDiamondNum=Singleton<UserDataManager>.Instance.adDiamondNum==0?watchAdRewadDiamondNum: Singleton<UserDataManager>.Instance.adDiamondNum;
			// One or more views left enables watching; 0 or a negative count moves to
			// UI_TYPE_COUNTDOWN.
			if (leftAdWatchNum >= 1) {
				currentAdStae = FreeAdType.UI_TYPE_SEEVEDIO;
                // infoc:广告视频显示场景
                if (Singleton<AdsManager>.Instance.loginVideoIsCanShow()) {
                    // The scene report sends code 1 when a video is ready to show and 7 when it is
                    // not.
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_VIDEO, 1);
                } else {
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_VIDEO, 7);
                }
				RefreshUI ();
                // The panel is redrawn first and playback starts immediately; the early return
                // skips the trailing RefreshUI.
                OnAutoPlayAd();
				return;
			} else {
				currentAdStae = FreeAdType.UI_TYPE_COUNTDOWN;
			}
        } else {
			// A non-zero code in the reply body is treated the same as a network failure.
			currentAdStae = FreeAdType.UI_TYPE_NETFAIL;
		}
        RefreshUI ();

	}

	//点击观看视频
	private void WatchAd(){
		//播放视频前 先检查网络环境
		if (!DeviceHelper.isNetworkReady ()) {
			// The network check runs before the state switch, so even a playable state is
			// downgraded to UI_TYPE_NETFAIL and the button is disabled.
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10 * 2, 0), false);
			currentAdStae = FreeAdType.UI_TYPE_NETFAIL;
			RefreshUI ();
			Debug.LogError ("不可播 放 视频没准备好");
			return;
		}
		// Only UI_TYPE_SEEVEDIO tries to play; every other state does nothing.
		switch (currentAdStae) {
		case FreeAdType.UI_TYPE_NOVEDIO:
		case FreeAdType.UI_TYPE_COUNTDOWN:
		case FreeAdType.UI_TYPE_NETFAIL:
			break;
		case FreeAdType.UI_TYPE_SEEVEDIO:
			adEvent.setClickAdVideo ();
                // When no video is ready, a tip is shown and the tracker's fail flag is set
                // instead of playing.
                if (!Singleton<AdsManager>.Instance.loginVideoIsCanShow())
                {
                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_tips2"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
                    adEvent.setIsFail();
                    return;
			} 
			
				// Returns when showLoginVideo gives false, so the click report below is sent only
				// when it returns true.
				if (Singleton<AdsManager>.Instance.showLoginVideo(true) == false)
                {
					return;
				}
                //infoc:点击视频广告播放按钮
                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_VIDEO, 2);
			break;
		default:
			break;
		}
	}

	//视频播放完毕回调
	public void OnVideoAdComplete()
	{
		//在线广告处理	
		//充值尖叫币
		OperateDiamond(1001, watchAdRewadDiamondNum);
		// This completion report is sent when the reward request goes out, before the server
		// confirms it.
		InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_VIDEO, 3);
		
	}

	//增加或者减少钻石或杯子数量
	//100=uptype,101=uptopk;1001=增钻石；1002=减钻石；1003=增杯子；1004=减杯子 

	/// <summary>
	/// 处理钻石
	/// </summary>
	/// <param name="type">类型<see cref="OperateDiamondType"/> </param>
	/// <param name="diamondNum">Diamond number.</param>
	/// <param name="productId">Product identifier.</param>
	public void OperateDiamond(int type, int diamondNum, string productId="") {
		//同步服务器钻石数量
		Debugger.Log("cheng begin--sychDiamond");

		// Sends the same identity fields as SyncVedioState, plus the operation code, a fixed type
		// of 1 and the amount. The reply goes to OnOperateDiamondResponse.
		UIManager.showLoading(true);
		JsonObject obj = new JsonObject();
		obj.encode("userId", Singleton<UserDataManager>.Instance.UserId);
		obj.encode("deviceId", DeviceHelper.getDeviceId());
		obj.encode("oldHardid",SystemInfo.deviceUniqueIdentifier);
		obj.encode("idType", 0);
		obj.encode("operateType", type);
		obj.encode("type", 1);
		obj.encode("num", diamondNum);
		obj.encode("business", string.Empty);
		
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_OperateDiamond, obj, string.Empty, OnOperateDiamondResponse);
	}

	public void OnOperateDiamondResponse(NetData netData) {
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_OperateDiamond, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);

        UIManager.showLoading(false);
		// On transport failure only a tip is shown; the count, state and balance stay as they
		// were.
		if (!netData._isSuccess) {
			Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            return;
        }
        DiamondOperate operaate=LitJson.JsonMapper.ToObject<DiamondOperate>(netData._data);
        // Updates the count and state and starts the coin animation; the animation's per-coin
        // increments begin from the label's old value.
        OnVedioAdDiamondBack (operaate);
        ////播放增加钻石动画,和更新界面钻石数据？
        Singleton<UserDataManager>.Instance.DiamondNum = operaate.data.diamond;
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
        // If the start screen exists, its ad counter is synced to the new remaining count.
        GameObject login = UIManager.GetUI(UIType.UI_Start);
        if (login!=null) {
            login.GetComponent<LoginPanelManager>().setVedioAdCount(leftAdWatchNum);
        }
        InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_VIDEO_REWARD_TOTAL_REWARD, watchAdRewadDiamondNum);
    }
	/// <summary>
	/// 查看视频增加钻石返回值
	/// </summary>
	/// <param name="content">Content.</param>
	private void OnVedioAdDiamondBack(DiamondOperate content){
		// Code 0 uses one view, and the state stays SEEVEDIO while any views remain. For example,
		// 3 to 2 keeps it, while 1 to 0 switches to COUNTDOWN.
		if (content.code == 0) {
			leftAdWatchNum--;
			currentAdStae=leftAdWatchNum>0?FreeAdType.UI_TYPE_SEEVEDIO:FreeAdType.UI_TYPE_COUNTDOWN;
            GamePurchaseManager.reportDimondById("free_diamond_2", content.data.diamond, true);
			GamePurchaseManager.refreshWeekCardDataById (true, "free_diamond_2");
		}else{
			currentAdStae = FreeAdType.UI_TYPE_NETFAIL;
		}
		// The animation plays whatever the reply code was.
		PlayDiamondAnim(watchAdRewadDiamondNum);
	}
	//播放不同背景的动画
	private void PlayDiamondAnim(int addCount)
	{
		// Coins fly toward the diamond icon in the top bar.
		Transform target = transform.FindChild ("MoveContainer/Num_diamond/diamond_sprite");
		string diamonAnimPath = "prefab/Animator/diamond_ani";

		// The prefab is loaded from Resources and parented to this panel at its centre.
		GameObject animObj = NGUITools.AddChild (this.gameObject, Resources.Load (diamonAnimPath) as GameObject);
		animObj.transform.localPosition = Vector3.zero;
		// Each child is one coin: it is activated, pointed at the icon, and faded in when it has a
		// TweenAlpha.
		for (int i = 0; i < animObj.transform.childCount; i++) {
			GameObject diamondObj = animObj.transform.GetChild (i).gameObject;
			diamondObj.SetActive (true);

			TweenTransform transform = diamondObj.GetComponent<TweenTransform> ();
			TweenAlpha alpha = diamondObj.GetComponent<TweenAlpha> ();
			transform.to = target;
			if (alpha) {
				alpha.ResetToBeginning ();
				alpha.PlayForward ();
			}
			EventDelegate.Add (transform.onFinished, delegate {
				// Each finished coin adds 1 to the shown number. With 5 coins and a label of 100,
				// it ticks up to 105 until RefreshUI replaces it with the stored balance.
				Txt_DiamondNum.text = (int.Parse(Txt_DiamondNum.text)+1)+"";
				//数值在这设
				Destroy (diamondObj);
			});
		}
		// After 2 s the container and any remaining coins are destroyed, and the labels are
		// redrawn from stored values, correcting the tick-by-tick count.
		Destroy (animObj, 2);
		Invoke ("RefreshUI", 2);
	}

}

/*
 * Runs a capsule-draw activity panel with several selectable boxes. Awake finds the child UI nodes
 * by path, loads the reward panel and builds one selector button per box; Start then selects the
 * first box. A one-draw, ten-draw or ad/coin draw spins its button. When the tween ends, a
 * HttpTaskType_UseActivityEgg request goes out with openType 1, 2 or 3. Every draw response
 * reaches OneUseEggProtocolLoigc, which stores it in curNetData, updates prop and box counters and
 * starts a one-second animation before AniOverBackCall shows the rewards. eggNumType (the selected
 * box id) and curPanelType (the colour theme) are the shared state that almost every refresh
 * reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The component sits on the panel root, and every lookup below is a path relative to it, mostly
/// under "AllGo".
/// </summary>
public class ViewEggActivityPanel : MonoBehaviour {
	/// <summary>
	/// InitBoxType gives PINK_PANEL to every box whose id is not 1 and BLUE_PANEL to box 1.
	/// RefreshLeftTexture also uses these values to build the child names Activity_Tex_1 and
	/// Activity_Tex_2.
	/// </summary>
	public const int PINK_PANEL = 1;
	public const int BLUE_PANEL = 2;
	public const int LOOK_ADS_FROMEGG = 1;
	public const int LOOK_ADS_FROM_LESS_DIAMOND = 2;
	
	/// <summary>
	/// Start clears this object's failure state. LookAdsCilckLogic records a video click on it, and
	/// records a failure when the video cannot be shown.
	/// </summary>
	private GzAdEventSta adEvent = GzAdEventSta.Instance();
	
	public UIButton closeBtn;
	
	public UILabel diamoindLb;
	public UILabel coinLb;
	public UILabel niuEggLb;
	
	public GameObject oneEggBtn;
	public UILabel oneEggBtnLabel;
	public GameObject adsEggBtn;
	public GameObject tenEggBtn;
	public UILabel tenEggBtnLabel;
	public UILabel lastAdsNum;
	public UILabel lastNumsOfAdsOrCoinLb;
	public UILabel adsOrCoinDescLb;
	
	public GameObject limitViewEggBtnItemGo;
	public GameObject longViewEggBtnItemGo;
	public GameObject viewScrollView;
	/// <summary>
	/// InitBoxType fills this list in box order and Start selects index 0, so at least one box must
	/// exist when Start runs.
	/// </summary>
	public List<ViewEggActivityBtnItem> allBtnItems = new List<ViewEggActivityBtnItem> ();
	
	/// <summary>
	/// Change this only through setCurPanelType, so that the light manager's colour follows the
	/// theme.
	/// </summary>
	public int curPanelType = PINK_PANEL;
	
	public GameObject rewardPanel;
	public GameObject oneGetPanel;
	/// <summary>
	/// Holds the id of the selected box. It is sent as boxId and used as the lookup key in
	/// BoxLimitDicManager and BoxEggActivityVarSystem. The value 1 also picks the weekend analytics
	/// events and enables the ad red dot.
	/// </summary>
	public int eggNumType;
	public Animator gameAni;
	public GameObject gameAllBall;
	/// <summary>
	/// Start replaces this default of 10 with UserDataManager.adDiamondNum unless that value is 0.
	/// </summary>
	public int watchAdRewadDiamondNum = 10;
	
	/// <summary>
	/// Holds the last draw response whose code was 0. AniOverBackCall and ShowRewardIcon parse it
	/// again after the animation delay, so a later response overwrites what they read.
	/// </summary>
	private NetData curNetData;
	
	public GameObject coinEggGo;
	public UILabel coinEggNumLb;
	public GameObject buyEggNumsPanel;
	
	public GameObject closeBtnOfBuyPanel;
	
	public UILabel lessEggNums;
	public UILabel needDiamondNums;
	public GameObject buyEggCoinBtn;
	public GameObject goBuyBtn;
	public UILabel goBuyLabel;
	
	public UIButton oneEggAgainBtn;
	public UIButton tenEggAgainBtn;
	public UILabel oneEggAgainLab;
	public UILabel tenEggAgainLab;
	
	public GameObject lockPanel;
	
	public GameObject oneRewardEffect;
	public GameObject tenRewardEffect;
	
	/// <summary>
	/// The selector currently highlighted. ClickBoxTypeLogic uses it to un-highlight the previous
	/// choice.
	/// </summary>
	public ViewEggActivityBtnItem lastViewEggBtnItem;
	
	/// <summary>
	/// Set to 1 or 10 by OpenBuyEggCoinPanel. After a successful purchase, BuyShopLogic uses it to
	/// retry a draw of the same size.
	/// </summary>
	public int click_need_to_niu_num = 1;
	/// <summary>
	/// The quantity sent as "num" in the shop purchase request. Only the diamond branch of
	/// OpenBuyEggCoinPanel sets it.
	/// </summary>
	public int needToBuyEggNums = 0;
	
	/// <summary>
	/// OnVideoAdComplete reads this value: 2 sends the diamond reward, and any other value starts
	/// an ad draw. LookAdsCilckLogic sets it to 1 only after the video has actually started.
	/// </summary>
	public static int lookAdsFrom = 0;  //0:点击领取广告来源;1:点击看广告获取扭蛋次数;2:点看广告获取钻石;
	
	public UILabel oneEggNeedNumLb;
	public UILabel tenEggNeedNumLb;
	
	public GameObject goNextPanelBtn;
	
	public UISprite limitBg;
	
	public GameObject limitLeftPanel;
	public GameObject longLeftPanel;
	
	public GameObject limitRightPanel;
	public UITexture eggTex;
	public UISprite eggbottonBgSp;
	public UISprite eggBottonBgMiddleSp;
	public GameObject longRingtPanel;
	
	public UILabel titleLabel;
	
	public UISprite broadCastBg;
	public UILabel broadLabel;

	/// <summary>
	/// The remaining video count reported by the server. After a diamond grant it is passed on to
	/// the start screen.
	/// </summary>
	public int leftAdWatchNum;

	
	/// <summary>
	/// The order matters. InitUI must assign the labels and templates before the refresh calls and
	/// InitBoxType use them, and lightManager must be found before refreshLight uses it. At this
	/// point curPanelType still holds its default of PINK_PANEL.
	/// </summary>
	void Awake(){
		InitUI ();
		RefreshCoinAndDiamondNum ();
		RefreshNiuEggNum ();
		InitBoxType ();
		lightManager = transform.Find ("AllGo/leftPanel/lightmanager").GetComponent<GzLightManager> ();
		refreshLight ();
	}

	/// <summary>
	/// Instantiates the reward panel prefab under AllGo. The rename gives it the exact name that
	/// InitUI then finds by path.
	/// </summary>
	private void LoadBigPrefab(){
		GameObject successPrefab = Resources.Load ("UIPanels/getOneRewardPanel") as GameObject;
		GameObject baseObj = gameObject.transform.Find ("AllGo").gameObject;
		GameObject uiCanvas = NGUITools.AddChild (baseObj, successPrefab);
		uiCanvas.gameObject.name = "getOneRewardPanel";
	}
	
	// Use this for initialization
	void Start () {
		adEvent.clearFail ();
		ClickBoxTypeLogic (allBtnItems [0].gameObject);
		// An adDiamondNum of 0 counts as not configured, so the default stays.
		watchAdRewadDiamondNum = Singleton<UserDataManager>.Instance.adDiamondNum == 0 ? watchAdRewadDiamondNum : Singleton<UserDataManager>.Instance.adDiamondNum;
	}
	
	#region UI相关
	/// <summary>
	/// Resolves each widget by a fixed hierarchy path. If a node is renamed, Transform.Find returns
	/// null and the chained GetComponent throws. Assigning onClick through UIEventListener.Get
	/// replaces any earlier click handler on that object.
	/// </summary>
	public void InitUI(){
		closeBtn = gameObject.transform.Find ("AllGo/CloseBtn").GetComponent<UIButton> ();
		UIEventListener.Get(closeBtn.gameObject).onClick = ClosePanelLogic;

		diamoindLb = gameObject.transform.Find ("AllGo/home_diamond/diamond_label").GetComponent<UILabel> ();
		coinLb = gameObject.transform.Find ("AllGo/home_gold/gold_label").GetComponent<UILabel> ();
		niuEggLb = gameObject.transform.Find ("AllGo/home_eggCoin/eggCoin_label").GetComponent<UILabel> ();

		
		oneEggBtn = gameObject.transform.Find ("AllGo/buttons/OneEggBtn").gameObject;
		UIEventListener.Get (oneEggBtn.gameObject).onClick = OneEggClcikLogic;

		tenEggBtn = gameObject.transform.Find ("AllGo/buttons/TenEggBtn").gameObject;
		UIEventListener.Get (tenEggBtn.gameObject).onClick = TenEggClickLogic;
		tenEggBtnLabel = transform.Find ("AllGo/buttons/tenEggBtnLabel").GetComponent<UILabel> ();
		tenEggBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("ten_egg_btn_label");
		
		adsEggBtn = gameObject.transform.Find ("AllGo/buttons/AdsEggBtn").gameObject;
		lastNumsOfAdsOrCoinLb = adsEggBtn.gameObject.transform.Find ("lastNum").GetComponent<UILabel> ();
		adsOrCoinDescLb = transform.Find ("AllGo/buttons/adsEggBtnLabel").GetComponent<UILabel> ();
		UIEventListener.Get (adsEggBtn.gameObject).onClick = LookAdsCilckLogic;

		lastAdsNum = gameObject.transform.Find ("AllGo/buttons/adsEggDesc/eggNum").GetComponent<UILabel> ();
		lastAdsNum.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("reset_every_day");
		coinEggGo = gameObject.transform.Find ("AllGo/buttons/adsEggDesc/coinNum").gameObject;
		coinEggNumLb = gameObject.transform.Find ("AllGo/buttons/adsEggDesc/coinNum/num").GetComponent<UILabel> ();

		limitViewEggBtnItemGo = gameObject.transform.Find ("AllGo/rightPanel/bottonPanel/viewEggBtnItem").gameObject;
		longViewEggBtnItemGo = gameObject.transform.Find ("AllGo/rightPanel/bottonPanel/longviewEggBtnItem").gameObject;
		viewScrollView = gameObject.transform.Find ("AllGo/allEggType").gameObject;

		// This must run before the rewardPanel lookup, because that node exists only after the
		// prefab is instantiated.
		LoadBigPrefab ();
		rewardPanel = gameObject.transform.Find ("AllGo/getOneRewardPanel").gameObject;
		oneGetPanel = gameObject.transform.Find ("AllGo/getOneRewardPanel/oneGo").gameObject;

		gameAni = this.transform.Find ("AllGo/rightPanel/topPanel/eggAni").GetComponent<Animator> ();
		gameAllBall = this.transform.Find ("AllGo/rightPanel/topPanel/eggPanel").gameObject;

		oneEggAgainBtn = this.transform.Find ("AllGo/getOneRewardPanel/oneEggAgainBtn").GetComponent<UIButton> ();
		UIEventListener.Get(oneEggAgainBtn.gameObject).onClick = AgainOneEggLogic;
		tenEggAgainBtn = this.transform.Find ("AllGo/getOneRewardPanel/tenEggAgainBtn").GetComponent<UIButton> ();
		UIEventListener.Get(tenEggAgainBtn.gameObject).onClick = AgainEggTenLogic;
		oneEggAgainLab = oneEggAgainBtn.transform.Find ("Label").GetComponent<UILabel> ();
		oneEggAgainLab.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("one_more_egg");
		tenEggAgainLab = tenEggAgainBtn.transform.Find ("Label").GetComponent<UILabel> ();
		tenEggAgainLab.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("ten_more_egg");

		buyEggNumsPanel = transform.Find ("AllGo/buyEggNumsPanel").gameObject;
		closeBtnOfBuyPanel = buyEggNumsPanel.transform.Find ("Bg/back/closeBtn").gameObject;
		UIEventListener.Get (closeBtnOfBuyPanel.gameObject).onClick = CloseBuyDiamondPanel;
		lessEggNums = buyEggNumsPanel.transform.Find ("Bg/back/sp/light/conNum").GetComponent<UILabel> ();
		needDiamondNums = buyEggNumsPanel.transform.Find ("Bg/back/buyBtn/diamondNum").GetComponent<UILabel> ();
		needDiamondNums.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("buy_egg_coin");

		buyEggCoinBtn = buyEggNumsPanel.transform.Find ("Bg/back/buyBtn").gameObject;
		UIEventListener.Get (buyEggCoinBtn.gameObject).onClick = BuyEggCoinLogic;

		goBuyBtn = buyEggNumsPanel.transform.Find ("Bg/back/buyCoin").gameObject;
		goBuyLabel = goBuyBtn.transform.Find ("diamondNum").GetComponent<UILabel> ();
		goBuyLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("christmas_hero_tid_2");

		lockPanel = transform.Find ("AllGo/LockPanel").gameObject;

		oneEggNeedNumLb = transform.Find ("AllGo/buttons/oneEggNum/num").GetComponent<UILabel> ();
		tenEggNeedNumLb = transform.Find ("AllGo/buttons/tenEggNum/num").GetComponent<UILabel> ();

		oneEggBtnLabel = transform.Find ("AllGo/buttons/oneEggBtnLabel").GetComponent<UILabel> ();
		oneEggBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("one_egg_btn_label");

		goNextPanelBtn = transform.Find ("AllGo/buyEggNumsPanel/Bg/back/goNextPanelBtn").gameObject;

		limitBg = transform.Find ("AllGo/BG").GetComponent<UISprite>();

		limitLeftPanel = transform.Find("AllGo/leftPanel").gameObject;
		longLeftPanel = transform.Find("AllGo/LongLeftPanel").gameObject;

		limitRightPanel = transform.Find("AllGo/rightPanel").gameObject;
		eggTex = limitRightPanel.transform.Find("topPanel").GetComponent<UITexture>();
		eggbottonBgSp = limitRightPanel.transform.Find("Bg").GetComponent<UISprite>();
		eggBottonBgMiddleSp = limitRightPanel.transform.Find("bottonPanel").GetComponent<UISprite>();

		titleLabel = transform.Find("AllGo/titleLabel").GetComponent<UILabel>();

		activityTimeTip = transform.Find("AllGo/activityTimeTip").gameObject;
		openTimeLb = activityTimeTip.transform.Find("Label").GetComponent<UILabel>();

		broadCastBg = transform.Find("AllGo/broadCast").GetComponent<UISprite>();

		adsReddot = transform.Find("AllGo/buttons/redotSp").gameObject;

		broadLabel = broadCastBg.transform.Find("Scroll View/describe").GetComponent<UILabel>();
	}

	/// <summary>
	/// Assigned in Awake, after InitUI has run, and not inside InitUI.
	/// </summary>
	public GzLightManager lightManager;

	public UILabel openTimeLb;
	public GameObject activityTimeTip;
	public GameObject adsReddot;

	/// <summary>
	/// The red dot is used only for box 1, and there it follows HasAdvAndCoinNums. Every other box
	/// hides it.
	/// </summary>
	public void RefreshAdsAndCoinEggReddot(){
		if (eggNumType == 1) {
			adsReddot.SetActive(Singleton<BoxEggActivityVarSystem>.Instance.HasAdvAndCoinNums());
		} else {
			adsReddot.SetActive(false);
		}
	}

	/// <summary>
	/// Logs the repeat by box type and closes the reward view, then runs the normal one-draw check.
	/// It passes oneEggBtn rather than the repeat button because SendOne214EggLogic removes the
	/// tween from oneEggBtn.
	/// </summary>
	public void AgainOneEggLogic(GameObject obj){
		if (eggNumType == 1) {
			FentaRel.TKEvent (FentaRel.TKE_1220_NIU_WEEKEND_ONCE);
		} else {
			FentaRel.TKEvent (FentaRel.TKE_1220_NIU_CHRISTMAS_ONCE);
		}
		CloseRewardPanel (null);
		OneEggClcikLogic (oneEggBtn.gameObject);
	}
	
	/// <summary>
	/// The ten-draw version of AgainOneEggLogic. The tween must sit on tenEggBtn for the same
	/// reason.
	/// </summary>
	public void AgainEggTenLogic(GameObject obj){
		if (eggNumType == 1) {
			FentaRel.TKEvent (FentaRel.TKE_1220_NIU_WEEKEND_TEN);
		} else {
			FentaRel.TKEvent (FentaRel.TKE_1220_NIU_CHRISTMAS_TEN);
		}
		CloseRewardPanel (null);
		TenEggClickLogic (tenEggBtn.gameObject);
	}
	
	/// <summary>
	/// Pops this panel off the UI stack first, then opens the coin store and tells it to return to
	/// UI_ActivityEggPanel.
	/// </summary>
	public void OpenCoinPanelLogic(GameObject obj){
		FentaRel.TKEvent (FentaRel.TKE_1220_NIU_TO_COIN);
		UIType fromType = UIType.UI_ActivityEggPanel;
		UIManager.PopUI();
		
		UIClass Guider = UIManager.CreateUI(UIType.UI_GlodCoinStore);
		StorePanelManager classInfo = (StorePanelManager)Guider.obj.GetComponent(typeof(StorePanelManager));
		classInfo.SetFromType (fromType, null);
	}
	
	/// <summary>
	/// Works the same as OpenCoinPanelLogic, but opens the diamond store.
	/// </summary>
	public void OpenDiamondPanelLoigc(GameObject obj){
		FentaRel.TKEvent (FentaRel.TKE_1220_NIU_BUY_DIAMOND);
		UIType fromType = UIType.UI_ActivityEggPanel;
		UIManager.PopUI();
		
		UIClass Guider = UIManager.CreateUI(UIType.UI_DiamondStore);
		StorePanelManager classInfo = (StorePanelManager)Guider.obj.GetComponent(typeof(StorePanelManager));
		classInfo.SetFromType (fromType, null);
	}
	
	/// <summary>
	/// Sends the shop purchase with shopId 1 and the quantity worked out in OpenBuyEggCoinPanel.
	/// The loading overlay stays up until BuyShopLogic hides it.
	/// </summary>
	public void BuyEggCoinLogic(GameObject obj){
		UIManager.showLoading(true);
		JsonObject data = new JsonObject();
		data.encode("shopId", 1);
		data.encode("num",needToBuyEggNums);
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Buy_Shop, data, string.Empty, BuyShopLogic);
	}
	
	/// <summary>
	/// A purchase counts as successful only when the outer "code" is 0 and the inner data.code is
	/// 1. On any other result the overlay is hidden and the purchase dialog stays open. finalValue
	/// replaces the prop totals. Coins and diamonds are copied into UserDataManager only when they
	/// differ, and each change fires the home refresh event.
	/// </summary>
	public void BuyShopLogic(NetData netData){
		UIManager.showLoading(false);
		JsonData jsonFromServer = JsonMapper.ToObject(netData._data);
		if (jsonFromServer.Contains("code")){
			int code = (int)jsonFromServer["code"];
			if (code == 0){
				BiuShopDataContent bsdc = JsonMapper.ToObject<BiuShopDataContent>(netData._data);
				if(bsdc.data.code == 1){
					Singleton<PropVarDataManger>.Instance.InitDataFromHttp40(bsdc.data.finalValue);
					Debugger.LogError("bsdc.data.finalValue======="+bsdc.data.finalValue);

					PropVarDataItem propItem1 = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_COIN_ID);
					if(propItem1 != null){
						if(propItem1.propNum != Singleton<UserDataManager>.Instance.CoinNum){
							Singleton<UserDataManager>.Instance.CoinNum = propItem1.propNum;
							EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
							RefreshCoinAndDiamondNum();
						}
					}
					
					PropVarDataItem propItem2 = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_DIAMOND_ID);
					if(propItem2 != null){
						if(propItem2.propNum != Singleton<UserDataManager>.Instance.DiamondNum){
							Singleton<UserDataManager>.Instance.DiamondNum = propItem2.propNum;
							EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
							RefreshCoinAndDiamondNum();
						}
					}
					// Refresh the egg label before retrying, so the held count on screen matches
					// the totals that the retry check reads.
					RefreshNiuEggNum();
					buyEggNumsPanel.SetActive(false);
					
					// Retries the draw size the user first asked for. It proceeds only if the
					// purchase now covers the check in OneEggClcikLogic or TenEggClickLogic.
					if(click_need_to_niu_num == 1){
						OneEggClcikLogic(oneEggBtn.gameObject);
					}else{
						TenEggClickLogic(tenEggBtn.gameObject);
					}
				}
			}
		}
	}
	
	public void CloseBuyDiamondPanel(GameObject obj){
		buyEggNumsPanel.SetActive (false);
	}
	
	/// <summary>
	/// Fills the shortage dialog. With buyType true, the missing capsule props are priced in
	/// diamonds. With buyType false, the coin cost of one coin draw is compared with the coins
	/// held. needDia is the price and totalOwnNum is the balance; comparing them decides whether
	/// the direct-buy button or the store links appear.
	/// </summary>
	public void OpenBuyEggCoinPanel(int needNum,bool buyType){
		click_need_to_niu_num = needNum;
		buyEggNumsPanel.SetActive (true);
		
		int totalOwnNum = 0;
		int conNum = 0;
		int needDia = 0;
		
		UILabel desLb = buyEggNumsPanel.transform.Find ("Bg/back/desc").GetComponent<UILabel> ();
		UISprite coinSp = buyEggNumsPanel.transform.Find ("Bg/back/sp/light/coin").GetComponent<UISprite>();
		
		buyEggNumsPanel.transform.Find ("Bg/back/needLb").GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("need");

		UISprite needSp = buyEggNumsPanel.transform.Find ("Bg/back/needLb/needNumSp").GetComponent<UISprite>();
		UILabel needLab = buyEggNumsPanel.transform.Find ("Bg/back/needLb/needNum").GetComponent<UILabel>();


		if (buyType) {
			FentaRel.TKEvent (FentaRel.TKE_1220_NIU_DIAMOND_NOTENOUGH);

			coinSp.spriteName = "500";
			needSp.spriteName = "gem";
			totalOwnNum = Singleton<UserDataManager>.Instance.DiamondNum;
			// conNum is the count held of prop id 500, the id that RefreshNiuEggNum and
			// TenEggClickLogic also read.
			PropVarDataItem diamondData = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId (500);

			if (diamondData != null) {
				conNum = diamondData.propNum;
			}

			lessEggNums.gameObject.SetActive(true);

			// A one-draw shortage buys exactly one unit whatever conNum is. The price is the box's
			// diamondNum.
			if (needNum == 1) {
				lessEggNums.text = "x" + 1;
				needToBuyEggNums = 1;
				needLab.text = Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).diamondNum + "";
				needDia = Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).diamondNum;
			}else {
				// Buys only the missing units. For example, needNum 10 with conNum 3 and a
				// diamondNum of 20 buys 7 units for 140 diamonds.
				lessEggNums.text = "x " + (needNum - conNum);
				needToBuyEggNums = needNum - conNum;
				needLab.text = (Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).diamondNum * (needNum - conNum)) + "";
				needDia = Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).diamondNum * (needNum - conNum);
			}
		}else{


			// In the only shown caller, LookAdsCilckLogic has just found coins below coinEggNum,
			// so the check below takes the shortage branch there.
			FentaRel.TKEvent (FentaRel.TKE_1220_NIU_COIN_NOTENOUGH);

			coinSp.spriteName = "401";
			needSp.spriteName = "coin";
			totalOwnNum = Singleton<UserDataManager>.Instance.CoinNum;
			needDia = Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId(eggNumType).coinEggNum;
			needLab.text = Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId(eggNumType).coinEggNum + "";
		}

		// The balance covers the price, so only the direct-buy button is shown, which sends
		// BuyEggCoinLogic.
		if (totalOwnNum >= needDia) {
			lessEggNums.gameObject.SetActive(false);
			desLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("egg_not_enough_to_buy");
			goBuyBtn.SetActive (false);
			buyEggCoinBtn.SetActive (true);
			buyEggCoinBtn.transform.localPosition = new Vector3 (-3, -172, 0);
			goNextPanelBtn.SetActive(false);

		}else{
			// The same two buttons serve both currencies, so their click handlers are reassigned
			// every time the dialog opens.
			if(buyType){
				desLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("dia_not_enough_to_buy_for_egg");
				UIEventListener.Get (goBuyBtn.gameObject).onClick = OpenDiamondPanelLoigc;
				goNextPanelBtn.SetActive(true);
				goNextPanelBtn.transform.Find("diamondNum").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("free_to_get_diamond");
				UIEventListener.Get (goNextPanelBtn.gameObject).onClick = OpenADsPanel;
				goBuyBtn.transform.localPosition = new Vector3 (102, -172, 0);
			}else{
				lessEggNums.gameObject.SetActive(false);
				desLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("coin_not_enough_for_egg");
				UIEventListener.Get (goBuyBtn.gameObject).onClick = OpenCoinPanelLogic;

				goNextPanelBtn.SetActive(true);
				UIEventListener.Get (goNextPanelBtn.gameObject).onClick = OpenWeekendPanelPanel;
				goNextPanelBtn.transform.Find("diamondNum").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_to_get_coin");
				
				goBuyBtn.transform.localPosition = new Vector3 (102, -172, 0);
			}
			goBuyBtn.SetActive (true);
			buyEggCoinBtn.SetActive (false);
		}
	}
	
	/// <summary>
	/// Pops this panel and opens UI_DoubleDenierPanel directly. In the diamond case this button
	/// carries the free-diamond label.
	/// </summary>
	public void OpenADsPanel(GameObject obj){
		FentaRel.TKEvent (FentaRel.TKE_1220_NIU_TO_ACTIVITY);
		UIManager.PopUI ();
		UIManager.CreateUI (UIType.UI_DoubleDenierPanel);
	}
	
	/// <summary>
	/// Fetches the user's activity data first. ClickWeekendActivityLogic opens the activity panel
	/// only after that data has arrived.
	/// </summary>
	public void OpenWeekendPanelPanel(GameObject go){
		UIManager.showLoading (true);
		JsonObject data = new JsonObject ();
		data.encode ("user", Singleton<UserDataManager>.Instance.UserId);
		string key = Singleton<NetManager>.Instance.call (NetConfig.HttpTaskType.HttpTaskType_Get_Activity_data, data, string.Empty, ClickWeekendActivityLogic);
	}
	
	/// <summary>
	/// Copies the scores and the per-achievement progress and status into
	/// DoubleEggActivityVarDataManger and WeekendActivityVarManger. It then sets
	/// CurChooseActivityId to 1 and replaces this panel with UI_DoubleDenierPanel. A null response
	/// or null data only hides the overlay.
	/// </summary>
	public void ClickWeekendActivityLogic(NetData netData){
		UIManager.showLoading (false);
		
		if(netData != null && netData._data != null){
			SyncActivityDataBase saDateBase = JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
			Debugger.LogError(saDateBase.data.activityOfChrisAndNewYear == null);
			if(saDateBase.data != null){
				if(saDateBase.data.activityOfChrisAndNewYear != null){
					Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = saDateBase.data.activityOfChrisAndNewYear.doubleEggActivityScore;
					// Each achievement record is looked up by id and overwritten in place, so the
					// id must already exist in the manager.
					for(int j = 0; j< saDateBase.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length;j++){
						
						DoubleActivityAchievementContent doubleAchievementContent = saDateBase.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[j];
						DoubleEggAchievementVarDataItem doubleAchievementVarDataItem = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(doubleAchievementContent.achievementId);
						doubleAchievementVarDataItem.achievementProgress = doubleAchievementContent.achievementProgress;
						doubleAchievementVarDataItem.achievementStatus = doubleAchievementContent.achievementStatus;
					}
				}
				
				if(saDateBase.data.acitivityOfWeekend != null){
					Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = saDateBase.data.acitivityOfWeekend.weekendScore;
					for(int k = 0; k< saDateBase.data.acitivityOfWeekend.weekendAchievementContent.Length;k++){
						
						DoubleActivityAchievementContent doubleAchievementContent = saDateBase.data.acitivityOfWeekend.weekendAchievementContent[k];
						DoubleEggAchievementVarDataItem doubleAchievementVarDataItem = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(doubleAchievementContent.achievementId);
						doubleAchievementVarDataItem.achievementProgress = doubleAchievementContent.achievementProgress;
						doubleAchievementVarDataItem.achievementStatus = doubleAchievementContent.achievementStatus;
					}
				}
				
				ActivityConstant.CurChooseActivityId = 1;
				
				UIManager.PopUI ();
				UIManager.CreateUI (UIType.UI_DoubleDenierPanel);
			}
		}
	}
	
	/// <summary>
	/// Clones one selector per box under viewScrollView. Box 1 gets the long template and the blue
	/// theme; every other box gets the limited template and the pink theme. The clones are
	/// activated because the templates may be inactive.
	/// </summary>
	public void InitBoxType(){
		List<BoxEggActivityVarItem> boxSysLst = Singleton<BoxEggActivityVarSystem>.Instance.GetAllBoxVarItems ();
		Debugger.LogError ("boxSysLst.count" + boxSysLst.Count);
		for(int i = 0;i < boxSysLst.Count;i ++){
			GameObject bxItem;
			ViewEggActivityBtnItem boxItem;
			if(boxSysLst[i].boxId != 1){
				bxItem = NGUITools.AddChild(viewScrollView,limitViewEggBtnItemGo);
				boxItem = bxItem.GetComponent<ViewEggActivityBtnItem>();
				boxItem.panelType = PINK_PANEL;
			}else{
				bxItem = NGUITools.AddChild(viewScrollView,longViewEggBtnItemGo);
				boxItem = bxItem.GetComponent<ViewEggActivityBtnItem>();
				boxItem.panelType = BLUE_PANEL;
			}
			bxItem.gameObject.SetActive(true);
			bxItem.name = "ViewEggActivityBtnItem" + i;
			// Stacks the items 120 units apart from y 40: i = 0 is at 40, i = 1 at -80, i = 2 at
			// -200.
			bxItem.transform.localPosition = new Vector3(-60,(40 - (i * 120)));
			boxItem.SetCurBtnDesc(boxSysLst[i]);
			
			UIEventListener.Get(boxItem.gameObject).onClick = ClickBoxTypeLogic;
			allBtnItems.Add(boxItem);
		}
	}
	/// <summary>
	/// Returns GzAdManager.canAD() unchanged. RefreshAdsNum and LookAdsCilckLogic both read it, so
	/// the label and the click behaviour stay in step.
	/// </summary>
	public bool IsShowAdvBtn()
	{
		return GzAdManager.canAD();
	}
	/// <summary>
	/// Shows the cost per draw as costEggNums and ten times that; a costEggNums of 2 shows 2 and
	/// 20. A box with an adcLimitNum above 0 also shows the third button. It is in ad mode while
	/// advNum is above 0 and ads can show, and in coin mode otherwise, with the coin price and the
	/// remaining coinNum. An adcLimitNum of 0 hides the whole group.
	/// </summary>
	public void RefreshAdsNum(){
		oneEggNeedNumLb.text = Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).costEggNums + Singleton<LanguageManager>.Instance.getLanguageByTID("times");
		tenEggNeedNumLb.text = (Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).costEggNums * 10) + Singleton<LanguageManager>.Instance.getLanguageByTID("times");
		if(Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).adcLimitNum > 0){
			Debug.LogError("是否可以看广告"+IsShowAdvBtn());
			adsEggBtn.gameObject.SetActive (true);
			adsOrCoinDescLb.gameObject.SetActive(true);
			// This is the same test that LookAdsCilckLogic applies first, so the mode on the label
			// matches what a click does.
			if(Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId(eggNumType).advNum <= 0 || !IsShowAdvBtn()){
				coinEggGo.SetActive(true);
				coinEggNumLb.text = Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId (eggNumType).coinEggNum + Singleton<LanguageManager>.Instance.getLanguageByTID("time_to_gang");
				lastAdsNum.gameObject.SetActive(false);
				lastNumsOfAdsOrCoinLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID("remain") + Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId(eggNumType).coinNum;
				adsOrCoinDescLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gold_capsule") + "["+lastNumsOfAdsOrCoinLb.text+"]";
			}else{
					lastNumsOfAdsOrCoinLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID("remain") + Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId(eggNumType).advNum;
					adsOrCoinDescLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID("ads_capsule") + "["+lastNumsOfAdsOrCoinLb.text+"]";
				coinEggGo.SetActive(false);
				lastAdsNum.gameObject.SetActive(true);
			}
		}else{
			adsEggBtn.gameObject.SetActive (false);
			adsOrCoinDescLb.gameObject.SetActive(false);
			coinEggGo.SetActive(false);
			lastAdsNum.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the left texture for the current theme. A curPanelType other than the two constants
	/// leaves both textures as they are.
	/// </summary>
	public void RefreshLeftTexture(){
		
		GameObject pinkTexObj = gameObject.transform.Find ("AllGo/leftBg/Activity_Tex_" + PINK_PANEL).gameObject;
		GameObject blueTextObj = gameObject.transform.Find ("AllGo/leftBg/Activity_Tex_" + BLUE_PANEL).gameObject;

		if (curPanelType == PINK_PANEL) {
			pinkTexObj.SetActive (true);
			blueTextObj.SetActive (false);
		} else if (curPanelType == BLUE_PANEL) {
			pinkTexObj.SetActive (false);
			blueTextObj.SetActive (true);
		}
	}
	
	/// <summary>
	/// Moves the highlight to the clicked selector and clears the previous one, unless it is the
	/// same item. The order below matters: RefreshAdsNum needs the new eggNumType, and
	/// setCurPanelType must come before the theme, texture and time refreshes because they read
	/// curPanelType.
	/// </summary>
	public void ClickBoxTypeLogic(GameObject go){
		ViewEggActivityBtnItem viewBtnItem = go.GetComponent<ViewEggActivityBtnItem> ();
		viewBtnItem.SetBtnSp (true);
		if (lastViewEggBtnItem == null) {
			lastViewEggBtnItem = viewBtnItem;
		} else if (lastViewEggBtnItem != viewBtnItem) {
			lastViewEggBtnItem.SetBtnSp (false);
			lastViewEggBtnItem = viewBtnItem;
		}
		eggNumType = viewBtnItem.boxEggActivityVarItem.boxId;
		RefreshAdsNum ();
		
		titleLabel.text = viewBtnItem.normalBtnName.text;
		
		setCurPanelType (viewBtnItem.panelType);
		RefreshUI ();
		RefreshLeftTexture ();
		RefreshActivityTime ();

		RefreshAdsAndCoinEggReddot ();
	}
	
	/// <summary>
	/// Only pink boxes show a time window. For each date string it keeps the text before the first
	/// space; a string with no space is kept whole, because Split then returns one element.
	/// </summary>
	public void RefreshActivityTime(){
		if (curPanelType == PINK_PANEL) {
			string startTimeLst = Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId(eggNumType).startDate;
			string[] startTimeVarList = startTimeLst.Split(' ');
			Debug.LogError("startTimeLststartTimeLststartTimeLststartTimeLst" + startTimeVarList[0]);
			string endTimeLst = Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId(eggNumType).endDate;
			string[] endTimeVarList = endTimeLst.Split(' ');
			openTimeLb.text = startTimeVarList[0] + "～" + endTimeVarList[0];
			activityTimeTip.transform.Find("timeDes").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_over_time");
			activityTimeTip.SetActive(true);
		} else {
			activityTimeTip.SetActive(false);
		}
	}
	
	/// <summary>
	/// Any theme other than pink gets the blue art. If Resources.Load finds nothing, the cast
	/// yields null and eggTex is left without a texture.
	/// </summary>
	public void RefreshPanelSpByCurPanelType(){
		Texture eggBoxTex = null;
		if (curPanelType == PINK_PANEL) {
			eggBoxTex = Resources.Load ("eggBoxBg") as Texture;
			eggbottonBgSp.spriteName = "eggBtnBg";
			eggBottonBgMiddleSp.spriteName = "扭蛋钮底2蓝";
			
			limitBg.spriteName = "mainBg";
			broadCastBg.spriteName = "vedioBg";

		} else {
			eggBoxTex = Resources.Load ("blueEggBox") as Texture;
			eggbottonBgSp.spriteName = "扭蛋钮底蓝";
			eggBottonBgMiddleSp.spriteName = "eggBtnBg2";

			limitBg.spriteName = "主体板蓝";
			broadCastBg.spriteName = "广播底蓝";
		}
		eggTex.mainTexture = eggBoxTex;
	}
	
	/// <summary>
	/// Swaps the art first, then shows the left panel and broadcast text that match the theme.
	/// </summary>
	public void RefreshUI(){
		RefreshPanelSpByCurPanelType ();
		if (curPanelType == PINK_PANEL) {
			limitLeftPanel.SetActive(true);
			longLeftPanel.SetActive(false);
			
			broadLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("christmas_broadcast");
		} else if (curPanelType == BLUE_PANEL) {
			limitLeftPanel.SetActive(false);
			longLeftPanel.SetActive(true);
			
			broadLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_broadcast");
		}
	}
	
	
	
	#endregion
	
	
	#region 点击物体处理逻辑
	
	/// <summary>
	/// Returns the panel to its idle look. It resets every reward slot, swaps the animator back to
	/// the static balls and hides the repeat buttons until AddCloseRewardBtnEventLogic shows them
	/// again.
	/// </summary>
	public void CloseRewardPanel(GameObject go){
		ShowRewardPanel (false);
		RestartEffectGo ();
		gameAni.gameObject.SetActive (false);
		gameAllBall.SetActive (true);
		oneEggAgainBtn.gameObject.SetActive (false);
		tenEggAgainBtn.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Expects a slot named oneGo/0 and exactly ten slots named tenGo/0 to tenGo/9 under the reward
	/// panel.
	/// </summary>
	public void RestartEffectGo(){
		ViewMakeEggItem curBoxItem = rewardPanel.gameObject.transform.Find ("oneGo/0").GetComponent<ViewMakeEggItem> ();
		curBoxItem.SetOldGameObjectSta ();
		
		for (int i = 0; i<10; i++) {
			ViewMakeEggItem eggTenItem = rewardPanel.gameObject.transform.Find ("tenGo/" + i).GetComponent<ViewMakeEggItem> ();
			eggTenItem.SetOldGameObjectSta();
		}
	}
	
	/// <summary>
	/// 关闭界面
	/// </summary>
	/// <param name="obj">Object.</param>
	public void ClosePanelLogic(GameObject obj){
		// Pops this panel, then refreshes the start screen's currency display. It also notifies
		// listeners so the activity button and mail state refresh.
		UIManager.PopUI ();
		StartUIShow ();
		
		EventDispatcher.instance.InvokeEvent (EventNameList.eEventActivityEggBtnRefresh, null);
		EventDispatcher.instance.InvokeEvent(EventNameList.eEventRequestNewEmail, null);
	}
	
	/// <summary>
	/// Unity's object-to-bool test skips the call when the start UI or its LoginPanelManager is
	/// missing.
	/// </summary>
	private void StartUIShow(){
		GameObject startUI = UIManager.GetUI(UIType.UI_Start);
		if(startUI){
			LoginPanelManager login = startUI.GetComponent<LoginPanelManager>();
			if(login){
				login.showGoldAndDiamondUI();
			}
		}
	}
	/// <summary>
	/// With no network it only shows a tip. With fewer than one capsule prop it opens the purchase
	/// dialog for one. Otherwise it locks input and spins the button to -90 degrees over 0.3 s,
	/// after which SendOne214EggLogic sends the request.
	/// </summary>
	public void OneEggClcikLogic(GameObject btn){
		
		if (!DeviceHelper.isNetworkReady()) {
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
			return;
		}
		
		PropVarDataItem propVarItem = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_ID_EGG_NIU);
		int niuEggNum = 0;
		if(propVarItem != null){
			niuEggNum = propVarItem.propNum;
		}
		if(niuEggNum < 1){
			OpenBuyEggCoinPanel (1,true);
		}else{
			// lockPanel stays active until a failed response or ShowRewardPropLogic hides it.
			lockPanel.gameObject.SetActive(true);
			TweenRotation tweenRotation = btn.AddComponent<TweenRotation> ();
			tweenRotation.from = new Vector3 (0, 0, 0);
			tweenRotation.to = new Vector3 (0, 0, -90);
			tweenRotation.duration = 0.3f;
			tweenRotation.onFinished.Clear ();
			// NGUI resolves this callback by method name, so renaming SendOne214EggLogic would
			// break the link without a compile error.
			tweenRotation.onFinished.Add (new EventDelegate (this, "SendOne214EggLogic"));
			GzLightManager.instance.runEffectAddSpeed();
		}

	}
	
	/// <summary>
	/// Removes the finished tween and resets the rotation, so the next click adds a fresh tween
	/// that starts from zero. Then it requests one draw paid with capsules (openType 1).
	/// </summary>
	public void SendOne214EggLogic(){
		
		Destroy (oneEggBtn.GetComponent<TweenRotation> ());
		oneEggBtn.gameObject.transform.localEulerAngles = new Vector3 (0, 0, 0);
		UIManager.showLoading(true);
		JsonObject data = new JsonObject();
		data.encode("eggId", ActivityConstant.PROP_ID_EGG_NIU);
		data.encode("boxId", eggNumType);
		data.encode("num", 1);
		data.encode("openType", 1);
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_UseActivityEgg, data, string.Empty, OneUseEggProtocolLoigc);
	}
	
	/// <summary>
	/// The ten-draw version of OneEggClcikLogic. It needs at least ten of prop id 500 and otherwise
	/// opens the purchase dialog for ten.
	/// </summary>
	public void TenEggClickLogic(GameObject btn){
		
		if (!DeviceHelper.isNetworkReady()) {
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
			return;
		}
		PropVarDataItem propVarItem = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId (500);
		
		int niuEggNum = 0;
		if (propVarItem != null) {
			niuEggNum = propVarItem.propNum;
		}
		
		if (niuEggNum < 10) {
			OpenBuyEggCoinPanel (10, true);
		} else {
			lockPanel.gameObject.SetActive(true);
			TweenRotation tweenRotation = btn.AddComponent<TweenRotation> ();
			tweenRotation.from = new Vector3 (0, 0, 0);
			tweenRotation.to = new Vector3 (0, 0, -90);
			tweenRotation.duration = 0.3f;
			tweenRotation.onFinished.Clear ();
			tweenRotation.onFinished.Add (new EventDelegate (this, "SendTen214ProtocolLogic"));
			GzLightManager.instance.runEffectAddSpeed();

		}
	}
	/// <summary>
	/// Same as SendOne214EggLogic, but sends num 10 for tenEggBtn.
	/// </summary>
	public void SendTen214ProtocolLogic(){
		
		Destroy(tenEggBtn.GetComponent<TweenRotation>());
		tenEggBtn.transform.localEulerAngles = new Vector3 (0, 0, 0);
		UIManager.showLoading(true);
		JsonObject data = new JsonObject();
		data.encode("eggId", ActivityConstant.PROP_ID_EGG_NIU);
		data.encode("boxId", eggNumType);
		data.encode("num", 10);
		data.encode("openType", 1);
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_UseActivityEgg, data, string.Empty, OneUseEggProtocolLoigc);
	}
	
	/// <summary>
	/// The shared callback for every draw type. It parses the body only when the request succeeded.
	/// With code 0 it stores the response, applies changeValue and then finalValue, so the final
	/// totals win, and updates the box counter named by openType. Any other outcome unlocks the
	/// panel, resets the lights and shows the network tip.
	/// </summary>
	public void OneUseEggProtocolLoigc(NetData netData){
		UIManager.showLoading (false);
		
		JsonData jsonFromServer = netData._isSuccess ? JsonMapper.ToObject(netData._data) : null;
		
		if (jsonFromServer != null && jsonFromServer.Contains("code"))
		{
			int code = (int)jsonFromServer["code"];
			if(code == 0){
				curNetData = netData;
				OpenActivityEggDataBase npcdbData = JsonMapper.ToObject<OpenActivityEggDataBase>(curNetData._data);
				Singleton<PropVarDataManger>.Instance.RefreshAllPropStr(npcdbData.data.changeValue);
				Singleton<PropVarDataManger>.Instance.InitDataFromHttp40(npcdbData.data.finalValue);
				Debugger.LogError("服务器发过来的openType是==== "+ npcdbData.data.openType + "=====服务器发过来的剩余次数是："+ "==="+ npcdbData.data.lastNum);
				if(npcdbData.data.openType == 2){
					FentaRel.TKEvent (FentaRel.TKE_1220_NIU_WEEKEND_AD);
					// Uses the boxId from the response rather than eggNumType, so the counter for
					// the box that was drawn is updated even if the selection changed in the
					// meantime.
					Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId(npcdbData.data.boxId).advNum = npcdbData.data.lastNum;
					EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityEggBtnRefresh,null);
				}else if(npcdbData.data.openType == 3){
					FentaRel.TKEvent (FentaRel.TKE_1220_NIU_WEEKEND_COIN);
					Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId(npcdbData.data.boxId).coinNum = npcdbData.data.lastNum;
					EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityEggBtnRefresh,null);
				}
				
				// Refreshes the counters before the animation, so the labels already show the
				// remaining draws while it plays.
				RefreshNiuEggNum();
				RefreshAdsNum();
				StartAni();

				RefreshAdsAndCoinEggReddot ();
			}else{
				
				lockPanel.gameObject.SetActive(false);
				GzLightManager.instance.runEffectReset();
				Singleton<TipsManager>.Instance.showTipOnce ("[ffff00]"+Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
			}
		}else{
			lockPanel.gameObject.SetActive(false);
			GzLightManager.instance.runEffectReset();
			Singleton<TipsManager>.Instance.showTipOnce ("[ffff00]"+Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
		}
	}
	
	/// <summary>
	/// Hides the static balls, shows the animator and calls AniOverBackCall by name one second
	/// later.
	/// </summary>
	public void StartAni(){
		gameAllBall.SetActive (false);
		gameAni.gameObject.SetActive (true);
		Invoke ("AniOverBackCall", 1f);
	}
	
	/// <summary>
	/// Parses the stored response again. With code 0 it updates the totals, fills the reward slots
	/// and flashes the lights.
	/// </summary>
	public void AniOverBackCall(){
		if (curNetData != null) {
			JsonData jsonFromServer = JsonMapper.ToObject (curNetData._data);

			if (jsonFromServer.Contains ("code")) {
				int code = (int)jsonFromServer ["code"];
				if (code == 0) {
					OpenActivityEggDataBase npcdbData = JsonMapper.ToObject< OpenActivityEggDataBase>(curNetData._data);
					Debugger.LogError ("npcdbData.data.rewardValue" + npcdbData.data.rewardValue);

					ShowRewardPropLogic ();
					ShowRewardIcon ();
					GzLightManager.instance.runEffectOfFlash();
				} else {
					GzLightManager.instance.runEffectReset();
					Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
				}
			}
		}
	}

	/// <summary>
	/// Disables the reward panel's collider so a click cannot close it during the reveal;
	/// AddCloseRewardBtnEventLogic enables it again. It also unlocks the main panel and copies any
	/// changed coin or diamond totals into UserDataManager.
	/// </summary>
	public void ShowRewardPropLogic() {
		rewardPanel.GetComponent<BoxCollider> ().enabled = false;
		ShowRewardPanel(true);
		lockPanel.gameObject.SetActive(false);
		PropVarDataItem propItem1 = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_COIN_ID);
		if(propItem1 != null){
			if(propItem1.propNum != Singleton<UserDataManager>.Instance.CoinNum){
				Singleton<UserDataManager>.Instance.CoinNum = propItem1.propNum;
				EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
				RefreshCoinAndDiamondNum();
			}
		}
		
		PropVarDataItem propItem2 = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_DIAMOND_ID);
		if(propItem2 != null){
			if(propItem2.propNum != Singleton<UserDataManager>.Instance.DiamondNum){
				Singleton<UserDataManager>.Instance.DiamondNum = propItem2.propNum;
				EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
				RefreshCoinAndDiamondNum();
			}
		}
	}

	/// <summary>
	/// rewardValue and exchangeValue give two lists matched by index: echangeItems[i] is what
	/// reward i actually became. The reward count picks the layout. For skins (types 6 and 3),
	/// matching ids mean the skin was newly unlocked. A different id means it was converted, and
	/// the converted id is reported.
	/// </summary>
	public void ShowRewardIcon() { //各种神skin
		OpenActivityEggDataBase npcdbData = JsonMapper.ToObject< OpenActivityEggDataBase>(curNetData._data);
		Debugger.LogError ("npcdbData.data.rewardValue" + npcdbData.data.rewardValue);
		List<PropVarDataItem> allPropItems = Singleton<PropVarDataManger>.Instance.GetPropItemsFromPropStr (npcdbData.data.rewardValue);

		List<PropVarDataItem> echangeItems = Singleton<PropVarDataManger>.Instance.GetPropItemsFromPropStr(npcdbData.data.exchangeValue);

		RefreshRewardPanel (allPropItems, allPropItems.Count, echangeItems);

		//神皮
		for (int i = 0; i < allPropItems.Count; i++) {
			PropVarDataItem propVarItem = allPropItems[i];
			PropDicItem propDicItem = propVarItem.GetPropDicItem();
			if(propDicItem.propType == 6 ){
				int key = propVarItem.propId;
				// For type 6 a prop id of 0 is skipped entirely. Type 3 has no such check.
				if(key != 0){
					if(propVarItem.propId == echangeItems[i].propId){
						FentaRel.TKEventOfValue ( FentaRel.TKE_1220_NIU_REWARD, 6.ToString() );
						Singleton<UserDataManager>.Instance.setUnlockSkinId(key, true);
						Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(key);
					}else{
						FentaRel.TKEventOfValue ( FentaRel.TKE_1220_NIU_CHANGE_REWARD, "" + echangeItems[i].propId );
					}
				}
			}else if(propDicItem.propType == 3){
				int key = propVarItem.propId;
				if(propVarItem.propId == echangeItems[i].propId){
					FentaRel.TKEventOfValue ( FentaRel.TKE_1220_NIU_REWARD, 3.ToString() );
					Singleton<UserDataManager>.Instance.setUnlockSkinId(key, true);
					Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(propVarItem.propId);
				}else{
					FentaRel.TKEventOfValue ( FentaRel.TKE_1220_NIU_CHANGE_REWARD, "" + echangeItems[i].propId );
				}
			}else if(propDicItem.propType == 1){
				if(propVarItem.propId == ActivityConstant.PROP_COIN_ID){
					FentaRel.TKEventOfValue ( FentaRel.TKE_1220_NIU_REWARD ,401.ToString());
				}else{
					FentaRel.TKEventOfValue ( FentaRel.TKE_1220_NIU_REWARD ,402.ToString());
				}
			}
		}
	}
	
	public void ShowRewardPanel(bool isShow){
		rewardPanel.gameObject.SetActive (isShow);
	}
	
	/// <summary>
	/// eggType is the number of rewards, not a box id. One reward fills oneGo/0 and ten fill
	/// tenGo/0 to tenGo/9. Any other count fills no slot and schedules no close handler. The close
	/// handler waits 3 s for one reward and 12 s for ten, which leaves time for the reveal.
	/// </summary>
	public void RefreshRewardPanel(List<PropVarDataItem> allPropItems, int eggType,List<PropVarDataItem> echangeItems){
		
		if (eggType == 1) {

			ViewMakeEggItem curBoxItem = rewardPanel.gameObject.transform.Find ("oneGo/0").GetComponent<ViewMakeEggItem> ();
			curBoxItem.index = 0;
			curBoxItem.SetCurProp (allPropItems [0],echangeItems[0],0);

			Invoke ("AddCloseRewardBtnEventLogic", 3f);
		} else if(eggType == 10){
			for (int i = 0; i < allPropItems.Count; i++) {
				
				ViewMakeEggItem eggTenItem = rewardPanel.gameObject.transform.Find ("tenGo/" + i).GetComponent<ViewMakeEggItem> ();
				eggTenItem.index = i;
				eggTenItem.SetCurProp (allPropItems [i],echangeItems[i],i);

			}
			Invoke ("AddCloseRewardBtnEventLogic", 12f);

		}
	}
	
	/// <summary>
	/// Called by name after the reveal delay. A click on the panel now closes it, and both repeat
	/// buttons appear.
	/// </summary>
	public void AddCloseRewardBtnEventLogic(){
		rewardPanel.GetComponent<BoxCollider>().enabled = true;
		UIEventListener.Get(rewardPanel).onClick = CloseRewardPanel;
		
		oneEggAgainBtn.gameObject.SetActive (true);
		tenEggAgainBtn.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Tries the options in order. With ad views left and ads available, it shows a video; the draw
	/// tween starts later in OnVideoAdComplete. Otherwise, with coin draws left, it checks the coin
	/// price, then spins the button toward Coin214Logic. With neither left, it shows a tip.
	/// </summary>
	public void LookAdsCilckLogic(GameObject btn){
		FentaRel.TKEvent (FentaRel.TKE_1220_NIU_SHOW_AD);
		
		if (!DeviceHelper.isNetworkReady()) {
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
			return;
		}
		if (Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId (eggNumType).advNum > 0 && IsShowAdvBtn()){
			// The GzAdManager branch sets lookAdsFrom and records the click. The AdsManager branch
			// does neither.
			if(GzAdManager.isYomobLogic()){

			adEvent.setClickAdVideo ();
			bool isShowSuccess = GzAdManager.showVideo(); //播放视频
			if(isShowSuccess==false){
					//提示视频加载失败！
					Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("ads_is_not_ready"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
					adEvent.setIsFail ();
					return ;
			}
			// Set only after the video started, so a failed show keeps the previous value.
			lookAdsFrom = 1;
			}else{
				Singleton<AdsManager>.Instance.showLoginVideo (true);
			}
		}else if(Singleton<BoxEggActivityVarSystem>.Instance.GetBoxEggActivityVarItemOfBoxId (eggNumType).coinNum > 0 ){
			// Too few coins for one coin draw opens the coin-shortage dialog instead of spinning.
			if(Singleton<UserDataManager>.Instance.CoinNum < Singleton<BoxLimitDicManager>.Instance.GetBoxLimitDicItemOfBoxId(eggNumType).coinEggNum){
				OpenBuyEggCoinPanel (1, false);
				return;
			}
			TweenRotation tweenRotation = btn.AddComponent<TweenRotation> ();
			tweenRotation.from = new Vector3 (0, 0, 0);
			tweenRotation.to = new Vector3 (0, 0, -90);
			tweenRotation.duration = 0.3f;
			tweenRotation.onFinished.Clear ();
			tweenRotation.onFinished.Add (new EventDelegate (this, "Coin214Logic"));
			GzLightManager.instance.runEffectAddSpeed();
		}else{
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("timeNum_is_over"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
		}
	}
	
	/// <summary>
	/// Runs when the post-video tween finishes. It sends one draw with openType 2, and the reply
	/// sets the box's advNum from lastNum.
	/// </summary>
	public void AdvEggActivity(){
		Destroy(adsEggBtn.GetComponent<TweenRotation>()); 
		adsEggBtn.transform.localEulerAngles = new Vector3 (0, 0, 0);
		UIManager.showLoading(true);
		JsonObject data = new JsonObject();
		data.encode("eggId", ActivityConstant.PROP_ID_EGG_NIU);
		data.encode("boxId", eggNumType);
		data.encode("num", 1);
		data.encode("openType", 2);
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_UseActivityEgg, data, string.Empty, OneUseEggProtocolLoigc);
	}
	
	/// <summary>
	/// Runs when the coin tween finishes. It sends one draw with openType 3, and the reply sets the
	/// box's coinNum from lastNum.
	/// </summary>
	public void Coin214Logic(){
		Destroy(adsEggBtn.GetComponent<TweenRotation>());
		adsEggBtn.transform.localEulerAngles = new Vector3 (0, 0, 0);
		UIManager.showLoading(true);
		JsonObject data = new JsonObject();
		data.encode("eggId", ActivityConstant.PROP_ID_EGG_NIU);
		data.encode("boxId", eggNumType);
		data.encode("num", 1);
		data.encode("openType", 3);
		string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_UseActivityEgg, data, string.Empty, OneUseEggProtocolLoigc);
	}
	#endregion
	
	#region 货币以及Diamond
	/// <summary>
	/// The labels show UserDataManager's values, so callers must update those values first.
	/// </summary>
	public void RefreshCoinAndDiamondNum(){
		int coinNum = Singleton<UserDataManager>.Instance.CoinNum;
		int diamondNum = Singleton<UserDataManager>.Instance.DiamondNum;
		diamoindLb.text = diamondNum.ToString ();
		coinLb.text = coinNum.ToString ();
	}
	
	/// <summary>
	/// Shows the count of prop id 500, or "0" when there is no record for it.
	/// </summary>
	public void RefreshNiuEggNum(){
		PropVarDataItem curPropVar = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId (500);

		if(curPropVar == null){
			niuEggLb.text = "0";
		}else{
			niuEggLb.text = curPropVar.propNum.ToString();
		}
	}
	#endregion
	
	#region 扭蛋广告
	
	private void SyncVedioState()
    {
		UIManager.showLoading(true);
        JsonObject data = new JsonObject();
        data.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        data.encode("deviceId", DeviceHelper.getDeviceId());
        data.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
        data.encode("idType", 0);
        string key = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, data, string.Empty, OnResponseVedioState);
    }
	private void OnResponseVedioState(NetData netData)
    {
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_GetVedioCountDown, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);

        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, netData._key);

        UIManager.showLoading(false);

        if (!netData._isSuccess)
        {
            return;
        }
		
        VedioAdCountDown content = JsonMapper.ToObject<VedioAdCountDown>(netData._data);
		if (content.code == 0) {
			leftAdWatchNum = content.data.a_times;

			if (leftAdWatchNum <= 0) {
				Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("today_dont_have_ads_num"), new Vector3 (0, GameConfigs.height / 10.0f * 2.0f, 0), false);
			} else {
				adEvent.setClickAdVideo ();
				lookAdsFrom = 2;
				if (!Singleton<AdsManager>.Instance.showLoginVideo (true)) {
					return;
				}

				InfocUtils.reportAdsArchive (AdsManager.AD_SENCE.SENCE_STORE_VIDEO, 2);
			}
		}
    }
	/// <summary>
	/// A value of 2 grants the diamond reward. Any other value counts the ad, spins the ad button
	/// and sends an ad draw through AdvEggActivity.
	/// </summary>
	public void OnVideoAdComplete() {
		if (lookAdsFrom == 2) {
			LessDiamondBack ();
		} else {
			InfocUtils.reportAdsArchive (AdsManager.AD_SENCE.SENCE_GIFTBOX_ONLINE_VIDEO, 14);
			TweenRotation tweenRotation = adsEggBtn.AddComponent<TweenRotation> ();
			tweenRotation.from = new Vector3 (0, 0, 0);
			tweenRotation.to = new Vector3 (0, 0, -90);
			tweenRotation.duration = 0.3f;
			tweenRotation.onFinished.Clear ();
			tweenRotation.onFinished.Add (new EventDelegate (this, "AdvEggActivity"));
			GzLightManager.instance.runEffectAddSpeed();
		}
	}

    /// <summary>
    /// Asks the server to add watchAdRewadDiamondNum diamonds with operate type 1001, then records
    /// the ad event.
    /// </summary>
    public void LessDiamondBack() {
		OperateDiamond(1001, watchAdRewadDiamondNum);
		InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_VIDEO, 3);
	}

    /// <summary>
    /// Builds the diamond request from the user and device ids plus the operate type and amount.
    /// The response is handled in OnOperateDiamondResponse.
    /// </summary>
    public void OperateDiamond(int type, int diamondNum, string productId = "") {
		Debugger.Log("cheng begin--sychDiamond");   
		UIManager.showLoading(true);
		JsonObject data = new JsonObject();
		data.encode ("userId", Singleton<UserDataManager>.Instance.UserId);
		data.encode ("deviceId", DeviceHelper.getDeviceId());
		data.encode ("oldHardid", SystemInfo.deviceUniqueIdentifier);
		data.encode ("idType", 0);
		data.encode ("operateType", type);
		data.encode ("type", 1);
		data.encode ("num", diamondNum);
		data.encode ("business", string.Empty);
		string key = Singleton<NetManager>.Instance.call (NetConfig.HttpTaskType.HttpTaskType_OperateDiamond, data, string.Empty, OnOperateDiamondResponse);
	}
	
	public void OnOperateDiamondResponse(NetData netData) {
		// The request time and URL are looked up by the response key for the report. The key is
		// then unregistered, so the entry must still be present here.
		Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_OperateDiamond, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
		Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);

		UIManager.showLoading(false);
		if (!netData._isSuccess) {
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10.0f * 2.0f, 0), false);
		} else {
			// On success the animation starts before the new total is stored. The labels refresh
			// later, through the delayed call in PlayDiamondAnim.
			DiamondOperate content = JsonMapper.ToObject<DiamondOperate> (netData._data);
			OnVedioAdDiamondBack(content);
			// Uses the server's total rather than adding the reward locally, so the client matches
			// the server's balance.
			Singleton<UserDataManager>.Instance.DiamondNum = content.data.diamond;
			EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
			
			GameObject startUI = UIManager.GetUI(UIType.UI_Start);
			if ( startUI != null )
			{
				// Passes the stored leftAdWatchNum to the start screen when that screen is open.
				startUI.GetComponent<LoginPanelManager>().setVedioAdCount(leftAdWatchNum);
			}
			
			InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_VIDEO_REWARD_TOTAL_REWARD, watchAdRewadDiamondNum);
		}
	}
	
	/// <summary>
	/// Plays the fly-in animation for the configured reward amount; the response itself is not
	/// read.
	/// </summary>
	private void OnVedioAdDiamondBack(DiamondOperate content) {
		PlayDiamondAnim(watchAdRewadDiamondNum);
	}
	
    /// <summary>
    /// Instantiates the animation prefab under the purchase dialog. Each child flies to the diamond
    /// icon and destroys itself when its tween ends. The whole prefab is destroyed after 2 s, and
    /// the labels refresh at the same moment, so the number changes as the animation ends.
    /// </summary>
    private void PlayDiamondAnim(int addCount)
    {
        Transform goldIcon = base.transform.FindChild("AllGo/home_diamond/diamond_sprite");
        string path = "prefab/Animator/diamond_ani";
        GameObject diamondAnimGo = NGUITools.AddChild(buyEggNumsPanel, (Resources.Load(path) as GameObject));
        diamondAnimGo.transform.localPosition = Vector3.zero;

        for (int i = 0; i < diamondAnimGo.transform.childCount; ++i)
        {
            GameObject diamondObj = diamondAnimGo.transform.GetChild(i).gameObject;
            diamondObj.SetActive(true);

            TweenTransform tween = diamondObj.GetComponent<TweenTransform>();
            TweenAlpha tweenAlpha = diamondObj.GetComponent<TweenAlpha>();
            tween.to = goldIcon;
            if (tweenAlpha)
            {
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
			EventDelegate.Add(tween.onFinished, () => {
                Destroy(diamondObj);
            });
        }

        Destroy(diamondAnimGo, 2f);
        Invoke("RefreshCoinAndDiamondNum", 2f);
    }

	/// <summary>
	/// Passes true for the blue theme and false for every other type.
	/// </summary>
	private void refreshLight(){
		lightManager.setLightType(curPanelType == BLUE_PANEL);
	}

	/// <summary>
	/// Keeps curPanelType and the light colour in step. Assign the theme here and not directly to
	/// the field.
	/// </summary>
	public void setCurPanelType(int _curPanelType){
		curPanelType = _curPanelType;
		refreshLight ();
	}
	#endregion
}

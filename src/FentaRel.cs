/*
 * Wraps the TalkingData analytics SDK for the game. It holds the event names, a one-time
 * initialiser, helpers that build the dictionary TalkingDataGA.OnEvent expects, and payment
 * reporting through TDGAVirtualCurrency. TKInitTK should run before events are sent; Start calls
 * it and then stores the component in the static instance. The product-id purchase path needs that
 * instance for its one-second coroutine. Purchase helpers look the price up in GzPayData, send buy
 * events keyed by product id, and pair a charge request with a charge success for the same order
 * id. eventOfGameOver maps the current game mode to one or two events.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class FentaRel : MonoBehaviour {
    /// <summary>
    /// Const values like this are copied into every place that reads them at compile time, so
    /// changing one needs a rebuild of that code rather than a runtime assignment.
    /// </summary>
    public const bool USE_TALKING_DATA = true;

    /// <summary>
    /// TKInitTK compares TK_KEY only with TK_KEY_ZW, so any other key, this one included, takes the
    /// test-server log branch.
    /// </summary>
    public const string TK_KEY_GZ = "YOUR_TALKINGDATA_APP_ID_TEST";
    public const string TK_KEY_ZW = "YOUR_TALKINGDATA_APP_ID_RELEASE";


    public const bool SERVER_IS_EDITION = true;
	/// <summary>
	/// Set in Start after TKInitTK, so it is null until some FentaRel has started; if several
	/// FentaRel components exist, the last one to start is kept. payBuyOfProductId calls through it
	/// without a null check.
	/// </summary>
	public static FentaRel instance;


    /// <summary>
    /// Each of these strings is passed unchanged as the TalkingData event id, so changing a value
    /// changes the id that gets reported.
    /// </summary>
    public const string TKE_EMAIL_ICON_CLICK = "TKE_EMAIL_ICON_CLICK";
    public const string TKE_LIEBAO_GAME_CLICK = "TKE_LIEBAO_GAME_CLICK";
    public const string TKE_NOTICE_BOARD_CLICK = "TKE_NOTICE_BOARD_CLICK";


    //邮箱奖励领取数量
    public const string TKE_EMAIL_REWARD_RECEIVED = "TKE_EMAIL_REWARD_RECEIVED";
    //邮箱新邮件数量
    public const string TKE_RECEIVE_EMAIL = "TKE_RECEIVE_EMAIL";
    //邮箱首次领取总数量
    public const string TKE_FIRST_READ_EMAIL = "TKE_FIRST_READ_EMAIL";

    //合成宝石成功是合成的那个宝石
    public const string TKE_1220_SYNTHESIS_SKIN = "TKE_1220_SYNTHESIS_SKIN";
    //1220活动界面打开情况
    public const string TKE_1220_ACTIVITY_PANEL_OPEN = "TKE_1220_ACTIVITY_PANEL_OPEN";
    //每天看广告点亮宝石涂鸦的次数
    public const string TKE_1220_AD_EGG_COUNT = "TKE_1220_AD_EGG_COUNT";
    //每天使用钻石购买宝石涂鸦的次数
    public const string TKE_1220_BUY_EGG_DIAMONDS_COUNT = "TKE_1220_BUY_EGG_DIAMONDS_COUNT";

    /// <summary>
    /// The *_NEW names sit beside the non-const TKE_1220_NIU_* names further down, which carry the
    /// same text without the _NEW suffix.
    /// </summary>
    public const string TKE_1220_NIU_WEEKEND_TEN_NEW = "TKE_1220_NIU_WEEKEND_TEN_NEW";
    public const string TKE_1220_NIU_CHRISTMAS_TEN_NEW = "TKE_1220_NIU_CHRISTMAS_TEN_NEW";
    public const string TKE_1220_NIU_WEEKEND_ONCE_NEW = "TKE_1220_NIU_WEEKEND_ONCE_NEW";
    public const string TKE_1220_NIU_CHRISTMAS_ONCE_NEW = "TKE_1220_NIU_CHRISTMAS_ONCE_NEW";



    public const string TKE_AD_VIDEO_OVER_RELIVE = "TKE_AD_VIDEO_OVER_RELIVE";
	public const string TKE_AD_VIDEO_OVER_EGG = "TKE_AD_VIDEO_OVER_EGG";
	public const string TKE_AD_VIDEO_OVER_GIFT_BOX = "TKE_AD_VIDEO_OVER_GIFT_BOX";
	public const string TKE_AD_VIDEO_OVER_THEATE = "TKE_AD_VIDEO_OVER_THEATE";
	public const string TKE_AD_AUTO_PLAY_AD = "TKE_AD_AUTO_PLAY_AD";

	/// <summary>
	/// eventOfGameOver picks one of these TKE_GAME_OVER_COUNT_* names per game mode;
	/// TKE_GAME_OVER_EVENT is sent for every mode, with the mode name as its value.
	/// </summary>
	public const string TKE_GAME_OVER_COUNT_OFF_LINE = "TKE_GAME_OVER_COUNT_OFF_LINE";
	public const string TKE_GAME_OVER_COUNT_LIMIT_TIME  = "TKE_GAME_OVER_COUNT_LIMIT_TIME";
	public const string TKE_GAME_OVER_COUNT_UNLIMITED = "TKE_GAME_OVER_COUNT_UNLIMITED";
	public const string TKE_GAME_OVER_COUNT_5V5 = "TKE_GAME_OVER_COUNT_5V5";
    public const string TKE_GAME_OVER_COUNT_ROYALE = "TKE_GAME_OVER_COUNT_ROYALE";
    public const string TKE_GAME_OVER_COUNT_QUALIFYING = "TKE_GAME_OVER_COUNT_QUALIFYING";
    public const string TKE_GAME_OVER_COUNT_ROOM = "TKE_GAME_OVER_COUNT_ROOM";
	public const string TKE_GAME_OVER_EVENT = "TKE_GAME_OVER_EVENT";
	public const string TKE_INSERT_ADVERTISE_START = "TKE_INSERT_ADVERTISE_START";

	public const string TK_CDN_ERROR = "TK_CDN_ERROR";
	public const string TK_CDN_SUCCESS = "TK_CDN_SUCCESS";
	//CDN解析Json
	public const string TK_CDN_PARSE_EXCEPTION = "TK_CDN_PARSE_EXCEPTION";
	//CDN不出错时的使用时间
	public const string TK_CDN_SUCCESS_USE_TIME = "TK_CDN_SUCCESS_USE_TIME";
	public const string TK_CDN_ERROR_TIME = "TK_CDN_ERROR_TIME";





	/// <summary>
	/// Unlike the const keys, this is a mutable static. TKInitTK reads it once, so reassigning it
	/// after the first successful init has no effect on the running SDK session.
	/// </summary>
	public static string TK_KEY = "YOUR_TALKINGDATA_APP_ID_RELEASE";
	/// <summary>
	/// getChannel declares its own local named channel, which hides this field; that method neither
	/// reads nor writes this field.
	/// </summary>
	public static string channel = "android";
	/// <summary>
	/// Lower-case id sent with no parameters by TKEvent_BuyNewCARD.
	/// </summary>
	public static string TKE_BUY_NEW_CARD = "buy_new_card";

	//统计每个商品都了多少
	public static string TKE_GAME_BUY = "TKE_GAME_BUY";
    //统计购买数量
    public static string TKE_GAME_BUY_COUNT = "TKE_GAME_BUY_COUNT";
    /// <summary>
    /// payBuyOfProductIdOfTest reports to this name instead of TKE_GAME_BUY, so its records stay
    /// apart from real purchase counts.
    /// </summary>
    public static string TKE_GAME_BUY_TEST = "TEST_TKE_GAME_BUY";
    public static string TKE_FIRST_BUY = "TKE_FIRST_BUY";

    //强制弹窗色子6结果
    public static string TKE_CLICK_6_BUY = "TKE_CLICK_6_BUY";
    public static string TKE_CLICK_3_BUY = "TKE_CLICK_3_BUY";

    public static string TKE_CLICK_6_BUY_FIRSE = "TKE_CLICK_6_BUY_FIRSE";

    public static string TKE_CLICK_PLAY_AD_VIDEO = "TKE_CLICK_PLAY_AD_VIDEO";
	public static string TKE_VALID_CLICK_PLAY_AD_VIDEO = "TKE_VALID_CLICK_PLAY_AD_VIDEO";
	public static string TKE_PLAY_AD_VIDEO_FAIL = "TKE_PLAY_AD_VIDEO_FAIL";
	public static string TKE_ADVERTISE_COMPLETE = "TKE_ADVERTISE_COMPLETE";
	public static string TKE_ADVERTISE_COMPLETE_OVER_ = "TKE_ADVERTISE_COMPLETE_OVER_";
	public static string TKE_START_FORCE_LOGIC = "TKE_START_FORCE_LOGIC";

	public static string TKE_Force_First_Pay_Panel = "TKE_Force_First_Pay_Panel";
	public static string TKE_Force_New_Player_Panel = "TKE_Force_New_Player_Panel";
	public static string TKE_FORCE_TO_LIMIT = "TKE_FORCE_TO_LIMIT";



    //强制弹窗第一次购买时 组合的价格
    public static string TKE_FIRST_BUY_PRICE = "TKE_FIRST_BUY_PRICE";

    //玩家开始游戏的局数
    public static string TKE_START_GAME_NUM = "TKE_START_GAME_NUM";



    //打开主界面牛按钮
    public static string TKE_1220_LOGIN_NIU_CLICK = "TKE_1220_LOGIN_NIU_CLICK";

    //打开主界面车轮战按钮
    public static string TKE_1220_BATTEL_ACTIVITY_CLICK = "TKE_1220_BATTEL_ACTIVITY_CLICK";

	//打开五五二十五按钮
	public static string TKE_1220_5V5_ACTIVITY_CLICK = "TKE_1220_5V5_ACTIVITY_CLICK";
	
	//打开限时道具赛按钮
	public static string TKE_1220_LIMTED_ACTIVITY_CLICK = "TKE_1220_LIMTED_ACTIVITY_CLICK";

	//从活动界面直接打开牛界面的按钮点击
	public static string TKE_1220_MAINPENAL_ACTIVITY_CLICK = "TKE_1220_MAINPENAL_ACTIVITY_CLICK";
	
	//点击周末限定的item
	public static string TKE_1220_WEEKEND_ITEM_CLICK = "TKE_1220_WEEKEND_ITEM_CLICK";
	//点击圣诞限定的item
	public static string TKE_1220_CHRISMAS_ITEM_CLICK = "TKE_1220_CHRISMAS_ITEM_CLICK";
	//点击周末限定的蛋
	public static string TKE_1220_WEEKEND_LABEL_CLICK = "TKE_1220_WEEKEND_LABEL_CLICK";
	//点击圣诞限定的蛋
	public static string TKE_1220_CHRISMAS_LABEL_CLICK = "TKE_1220_CHRISMAS_LABEL_CLICK";

	//从牛活动界面切换到车轮战界面的次数
	public static string TKE_1220_SHOP_TURN_BATTEL = "TKE_1220_SHOP_TURN_BATTEL";


	//点击每日1次看广告
	public static string TKE_1220_NIU_WEEKEND_AD = "TKE_1220_NIU_WEEKEND_AD";
	//点击每日1次金币
	public static string TKE_1220_NIU_WEEKEND_COIN = "TKE_1220_NIU_WEEKEND_COIN";	
	//点击每日1次周末限定一次
	public static string TKE_1220_NIU_WEEKEND_ONCE = "TKE_1220_NIU_WEEKEND_ONCE";
	//点击每日1次周末限定10次
	public static string TKE_1220_NIU_WEEKEND_TEN = "TKE_1220_NIU_WEEKEND_TEN";
	//点击每日1次圣诞限定一次
	public static string TKE_1220_NIU_CHRISTMAS_ONCE = "TKE_1220_NIU_CHRISTMAS_ONCE";
	//点击每日1次圣诞限定10次
	public static string TKE_1220_NIU_CHRISTMAS_TEN = "TKE_1220_NIU_CHRISTMAS_TEN";

	//点击每日1次周末限定一次金币不够
	public static string TKE_1220_NIU_COIN_NOTENOUGH = "TKE_1220_NIU_COIN_NOTENOUGH";
	//点击每日1次周末限定一次钻石不够去换
	public static string TKE_1220_NIU_TO_COIN = "TKE_1220_NIU_TO_COIN";
	//点击每日1次周末限定一次钻石不够去商店
	public static string TKE_1220_NIU_TO_ACTIVITY = "TKE_1220_NIU_TO_ACTIVITY";

	//点击每日1次周末限定10次钻石不够
	public static string TKE_1220_NIU_DIAMOND_NOTENOUGH = "TKE_1220_NIU_DIAMOND_NOTENOUGH";

	//点击每日1次周末限定10次钻石不够去购买钻石的次数
	public static string TKE_1220_NIU_BUY_DIAMOND = "TKE_1220_NIU_BUY_DIAMOND";
	//点击每日1次周末限定10次钻石不够看广告购买钻石的次数
	public static string TKE_1220_NIU_SHOW_AD = "TKE_1220_NIU_SHOW_AD";

	//玩家新获得coin,diamond等物品的总次数和每个物品的数量
	public static string TKE_1220_NIU_REWARD = "TKE_1220_NIU_REWARD";
	//用钻石置换coin的次数和次数
	public static string TKE_1220_NIU_CHANGE_REWARD = "TKE_1220_NIU_CHANGE_REWARD";


	//玩家点击车轮战口号
	public static string TKE_1220_SCORE_WEKKEND_BATTEL_NEW = "TKE_1220_SCORE_WEKKEND_BATTEL_NEW";
	//玩家点击圣诞车轮战口号
	public static string TKE_1220_SCORE_CRISTMAS_BATTEL_NEW = "TKE_1220_SCORE_CRISTMAS_BATTEL_NEW";
	//玩家点击5v5口号
	public static string TKE_1220_SCORE_WEKKEND_5V5_NEW = "TKE_1220_SCORE_WEKKEND_5V5_NEW";
	//玩家点击圣诞5v5口号
	public static string TKE_1220_SCORE_CRISTMAS_5V5_NEW = "TKE_1220_SCORE_CRISTMAS_5V5_NEW";
	//玩家点击限时道具赛口号
	public static string TKE_1220_SCORE_WEKKEND_LIMTED_NEW = "TKE_1220_SCORE_WEKKEND_LIMTED_NEW";
	//玩家点击圣诞限时道具赛口号
	public static string TKE_1220_SCORE_CRISTMAS_LIMTED_NEW = "TKE_1220_SCORE_CRISTMAS_LIMTED_NEW";


	//打开活动界面点击的周末活动的蛋的类型
	public static string TKE_1220_CLICK_WEEKEND_EGG_TYPE_BTN = "TKE_1220_CLICK_WEEKEND_EGG_TYPE_BTN";
	//打开活动界面点击的圣诞活动的蛋的类型
	public static string TKE_1220_CLICK_DOUBLE_EGG_TYPE_BTN = "TKE_1220_CLICK_DOUBLE_EGG_TYPE_BTN";
	//玩家获得的彩蛋的类型和个数
	public static string TKE_1220_BUY_EGG_COUNT = "TKE_1220_BUY_EGG_COUNT";
    


    void Start()
	{


        // Initialisation runs before instance is assigned. Any code that reads instance can
        // therefore count on the SDK having been started by then.
        TKInitTK();
        instance = this;
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Becomes true only after TalkingDataGA.OnStart returns, so if OnStart throws, a later call
	/// tries again.
	/// </summary>
	static bool init = false;
	public static void TKInitTK(){
		// Repeat calls, from Start or from elsewhere, return here without restarting the SDK or
		// resetting the account.
		if(init) return;
        // String == compares contents, so this branch depends on TK_KEY's text, not on which field
        // it was copied from. Both branches log through LogError, so the chosen server shows up in
        // error-level logs.
        if (TK_KEY == TK_KEY_ZW)
        {
            Debug.LogError("是正式服TK数据");
        }
        else
        {
            Debug.LogError("是测试服TK数据");
           
        }
       
		
		// The channel string is worked out fresh on each successful init by getChannel.
		TalkingDataGA.OnStart (TK_KEY, getChannel ());
		init = true;
		// The account is set after init is true, so it follows a completed OnStart.
		SetAccount ();
	}
    public static string getChannel()
    {
        string channel = string.Empty;
        channel = "android";
        // The comparison is case-sensitive: "gp" maps to ChannelType.GP.ToString(), i.e. "GP", and
        // "taptap" maps to "TapTap". A device channel of "TapTap" falls to the last branch and is
        // returned as-is.
        if(DeviceHelper.getChannel().Equals("gp")){
            channel = ChannelType.GP.ToString();
        }
        else if (DeviceHelper.getChannel().Equals("taptap"))
        {
            channel = ChannelType.TapTap.ToString();
        }
        else
        {
            // Any other channel name from DeviceHelper is reported unchanged, e.g. "huawei" stays
            // "huawei".
            channel = DeviceHelper.getChannel();
        }

        return channel;
    }

	/**
	 * 设置玩家账号
	 **/
	public static void SetAccount(){
		// The device id serves as the TalkingData account id, so reinstalling on the same device
		// keeps the same account as long as DeviceHelper returns the same id.
		TDGAAccount mPlayer = TDGAAccount.SetAccount (DeviceHelper.getDeviceId());
		mPlayer.SetGameServer(Application.version);//没有用到
	}

	public static void TKEvent(string eventKey)
	{
        // An empty dictionary rather than null is passed, so every event goes through the same
        // OnEvent overload with a parameter map.
        System.Collections.Generic.Dictionary< string, object > parameters = new System.Collections.Generic.Dictionary< string, object >();
        TKEvent(eventKey, parameters);

	}

	/**
	 * 传递带键值对的事件
	 */
	public static void TKEvent(string eventKey, System.Collections.Generic.Dictionary< string, object > map)
	{
        
		TalkingDataGA.OnEvent (eventKey, map);
        
    }


	/// <summary>
	/// 传递一个需要统计个数的时间
	/// </summary>
	/// <param name="eventKey">Event key.</param>
	/// <param name="value">Value.</param>
	public static void TKEventOfValue(string eventKey,string value){
		// Builds a one-entry map whose key is the event name itself. For example,
		// TKEventOfValue("TKE_GAME_OVER_EVENT", "eQualifying") sends {"TKE_GAME_OVER_EVENT":
		// "eQualifying"}.
		System.Collections.Generic.Dictionary< string, object > map = new System.Collections.Generic.Dictionary< string, object >();
		// A null value is replaced by the event name, so TKEventOfValue("X", null) sends {"X":
		// "X"}.
		if(value == null){
			value = eventKey;
		}
		map.Add( eventKey, value );
		TalkingDataGA.OnEvent (eventKey, map);
	}




    /// <summary>
    /// 启动一个TK事件，事件key，和一个值
    /// </summary>
    /// <param name="eventKey"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void TKEventOfInt(string eventKey, string key, int value)
    {
        System.Collections.Generic.Dictionary<string, object> map = new System.Collections.Generic.Dictionary<string, object>();
        // The caller picks the key and the int is stored boxed as the value. payBuyOfProductId
        // uses the product name as the key, so each product gets its own counter inside the one
        // event.
        map.Add(key, value);
        TalkingDataGA.OnEvent(eventKey, map);
    }


    public static void TKEvent_BuyNewCARD(){
        TKEvent(TKE_BUY_NEW_CARD);
    }




    /**
	 * 玩家请求支付
	 * @param	virtualCurrencyAmount 虚拟币数量
	 * @param	iapld 道具商品Id 没有则填聊天赚金币
	 * @param	currencyAmount 商品价格
	 * @param	orderId 订单Id
	 * @param	currencyType 币种
	 * @param	paymentType 支付类型
	 */
    public static void OnChargeRequestBase(string orderid, string iapld, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        // Pass-through to the SDK; the argument order matches TDGAVirtualCurrency.OnChargeRequest,
        // not the order of the doc comment above.
        TDGAVirtualCurrency.OnChargeRequest(orderid, iapld, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    /// <summary>
    /// 玩家请求支付一般是微信支付
    /// </summary>
    /// <param name="orderid"></param>
    /// <param name="iapld"></param>
    /// <param name="currencyAmount"></param>
    public static void OnChargeRequestOfWinXin(string orderid, string iapld, double currencyAmount)
    {
        // Fixes currency to "CNY", virtual currency to 0 and payment type to "微信". For example,
        // ("o1", "p1", 6) becomes OnChargeRequest("o1", "p1", 6.0, "CNY", 0, "微信").
        OnChargeRequestBase(orderid, iapld, currencyAmount, "CNY", 0, "微信");
    }

    /**
		 * 充值成功
		 * @param orderId
		 */
    public static void OnChargeSuccess(string orderid)
    {
        // Success is keyed only by order id, so it must match the id given to the earlier charge
        // request.
        TDGAVirtualCurrency.OnChargeSuccess(orderid);
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="orderid"></param>
    /// <param name="iapld"></param>
    /// <param name="currencyAmount"></param>
    public static void payBuy(string orderid, string iapld, double currencyAmount)
    {
        // Sends request and success back to back in the same call, with no delay and no
        // TKE_GAME_BUY events; payBuyOfProductId is the path that adds both.
        OnChargeRequestOfWinXin(orderid, iapld, currencyAmount);
        OnChargeSuccess(orderid);
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="orderid"></param>
    /// <param name="productId"></param>
    public static void payBuyOfProductId(string orderid, string productId)
    {
        // These defaults stay when the product id is not found in GzPayData, so the purchase is
        // still reported under "未知" with price 0.
        string prodectName = "未知";
        double price = 0;

        DiamondItemData itemData = GzPayData.GetDiamondItemDataOfID(productId);
        if (itemData != null)
        {
            prodectName = productId;
            // double.Parse reads itemData.price with the invariant culture and throws on a malformed
            // price. Example: "6.0" becomes 6.0.
            price = double.Parse(itemData.price, System.Globalization.CultureInfo.InvariantCulture);
        }

        // The cast truncates: a price of 6.5 is reported as 6, and 0.99 as 0.
        TKEventOfInt(TKE_GAME_BUY, prodectName, (int)price);
        // Adds the count event {TKE_GAME_BUY_COUNT: product name}, one per purchase.
        TKEventOfValue(TKE_GAME_BUY_COUNT, prodectName);

        // Needs a live FentaRel whose Start has run. The coroutine also stops if that GameObject is
        // disabled or destroyed within the second.
        instance.startCoroutienChargeSuccess(orderid, prodectName, price);
		Debug.LogError ("完成购买记录");
    }
    /// <summary>
    /// 因为TK在都元宝成功的一瞬间记录数据只记录了成功的一条，所以会少算每天的购买记录
    /// 用如下解决办法，调用开始的流程和结束送你的流程，中间等1秒
    /// </summary>
    /// <param name="orderid"></param>
    /// <param name="prodectName"></param>
    /// <param name="price"></param>
    public void startCoroutienChargeSuccess(string orderid, string prodectName, double price)
    {
        
        // The request is sent at once, with the product name as the item id. Only the matching
        // success is deferred.
        FentaRel.OnChargeRequestOfWinXin(orderid, prodectName, price);
     
        // The coroutine runs on this MonoBehaviour, so its lifetime is tied to this component's
        // GameObject.
        StartCoroutine(chargeSuccess(orderid));
    }
    IEnumerator chargeSuccess(string orderid)
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the success is not sent
        // until time runs again.
        yield return new WaitForSeconds(1);
        FentaRel.OnChargeSuccess(orderid);
    }
    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="orderid"></param>
    /// <param name="productId"></param>
    public static void payBuyOfProductIdOfTest(string orderid, string productId)
    {
        string prodectName = "未知";
        double price = 0;
        DiamondItemData itemData = GzPayData.GetDiamondItemDataOfID(productId);
        // An unknown id logs diagnostics and still reports the event with the defaults.
        if (itemData == null)
        {
            // prodectName still holds "未知" here, so the message shows that text, and the requested
            // id appears only at its end. The loop after it lists each id GzPayData knows for
            // comparison.
            Debug.LogError("订单" + orderid + "购买 " + prodectName + " 时客户端不存在" + productId);
            Debug.LogError("gzpaydata.list.count" + GzPayData.list.Count);
            for (int i = 0; i < GzPayData.list.Count; i++)
            {
                Debug.LogError("the " + i + " is " + GzPayData.list[i].id);
            }
        }
        else
        {
            prodectName = productId;
            price = double.Parse(itemData.price, System.Globalization.CultureInfo.InvariantCulture);
            Debug.LogError("订单" + orderid + "购买" + prodectName + "价格" + price);
        }

        // The test path sends only this event and makes no charge request or success calls.
        TKEventOfInt(TKE_GAME_BUY_TEST, prodectName, (int)price);
    }




    //对局模式
    public static void eventOfGameOver(){
		// The mode is read once, so the generic event and the per-mode count always agree.
		EModeType type = GameLogic.ModeManager.getModeType ();
		// Sent for every mode, including eTeamUnlimited and modes missing from the chain below.
		TKEventOfValue (TKE_GAME_OVER_EVENT, type.ToString ());
        if (type == EModeType.eOneUnlimited)
        {
            TKEvent(TKE_GAME_OVER_COUNT_OFF_LINE);
        }else if(type == EModeType.eTeamUnlimited)
        {
            // eTeamUnlimited gets only the generic event above. Modes not matched by any branch
            // also end with just that event.
            return;
        }else if(type == EModeType.eOneLimited)
        {
            TKEvent(TKE_GAME_OVER_COUNT_LIMIT_TIME);
        }else if(type == EModeType.eTeamLimited)
        {
            // eTeamLimited is counted as ROOM, not as LIMIT_TIME.
            TKEvent(TKE_GAME_OVER_COUNT_ROOM);
        }else if(type == EModeType.e5V5Limited)
        {
            TKEvent(TKE_GAME_OVER_COUNT_5V5);
        }else if(type == EModeType.eOneUnlimitedNew)
        {
            // eOneUnlimitedNew and eOneUnlimitedRoomNew share the UNLIMITED counter, while the
            // older eOneUnlimited counts as OFF_LINE.
            TKEvent(TKE_GAME_OVER_COUNT_UNLIMITED);
        }
        else if (type == EModeType.eOneUnlimitedRoomNew)
        {
            TKEvent(TKE_GAME_OVER_COUNT_UNLIMITED);
        }else if(type == EModeType.eBattleRoyale)
        {
            TKEvent(TKE_GAME_OVER_COUNT_ROYALE);
        }else if(type == EModeType.eQualifying)
        {
            TKEvent(TKE_GAME_OVER_COUNT_QUALIFYING);
        }
	}

}

/*
 * Drives the trial card purchase panel, which shows the card's title, its description, and either
 * its store price or a countdown of the card's remaining time. Awake finds the store item and
 * reads the remaining time from the user data, and Start requests product prices, which
 * SetPriceData turns into label text. A purchase runs through BuyCardLogic, then
 * OnPurchaseSuccess, then a server request whose reply BuySuccessRefreshUI stores before it starts
 * the countdown. UpdateTime ticks once a second through InvokeRepeating and asks the server for
 * fresh card data when it reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ViewNewPlayerCardPanel : MonoBehaviour
{
    public UILabel newPlayerTitleLb;
    public UILabel newPlayerDescLb;
    public UIButton closeBtn;

    public UIButton buyBtn;
    public GameObject buyedBtn;

    private DiamondItemData itemData;

    public UILabel titleLb;

    /// <summary>
    /// Remaining card time in milliseconds as read from the server data; the code divides it by
    /// 1000 to get whole seconds.
    /// </summary>
    public long lastTimeCount = 0;
    public UILabel lastTimeLb;

    public UILabel buyedLb;

    public static bool isOpen = false;
    void Awake()
    {
        // If no store item has this id, itemData stays null, which makes SetPriceData do nothing.
        List<DiamondItemData> list = Singleton<StoreDataManager>.Instance.getDiamondDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == "gold_skins_trial_card")
            {
                this.itemData = list[i];
                break;
            }
        }
        // Without a network connection only a tip is shown; the labels are not filled and no
        // countdown starts.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0f, GameConfigs.height / 10f * 2f, 0f), false);
        }
        else
        {
            lastTimeCount = long.Parse(Singleton<UserDataManager>.Instance.newPlayerCardDataConfig.data.remainingtime);

            if (Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen())
            {
                if (Singleton<UserDataManager>.Instance.GetNewCardIsOpen())
                {
                    // When the card is already active, the buy button loses both its UIButton and
                    // its collider so it cannot be clicked again.
                    BoxCollider buyBtnBox = this.buyBtn.gameObject.transform.GetComponent<BoxCollider>();
                    UIButton buyBtnCollider = this.buyBtn.gameObject.transform.GetComponent<UIButton>();
                    buyBtnCollider.enabled = false;
                    buyBtnBox.enabled = false;
                    // A remaining time of zero or less leaves the bought label and the countdown
                    // off.
                    if (lastTimeCount > 0)
                    {
                        this.buyedLb.gameObject.SetActive(true);
                        int timeNum = (int)(lastTimeCount / 1000);
                        lastTimeLb.text = GetTimeStr(timeNum);
                        InvokeRepeating("UpdateTime", 1, 1);
                    }
                }else
                {
                    this.buyedLb.gameObject.SetActive(false);
                }
                
            }
 
            
            SetCurPanelWords();
        }
    }
    void Start()
    {
        // On the GP channel without the Google market, the method returns before showing loading,
        // so products are never requested.
        if (UmengUtils.m_channel == ChannelType.GP)
        {
            if (!Singleton<AndroidNativeUtils>.Instance.isExistGoogleMarket())
            {
                string tips = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_no_googleplay");
                Singleton<TipsManager>.Instance.showTipOnce(tips, new Vector3(0f, GameConfigs.height / 10f * 2f, 0f), false);
                return;
            }
        }
        UIManager.showLoading(true);
        DeviceHelper.CMPRequestProducts();
    }

    private void SetCurPanelWords()
    {
        this.newPlayerTitleLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gold_skins_trial_card_title");
        this.newPlayerDescLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gold_skins_trial_card_panel_desc");

        this.buyedLb.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gold_skins_trial_card_buyed");

    }

    /// <summary>
    /// Formats whole seconds as hh:mm:ss with two-digit padding. For 3725: second = 5, minute =
    /// (3720/60)%60 = 2, hour = 3720/3600 = 1, giving "01:02:05". Hours do not wrap, so 360000
    /// gives "100:00:00".
    /// </summary>
    private string GetTimeStr(int timeNum)
    {
        int second = timeNum % 60;//秒
        int minute = (timeNum - second) / 60 % 60;//分
        int hour = (timeNum - second) / 3600;//时

        string secondStr = string.Empty;
        string minuteStr = string.Empty;
        string hourStr = string.Empty;
        
        if (second < 10)
        {
            secondStr = "0" + second;
        }
        else
        {
            secondStr = second + "";
        }
        if (minute < 10)
        {
            minuteStr = "0" + minute;
        }
        else
        {
            minuteStr = minute + "";
        }
        if (hour < 10)
        {
            hourStr = "0" + hour;
        }
        else
        {
            hourStr = hour + "";
        }
        string tempStr = hourStr + ":" + minuteStr + ":" + secondStr;
        return tempStr;
    }

    /// <summary>
    /// Called once a second by InvokeRepeating. Leftover milliseconds are dropped on the first
    /// tick: 5500 becomes 5 seconds, then 4, and is stored back as 4000.
    /// </summary>
    public void UpdateTime()
    {
        int timeNum = (int)(lastTimeCount / 1000);
        if (timeNum > 0)
        {
            timeNum--;
            lastTimeCount = timeNum * 1000;
            lastTimeLb.text = GetTimeStr(timeNum);
        }
        else
        {
            // At zero the panel asks the server for fresh card data and cancels the repeat, so the
            // request is sent once.
            lastTimeLb.text = "00:00:00";
            UIManager.showLoading(true);
            Debugger.LogError("执行了到了 这个地方=12312301232139120-39120-391203-10239-09-09-0");
            JsonObject obj = new JsonObject();
            obj.encode("userId", Singleton<UserDataManager>.Instance.UserId);
            string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_New_Player_Card, obj, string.Empty, new NetManager.EventHandler(CloseNewPlayerCard));

            CancelInvoke("UpdateTime");
        }       
    }

    /// <summary>
    /// Stores the server reply as the current card data and raises the event used to update the
    /// card button.
    /// </summary>
    private void CloseNewPlayerCard(NetData netData)
    {
        UIManager.showLoading(false);
        NewPlayerCardDataBase resData = LitJson.JsonMapper.ToObject<NewPlayerCardDataBase>(netData._data);
        Singleton<UserDataManager>.Instance.newPlayerCardDataConfig = resData;

        EventDispatcher.instance.InvokeEvent(EventNameList.eEventNewPlayerCardBtnUpdate);
    }

    public void ClosePanelLogic()
    {
        UIManager.PopUI();
        StartUIShow();
    }

    /// <summary>
    /// After the panel is popped, refreshes the currency display on the start screen, but only if
    /// that screen and its LoginPanelManager exist.
    /// </summary>
    private void StartUIShow()
    {
        GameObject startUI = UIManager.GetUI(UIType.UI_Start);        
        if (startUI)
        {
            LoginPanelManager middleBtnUI = startUI.GetComponent<LoginPanelManager>();
            if (middleBtnUI)
            {
                middleBtnUI.showGoldAndDiamondUI();
                
            }
        }
    }

    public void BuyCardLogic()
    {
        FentaRel.TKEvent(FentaRel.TKE_CLICK_3_BUY);

        // On the TapTap channel, payment requires WeChat; without it, a tip is shown and no
        // purchase starts.
        if (UmengUtils.m_channel == ChannelType.TapTap)
        {
            if (!Singleton<AndroidNativeUtils>.Instance.isWechatInstalled())
            {
                Singleton<TipsManager>.Instance.showTipOnce("需要安装微信才可以进行支付哦！", new Vector3(0f, GameConfigs.height / 10f * 2f, 0f), false);

                return;
            }
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_DIAMONDS_BUY_ICON, "gold_skins_trial_card");
        // The CN channel buys without showing the loading indicator first.
        if (UmengUtils.m_channel != ChannelType.CN)
        {
            UIManager.showLoading(true);
        }
        DeviceHelper.CMPBuyProduct("gold_skins_trial_card");
    }

    /// <summary>
    /// After a completed purchase, tells the server about this user and blocks further clicks on
    /// the buy button. The countdown only starts once the reply reaches BuySuccessRefreshUI.
    /// </summary>
    public void OnPurchaseSuccess(string productId)
    {
        Singleton<TipsManager>.Instance.showTipOnce("购买成功！", new Vector3(0f, GameConfigs.height / 10f * 2f, 0f), false);
        UIManager.showLoading(true);
        JsonObject obj = new JsonObject();
        obj.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_New_Player_Card, obj, string.Empty, new NetManager.EventHandler(this.BuySuccessRefreshUI));

        BoxCollider buyBtnBox = this.buyBtn.gameObject.transform.GetComponent<BoxCollider>();
        buyBtnBox.enabled = false;
    }

    public void BuySuccessRefreshUI(NetData netData)
    {
        UIManager.showLoading(false);
        NewPlayerCardDataBase resData = LitJson.JsonMapper.ToObject<NewPlayerCardDataBase>(netData._data);
        Singleton<UserDataManager>.Instance.newPlayerCardDataConfig = resData;
        // Takes the remaining time from the reply rather than the value read in Awake.
        lastTimeCount = long.Parse(resData.data.remainingtime);
        InvokeRepeating("UpdateTime", 1, 1);
        this.buyedLb.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills lastTimeLb with the countdown when the card is active, and otherwise with the item's
    /// price string. It does nothing when itemData or priceInfo is null, or when priceInfo lacks
    /// the item's id.
    /// </summary>
    public void SetPriceData(Dictionary<string, string> priceInfo)
    {
        if (this.itemData != null && priceInfo != null)
        {
            
            if (priceInfo.ContainsKey(this.itemData.id))
            {
                if (Singleton<UserDataManager>.Instance.GetNewCardIsOpen())
                {
                    long lastTime = long.Parse(Singleton<UserDataManager>.Instance.newPlayerCardDataConfig.data.remainingtime);
                    int timeNum = (int)(lastTime / 1000);

                    lastTimeLb.text = GetTimeStr(timeNum);
                }
                else
                {
                    this.lastTimeLb.text = priceInfo[this.itemData.id];
                }
            }
        }
    }
}

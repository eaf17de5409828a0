/*
 * Shows a daily diamond offer. Start picks the first store diamond item whose isShow is 4, looks
 * up every widget by a fixed child path, fills them from TempNetData.summerActivity and requests
 * product prices. Buying passes network and channel checks before DeviceHelper.CMPBuyProduct.
 * Results come back later through the public OnPurchaseSuccess and SetPriceData, which update the
 * view. The paths in InitUiCopment must match the prefab hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIOneDollarPanel : MonoBehaviour
{
    UIButton Btn_Close;
    UIButton Btn_Buy;
    GameObject Obj_Bought;

    UILabel Txt_Time;
    UILabel Txt_Notice;
    UILabel Txt_Title;
    UILabel Txt_InfoTitle;
    UILabel Txt_InfoDescription;

    UILabel Txt_DiamondTitle;
    UILabel Txt_DiamondCount;

    UILabel Txt_BuyTimes;

    UILabel Txt_DayTitle;
    UILabel Txt_DayNum;

    UILabel Txt_NextDayCount;
    UILabel txt_NextDayCountTitle;

    UILabel Txt_Bought;
    UILabel Txt_Price;


    /// <summary>
    /// Stays null when no diamond item has isShow equal to 4. SetPriceData checks for that case.
    /// </summary>
    private DiamondItemData itemData;


    void Start()
    {
        List<DiamondItemData> list = Singleton<StoreDataManager>.Instance.getDiamondDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isShow == 4)
            {
                itemData = list[i];
                break;
            }
        }

        // Widgets must be looked up before RefreshUI writes to them, and the price request runs
        // last.
        InitUiCopment();
        RefreshUI();
        InitProductsPrice();
    }

    void Update()
    {
    }

    /// <summary>
    /// With no network, or on the GP channel without Google Play present, a tip is shown and no
    /// request is made. Otherwise loading stays visible, request type "901" is set, and products
    /// are requested.
    /// </summary>
    void InitProductsPrice()
    {
        //网络判断
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            String str = Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection");
            Singleton<TipsManager>.Instance.showTipOnce(str, new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
            return;
        }

        //google check
        if (UmengUtils.m_channel == ChannelType.GP && Singleton<AndroidNativeUtils>.Instance.isExistGoogleMarket() == false)
        {
            String str = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_no_googleplay");
            Singleton<TipsManager>.Instance.showTipOnce(str, new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
            return;
        }

        UIManager.showLoading(true);
        UIManager.setLoadingResquestType("901");
        DeviceHelper.CMPRequestProducts();
    }

    void InitUiCopment()
    {
        Txt_Time = transform.FindChild("scaleContainer/label_time").GetComponent<UILabel>();
        Txt_Notice = transform.FindChild("scaleContainer/label_notice").GetComponent<UILabel>();
        Txt_Title = transform.FindChild("scaleContainer/title").GetComponent<UILabel>();
        Txt_InfoTitle = transform.FindChild("scaleContainer/info/label_title").GetComponent<UILabel>();
        Txt_InfoDescription = transform.FindChild("scaleContainer/info/label_info").GetComponent<UILabel>();
        Txt_DiamondTitle = transform.FindChild("scaleContainer/diamondInfo/name").GetComponent<UILabel>();
        Txt_DiamondCount = transform.FindChild("scaleContainer/diamondInfo/count").GetComponent<UILabel>();
        Txt_BuyTimes = transform.FindChild("scaleContainer/label_buytext").GetComponent<UILabel>();
        Txt_DayTitle = transform.FindChild("scaleContainer/day").GetComponent<UILabel>();
        Txt_DayNum = transform.FindChild("scaleContainer/label_day").GetComponent<UILabel>();
        Txt_NextDayCount = transform.FindChild("scaleContainer/label_count").GetComponent<UILabel>();
        txt_NextDayCountTitle = transform.FindChild("scaleContainer/label_tommrow").GetComponent<UILabel>();
        Txt_Bought = transform.FindChild("scaleContainer/button_bought/label").GetComponent<UILabel>();
        Txt_Price = transform.FindChild("scaleContainer/button_yiyuan/label").GetComponent<UILabel>();

        Obj_Bought = transform.FindChild("scaleContainer/button_bought").gameObject;

        Btn_Close = transform.FindChild("scaleContainer/Return").GetComponent<UIButton>();
        Btn_Buy = transform.FindChild("scaleContainer/button_yiyuan").GetComponent<UIButton>();

        // Both buttons share OnButtonClick, which decides what to do by comparing the sender.
        UIEventListener.Get(Btn_Close.gameObject).onClick += OnButtonClick;
        UIEventListener.Get(Btn_Buy.gameObject).onClick += OnButtonClick;
    }

    void RefreshUI()
    {
        // summerTodayCanBuy 1 shows the buy button and 0 shows the bought marker; any other value
        // hides both.
        Btn_Buy.gameObject.SetActive(Singleton<TempNetData>.Instance.summerActivity.summerTodayCanBuy == 1);
        Obj_Bought.SetActive(Singleton<TempNetData>.Instance.summerActivity.summerTodayCanBuy == 0);
        
        // Keeps only the text before the first space of each time and replaces dashes with dots,
        // so a value of the form "A-B-C D" displays as "A.B.C".
        String[] strStartTime = Singleton<TempNetData>.Instance.summerActivity.summerDollarStartTime.Split(' ');
        String[] strEndTime = Singleton<TempNetData>.Instance.summerActivity.summerDollarEndTime.Split(' ');
        String startTime = strStartTime[0].Replace('-', '.');
        String endTime = strEndTime[0].Replace('-', '.');
        Txt_Time.text = Singleton<LanguageManager>.Instance.getLanguageByTID("xmas_login_activity_time") + startTime + "-" + endTime;
        Txt_Notice.text = Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_activity_instructions5");
        Txt_Title.text = Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_activity_tittle");
        Txt_InfoTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_activity_instructions");
        Txt_InfoDescription.text = string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_activity_instructions1"), Singleton<TempNetData>.Instance.summerActivity.summerDollarMaxDiamond);
        Txt_DiamondTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("result_reward_diamond");
        Txt_DiamondCount.text = Singleton<TempNetData>.Instance.summerActivity.summerDollarDiamondToday.ToString();
        Txt_BuyTimes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_activity_instructions2");
        Txt_DayTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_activity_instructions3");
        Txt_DayNum.text = Singleton<TempNetData>.Instance.summerActivity.summerDollarBuyDays.ToString();

        // Tomorrow's count is the maximum once today's count has reached it; otherwise it is today
        // plus summerDollarAddNum. For example, today 10 and add 5 give 15, and today 30 with max
        // 30 gives 30.
        if (Singleton<TempNetData>.Instance.summerActivity.summerDollarDiamondToday >= Singleton<TempNetData>.Instance.summerActivity.summerDollarMaxDiamond)
        {
            Txt_NextDayCount.text = Singleton<TempNetData>.Instance.summerActivity.summerDollarMaxDiamond.ToString();
        }
        else
        {
            Txt_NextDayCount.text = (Singleton<TempNetData>.Instance.summerActivity.summerDollarAddNum + Singleton<TempNetData>.Instance.summerActivity.summerDollarDiamondToday).ToString();
        }
        txt_NextDayCountTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_activity_instructions4");
        Txt_Bought.text = Singleton<LanguageManager>.Instance.getLanguageByTID("yiyuan_bought_button");
    }

    #region UI事件
    void OnButtonClick(GameObject btnObj)
    {
        if (btnObj == Btn_Close.gameObject)
        {
            UIManager.PopUI();
        }
        else if (btnObj == Btn_Buy.gameObject)
        {
            PurchaseItem();
        }
    }
    #endregion

    #region 购买操作
    /// <summary>
    /// Plays the click sound and aborts with a tip when the network is not ready. Otherwise it
    /// shows loading, requires WeChat on the TapTap channel, sends an analytics event and starts
    /// the store purchase for itemData.id.
    /// </summary>
    private void PurchaseItem()
    {
        Singleton<AudioManager>.Instance.playButton();

        if (!DeviceHelper.isNetworkReady())
        {
            String str = Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection");
            Singleton<TipsManager>.Instance.showTipOnce(str, new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
            return;
        }
        UIManager.showLoading(true);

        if (UmengUtils.m_channel == ChannelType.TapTap && !Singleton<AndroidNativeUtils>.Instance.isWechatInstalled())
        {
            Singleton<TipsManager>.Instance.showTipOnce("需要安装微信才可以进行支付哦！", new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
            return;
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_DIAMONDS_BUY_ICON, itemData.id);

        DeviceHelper.CMPBuyProduct(itemData.id);
    }

    /// <summary>
    /// Hides loading, reports the purchase, and marks today as bought by setting summerTodayCanBuy
    /// to 0 so RefreshUI shows the bought marker. It also counts one more buy day, updates diamonds
    /// and notifies listeners that the home gold and diamond display should refresh.
    /// </summary>
    public void OnPurchaseSuccess(string productId, int diamondCount, bool isBuy = true)
    {
        UIManager.showLoading(false);

        GamePurchaseManager.reportDimondById(productId, diamondCount, isBuy);

        Singleton<TempNetData>.Instance.summerActivity.summerTodayCanBuy = 0;
        Singleton<TempNetData>.Instance.summerActivity.summerDollarBuyDays++;
        RefreshUI();
        // Assigned, not added, so diamondCount is taken as the user's new total.
        Singleton<UserDataManager>.Instance.DiamondNum = diamondCount;
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond/*商店的钻石刷新*/, null);
    }

    /// <summary>
    /// The price label changes only when the dictionary contains this item's id; otherwise the
    /// prefab's text stays.
    /// </summary>
    public void SetPriceData(Dictionary<string, string> priceInfo)
    {
        if (priceInfo != null && itemData != null && priceInfo.ContainsKey(itemData.id))
        {
            Txt_Price.text = priceInfo[itemData.id];
        }
    }
    #endregion
}

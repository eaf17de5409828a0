/*
 * Runs a three-tab store panel: diamond packs, special cards (weekly, permanent and trial cards),
 * and coin packs paid for with diamonds. On start it hides the start panel's balance display,
 * paints the current balances and, when online, asks the native side for the product catalogue.
 * The price map arrives through setDiamondData, which builds rows from StoreDataManager config
 * into gridRoot; setGlodData builds the coin rows. Diamond buys go to a native purchase call,
 * while coin buys and free-ad rewards go through operateDiamond, whose server reply leads to the
 * fly and count-up animations that finally write balances into UserDataManager. A free-ad row has
 * its own state machine driven by a server query and a one-second timer. Closing writes back any
 * pending balances and reopens the panel recorded in mFrom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class StorePanelManager : MonoBehaviour
{
    public const bool isTestShowNewCard = false;  //强制显示大连续包活动
    /// <summary>
    /// Read once in Start: when true, Start picks the tab from mStoreType, rebuilds the list
    /// through OnBarValueChange, then clears the flag so this happens only once.
    /// </summary>
    public bool isChangePanel;
    /// <summary>
    /// Which list is treated as on screen. SetStoreType sets it before Start, then setDiamondData
    /// overwrites it with the diamond store (also for the card tab) and setGlodData with the coin
    /// store. OnItemBuyClick, PlayAutoNum, PlayFlyAnim and PlayAddNumAnimation all branch on it.
    /// </summary>
    UIType mStoreType;
    public GameObject gridRoot;
    public GameObject closeButton;
    /// <summary>
    /// By the mapping in OnBarValueChange, toggle selects the diamond tab, toggle1 the card tab and
    /// toggle2 the coin tab.
    /// </summary>
    public UIToggle toggle;
    public UIToggle toggle1;
    public UIToggle toggle2;
    /// <summary>
    /// Stays null until setNotice first looks it up; setDiamondData and setGlodData only toggle it
    /// once it is non-null.
    /// </summary>
    GameObject noticeLabel;
    Transform mDiamondNum;
    Transform mGlodNum;
    /// <summary>
    /// Rows actually placed on the grid, each named after its product id. OnItemBuyClick and
    /// PurchaseDiamondSuccess find the clicked or bought row by that name. The lists only grow
    /// inside the builders, so OnBarValueChange must clear them before each rebuild.
    /// </summary>
    private List<GameObject> mDiamondItemsList = new List<GameObject>();
    /// <summary>
    /// Filled in the same order as mGlodConfigList, one row per entry, so PurchaseCoinSuccess can
    /// use one index for both lists.
    /// </summary>
    private List<GameObject> mGlodItemsList = new List<GameObject>();
    /// <summary>
    /// Price strings keyed by product id, kept so a tab switch can rebuild rows without asking for
    /// prices again.
    /// </summary>
    Dictionary<string, string> mPurchasePrice;
    UILabel barLabel;
    UILabel barLabel1;
    UILabel barLabel2;
    private UIType mFrom;
    /// <summary>
    /// OnStoreExit hands this to the relive panel or unboxes it as an int for the skin panel, and
    /// GoPurchaseDiamondTips also receives it.
    /// </summary>
    private object mParam;//透传参数
    private List<DiamondItemData> mDiamondConfigList;
    private List<GlodItemData> mGlodConfigList;
    /// <summary>
    /// Pending balances from a coin purchase; -1 means nothing to write. PurchaseCoinSuccess sets
    /// both and OnStoreExit applies them to UserDataManager.
    /// </summary>
    private int mSycDiamond = -1;
    private int mSycCoin = -1;
    /// <summary>
    /// Sent as operateType in operateDiamond and matched against the reply's operateType to pick
    /// the handler.
    /// </summary>
    private int DIAMOND_FREE_AD = 1001;
    private int DIAMOND_BUY_COIN = 2001;
    /// <summary>
    /// The row carrying the free-ad button; the most recent row built with type 1 replaces any
    /// earlier one. Every free-ad method does nothing while this is null.
    /// </summary>
    private GameObject objFreeVedio;
    /// <summary>
    /// Current free-ad state. OnPurchaseByAd only acts in the see-video state and ignores clicks in
    /// the others.
    /// </summary>
    private FreeAdType objFreeVedioType;
    /// <summary>
    /// Remaining free-ad views reported by the server; -1 until the first countdown reply with a
    /// positive count.
    /// </summary>
    private int numFreeVedio = -1;
    /// <summary>
    /// Seconds left until the next day boundary, counted down once a second by updateCountDown.
    /// </summary>
    private long countSecond;
    private long utctimeFromServer = -1;
    /// <summary>
    /// Set by setFirstChargeFlag or firstChargeSuc; when true, OnCloseButton opens the first-charge
    /// panel instead of the normal exit.
    /// </summary>
    private bool m_bFirstChargeFlag;

    /// <summary>
    /// Assigned only in switchVedioState. updateCountDown reads it, so both places that start that
    /// timer call switchVedioState first.
    /// </summary>
    private Transform lock_button;

    // Use this for initialization
    void Start()
    {
        // initStore has to run first: it finds the title labels and balance nodes that
        // OnBarValueChange and the builders use, and sets the initial toggles that the block below
        // may override.
        initStore();
        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_LOGIN_VIDEO, InfocUtils.ADS_ARCHIVE_STATE.ADS_ARCHIVE_STATE_ENTER);
        // Here the card toggle is always switched off, and OnBarValueChange is called directly so
        // the grid is rebuilt for the selected tab right away.
        if (isChangePanel == true)
        {
            isChangePanel = false;
            if (mStoreType == UIType.UI_GlodCoinStore)
            {
                toggle2.value = true;
            }
            else
            {
                toggle2.value = false;
            }
            toggle1.value = false;

            if (mStoreType == UIType.UI_DiamondStore)
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
           
            OnBarValueChange();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only affects the initial tab if called before Start, because initStore reads it once.
    /// </summary>
    public void SetStoreType(UIType storeType)
    {
        mStoreType = storeType;
    }

    public void ForceChangeType()
    {

    }
    public void SetFromType(UIType fromType, object param = null)
    {
        // mParam is stored on both branches, so whatever is passed here is what OnStoreExit and
        // the coin-purchase tips receive later.
        mParam = param;
        // When the caller is the coin store itself, only the diamond toggle is set and mFrom keeps
        // its earlier value, so closing still returns to the panel recorded before.
        if (fromType == UIType.UI_GlodCoinStore)
        {
            toggle.value = true;
        }
        else
        {
            toggle.value = mFrom == UIType.UI_Start ? false : true;
            toggle1.value = mFrom == UIType.UI_Start ? false : false;
            toggle2.value = mFrom == UIType.UI_Start ? true : false;

            // OnStoreExit later decides from this which panel to recreate when the store closes.
            mFrom = fromType;
        }
    }

    /// <summary>
    /// Setup done once from Start: wire the close button, localize the three tab titles, paint both
    /// balances, then either show a notice and stop, or pick the first tab and ask the native side
    /// for products. The loading overlay shown at the end is hidden in setDiamondData once a price
    /// map arrives, or in OnStoreExit.
    /// </summary>
    void initStore()
    {
        // Hides the start panel's balance display while the store is open; OnStoreExit and
        // OnCloseButton show it again.
        SetMainDiamodCoinVisible(false);
        UIEventListener.Get(closeButton.gameObject).onClick = OnCloseButton;
        // All lookups below are by fixed child names; a missing child makes FindChild return null
        // and the following member access throws.
        Transform scaleContainer = gameObject.transform.FindChild("ScaleContainer");
        barLabel = scaleContainer.FindChild("titlebar").FindChild("title").gameObject.GetComponent<UILabel>();
        barLabel1 = scaleContainer.FindChild("titlebar1").FindChild("title").gameObject.GetComponent<UILabel>();
        barLabel2 = scaleContainer.FindChild("titlebar2").FindChild("title").gameObject.GetComponent<UILabel>();

        GameObject bar = scaleContainer.FindChild("titlebar").gameObject;
        GameObject bar1 = scaleContainer.FindChild("titlebar1").gameObject;

        barLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_gems_title");
        barLabel1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("supercard_title");
        barLabel2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_coins_title");

        Transform moveContainer = gameObject.transform.FindChild("MoveContainer");
        mDiamondNum = moveContainer.FindChild("Num_diamond");
        mGlodNum = moveContainer.FindChild("Num_gold");
        // These read mDiamondNum and mGlodNum, so they must come after the two lookups above.
        setPanelDiamond();
        setPanelGlod();

        // When offline, this returns before any toggle is set or any request is made, so the grid
        // stays empty and only the notice is visible.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            string text = Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection");
            setNotice(text);
            return;
        }

        // Clears all three tabs, then turns on at most one. The card tab is never the opening tab
        // here, and a store type other than diamond or coin leaves all three off.
        toggle.value = false;
        toggle1.value = false;
        toggle2.value = false;

        if (mStoreType == UIType.UI_DiamondStore)
        {
            toggle.value = true;
        }
        else if (mStoreType == UIType.UI_GlodCoinStore)
        {
            toggle2.value = true;
        }

        // On that channel, a missing store app stops the flow with a notice before the product
        // request is sent.
        if (UmengUtils.m_channel == ChannelType.GP && !Singleton<AndroidNativeUtils>.Instance.isExistGoogleMarket())
        {
            string text = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_no_googleplay");
            setNotice(text);
            return;
        }
        //先查询商品 再查询价格
        UIManager.showLoading(true);
        // The product query is asynchronous; prices come back later through the public
        // setDiamondData, which builds the rows.
        UIManager.setLoadingResquestType("901");
        DeviceHelper.CMPRequestProducts();
       
    }

    /// <summary>
    /// Public hook that repaints only the diamond balance label from UserDataManager.
    /// </summary>
    public void refreshDiamondAndCardState()
    {
        setPanelDiamond();
    }
    /// <summary>
    /// Copies UserDataManager's diamond count into the label cached under mDiamondNum in initStore.
    /// </summary>
    void setPanelDiamond()
    {
        Transform moveContainer = transform.FindChild("MoveContainer");
        UILabel label = mDiamondNum.FindChild("diamond_label").GetComponent<UILabel>();
        label.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
        Debugger.Log("setPanelDiamond:"+label.text);
    }
    /// <summary>
    /// Same as setPanelDiamond, but for the coin count and its label under mGlodNum.
    /// </summary>
    void setPanelGlod()
    {
        Transform moveContainer = gameObject.transform.FindChild("MoveContainer");
        UILabel label = mGlodNum.FindChild("gold_label").GetComponent<UILabel>();
        label.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
    }

    /// <summary>
    /// Builds the diamond tab (showType 1) or the card tab (showType 2) from the price map. Only
    /// config entries whose cardType equals showType and whose isShow is 1 or 2 get a row. For
    /// example, with showType 2 and entries [pack cardType 1, weekly cardType 2 isShow 1, card
    /// cardType 2 isShow 0], only the weekly row is built.
    /// </summary>
    public void setDiamondData(Dictionary<string, string> purchasePrice, int showType)
    {
        // Shows a notice that setNotice set earlier; setGlodData hides it again.
        if (noticeLabel != null)
        {
            noticeLabel.SetActive(true);
        }
        // showType 3 just stores the prices. It returns without building when the store was opened
        // on the coin tab from the start, skin or relive panel, so the coin list stays; in every
        // other case it builds the diamond tab.
        if (showType == 3)
        {
            mPurchasePrice = purchasePrice;
            if (mFrom == UIType.UI_Start && mStoreType == UIType.UI_GlodCoinStore)
            {
                return;
            }
            else if (mFrom == UIType.UI_ChooseSkinPanel && mStoreType == UIType.UI_GlodCoinStore)
            {
                return;
            }
            else if (mFrom == UIType.UI_RelivePanel && mStoreType == UIType.UI_GlodCoinStore)
            {
                return;
            }
            else
            {
                showType = 1;
            }
        }

        // Clearing comes before the null check, so a null price map leaves the grid empty.
        ClearOldItems();


        if (purchasePrice == null)
        {
            return;
        }
        // Set to the diamond store for both tabs, so a buy click on the card tab also goes through
        // the diamond purchase branch of OnItemBuyClick.
        mStoreType = UIType.UI_DiamondStore;
        mPurchasePrice = purchasePrice;
        mDiamondConfigList = Singleton<StoreDataManager>.Instance.getDiamondDataList();
        UIManager.showLoading(false);

        if (gridRoot)
        {
            // Counts only the diamond-pack rows actually built, and is passed to initDiamondCard
            // as the position in the double-reward record. If the first and third built rows are
            // packs, they get 0 and 1.
            int index = 0;
            for (int i = 0, n = mDiamondConfigList.Count; i < n; i++)
            {
                DiamondItemData itemData = mDiamondConfigList[i];
                if (itemData.cardType != showType)
                {
                    continue;
                }
                GameObject sellItem = null;

                //钻石
                string prefabPath = "prefab/item_diamond";
                // Any cardType other than 1 uses the activity prefab; only cardType 1 and 2 get
                // filled in below.
                if (itemData.cardType != 1)
                {
                    //超级周卡
                    prefabPath = "prefab/item_activity";
                }

                // isShow 1 and 2 both build the row; any other value skips the entry entirely.
                if (itemData.isShow == 1)
                {
                    sellItem = NGUITools.AddChild(gridRoot, Resources.Load(prefabPath) as GameObject);
                }
                else if (itemData.isShow == 2)
                {
                    sellItem = NGUITools.AddChild(gridRoot, Resources.Load(prefabPath) as GameObject);
                }
                else
                {
                    continue;
                }
                Debug.LogError("添加子项" + prefabPath);
                if (sellItem == null)
                {
                    continue;
                }
                // The row name is the product id. Buy clicks, reward clicks and
                // refreshWeekCardById all find rows by this name.
                sellItem.name = itemData.id;
                if (itemData.cardType == 1)
                {
                    initDiamondCard(sellItem, itemData, purchasePrice, index++);
                }
                else if (itemData.cardType == 2)
                {
                    initWeekCard(sellItem, itemData, purchasePrice);
                }
                // Once the trial card is bought, its row is hidden and left out of
                // mDiamondItemsList, so buy clicks and purchase results can no longer match it.
                if (itemData.id == "gold_skins_trial_card")
                {
                    if (Singleton<UserDataManager>.Instance.NewPlayerCardIsBuy())
                    {
                        //隐藏小黄人屁股卡
                        sellItem.gameObject.SetActive(false);
                    }
                    else
                    {                                               
                        mDiamondItemsList.Add(sellItem);
                    }
                }
                else
                {
                    mDiamondItemsList.Add(sellItem);
                }
            }
            // Repositions the grid and resets the scroll view so the new rows start at the top.
            gridRoot.GetComponent<UIGrid>().Reposition();
            gridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Fills one diamond-pack row. Example: picId 3 gives sprite "gem3" and count 300 gives the
    /// label "300". Type 0 is a plain paid pack. Type 1 becomes the free-ad row, whose final look
    /// is set later by switchVedioState once the server replies. Other types leave the buttons as
    /// the prefab has them.
    /// </summary>
    void initDiamondCard(GameObject sellItem, DiamondItemData itemData, Dictionary<string, string> purchasePrice, int index)
    {
        //标签   
        if (!string.IsNullOrEmpty(itemData.zhekou))
        {
            GameObject zhekouCount = sellItem.transform.FindChild("zhekou_count").gameObject;
            zhekouCount.SetActive(true);
            UILabel zhekouLabel = zhekouCount.GetComponent<UILabel>();
            zhekouLabel.text = string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_discount"),itemData.zhekou);
        }
        // Tag 1 shows the hot label and tag 2 the free label; any other non-zero tag shows the tag
        // with the prefab's own text and color.
        if (itemData.tag != 0)
        {
            GameObject tagGo = sellItem.transform.FindChild("item_tag").gameObject;
            tagGo.SetActive(true);
            UILabel tagLabel = tagGo.transform.FindChild("Label").GetComponent<UILabel>();
            UISprite tagSprite = tagGo.transform.FindChild("Sprite").GetComponent<UISprite>();
            if (itemData.tag == 1)
            {
                tagLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_hot");
                tagSprite.color = new Color(0.05f, 0.61f, 0.33f, 1.0f);
            }
            else if (itemData.tag == 2)
            {
                tagLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_free");
                tagSprite.color = new Color(0.83f, 0.36f, 0.003f, 1.0f);
            }
        }

        //图片
        UISprite sellBg = sellItem.transform.FindChild("sell_bg").gameObject.GetComponent<UISprite>();
        if (sellBg)
        {
            sellBg.spriteName = "gem" + itemData.picId;
        }

        //数量
        UILabel countLabel = sellItem.transform.FindChild("sell_count").gameObject.GetComponent<UILabel>();
        countLabel.text = itemData.count.ToString();

        // 首充翻倍
        if (Singleton<TempNetData>.Instance.summerOpen == 1 && Singleton<TempNetData>.Instance.summerActivity.summerDoubleOpen == 1)
        {
            Transform textChild = sellItem.transform.FindChild("shouchong_count");
            if(textChild && index < Singleton<TempNetData>.Instance.summerActivity.summerUserDiamondDoubleRecord.Length)
            {
                textChild.gameObject.SetActive(Singleton<TempNetData>.Instance.summerActivity.summerUserDiamondDoubleRecord[index] == '0');
                textChild.GetComponent<UILabel>().text = "+" + itemData.count.ToString();
                textChild.FindChild("shouchong_text").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_label");
            }
        }

        //按钮
        Transform buyBtn = sellItem.transform.FindChild("Buy_button");
        UILabel priceLabel = buyBtn.FindChild("btn_text").gameObject.GetComponent<UILabel>();
        // Without a price for this id, the button keeps the prefab's text.
        if (purchasePrice != null && purchasePrice.ContainsKey(itemData.id))
        {
            ///显示价格
            priceLabel.text = purchasePrice[itemData.id];
        }
        else
        {
        }

        Transform offline = sellItem.transform.FindChild("Offline");
        Transform freeBtn = sellItem.transform.FindChild("Free_button");
        if (freeBtn != null)
        {
            UILabel btnLabel = freeBtn.FindChild("btn_text").gameObject.GetComponent<UILabel>();
            if (btnLabel != null)
            {
                btnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_free");
            }
        }
        Transform lockBtn = sellItem.transform.FindChild("Lock_button");

        // Type 0 shows only the buy button and wires it to OnItemBuyClick.
        if (itemData.type == 0)
        {
            offline.gameObject.SetActive(false);
            freeBtn.gameObject.SetActive(false);
            lockBtn.gameObject.SetActive(false);

            buyBtn.gameObject.SetActive(true);
            UIEventListener.Get(buyBtn.gameObject).onClick = OnItemBuyClick;
        }
        else if (itemData.type == 1)
        {
            // Registers this row as the single free-ad row, then asks the server for the remaining
            // views. onResponseVedioCountDown then picks the visible state.
            objFreeVedio = sellItem;
            UIEventListener.Get(freeBtn.gameObject).onClick = OnPurchaseByAd;
            sychVedioCountDown();

        }
    }

    /// <summary>
    /// Fills the static parts of a card row (price, sprite, button texts, count) and wires the buy
    /// and reward buttons. refreshWeekCard then decides which controls are visible from
    /// itemData.type, so the same row can be refreshed later without being rebuilt.
    /// </summary>
    void initWeekCard(GameObject sellItem, DiamondItemData itemData, Dictionary<string, string> purchasePrice)
    {
        UISprite sellBg = sellItem.transform.FindChild("sell_bg").GetComponent<UISprite>();

        GameObject buyBtn = sellItem.transform.FindChild("Buy_button").gameObject;
        GameObject freeBtn = sellItem.transform.FindChild("Free_button").gameObject;
        GameObject getBtn = sellItem.transform.FindChild("Get_button").gameObject;

        UILabel priceLabel = buyBtn.transform.FindChild("btn_text").GetComponent<UILabel>();
        UILabel freeLabel = freeBtn.transform.FindChild("btn_text").GetComponent<UILabel>();
        UILabel receiveLabel = getBtn.transform.FindChild("btn_text").GetComponent<UILabel>();

        UILabel titleLabel = sellItem.transform.FindChild("name").GetComponent<UILabel>();
        UILabel descriptionLabel = sellItem.transform.FindChild("description1").GetComponent<UILabel>();
        UILabel countLabel = sellItem.transform.FindChild("sell_count").GetComponent<UILabel>();

        UILabel info1 = sellItem.transform.FindChild("info1").GetComponent<UILabel>();
        UILabel info2 = sellItem.transform.FindChild("info2").GetComponent<UILabel>();

        //三种状态
        UILabel tipLabel = freeLabel.transform.FindChild("times").GetComponent<UILabel>();
        UISprite sellBg1 = sellItem.transform.FindChild("sell_bg").gameObject.GetComponent<UISprite>(); ;
        // Uses the store price when the map has this id; otherwise the fixed text below is shown.
        if (purchasePrice != null && purchasePrice.ContainsKey(itemData.id))
        {
            priceLabel.text = purchasePrice[itemData.id];
        }
        else
        {
            priceLabel.text = "3";
        }
        sellBg1.spriteName = "gem" + itemData.picId;

        freeLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_free");
        receiveLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("firstpay_get_reward");
        countLabel.text = itemData.count.ToString();

        UIEventListener.Get(buyBtn).onClick = OnItemBuyClick;
        UIEventListener.Get(getBtn).onClick = OnItemGetClick;

        // Visibility lives in refreshWeekCard so that purchase and reward replies can rerun it on
        // this same row.
        refreshWeekCard(itemData.type, sellItem);


    }

    /// <summary>
    /// Hides every button and info label first, so it can safely rerun on an existing row. Then
    /// type 1 makes a free-ad card, type 2 a weekly card driven by NativeDataManager counters, type
    /// 4 the trial card, and type 3 a permanent card. Any other type leaves everything hidden.
    /// </summary>
    void  refreshWeekCard(int type, GameObject sellItem)
    {
        UISprite sellBg = sellItem.transform.FindChild("sell_bg").GetComponent<UISprite>();

        GameObject buyBtn = sellItem.transform.FindChild("Buy_button").gameObject;
        GameObject freeBtn = sellItem.transform.FindChild("Free_button").gameObject;
        GameObject getBtn = sellItem.transform.FindChild("Get_button").gameObject;

        UILabel priceLabel = buyBtn.transform.FindChild("btn_text").GetComponent<UILabel>();
        UILabel freeLabel = freeBtn.transform.FindChild("btn_text").GetComponent<UILabel>();
        UILabel receiveLabel = getBtn.transform.FindChild("btn_text").GetComponent<UILabel>();

        UILabel titleLabel = sellItem.transform.FindChild("name").GetComponent<UILabel>();
        UILabel descriptionLabel = sellItem.transform.FindChild("description1").GetComponent<UILabel>();
        UILabel countLabel = sellItem.transform.FindChild("sell_count").GetComponent<UILabel>();

        UILabel info1 = sellItem.transform.FindChild("info1").GetComponent<UILabel>();
        UILabel info2 = sellItem.transform.FindChild("info2").GetComponent<UILabel>();

        //三种状态
        UILabel tipLabel = freeLabel.transform.FindChild("times").GetComponent<UILabel>();
        UISprite sellBg1 = sellItem.transform.FindChild("sell_bg").gameObject.GetComponent<UISprite>();

        freeBtn.SetActive(false);
        buyBtn.SetActive(false);
        getBtn.SetActive(false);
        countLabel.gameObject.SetActive(false);
        info1.gameObject.SetActive(false);
        info2.gameObject.SetActive(false);
        descriptionLabel.gameObject.SetActive(false);

        if (type == 1)
        {

            //看广告
            titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("diamond_free");
            countLabel.gameObject.SetActive(true);
            freeBtn.SetActive(true);
            // Like a type-1 diamond pack, this row becomes the free-ad row and its state is set
            // once the countdown query replies.
            objFreeVedio = sellItem;
            UIEventListener.Get(freeBtn).onClick = OnPurchaseByAd;
            sychVedioCountDown();
        }
        else if (type == 2)
        {
            titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(sellItem.name + "_title");
            descriptionLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(sellItem.name + "_desc");

            // The checks run in order, and && binds tighter than ||, so each side pairs one card's
            // counter with its name. A purchased but unclaimed card (non-zero counter) wins first;
            // then days remaining (> 0), then all collected (0), then not bought (-1). A weekly
            // card whose counters match none of these ends up with everything hidden.
            if(Singleton<NativeDataManager>.Instance.getWeekCardCommon()!= 0 && sellItem.name == "common_weekly_card"  ||
                Singleton<NativeDataManager>.Instance.getWeekCardAdvance() != 0&& sellItem.name == "senior_weekly_card")
            {
                //已购未领取
                DiamondItemData item = getDiamondItemDataById(sellItem.name);
                // If the id is not in the config, the count label keeps its earlier text.
                if (item != null)
                {
                    countLabel.text = item.weekCardcount.ToString();
                }
                Debugger.Log("weekCard can reward id:" + sellItem.name);
                getBtn.SetActive(true);
                countLabel.gameObject.SetActive(true);
            }
            else if (Singleton<NativeDataManager>.Instance.getWeekCardCommonRemain() > 0 && sellItem.name == "common_weekly_card" ||
                     Singleton<NativeDataManager>.Instance.getWeekCardAdvanceRemain() > 0 && sellItem.name == "senior_weekly_card")
            {
                Debugger.Log("weekCard can not reward id:" + sellItem.name);
                // The default of 1 is always replaced, because only these two names can reach this
                // branch. Example: a common card with remain 3 gets the days text formatted with
                // 3.
                int remain = 1;
                if (sellItem.name == "common_weekly_card")
                {
                    remain = Singleton<NativeDataManager>.Instance.getWeekCardCommonRemain();
                }
                else if (sellItem.name == "senior_weekly_card")
                {
                    remain = Singleton<NativeDataManager>.Instance.getWeekCardAdvanceRemain();
                }
                info1.gameObject.SetActive(true);
                info2.gameObject.SetActive(true);
                descriptionLabel.gameObject.SetActive(true);
                info1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_reward_collected");
                string info2Text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_remain_days");
                info2Text = string.Format(info2Text, remain);
                info2.text = info2Text;
            }
            else if (Singleton<NativeDataManager>.Instance.getWeekCardCommonRemain() == 0 && sellItem.name == "common_weekly_card" ||
                    Singleton<NativeDataManager>.Instance.getWeekCardAdvanceRemain() == 0 && sellItem.name == "senior_weekly_card")
            {
                //两个都为0，标识该次的奖励已领取
                Debugger.Log("weekCard last can not reward id:" + sellItem.name);
                info1.gameObject.SetActive(true);
                info2.gameObject.SetActive(true);
                descriptionLabel.gameObject.SetActive(true);
                info1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_reward_collected_all");
                info2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_buyable_tomorrow");
            }
            else if (Singleton<NativeDataManager>.Instance.getWeekCardCommonRemain() == -1 && sellItem.name == "common_weekly_card" ||
                    Singleton<NativeDataManager>.Instance.getWeekCardAdvanceRemain() == -1 && sellItem.name == "senior_weekly_card")
            {
                Debugger.Log("weekCard can buy id:" + sellItem.name);
                DiamondItemData item = getDiamondItemDataById(sellItem.name);
                countLabel.text = item.count.ToString();
                buyBtn.SetActive(true);
                descriptionLabel.gameObject.SetActive(true);
            }

        }
        else if (type == 4)
        {
            titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(sellItem.name + "_title");
            descriptionLabel.gameObject.SetActive(true);
            descriptionLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(sellItem.name + "_desc");

            bool isBuy = true;
            if (sellItem.name == "gold_skins_trial_card")
            {
                if (Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen())
                {
                    isBuy = Singleton<UserDataManager>.Instance.GetNewCardIsOpen();
                }
                else {
                    isBuy = false;
                }
                if (isBuy)
                {
                    info1.gameObject.SetActive(true);
                    info1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_already_bought");
                }
                else
                {
                    buyBtn.SetActive(true);
                }
            }
        }
        else if (type == 3)
        {
            titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(sellItem.name + "_title");
            descriptionLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(sellItem.name + "_desc");
           
            // An unknown name logs an error and keeps isBuy true, so the row shows as already
            // bought.
            bool isBuy = true;
            if (sellItem.name == "break_through_card")
            {
                isBuy = Singleton<UserDataManager>.Instance.haveBreakThroughCard();
            }
            else if (sellItem.name == "increase_goldencoins_card")
            {
                isBuy = Singleton<UserDataManager>.Instance.haveIncreaseGoldencoinsCard();
            }
            else if (sellItem.name == "increase_luckybox_card")
            {
                isBuy = Singleton<UserDataManager>.Instance.haveIncreaseLuckyboxCard();
            }
            else
            {
                Debugger.LogError("initWeekCard name error");
            }
            descriptionLabel.gameObject.SetActive(true);
            if (isBuy)
            {
                //已购
                Debugger.Log("weekCard can not buy id:" + sellItem.name);
                info1.gameObject.SetActive(true);
                info1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_already_bought");

                info2.gameObject.SetActive(true);
                info2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("card_permanent_available");
            }
            else 
            {
                //未购
                Debugger.Log("weekCard can buy reward id:" + sellItem.name);

                buyBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Linear search of the config loaded by setDiamondData; returns the first entry with this id,
    /// or null when none matches.
    /// </summary>
    DiamondItemData getDiamondItemDataById(string id)
    {
        foreach (DiamondItemData data in mDiamondConfigList)
        {
            if (data.id == id)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up the label on every call. It is then hidden straight away when the coin store is
    /// current, so notices only show on the diamond and card tabs.
    /// </summary>
    void setNotice(string text)
    {
        noticeLabel = transform.FindChild("noticeLabel").gameObject;
        noticeLabel.SetActive(true);
        UILabel label = noticeLabel.GetComponent<UILabel>();
        label.text = text;
        if (mStoreType == UIType.UI_GlodCoinStore)
        {
            noticeLabel.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the coin tab: one row per config entry with no isShow filter, which keeps
    /// mGlodItemsList index-aligned with mGlodConfigList. The button shows the diamond cost
    /// (consumeDiamond) rather than a store price. Example: picId 2 gives sprite "coin2".
    /// </summary>
    void setGlodData()
    {
        ClearOldItems();
        if (noticeLabel != null)
        {
            noticeLabel.SetActive(false);
        }
        mStoreType = UIType.UI_GlodCoinStore;
        mGlodConfigList = Singleton<StoreDataManager>.Instance.getGlodDataList();

        gridRoot.SetActive(true);
        if (gridRoot)
        {
            for (int i = 0, n = mGlodConfigList.Count; i < n; i++)
            {
                GlodItemData itemData = mGlodConfigList[i];

                GameObject sellItem = NGUITools.AddChild(gridRoot, Resources.Load("prefab/item_glod") as GameObject);
                sellItem.name = itemData.id;

                //标签
                if (!string.IsNullOrEmpty(itemData.zhekou))
                {
                    GameObject zhekouCount = sellItem.transform.FindChild("zhekou_count").gameObject;
                    zhekouCount.SetActive(true);
                    UILabel zhekouLabel = zhekouCount.GetComponent<UILabel>();
                    zhekouLabel.text = string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_discount"), itemData.zhekou);
                }
                if (itemData.tag != 0)
                {
                    GameObject tagGo = sellItem.transform.FindChild("item_tag").gameObject;
                    tagGo.SetActive(true);
                    UILabel tagLabel = tagGo.transform.FindChild("Label").GetComponent<UILabel>();
                    UISprite tagSprite = tagGo.transform.FindChild("Sprite").GetComponent<UISprite>();
                    if (itemData.tag == 1)
                    {
                        tagLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_hot");
                        tagSprite.color = new Color(0.05f, 0.61f, 0.33f, 1.0f);
                    }
                    else if(itemData.tag == 2)
                    {
                        tagLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_label_free");
                        tagSprite.color = new Color(0.83f, 0.36f, 0.003f, 1.0f);
                    }
                }

                //图片
                UISprite sellBg = sellItem.transform.FindChild("sell_bg").gameObject.GetComponent<UISprite>();
                if (sellBg)
                {
                    sellBg.spriteName = "coin" + itemData.picId;
                }

                //数量
                UILabel countLabel = sellItem.transform.FindChild("sell_count").gameObject.GetComponent<UILabel>();
                countLabel.text = itemData.count.ToString();

                //按钮
                Transform buyBtn = sellItem.transform.FindChild("Buy_button");
                // Coin buys share OnItemBuyClick; because mStoreType is the coin store at this
                // point, that handler takes the diamond-exchange branch.
                UIEventListener.Get(buyBtn.gameObject).onClick = OnItemBuyClick;

                UILabel priceLabel = buyBtn.FindChild("btn_text").gameObject.GetComponent<UILabel>();
                priceLabel.text = itemData.consumeDiamond.ToString();
                mGlodItemsList.Add(sellItem);
            }
            gridRoot.GetComponent<UIGrid>().Reposition();
            gridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// With the first-charge flag set, it shows the balances, pops the store and opens the
    /// first-charge panel, passing mFrom along. When that panel is created it returns early, so
    /// OnStoreExit, the forced-logic call and the refresh event below do not run.
    /// </summary>
    public void OnCloseButton(GameObject obj)
    {
        bool isFirstChargeFlag = m_bFirstChargeFlag;
        if (isFirstChargeFlag)
        {
            SetMainDiamodCoinVisible(true);
            UIManager.PopUI();

            UIClass ui = UIManager.CreateUI(UIType.UI_FirstChargeSuc);
            if (ui != null && ui.obj != null)
            {
                UIFirstChargePanel script = ui.obj.GetComponent<UIFirstChargePanel>();
                if (script != null)
                {
                    script.setFromeUIType(mFrom);
                }
                return;
            }
        }
        // The forced-logic call and the event are sent after OnStoreExit has already popped the
        // store and restored the previous panel.
        OnStoreExit();

        Singleton<UserDataManager>.Instance.StartForceLogic("FOUI_DIAMOND_SHOP_FIRST_BACK", 2);
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityEggBtnRefresh, null);
    }

    /// <summary>
    /// Writes pending coin-purchase balances into UserDataManager, hides the loading overlay, then
    /// pops the store. If a previous panel is recorded it is recreated and given mParam; otherwise
    /// the start panel's balance display is shown again.
    /// </summary>
    public void OnStoreExit()
    {
        if (mSycCoin != -1)
        {
            Debugger.Log("OnCloseButton sync coin: " + mSycCoin);
            Singleton<UserDataManager>.Instance.CoinNum = mSycCoin;
        }
        if (mSycDiamond != -1)
        {
            Debugger.Log("OnCloseButton sync diamond : " + mSycDiamond);

            Singleton<UserDataManager>.Instance.DiamondNum = mSycDiamond;
        }

        UIManager.showLoading(false);


        // UI_Start and UI_NULL both count as having no panel to recreate.
        if (mFrom != UIType.UI_Start && mFrom != UIType.UI_NULL)
        {
            Singleton<AudioManager>.Instance.playButton();
            UIManager.PopUI();
            UIClass ui = UIManager.CreateUI(mFrom);
            if (ui != null)
            {
                if (mFrom == UIType.UI_RelivePanel || mFrom == UIType.UI_RelivePanel2)
                {
                    UIRelivePanel relivePanel = ui.obj.GetComponent<UIRelivePanel>();
                    if (relivePanel)
                    {
                        // The relive panel receives mParam unchanged as its countdown argument.
                        relivePanel.setCountDownTime(mParam);
                    }
                }
                else if (mFrom == UIType.UI_ChooseSkinPanel)
                {
                    ChooseSkinPanelManager choosePanel = ui.obj.GetComponent<ChooseSkinPanelManager>();
                    // Unboxes mParam as an int, so the skin-panel caller must have passed one;
                    // null or another type throws here. Example: a boxed 2 sets isSuper true,
                    // anything else false.
                    choosePanel.isSuper = ((int)mParam == 2) ? true : false;
                }
            }
        }
        else
        {
            UIManager.PopUI();
            SetMainDiamodCoinVisible(true); //不管是不是show 这里重新show一次
        }
    }

    /// <summary>
    /// Does nothing when the start panel or its LoginPanelManager is not present.
    /// </summary>
    void SetMainDiamodCoinVisible(bool isShow)
    {
        GameObject gameObjectStart = UIManager.GetUI(UIType.UI_Start);
        if (gameObjectStart)
        {
            LoginPanelManager loginPanelScript = gameObjectStart.GetComponent<LoginPanelManager>();
            if (loginPanelScript)
            {
                if (isShow)
                {
                    loginPanelScript.showGoldAndDiamondUI();
                }
                else 
                {
                    loginPanelScript.hideGoldAndDiamondUI();
                }
            }
        }
    }


    /// <summary>
    /// Maps the clicked row, the button's parent named after its product id, to reward type 1 or 2.
    /// Unknown names log an error and still send type 1. The reply goes to OnItemGetClickResp.
    /// </summary>
    public void OnItemGetClick(GameObject go)
    {
        //领取
        int weekType = 1;
        if (go.transform.parent.name == "common_weekly_card")
        {
            weekType = 1;
        }
        else if (go.transform.parent.name == "senior_weekly_card") {
            weekType = 2;
        }
        else {
            Debugger.LogError("get type error");
        }
        Singleton<CommonHttpManager>.Instance.weekCardRewardRequest(weekType, OnItemGetClickResp);
    }

    /// <summary>
    /// Redraws one card row after a purchase or a reward. Weekly ids rerun state 2 and
    /// permanent-card ids state 3. The trial card first fetches fresh card data from the server,
    /// and BuySuccessRefreshUI redraws it. Null, empty and other ids, such as diamond packs, are
    /// ignored.
    /// </summary>
    public void refreshWeekCardById(string productId)
    {
        if (productId == null || productId.Equals(string.Empty))
        {
            return;
        }
        if (productId == "common_weekly_card" || productId == "senior_weekly_card")
        {
            GameObject go = gridRoot.transform.FindChild(productId).gameObject;
            refreshWeekCard(2, go);
        }
        else if (productId == "break_through_card" || productId == "increase_goldencoins_card" || productId == "increase_luckybox_card")
        {
            GameObject go = gridRoot.transform.FindChild(productId).gameObject;
            refreshWeekCard(3, go);
        }
        else if (productId == "gold_skins_trial_card")
        {
            UIManager.showLoading(true);
            JsonObject returnObject = new JsonObject();
            returnObject.encode("userId", Singleton<UserDataManager>.Instance.UserId);

            string poseUrl = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_New_Player_Card, returnObject, string.Empty, BuySuccessRefreshUI);
        }
        
    }

    /// <summary>
    /// 购买新手卡成功，通知
    /// </summary>
    /// <param name="netData"></param>
    private void BuySuccessRefreshUI(NetData netData)
    {
        UIManager.showLoading(false);
        // The parsed data is stored on UserDataManager before the redraw, so the trial-card checks
        // in refreshWeekCard see the purchase.
        NewPlayerCardDataBase dataCon = JsonMapper.ToObject<NewPlayerCardDataBase>(netData._data);
        Singleton<UserDataManager>.Instance.newPlayerCardDataConfig = dataCon;

        //刷新UI列表
        GameObject go = gridRoot.transform.FindChild("gold_skins_trial_card").gameObject;
        refreshWeekCard(4, go);
    }

    /// <summary>
    /// Maps the reward type back to the product id; unknown types return silently. On success the
    /// new balance is computed locally. Example: balance 100 plus weekCardcount 20 is passed as
    /// 120, with isBuy false so the report counts it as a reward. On failure it shows a tip and
    /// redraws the row.
    /// </summary>
    void OnItemGetClickResp(bool bSuccess, int getType, int errorCode)
    {
        string productId = string.Empty;
        int addCount = 0;

        if (getType == 1)
        {
            productId = "common_weekly_card";
        }
        else if (getType == 2)
        {
            productId = "senior_weekly_card";
        }
        else
        {
            return;
        }

        DiamondItemData item = getStoreDataByID(productId);
        addCount = item.weekCardcount;

        if (bSuccess)
        {
            PurchaseDiamondSuccess(productId, Singleton<UserDataManager>.Instance.DiamondNum + addCount, false);
        }
        else
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("get_reward_failed"), new Vector3(0, Screen.height / 10f * 2f, 0));
            refreshWeekCardById(productId);
        }
    }


    /// <summary>
    /// Pushes numFreeVedio to the start panel, which may still be -1 before the first countdown
    /// reply.
    /// </summary>
    void refreshLoginPanelVedioCount()
    {
        GameObject ui = UIManager.GetUI(UIType.UI_Start);
        if (ui != null)
        {
            LoginPanelManager loginCompoent = ui.GetComponent<LoginPanelManager>();
            loginCompoent.setVedioAdCount(numFreeVedio);
        }
    }

    /// <summary>
    /// 商店页面『买点什么』按钮点击回调。
    /// </summary>
    public void OnItemBuyClick(GameObject obj)
    {
       // 注：钻石兑换金币兑换优惠券界面已经控制了金币钻石实时数量，本方法中无需再网络请求一次。
       // 只要网络请求成功，就直接判断金额是否充足。

        Singleton<AudioManager>.Instance.playButton();
        // Uses DeviceHelper's network check rather than Unity's reachability flag used in
        // initStore.
        if (!DeviceHelper.isNetworkReady())
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0));
            return;
        }

        // When mStoreType is neither store, it is inferred from the toggles, and a later toggle
        // overrides an earlier one.
        if (mStoreType != UIType.UI_DiamondStore && mStoreType != UIType.UI_GlodCoinStore)
        {
            if (toggle.value == true)
            {
                mStoreType = UIType.UI_DiamondStore;
            }
            if (toggle1.value == true)
            {
                mStoreType = UIType.UI_GlodCoinStore;
            }
        }


        if (mStoreType == UIType.UI_DiamondStore)
        {
            // On that channel the purchase stops with a tip when the required app check fails.
            if (UmengUtils.m_channel == ChannelType.TapTap && !Singleton<AndroidNativeUtils>.Instance.isWechatInstalled())
            {
                Singleton<TipsManager>.Instance.showTipOnce("需要安装微信才可以进行支付哦！", new Vector3(0, GameConfigs.height / 10 * 2, 0));
                return;
            }
            //购买钻石
            //跟正常的购买
            for (int i = 0, n = mDiamondItemsList.Count; i < n; i++)
            {
                // The clicked button's parent is the row, whose name is the product id. The
                // diamond result arrives later, outside this method, through
                // PurchaseDiamondSuccess.
                if (mDiamondItemsList[i].name == obj.transform.parent.gameObject.name)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_DIAMONDS_BUY_ICON, mDiamondItemsList[i].name);

                    if (UmengUtils.m_channel != ChannelType.CN)
                    {
                        UIManager.showLoading(true);
                    }

                    print("mDiamondItemsList[i].name==========="+mDiamondItemsList[i].name);
                    DeviceHelper.CMPBuyProduct(mDiamondItemsList[i].name);
                    break;
                }
            }

        }
        else if (mStoreType == UIType.UI_GlodCoinStore)
        {
            //购买金币 验证钻石是否足够
            for (int i = 0, n = mGlodConfigList.Count; i < n; i++)
            {
                if (mGlodConfigList[i].id == obj.transform.parent.gameObject.name)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_COINS_BUY_ICON, mGlodConfigList[i].id);
                    // Checks the local balance first. Example: cost 50 with 30 diamonds opens the
                    // diamond tips. The server still checks again and can reject with op_code -1.
                    if (mGlodConfigList[i].consumeDiamond > Singleton<UserDataManager>.Instance.DiamondNum)
                    {
                        Singleton<NativeDataManager>.Instance.SetPurchaseNotEnough(true);
                        GamePurchaseManager.GoPurchaseDiamondTips(UIType.UI_GlodCoinStore, mParam);
                    }
                    else
                    {
                        string productDebugInfo = string.Concat("buy start:    gold: ", Singleton<UserDataManager>.Instance.CoinNum, " diamond: ", Singleton<UserDataManager>.Instance.DiamondNum);
                        Utils.saveLog(productDebugInfo);
                        operateDiamond(DIAMOND_BUY_COIN, mGlodConfigList[i].consumeDiamond, mGlodConfigList[i].id);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sends the diamond operation to the server with the device identifiers. A coin buy nests the
    /// product id as a JSON string in business, sets num to the diamond cost and type 0. A free-ad
    /// reward sets type 1 with num as the amount to add. The reply goes to
    /// OnOperateDiamondResponse.
    /// </summary>
    public void operateDiamond(int type, int diamondNum, string productId = "")
    {
        Debugger.Log("store begin--sychDiamond");
        UIManager.showLoading(true);
        JsonObject returnObject = new JsonObject();
        returnObject.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        returnObject.encode("deviceId", DeviceHelper.getDeviceId());
        returnObject.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
        returnObject.encode("idType", 0);
        returnObject.encode("operateType", type);
        if (type == DIAMOND_BUY_COIN)
        {
            JsonObject businessObject = new JsonObject();
            businessObject.encode("pid", productId);
            returnObject.encode("business", businessObject.getJsonString());
            returnObject.encode("num", diamondNum);
            returnObject.encode("type", 0); //购买
        }
        else if (type == DIAMOND_FREE_AD)
        {
            returnObject.encode("type", 1); //增加
            returnObject.encode("num", diamondNum);
            returnObject.encode("business", string.Empty);
        }

        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_OperateDiamond, returnObject, string.Empty, OnOperateDiamondResponse);
        Debugger.Log("store sychDiamond url: " + url);
    }


    public void OnOperateDiamondResponse(NetData netData)
    {
        // Reads the request's recorded time and URL by key before RemoveRegisterHttpTime is called
        // for that key.
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_OperateDiamond, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
        Debugger.Log("store onResponseSychDiamond: " + netData._isSuccess + "data: " + netData._data.ToString());

        UIManager.showLoading(false);
        string productDebugInfo = string.Empty;
        // On a network failure only a tip is shown and balances stay unchanged, but the log line
        // is still saved.
        if (!netData._isSuccess)
        {
            productDebugInfo = "buy :  ad dimond or  gold:  net error";
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0));
        }
        else
        {
            DiamondOperate content = LitJson.JsonMapper.ToObject<DiamondOperate>(netData._data);

            // The handlers run before DiamondNum is overwritten below, so they still see the old
            // local balance. OnConsumeDiamondBack's spend report needs that. PlayAutoNum also
            // reads its start value before its first yield, so the count-up starts from the old
            // balance.
            if (content.data.operateType == DIAMOND_FREE_AD)
            {
                productDebugInfo = string.Concat("buy ad diamond success : old gold: ", Singleton<UserDataManager>.Instance.CoinNum, " old diamond: ", Singleton<UserDataManager>.Instance.DiamondNum, " net data: ", netData._data);
                OnVedioAdDiamondBack(content);
            }
            else if (content.data.operateType == DIAMOND_BUY_COIN)
            {
                productDebugInfo = string.Concat("buy coin success : old gold: ", Singleton<UserDataManager>.Instance.CoinNum, " old diamond: ", Singleton<UserDataManager>.Instance.DiamondNum, " net data: ", netData._data);
                OnConsumeDiamondBack(content);
            }

            // The server's diamond count is stored whatever the operation type or result code, and
            // the home panel is told to refresh.
            Singleton<UserDataManager>.Instance.DiamondNum = content.data.diamond;
            EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
        }
        Utils.saveLog(productDebugInfo);
    }

    /// <summary>
    /// Handles only code 0. op_code 0 reports the spend as old local balance minus the new server
    /// balance (example: 120 - 70 = 50) and then animates the coins. -1 shows not-enough-diamonds,
    /// and any other op_code shows a generic failure tip.
    /// </summary>
    void OnConsumeDiamondBack(DiamondOperate content)
    {
        if (content.code == 0)
        {
            OperateBackData data = content.data;
            if (data.op_code == 0)
            {
                //REPORT 支出日志
                InfocUtils.ReportDiamondUse(InfocUtils.DIAMOND_USE_TYPE.DIAMOND_USE_TYPE_BUY_COIN, Singleton<UserDataManager>.Instance.DiamondNum - data.diamond);
                PurchaseCoinSuccess(data.pid, data.diamond, data.coin);
            }
            else if (data.op_code == -1)
            {
                //防止客户端数据未刷新，未检查出数量不足。（比如IOS10以上，网络受到阻塞，无法刷新数量，此时客户端显示金钻充足，但实际后台不足，会造成无法购买的情况）
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("gems_not_enough_desc"), new Vector3(0, GameConfigs.height / 10 * 2, 0));
            }
            else
            {
                //op_code==3 金币溢出等情况，进行提示。出现该提示的概率极地，甚至可能会被认为是bug。
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_pay"), new Vector3(0, GameConfigs.height / 10 * 2, 0));
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Handles a credited diamond amount: it logs and reports, then animates the matching row,
    /// whose coroutine finally writes playerDiamond into UserDataManager. After that it updates
    /// card data, redraws the card row and updates the start panel's ad count. If no row matches
    /// the id, or its count label is empty, no animation runs and this method does not write the
    /// balance.
    /// </summary>
    public void PurchaseDiamondSuccess(string productId, int playerDiamond ,bool isBuy = true)
    {
        string productDebugInfo = string.Concat("buy diamond success:  ", productId, " gold: ", Singleton<UserDataManager>.Instance.CoinNum, " diamond: ", Singleton<UserDataManager>.Instance.DiamondNum, " net diamond:  ", playerDiamond);
        Utils.saveLog(productDebugInfo);

        GamePurchaseManager.reportDimondById(productId, playerDiamond, isBuy);

        for (int i = 0, n = mDiamondItemsList.Count; i < n; i++)
        {
            // Reset for every row. Once the double reward applies, it holds the pack's configured
            // count rather than a position.
            int index = 0;
            if (mDiamondItemsList[i].name == productId)
            {
                if (Singleton<TempNetData>.Instance.summerOpen == 1 && Singleton<TempNetData>.Instance.summerActivity.summerDoubleOpen == 1)
                {
                    // Uses this row's position in mDiamondItemsList as the position in the
                    // double-reward record, then marks it used through ChangeRecord(1, i).
                    if (Singleton<TempNetData>.Instance.summerActivity.summerUserDiamondDoubleRecord[i] == '0')
                    {
                        // 1 == 购买
                        Singleton<TempNetData>.Instance.summerActivity.ChangeRecord(1, i);
                        //获取钻石数量
                        List<DiamondItemData> mDiamondConfigList = Singleton<StoreDataManager>.Instance.getDiamondDataList();
                        for(int j = 0; j < mDiamondConfigList.Count; j++)
                        {
                            if(mDiamondConfigList[j].id == productId)
                            {
                                index = mDiamondConfigList[j].count;
                            }
                        }
                        if (productId.Contains("diamonds_"))
                        {//普通钻石充值，翻倍红点隐藏
                            RefreshDiamodCard(mDiamondItemsList[i],i, index);
                        }
                    }
                }

                GameObject iconSp = mDiamondItemsList[i].transform.FindChild("sell_bg").gameObject;
                UILabel countLabel = mDiamondItemsList[i].transform.FindChild("sell_count").gameObject.GetComponent<UILabel>();
                if (!string.IsNullOrEmpty(countLabel.text))
                {
                    int addCount = int.Parse(countLabel.text);
                    Debugger.Log("addCount: " + addCount);
                    if (index > 0)
                    {
                        // The first buy of a pack is animated as double its count. Example: a
                        // 100-diamond pack shows 200. Otherwise the amount comes from parsing the
                        // row's count label, which throws if the text is not an integer.
                        addCount = index * 2;
                    }
                    PlayFlyAnim(iconSp, addCount);

                    StartCoroutine(StartRewardAddAnim(addCount, playerDiamond));
                }

                break;
            }
        }

        GamePurchaseManager.refreshWeekCardDataById(isBuy, productId);
        refreshWeekCardById(productId);
   
        refreshLoginPanelVedioCount();
    }

    /// <summary>
    /// Waits one second. Then, only for a product other than the free-ad reward and only while
    /// HasFirstCharge is false, it records the first charge and sets the flag that makes
    /// OnCloseButton open the first-charge panel. It also unlocks the reward skin.
    /// </summary>
    IEnumerator firstChargeSuc(string productId)
    {
        yield return new WaitForSeconds(1.0f);
        if ("free_diamond_2" != productId && !Singleton<UserDataManager>.Instance.HasFirstCharge)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_FIRST_PAY_SUCCESS);
            UmengUtils.m_builder.SendMessageByID(GAEventType.GET_FIRST_PAY_REWARD);
            Singleton<UserDataManager>.Instance.HasFirstCharge = true;
            m_bFirstChargeFlag = true;

            //解锁奖励皮肤
            Singleton<UserDataManager>.Instance.setUnlockSkinId(Singleton<TempNetData>.Instance.m_nFirstChargeRewardSkinId, true);
        }
    }

    //刷新普通钻石首充翻倍卡片
    void RefreshDiamodCard(GameObject item,int index, int count)
    {
        // Runs after ChangeRecord, so the badge reads the updated record and hides when the
        // character is no longer '0'. It then reports count as the doubled amount received.
        Transform givenDiamondTransform = item.transform.FindChild("shouchong_count");
        if (givenDiamondTransform && index < Singleton<TempNetData>.Instance.summerActivity.summerUserDiamondDoubleRecord.Length)
        {

            givenDiamondTransform.gameObject.SetActive(Singleton<TempNetData>.Instance.summerActivity.summerUserDiamondDoubleRecord[index] == '0');
        }

        //REPORT 首充钻石
        InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_DOUBLE, count);
    }

    void PurchaseCoinSuccess(string productId, int playerDiamond , int playerCoin)
    {
        // Kept so OnStoreExit can write these values even if the animation coroutine has not
        // finished.
        mSycDiamond = playerDiamond;
        mSycCoin = playerCoin;
        Debugger.Log("store PurchaseCoinSuccess: " + productId + " playerDiamond: " + playerDiamond + " playerCoin: " + playerCoin);
        UmengUtils.m_builder.SendMessageByID(GAEventType.BUY_COIN, productId);
        for (int i = 0, n = mGlodConfigList.Count; i < n; i++)
        {
            // The config index is reused for mGlodItemsList, which relies on setGlodData building
            // one row per config entry in order.
            if (mGlodConfigList[i].id == productId)
            {
                GameObject iconSp = mGlodItemsList[i].transform.FindChild("sell_bg").gameObject;
                UILabel countLabel = mGlodItemsList[i].transform.FindChild("sell_count").gameObject.GetComponent<UILabel>();
                if (!string.IsNullOrEmpty(countLabel.text))
                {
                    int addCount = int.Parse(countLabel.text);
                    PlayFlyAnim(iconSp, addCount);

                    StartCoroutine(StartRewardAddAnim(addCount, playerDiamond, playerCoin));
                }
                break;
            }
        }
    }

    /// <summary>
    /// Waits for the count-up, then writes the server values and repaints the labels, then shows
    /// the floating "+N". A negative value skips that write, so the default -1 leaves coins
    /// untouched for diamond purchases.
    /// </summary>
    IEnumerator StartRewardAddAnim(int addCount, int playerDiamond, int playerCoin = -1)
    {
        yield return StartCoroutine(PlayAutoNum(addCount));
        if (playerCoin >= 0)
        {
            Debugger.Log("sync coin: "+ playerCoin);
            Singleton<UserDataManager>.Instance.CoinNum = playerCoin;
            setPanelGlod();
        }
        if (playerDiamond >= 0)
        {
            Debugger.Log("sync diamond : " + playerDiamond);
            Singleton<UserDataManager>.Instance.DiamondNum = playerDiamond;
            setPanelDiamond();
        }
       
        PlayAddNumAnimation(addCount);
    }

    //动态增加金币
    IEnumerator PlayAutoNum(int addCount)
    {
        UILabel autoLabel = null;
        int currentNum = 0;
        if (mStoreType == UIType.UI_DiamondStore)
        {
            currentNum = Singleton<UserDataManager>.Instance.DiamondNum;
            autoLabel = mDiamondNum.FindChild("diamond_label").GetComponent<UILabel>();
        }
        else if (mStoreType == UIType.UI_GlodCoinStore)
        {

            currentNum = Singleton<UserDataManager>.Instance.CoinNum;
            autoLabel = mGlodNum.FindChild("gold_label").GetComponent<UILabel>();
        }
        if (autoLabel == null) yield return 0;

        int tempNum = 0;
        float timer = 1.5f;
        // Frames available in 1.5 s at the current frame time. Example: deltaTime 0.02 gives 75
        // steps, so adding 40 uses 40 steps of 1.
        int runCounts = (int)(timer / Time.deltaTime);
        int runAdd;
        if (addCount <= runCounts)
        {
            runAdd = 1;
            runCounts = addCount;
        }
        else
        {
            // Integer step for large amounts. Example: adding 1000 over 75 steps gives 13 per
            // step, 975 in all.
            runAdd = addCount / runCounts;
        }
        while (timer >= 0 && tempNum < runCounts)
        {
            yield return 0;
            tempNum += 1;
            currentNum = currentNum + runAdd;
            autoLabel.text = currentNum.ToString();

            //如果每次加1的话可能无法加到预期值，进行补全
            int yu = addCount % runCounts;
            if (yu > 0 && tempNum == runCounts - 1)
            {
                Debugger.Log("yu add : " + yu);
                currentNum = currentNum + yu;
                autoLabel.text = currentNum.ToString();
            }
            timer -= Time.deltaTime;
        }
    }

    //飞行动画
    void PlayFlyAnim(GameObject fromObj, int addCount)
    {
        Transform moveContainer = gameObject.transform.FindChild("MoveContainer");
        Transform toSpTran;
        string prefabPath;
        if (mStoreType == UIType.UI_DiamondStore)
        {
            prefabPath = "prefab/Animator/diamond_ani";
            toSpTran = mDiamondNum.FindChild("diamond_sprite");
        }
        else
        {
            prefabPath = "prefab/Animator/gold_ani";
            toSpTran = mGlodNum.FindChild("gold_sprite");
        }

        GameObject animPanel = gameObject.transform.FindChild("AnimPanel").gameObject;
        GameObject rootObj = NGUITools.AddChild(animPanel, Resources.Load(prefabPath) as GameObject);
        rootObj.transform.position = fromObj.transform.position;
        int animLen;
        if (addCount >= 7)
        {
            animLen = rootObj.transform.childCount;
        }
        else
        {
            animLen = addCount;
        }
        Debugger.Log("store anim len: " + animLen);
        for (int k = 0; k < animLen; k++)
        {
            GameObject animChild = rootObj.transform.GetChild(k).gameObject;
            TweenTransform tween = animChild.GetComponent<TweenTransform>();
            TweenAlpha alpha = animChild.GetComponent<TweenAlpha>();
            tween.to = toSpTran;
            animChild.SetActive(true);
            if (alpha)
            {
                alpha.ResetToBeginning();
                alpha.PlayForward();
            }
            EventDelegate.Add(tween.onFinished, () =>
            {
                Destroy(animChild);
            });
        }
        DestroyObject(rootObj, 2f);
    }

    /// <summary>
    /// Shows the "+count" label over the current balance and plays its position and alpha tweens
    /// from the start. The position tween's finish callback hides it again.
    /// </summary>
    void PlayAddNumAnimation(int count)
    {
        Transform moveContainer = gameObject.transform.FindChild("MoveContainer");
        GameObject targetObj = null;
        if (mStoreType == UIType.UI_DiamondStore)
        {
            targetObj = mDiamondNum.FindChild("diamond").gameObject;
        }
        else if (mStoreType == UIType.UI_GlodCoinStore)
        {
            targetObj = mGlodNum.FindChild("gold").gameObject;
        }

        if (targetObj != null)
        {
            UILabel label = targetObj.transform.FindChild("Number").GetComponent<UILabel>();
            label.text = count.ToString();
            targetObj.gameObject.SetActive(true);
            TweenPosition tp = targetObj.GetComponent<TweenPosition>();
            TweenAlpha ta = targetObj.GetComponent<TweenAlpha>();
            if (tp)
            {
                tp.ResetToBeginning();
                tp.PlayForward();
                EventDelegate.Callback call = delegate()
                {
                    targetObj.gameObject.SetActive(false);
                };
                EventDelegate.Add(tp.onFinished, call);
            }
            if (ta)
            {
                ta.ResetToBeginning();
                ta.PlayForward();
            }
        }
    }

    /// <summary>
    /// Rebuilds the grid for whichever toggle is on. It returns without doing anything while the
    /// coin toggle is not active in the hierarchy. The item lists are cleared here because the
    /// builders only append to them.
    /// </summary>
    public void OnBarValueChange()
    {
        if (!toggle2.gameObject.activeInHierarchy)
        {
            return;
        }

        barLabel.color = Color.gray;
        barLabel1.color = Color.gray;
        barLabel2.color = Color.gray;
        mDiamondItemsList.Clear();
        mGlodItemsList.Clear();
        if (toggle.value == true)
        {
            barLabel.color = Color.white;
            // Passes the stored price map, so switching tabs reuses prices from the last
            // setDiamondData call; if none have arrived yet, it is null and the grid stays empty.
            setDiamondData(mPurchasePrice,1);            
        }
        else if (toggle1.value == true)
        {
            barLabel1.color = Color.white;
            setDiamondData(mPurchasePrice,2);
        }
        else if (toggle2.value == true)
        {
            barLabel2.color = Color.white;
            setGlodData();            
        }

        // ClearOldItems' Destroy only takes effect at the end of the frame, so the rebuild's own
        // Reposition still counts the old rows. This delayed second layout runs after they are
        // gone.
        Invoke("RefreshCardPos", 0.2f);
    }

    private void RefreshCardPos()
    {
        gridRoot.GetComponent<UIGrid>().Reposition();
        gridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Destroys every grid child. Unity defers Destroy to the end of the frame, so the children are
    /// still present for the rest of this frame.
    /// </summary>
    void ClearOldItems()
    {
        if (gridRoot != null)
        {
            foreach (Transform child in gridRoot.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Same lookup as getDiamondItemDataById: first config entry with this id, or null.
    /// </summary>
    DiamondItemData getStoreDataByID(string id)
    {
        foreach (DiamondItemData data in mDiamondConfigList)
        {
            if (data.id.Equals(id))
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Offline clicks switch the row to the network-failure state. Only the see-video state does
    /// anything: it checks that a video can show, shows it and reports the start. The reward is
    /// requested once the public OnVideoAdComplete is called.
    /// </summary>
    public void OnPurchaseByAd(GameObject obj)
    {
        if (!DeviceHelper.isNetworkReady())
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0));
            switchVedioState(FreeAdType.UI_TYPE_NETFAIL, -1);
            return;
        }

        switch(objFreeVedioType)
        {
            case FreeAdType.UI_TYPE_NOVEDIO:
            case FreeAdType.UI_TYPE_COUNTDOWN:
            case FreeAdType.UI_TYPE_NETFAIL:
                break;

            case FreeAdType.UI_TYPE_SEEVEDIO:
                bool ret = Singleton<AdsManager>.Instance.loginVideoIsCanShow();
                if (!ret)
                {
                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_tips2"), new Vector3(0, GameConfigs.height / 10 * 2, 0));
                    return;
                }
                bool bRet = Singleton<AdsManager>.Instance.showLoginVideo(true);
                Debugger.Log("store showLoginVideo : " + bRet);
                if (!bRet)
                {
                    return;
                }

                InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_LOGIN_VIDEO, InfocUtils.ADS_ARCHIVE_STATE.ADS_ARCHIVE_STATE_START);
                break;
        }
    }

    public void OnVideoAdComplete()
    {
        if (objFreeVedio != null)
        {
            // Requests a fixed diamondNum of 2 as an added amount; the reply goes through
            // OnOperateDiamondResponse to OnVedioAdDiamondBack.
            operateDiamond(DIAMOND_FREE_AD, 2, string.Empty);
        }
    }

    /// <summary>
    /// On code 0, a count of 1 or less means this view used up today's allowance, so the row
    /// switches to countdown and the timer starts. Otherwise the count drops by one (example: 3
    /// becomes 2) and the free button shows it. The server balance is then credited through
    /// PurchaseDiamondSuccess. A non-zero code switches to the network-failure state.
    /// </summary>
    void OnVedioAdDiamondBack(DiamondOperate content)
    {
        if (content.code == 0)
        {
            Debugger.Log("store numFreeVedio: " + numFreeVedio);
            if (numFreeVedio <= 1)
            {
                switchVedioState(FreeAdType.UI_TYPE_COUNTDOWN, -1);
                utctimeFromServer = content.data.utc / 1000;
                // Server time arrives in milliseconds and is turned into seconds. The countdown is
                // the time left to the next multiple of TimeHelper.day; with a day of 86,400
                // seconds, 90,000,000 ms gives 3,600 seconds past the boundary and a countdown of
                // 82,800.
                countSecond = TimeHelper.day - (utctimeFromServer % TimeHelper.day);
                InvokeRepeating("updateCountDown", 1.0f, 1.0f);
            }
            else
            {
                numFreeVedio--;
                switchVedioState(FreeAdType.UI_TYPE_SEEVEDIO, numFreeVedio);
            }
            PurchaseDiamondSuccess("free_diamond_2", content.data.diamond);
        }
        else 
        {
            //防止金币计算出错or被串改
            switchVedioState(FreeAdType.UI_TYPE_NETFAIL, -1);
        }
    }

    /// <summary>
    /// Asks the server how many free-ad views remain; skipped when no free-ad row exists. It runs
    /// when the row is built and again when the countdown reaches zero.
    /// </summary>
    void sychVedioCountDown()
    {
        if (objFreeVedio != null)
        {
            Debugger.Log("store sychVedioCountDown");
            JsonObject returnObject = new JsonObject();
            returnObject.encode("userId", Singleton<UserDataManager>.Instance.UserId);
            returnObject.encode("deviceId", DeviceHelper.getDeviceId());
            returnObject.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
            returnObject.encode("idType", 0);

            string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, returnObject, string.Empty, onResponseVedioCountDown);
            Debugger.Log("sychVedioCountDown url: " + url);
        }
    }

    void onResponseVedioCountDown(NetData netData)
    {
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_GetVedioCountDown, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, netData._key);

        Debugger.Log("store onResponseVedioCountDown: " + netData._data.ToString());

        // A failed request or a non-zero code leaves the row in the network-failure state; the
        // free button stays hidden.
        if (!netData._isSuccess)
        {
            //防止金币计算出错or被串改
            switchVedioState(FreeAdType.UI_TYPE_NETFAIL, -1);
            return;
        }
        VedioAdCountDown content = LitJson.JsonMapper.ToObject<VedioAdCountDown>(netData._data);
        if (content.code == 0)
        {
            int numRush = content.data.a_times;
            // One or more views left enables the free button with that count, and the show is
            // reported only when a video is ready. Zero or less starts the countdown to the next
            // day, using the same sum as OnVedioAdDiamondBack.
            if (numRush >= 1)
            {
                numFreeVedio = numRush;
                switchVedioState(FreeAdType.UI_TYPE_SEEVEDIO, numRush);

                if (Singleton<AdsManager>.Instance.loginVideoIsCanShow())
                {
                    InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_LOGIN_VIDEO, InfocUtils.ADS_ARCHIVE_STATE.ADS_ARCHIVE_STATE_SHOW);
                }
            }
            else
            {
                utctimeFromServer = content.data.utc / 1000;
                countSecond = TimeHelper.day - (utctimeFromServer % TimeHelper.day);
                switchVedioState(FreeAdType.UI_TYPE_COUNTDOWN, -1);
                InvokeRepeating("updateCountDown", 1.0f, 1.0f);
            }
        }
        else
        {
            switchVedioState(FreeAdType.UI_TYPE_NETFAIL, -1);
        }
    }

    /// <summary>
    /// Records the state and then sets which controls the free-ad row shows: see-video shows the
    /// free button with the count, no-video shows the lock button, countdown shows the two info
    /// labels, and network failure shows the offline marker. It also caches lock_button, which
    /// updateCountDown needs.
    /// </summary>
    void switchVedioState(FreeAdType state, int num)
    {
        if (objFreeVedio != null)
        {
            Transform buyBtn = objFreeVedio.transform.FindChild("Buy_button");
            Transform offline = objFreeVedio.transform.FindChild("Offline");
            Transform freeBtn = objFreeVedio.transform.FindChild("Free_button");
            lock_button = objFreeVedio.transform.FindChild("Lock_button");
            objFreeVedioType = state;
            // Runs before the see-video case stores num, so the start panel gets the numFreeVedio
            // already held. Both callers set that value before switching.
            refreshLoginPanelVedioCount();
            switch (objFreeVedioType)
            {
                case FreeAdType.UI_TYPE_SEEVEDIO:
                    numFreeVedio = num;
                    freeBtn.transform.FindChild("btn_text").FindChild("times").gameObject.SetActive(true);
                    freeBtn.transform.FindChild("btn_text").FindChild("times").gameObject.GetComponent<UILabel>().text = num + string.Empty;
                    offline.gameObject.SetActive(false);
                    freeBtn.gameObject.SetActive(true);
                    lock_button.gameObject.SetActive(false);
                    buyBtn.gameObject.SetActive(false);
                    objFreeVedio.transform.FindChild("info1").gameObject.SetActive(false);
                    objFreeVedio.transform.FindChild("info2").gameObject.SetActive(false);
                    break;
                case FreeAdType.UI_TYPE_NOVEDIO:
                    offline.gameObject.SetActive(false);
                    freeBtn.gameObject.SetActive(false);
                    lock_button.gameObject.SetActive(true);
                    buyBtn.gameObject.SetActive(false);
                    string btnText = Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_watch_button");
                    buyBtn.FindChild("btn_text").gameObject.GetComponent<UILabel>().text = btnText;
                    objFreeVedio.transform.FindChild("info1").gameObject.SetActive(false);
                    objFreeVedio.transform.FindChild("info2").gameObject.SetActive(false);
                    break;
                case FreeAdType.UI_TYPE_COUNTDOWN:
                    offline.gameObject.SetActive(false);
                    freeBtn.gameObject.SetActive(false);
                    lock_button.gameObject.SetActive(false);
                    buyBtn.gameObject.SetActive(false);
                    objFreeVedio.transform.FindChild("info1").gameObject.SetActive(true);
                    objFreeVedio.transform.FindChild("info2").gameObject.SetActive(true);

                    UILabel info1 = objFreeVedio.transform.FindChild("info1").GetComponent<UILabel>();
                    UILabel info2 = objFreeVedio.transform.FindChild("info2").GetComponent<UILabel>();
                    if (info1)
                    {
                        info1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("video_finish_today");
                    }
                    if (info2)
                    {
                        info2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("video_refresh_time_new");
                    }
                    break;
                case FreeAdType.UI_TYPE_NETFAIL:
                    offline.gameObject.SetActive(true);
                    freeBtn.gameObject.SetActive(false);
                    lock_button.gameObject.SetActive(false);
                    buyBtn.gameObject.SetActive(false);
                    objFreeVedio.transform.FindChild("info1").gameObject.SetActive(false);
                    objFreeVedio.transform.FindChild("info2").gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Called once a second by InvokeRepeating. It hides the lock button's loading image, lowers
    /// countSecond and rewrites the info labels. At zero it cancels itself and asks the server
    /// again, whose reply may start a new countdown.
    /// </summary>
    void updateCountDown()
    {
        GameObject lockLoadingImg = lock_button.FindChild("loading").gameObject;
        if (lockLoadingImg && lockLoadingImg.activeSelf)
        {
            lockLoadingImg.SetActive(false);
        }
        if (countSecond > 0 && objFreeVedio != null)
        {
            countSecond--;
            UILabel info1 = objFreeVedio.transform.FindChild("info1").GetComponent<UILabel>();
            UILabel info2 = objFreeVedio.transform.FindChild("info2").GetComponent<UILabel>();
            if (info1)
            {
                info1.text = Singleton<LanguageManager>.Instance.getLanguageByTID("video_finish_today");
            }
            if (info2)
            {
                info2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("video_refresh_time_new");
            }
        }
        else if (countSecond <= 0 && objFreeVedio != null)
        {
            CancelInvoke("updateCountDown");
            sychVedioCountDown();
        }
    }

    /// <summary>
    /// External setter for the flag that OnCloseButton checks.
    /// </summary>
    public void setFirstChargeFlag(bool bFirstChargeFlag)
    {
        m_bFirstChargeFlag = bFirstChargeFlag;
    }
}

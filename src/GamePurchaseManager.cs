/*
 * Handles the results of native payments and the price data for the in-game store panels, and
 * shows the prompts for having too few diamonds or coins. payCallback parses a JSON result, checks
 * its status code, and passes a successful purchase to whichever purchase panel is on top of the
 * UI stack. It also applies first-charge rewards and analytics, and shows a localized tip or
 * dialog when a payment fails. sendPurchaseInfo keeps the raw price JSON in curPurchaseinfo, turns
 * it into a productId-to-price map through parsePurchaseJson, and gives that map to the top panel.
 * refreshWeekCardDataById and reportDimondById update the stored week-card flags and the
 * diamond-gain reports. All state is static, and the routing depends on which UI is on top of the
 * stack when each callback runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class GamePurchaseManager
{
    //支付结果返回码
    static private int PAY_SUCESSED = 100;                  //支付成功
    /// <summary>
    /// Status codes compared against the "status" field in payCallback; codes from 100 up are
    /// successes and codes from 200 up are failures.
    /// </summary>
    static private int PAY_SUCESSED_RECOVERY = 101;         //可恢复的充值成功
    static private int PAY_SUCESSED_NOCONSUME = 102;        //不可消耗
    /// <summary>
    /// Each failure code from 200 to 205 maps to its own localized message in payCallback; 203 is
    /// the one that opens a modal dialog instead of a toast.
    /// </summary>
    static private int PAY_FAILED = 200;                    //支付失败
    static private int PAY_FAILED_NETERROR = 201;           //网络错误
    static private int PAY_FAILED_SEVERERROR = 202;         //服务错误
    static private int PAY_FAILED_DATAERROR = 203;          //数据错误
    static private int PAY_FAILED_CANCEL = 204;             //用户取消
    static private int PAY_FAILED_HAS_REMAIN_ORDER = 205;   //未处理完成订单(需要下次启动游戏时重新处理完成订单);
    /// <summary>
    /// Status 102 and status 400 are matched in payCallback, but neither sets a message, so nothing
    /// is shown for them.
    /// </summary>
    static private int PAY_FAILED_NO_SUPPORT = 400;         //不支持平台支付
    //调用支付后回调
    public static string curPurchaseinfo = string.Empty;
    public static void payCallback(string arg)
    {
        BuyHeroActivitiesDataManager.DebugLog("payCallback", arg);
        Debugger.Log("payCallback: " + arg);
        // The loading indicator is hidden before any parsing, so it is cleared even when arg is
        // empty; an empty arg leaves Message null and shows nothing.
        UIManager.showLoading(false);
        String Message = null;
        if (!string.IsNullOrEmpty(arg))
        {
            JsonData jd = JsonMapper.ToObject(arg);
            if(jd.Contains("status"))
            {
                // The explicit int cast requires the status to be a JSON integer.
                int status = (int)jd["status"];
                if (status == PAY_SUCESSED)
                {
                    // -1 marks a missing count; later code writes DiamondNum only when count is
                    // greater than 0.
                    int count = -1;
                    if (jd.Contains("count"))
                    {
                        count = (int)jd["count"];
                    }
                    string productId =null;
                    string orderId = null;
                    if (jd.Contains("productId") && jd.Contains("orderId"))
                    {
                        productId = jd["productId"].ToString();
                        // ToJson returns the JSON text of the value, so a string order id keeps
                        // its surrounding quotes, unlike productId, which uses ToString.
                        orderId = jd["orderId"].ToJson();
                    }
                    // Called before the null check below, so it receives null ids when either key
                    // is missing from the result.
                    FentaRel.payBuyOfProductId(orderId, productId);
                    // Both ids are required; if either is missing, the else branch shows the
                    // internet check failure message.
                    if (!string.IsNullOrEmpty(productId) && !string.IsNullOrEmpty(orderId)) 
                    {
                        // Only the panel on top of the UI stack is notified; the diamond store
                        // also needs a non-null GameObject, while the other panels are looked up
                        // inside their branch.
                        GameObject storePanel = UIManager.GetUI(UIType.UI_DiamondStore);
                        if (UIManager.GetStackTopUIType() == UIType.UI_DiamondStore && storePanel != null)
                        {
                            StorePanelManager diamondManager = storePanel.GetComponent<StorePanelManager>();
                            diamondManager.PurchaseDiamondSuccess(productId, count, true);
                            // HasFirstCharge is read here before the first-charge block below sets
                            // it, so the store receives the state from before this purchase.
                            diamondManager.setFirstChargeFlag(!Singleton<UserDataManager>.Instance.HasFirstCharge);
                        }
                        else if (UIManager.GetStackTopUIType() == UIType.UI_OneDollarPanel)
                        {
                            GameObject oneDollarPanel = UIManager.GetUI(UIType.UI_OneDollarPanel);
                            if (oneDollarPanel != null)
                            {
                                oneDollarPanel.GetComponent<UIOneDollarPanel>().OnPurchaseSuccess(productId, count, true);
                            }
                        }
                        else if (UIManager.GetStackTopUIType() == UIType.UI_BuyHeroPanel)
                        {
                            GameObject oneHeroPanel = UIManager.GetUI(UIType.UI_BuyHeroPanel);
                            if (oneHeroPanel != null)
                            {
                                oneHeroPanel.GetComponent<UIBuyHeroPanel>().OnPurchaseSuccess(productId);
                            }
                        }
                        else if (UIManager.GetStackTopUIType() == UIType.UI_NewPlayerPanel)
                        {
                            GameObject newPlayerPanel = UIManager.GetUI(UIType.UI_NewPlayerPanel);
                            if (newPlayerPanel != null)
                            {
                                newPlayerPanel.GetComponent<ViewNewPlayerCardPanel>().OnPurchaseSuccess(productId);
                            }
                        }
                        else if(count > 0)
                        {
                            Message = "购买钻石成功！";
                            Singleton<UserDataManager>.Instance.DiamondNum = count;
                        }
                        // The trial-card event is sent whatever panel is on top.
                        if (productId == "gold_skins_trial_card")
                        {
                            FentaRel.TKEvent(FentaRel.TKE_BUY_NEW_CARD);
                        }
                        //首充特殊处理
                        if (!Singleton<UserDataManager>.Instance.HasFirstCharge && productId!="yiyuan_activity" &&
                            productId!="gold_skins_trial_card")
                        {
							UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_FIRST_PAY_SUCCESS);
							UmengUtils.m_builder.SendMessageByID(GAEventType.GET_FIRST_PAY_REWARD);
                            Singleton<UserDataManager>.Instance.HasFirstCharge = true;
                            //首冲钻石
                            Singleton<UserDataManager>.Instance.setUnlockSkinId(Singleton<TempNetData>.Instance.m_nFirstChargeRewardSkinId, true);
                            // Reports a fixed 120 diamonds for the first charge; reportDimondById
                            // subtracts the same 120 while HasFirstCharge is still false.
                            InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_FIRST_CHARGE, 120);
                            if (productId == "diamonds_60")
                            {
                                FentaRel.TKEvent(FentaRel.TKE_CLICK_6_BUY_FIRSE);
                            }
                            FentaRel.TKEventOfValue(FentaRel.TKE_FIRST_BUY_PRICE, productId);
                        }
                    }
                    else
                    {
                        // Reached when productId or orderId was missing from a successful result.
                        Message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_internet");
                    }
                }
                else if (status == PAY_SUCESSED_RECOVERY)
                {
                    if (jd.Contains("count"))
                    {
                        int count = (int)jd["count"];
                        UmengUtils.m_builder.SendMessageByID(GAEventType.PAYMENT_RETURN_SUCCESS, Singleton<UserDataManager>.Instance.UserId.ToString());
                        string productId = null;
                        if (jd.Contains("productId"))
                        {
                             productId = jd["productId"].ToString();
                          
                        }
                        if (UIManager.GetStackTopUIType() == UIType.UI_OneDollarPanel)
                        {
                            GameObject oneDollarPanel = UIManager.GetUI(UIType.UI_OneDollarPanel);
                            if (oneDollarPanel != null)
                            {
                                oneDollarPanel.GetComponent<UIOneDollarPanel>().OnPurchaseSuccess(productId, count, true);
                            }
                        }
                        else if (UIManager.GetStackTopUIType() == UIType.UI_BuyHeroPanel)
                        {
                            GameObject oneHeroPanel = UIManager.GetUI(UIType.UI_BuyHeroPanel);
                            if (oneHeroPanel != null)
                            {
                                oneHeroPanel.GetComponent<UIBuyHeroPanel>().OnPurchaseSuccess(productId);
                            }
                        }
                        else if (UIManager.GetStackTopUIType() == UIType.UI_NewPlayerPanel)
                        {
                            GameObject newPlayerPanel = UIManager.GetUI(UIType.UI_NewPlayerPanel);
                            if (newPlayerPanel != null)
                            {
                                newPlayerPanel.GetComponent<ViewNewPlayerCardPanel>().OnPurchaseSuccess(productId);
                            }
                        }
                        else
                        {
                            // Must run before DiamondNum is overwritten, because the reported gain
                            // subtracts the current balance. For example, with HasFirstCharge
                            // true, count 500 and a balance of 300, it reports 200. With
                            // HasFirstCharge still false, it reports 500 - 120 - 300 = 80.
                            reportDimondById(productId, count, true);
                            Singleton<UserDataManager>.Instance.DiamondNum = count;
                            GameObject storePanel = UIManager.GetUI(UIType.UI_DiamondStore);
                            // isBuy true marks a weekly card as active, or sets a bit in the
                            // perpetual-card mask when productId is one of those cards.
                            refreshWeekCardDataById(true, productId);
                            if (UIManager.GetStackTopUIType() == UIType.UI_DiamondStore && storePanel != null)
                            {
                                StorePanelManager diamondStoreControl = storePanel.GetComponent<StorePanelManager>();
                                diamondStoreControl.refreshDiamondAndCardState();
                                diamondStoreControl.refreshWeekCardById(productId);
                            }
                        }
                        // This message is shown for every recovered order, including the ones
                        // handed to a panel above.
                        Message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_complement_common");
                        if (productId == "gold_skins_trial_card")
                        {
                            FentaRel.TKEvent(FentaRel.TKE_BUY_NEW_CARD);
                        }
                        // Same first-charge handling as for a normal success, except that no fixed
                        // 120-diamond report is sent here.
                        if (!Singleton<UserDataManager>.Instance.HasFirstCharge && productId != "yiyuan_activity" &&
                            productId != "gold_skins_trial_card")
                        {
							UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_FIRST_PAY_SUCCESS);
							UmengUtils.m_builder.SendMessageByID(GAEventType.GET_FIRST_PAY_REWARD);
                            Singleton<UserDataManager>.Instance.HasFirstCharge = true;
                            Singleton<UserDataManager>.Instance.setUnlockSkinId(Singleton<TempNetData>.Instance.m_nFirstChargeRewardSkinId, true);
                            if (productId == "diamonds_60")
                            {
                                FentaRel.TKEvent(FentaRel.TKE_CLICK_6_BUY_FIRSE);
                            }
                            FentaRel.TKEventOfValue(FentaRel.TKE_FIRST_BUY_PRICE, productId);
                        }
                    }
                }
                else if (status == PAY_FAILED)
                {
                    Message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_pay");
                    UmengUtils.m_builder.SendMessageByID(GAEventType.PAYMENT_FAILED, status.ToString());
                }
                else if (status == PAY_FAILED_NETERROR || status == PAY_FAILED_SEVERERROR)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.PAYMENT_FAILED, status.ToString());
                    Message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_internet");
                }
                else if (status == PAY_FAILED_CANCEL)
                {
					UmengUtils.m_builder.SendMessageByID(GAEventType.PAYMENT_FAILED, status.ToString());
                    Message = Singleton<LanguageManager>.Instance.getLanguageByTID("buy_cancel");
                }
                else if (status == PAY_FAILED_HAS_REMAIN_ORDER)
                {
					UmengUtils.m_builder.SendMessageByID(GAEventType.PAYMENT_FAILED, status.ToString());
                  Message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_lastorder_not_finish");
                }
                else if (status == PAY_FAILED_DATAERROR)
                {
					// A data error opens a single-button modal dialog and returns early, so the
					// toast at the end is not shown; the confirm button pops the dialog.
					UmengUtils.m_builder.SendMessageByID(GAEventType.PAYMENT_FAILED, status.ToString());
                    Message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_cheated_overseas");
                    UIClass ui = UIManager.CreateUI(UIType.UI_CommonTips);
                    CommonTips tips = ui.obj.GetComponent<CommonTips>();
                    tips.SetTips(TipsType.SINGLE_BUTTON, (String)Message, (clickType) =>
                    {
                        if (clickType == TpisClickType.CENTER_BUTTON){
                            UIManager.PopUI();
                        }
                    });
                    string ok_message = Singleton<LanguageManager>.Instance.getLanguageByTID("button_confirm");
                    tips.SetSingleButtonText(ok_message);
                    return;
                }
                else if (status == PAY_SUCESSED_NOCONSUME || status == PAY_FAILED_NO_SUPPORT)
                {
                }
            }
            else
            {
                // A result without a status key is treated like a network failure.
                Message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_internet");
            }
        }

        if (!string.IsNullOrEmpty(Message))
        {
            // The toast is placed at 2/10 of the screen height; for example, a height of 1280
            // gives y = 256.
            Singleton<TipsManager>.Instance.showTipOnce((String)Message, new Vector3(0, GameConfigs.height / 10f * 2f), false);
        }
    }

    /// <summary>
    /// Updates the week-card and perpetual-card state stored in NativeDataManager when a card is
    /// bought (isBuy true) or expires (isBuy false).
    /// </summary>
    public static void refreshWeekCardDataById(bool isBuy, string productId)
    {
        // A null or empty id leaves every stored value unchanged.
        if (productId == null || productId.Equals(string.Empty))
        {
            return;
        }
        if (isBuy)
        {
            if (productId == "common_weekly_card")
            {
                // Buying a weekly card sets its flag to 1 and its remaining count to 6.
                Singleton<NativeDataManager>.Instance.setWeekCardCommon(1);
                Singleton<NativeDataManager>.Instance.setWeekCardCommonRemain(6);
            }
            else if (productId == "senior_weekly_card")
            {
                Singleton<NativeDataManager>.Instance.setWeekCardAdvance(1);
                Singleton<NativeDataManager>.Instance.setWeekCardAdvanceRemain(6);
            }
            else
            {
                // The perpetual cards are kept as a bit mask. The mask is written in base 2 and
                // that text is parsed as a decimal number, so each bit becomes a decimal digit;
                // for example, mask 5 becomes "101" and then the number 101.
                int tempInt = Singleton<NativeDataManager>.Instance.getWeekCardPerpetual();
                string tempString = Convert.ToString(tempInt, 2);
                tempInt = int.Parse(tempString);
                if (productId == "break_through_card" && !Singleton<UserDataManager>.Instance.haveBreakThroughCard())
                {
                    // Adding 1, 10 or 100 sets bit 0, 1 or 2 in this digit form; this relies on
                    // the matching digit being 0, which the have check is there to ensure.
                    tempInt = tempInt + 1;
                }
                else if (productId == "increase_goldencoins_card" && !Singleton<UserDataManager>.Instance.haveIncreaseGoldencoinsCard())
                {
                    tempInt = tempInt + 10;
                }
                else if (productId == "increase_luckybox_card" && !Singleton<UserDataManager>.Instance.haveIncreaseLuckyboxCard())
                {
                    tempInt = tempInt + 100;
                }else{
					// Any other product, or a card the user already has, returns without writing.
					return;
				}
                // Parses the digits back as base 2; for example, 101 + 10 = 111 becomes 7. The
                // final Int32.Parse only turns the decimal text back into the same int.
                tempString = Convert.ToInt32(tempInt.ToString(), 2).ToString();
                Singleton<NativeDataManager>.Instance.setWeekCardPerpetual(Int32.Parse(tempString));
            }
        }
        else
        {
            // Expiry clears only the active flag; the remaining count is left as it is.
            if (productId == "common_weekly_card")
            {
                Singleton<NativeDataManager>.Instance.setWeekCardCommon(0);
            }
            else if (productId == "senior_weekly_card")
            {
                Singleton<NativeDataManager>.Instance.setWeekCardAdvance(0);
            } 
        }
    }

    //下发支付信息回调
    public static void sendPurchaseInfo(string purchaseInfo)
    {
        // Stored before the empty check, so an empty response also replaces the previous value.
        curPurchaseinfo = purchaseInfo;
        UIManager.showLoading(false);
        if (string.IsNullOrEmpty(purchaseInfo))
        {
            // With no price data, a single-button dialog is shown; confirming pops it and, if the
            // diamond store is then on top, exits the store.
            UIClass ui = UIManager.CreateUI(UIType.UI_CommonTips);
            CommonTips tips = ui.obj.GetComponent<CommonTips>();
            //没有获取商品信息
            string  message = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_iteminfo");
            tips.SetTips(TipsType.SINGLE_BUTTON,message, (clickType) =>
            {
                if (clickType == TpisClickType.CENTER_BUTTON){
                    UIManager.PopUI();
                    if(UIManager.GetStackTopUIType() == UIType.UI_DiamondStore)
                    {
                        GameObject storePanel = UIManager.GetUI(UIType.UI_DiamondStore);
                        StorePanelManager diamondStoreControl = storePanel.GetComponent<StorePanelManager>();
                        diamondStoreControl.OnStoreExit();
                    }
                }
            });
            string ok_message = Singleton<LanguageManager>.Instance.getLanguageByTID("button_confirm");
            tips.SetSingleButtonText(ok_message);
            return;
        }

        //商店面板数据下发
        Dictionary<string,string> data =  parsePurchaseJson(purchaseInfo);
        // Like payCallback, the price map goes only to the panel on top of the UI stack; the
        // diamond store branch also checks that the store object and the map exist.
        GameObject storeGameObject = UIManager.GetUI(UIType.UI_DiamondStore);

        if (UIManager.GetStackTopUIType() == UIType.UI_DiamondStore && storeGameObject != null && data != null)
        {
            Debugger.Log("kai storePanel != null");
            StorePanelManager diamondStoreControl = storeGameObject.GetComponent<StorePanelManager>();
			diamondStoreControl.setDiamondData(data, 3);
        }
        else if (UIManager.GetStackTopUIType() == UIType.UI_BuyHeroPanel)
        {
             GameObject oneHeroPanel = UIManager.GetUI(UIType.UI_BuyHeroPanel);
             if (oneHeroPanel != null)
             {
                 oneHeroPanel.GetComponent<UIBuyHeroPanel>().SetPriceData(data);
             }
        }
        else if (UIManager.GetStackTopUIType() == UIType.UI_OneDollarPanel)
        {
            GameObject oneDollarPanel = UIManager.GetUI(UIType.UI_OneDollarPanel);
            if (oneDollarPanel != null)
            {
                oneDollarPanel.GetComponent<UIOneDollarPanel>().SetPriceData(data);
            }
        }
        else if (UIManager.GetStackTopUIType() == UIType.UI_NewPlayerPanel)
        {
            GameObject newPlayerPanel = UIManager.GetUI(UIType.UI_NewPlayerPanel);
            if (newPlayerPanel != null)
            {
                newPlayerPanel.GetComponent<ViewNewPlayerCardPanel>().SetPriceData(data);
            }
        }
    }

    /// <summary>
    /// Returns a JSON array with the id of every diamond item in the store list, followed by
    /// "nyear_hero_1". For example, items "a" and "b" give ["a","b","nyear_hero_1"], and an empty
    /// list gives ["nyear_hero_1"].
    /// </summary>
    public static string getProductIds()
    {
        List<DiamondItemData> dataList = Singleton<StoreDataManager>.Instance.getDiamondDataList();
        JsonData jData = new JsonData();
        foreach(DiamondItemData data in dataList)
        {
            jData.Add(data.id);
        }
        jData.Add("nyear_hero_1");
        return jData.ToJson();
    }

    /// <summary>
    /// Expects a JSON array of objects, each with string "productId" and "price" fields; the string
    /// casts require both values to be JSON strings.
    /// </summary>
    public static Dictionary<string , string> parsePurchaseJson(string purchaseInfo)
    {
        JsonData jsonData = JsonMapper.ToObject(purchaseInfo);
        Debugger.Log("kai parsePurchaseJson ToObject: " + jsonData);
        Dictionary<string, string> result = new Dictionary<string, string>();
        for (int i = 0, l = jsonData.Count; i < l; i++)
        {
            JsonData item = jsonData[i];
            string id = (string)item["productId"];
            // If a product id appears twice, the later entry overwrites the earlier one.
            result[id] = (string) item["price"];
        }
        return result;
    }

    /// <summary>
    /// Opens a two-button prompt for having too few diamonds; fromType and mParam are passed to the
    /// store so it knows which UI opened it.
    /// </summary>
    public static void GoPurchaseDiamondTips(UIType  fromType, object mParam)
    {
        UIClass ui = UIManager.CreateUI(UIType.UI_CommonTips);
        CommonTips tips = ui.obj.GetComponent<CommonTips>();
        string message = Singleton<LanguageManager>.Instance.getLanguageByTID("gems_not_enough_desc");
        tips.SetTips(TipsType.DOUBLE_BUTTON, (String)message, (clickType) =>
        {
            if (clickType == TpisClickType.RIGHT_BUTTON)
            {
                Singleton<AudioManager>.Instance.playButton();
                // Pops the prompt first; if a gold coin store is then on top, that store is popped
                // too.
                UIManager.PopUI();
                //宝箱界面去钻石购买界面,加入UI判断
                if (UIManager.GetStackTopUIType() == UIType.UI_GlodCoinStore)
                {
                    UIManager.PopUI();
                }
                // An existing store is reused in preference to creating a new one: the diamond
                // store first, then the coin store, which is switched to the diamond tab.
                if (UIManager.GetUI(UIType.UI_DiamondStore) != null || UIManager.GetUI(UIType.UI_GlodCoinStore) != null)
                {
                    GameObject storeGameObject = UIManager.GetUI(UIType.UI_DiamondStore);
                    if (storeGameObject == null)
                    {
                        storeGameObject = UIManager.GetUI(UIType.UI_GlodCoinStore);
                    }
                    StorePanelManager diamondStoreControl = storeGameObject.GetComponent<StorePanelManager>();
                    diamondStoreControl.SetStoreType(UIType.UI_DiamondStore);
                    diamondStoreControl.SetFromType(fromType, mParam);
                }
                else
                {
                    UIClass storeui = UIManager.CreateUI(UIType.UI_DiamondStore);
                    // If no diamond store UI is created, a gold coin store UI is created instead;
                    // only the reuse branch above calls SetStoreType.
                    if (storeui == null)
                    {
                        storeui = UIManager.CreateUI(UIType.UI_GlodCoinStore);
                    }
                    StorePanelManager diamondStoreControl = storeui.obj.GetComponent<StorePanelManager>();
                    diamondStoreControl.SetFromType(fromType , mParam);
                }
            }
            else if (clickType == TpisClickType.LEFT_BUTTON)
            {
                // The left button only closes the prompt.
                UIManager.PopUI();
            }
        });
        string sure_message = Singleton<LanguageManager>.Instance.getLanguageByTID("not_enough_button_buy");
        string cancel_message = Singleton<LanguageManager>.Instance.getLanguageByTID("button_cancel");
        // The cancel text is passed first and the buy text second, in line with the handler above,
        // where the left button closes and the right button buys.
        tips.SetDoubleButtonText(cancel_message, sure_message);
    }

    /// <summary>
    /// Opens a two-button prompt for having too few coins; the buy button creates a new store UI
    /// set to the gold coin tab without popping the prompt.
    /// </summary>
    public static void GoPurchaseCoinTips()
    {
        UIClass ui = UIManager.CreateUI(UIType.UI_CommonTips);
        CommonTips tips = ui.obj.GetComponent<CommonTips>();
        string message = Singleton<LanguageManager>.Instance.getLanguageByTID("coins_not_enough_desc");
        tips.SetTips(TipsType.DOUBLE_BUTTON, (String)message, (clickType) =>
        {
            if (clickType == TpisClickType.RIGHT_BUTTON)
            {
                Singleton<AudioManager>.Instance.playButton();
                UIClass storeui = UIManager.CreateUI(UIType.UI_DiamondStore);
                StorePanelManager diamondStoreControl = storeui.obj.GetComponent<StorePanelManager>();
                diamondStoreControl.SetStoreType(UIType.UI_GlodCoinStore);
            }
            else if (clickType == TpisClickType.LEFT_BUTTON)
            {
                UIManager.PopUI();
            }
        });
        string sure_message = Singleton<LanguageManager>.Instance.getLanguageByTID("not_enough_button_buy");
        string cancel_message = Singleton<LanguageManager>.Instance.getLanguageByTID("button_cancel");
        tips.SetDoubleButtonText(cancel_message, sure_message);
    }

    /// <summary>
    /// Reports the diamonds gained for a product, worked out against the balance before it is
    /// updated. Callers must therefore call this before writing the new count into DiamondNum.
    /// </summary>
    public static void reportDimondById(string productId , int diamondCount, bool isBuy){
		if (productId == null) {
			return ;
		}
		// While the first charge has not been used, 120 is taken off the new count; for example, a
		// count of 300 gives 180 before the current balance is subtracted.
		int dimondDifference = Singleton<UserDataManager>.Instance.HasFirstCharge ? diamondCount
				: diamondCount - 120;

        string gaEventType = string.Empty;
        if (isBuy) {
			// The free diamond product sends only an analytics event, with no diamond-gain report.
			if (productId == "free_diamond_2") {
				gaEventType = GAEventType.CLICK_FREE_DIAMOND_ICON;
			} 
	        else if (productId == "yiyuan_activity"){
				// The one-dollar product sends only a diamond-gain report; gaEventType stays
				// empty.
				InfocUtils.ReportDiamondGet (InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_ONE_DOLLAR, dimondDifference - Singleton<UserDataManager>.Instance.DiamondNum);
			}
	        else if(productId.Contains("_hero_")){
				//不作处理
			}
			else {
				gaEventType = GAEventType.BUY_DIAMOND;
				InfocUtils.ReportDiamondGet (InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_BUY, dimondDifference - Singleton<UserDataManager>.Instance.DiamondNum);
			}
        }
        else if (productId == "common_weekly_card") {
			gaEventType = GAEventType.GET_WEEKCARD_REWARD_NORMAL;
			InfocUtils.ReportDiamondGet (InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_WEEKCARD_REWARD_NORMAL, dimondDifference - Singleton<UserDataManager>.Instance.DiamondNum);
        }
        else if (productId == "senior_weekly_card") {
			gaEventType = GAEventType.GET_WEEKCARD_REWARD_HIGH;
			InfocUtils.ReportDiamondGet (InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_WEEKCARD_REWARD_HIGH, dimondDifference - Singleton<UserDataManager>.Instance.DiamondNum);
        }
        // The event is sent for every non-null productId, even when gaEventType is still empty.
        UmengUtils.m_builder.SendMessageByID(gaEventType, productId);
	}
}

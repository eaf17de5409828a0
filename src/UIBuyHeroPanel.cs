/*
 * Shows a limited-time hero shop. On Start it collects store items whose isShow is 3, attaches
 * card components to item_1 through item_4 and binds the first four items to them. It then starts
 * a countdown to the activity end time that updates every second, and requests store prices.
 * Prices and purchase results come back through SetPriceData and OnPurchaseSuccess, which match
 * cards by product id. A purchase shows that card's hero_ani object for one second.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIBuyHeroPanel : MonoBehaviour {

    private UIButton Btn_Close;
    private UILabel Txt_Title;
    private UILabel Txt_TimeCountDown;

    /// <summary>
    /// Filtered in Start to items with isShow 3; itemDatas[i] is bound to items[i].
    /// </summary>
    public List<DiamondItemData> itemDatas;

    /// <summary>
    /// items and anims run in parallel: index i is item_(i+1) and hero_ani(i+1).
    /// </summary>
    private List<UIBuyHeroItem> items;
    private List<GameObject> anims;

    /// <summary>
    /// Last price map passed to SetPriceData, keyed by product id.
    /// </summary>
    private Dictionary<string, string> allPrices;

	// Use this for initialization
    void Start()
    {
        itemDatas = new List<DiamondItemData>();
        List<DiamondItemData> allItems = Singleton<StoreDataManager>.Instance.getDiamondDataList();

        //夏日活动
        for (int i = 0; i < allItems.Count; i++)
        {
            if (allItems[i].isShow == 3)//3夏日活动
            {
                itemDatas.Add(allItems[i]);
            }
        }

        // Cards must exist before RefreshUI binds data, and RefreshUI needs itemDatas filled
        // first.
        InitUiCopment();
        RefreshUI();

        StartCoroutine(RefreshBuyHeroCountdown());
        // Prices are requested after the cards exist, so SetPriceData has cards to update.
        InitProductsPrice();
    }
    void Update()
    {
	}

    private void InitProductsPrice()
    {
        // With no network, or on GP without the Google Play store, it shows a tip and skips the
        // request, leaving prices from the item data.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0f, GameConfigs.height / 10f * 2f, 0f));
            return;
        }
        if (UmengUtils.m_channel == ChannelType.GP)
        {
            if (!Singleton<AndroidNativeUtils>.Instance.isExistGoogleMarket())
            {
                string content = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_no_googleplay");
                Singleton<TipsManager>.Instance.showTipOnce(content, new Vector3(0f, GameConfigs.height / 10f * 2f, 0f));
                return;
            }
        }

        UIManager.showLoading(true);
        // Tags the loading overlay with request type 901 before asking for products.
        UIManager.setLoadingResquestType("901");  //请求商品信息指令
        DeviceHelper.CMPRequestProducts();
    }

    private void InitUiCopment()
    {
        Txt_Title = transform.FindChild("scaleContainer/title").GetComponent<UILabel>();
        Txt_TimeCountDown = transform.FindChild("scaleContainer/label_time").GetComponent<UILabel>();

        items = new List<UIBuyHeroItem>();
        anims = new List<GameObject>();
        for (int i = 0; i < 4; i++ )
        {
            // AddComponent attaches a new UIBuyHeroItem to each slot at runtime.
            items.Add(transform.FindChild("scaleContainer/item_" + (i + 1)).gameObject.AddComponent<UIBuyHeroItem>());
            anims.Add(transform.FindChild("scaleContainer/hero_ani" + (i + 1)).gameObject);
        }
        
        Btn_Close = transform.FindChild("scaleContainer/Return").GetComponent<UIButton>();

        UIEventListener.Get(Btn_Close.gameObject).onClick += OnButtonClick;
    }

    private void RefreshUI()
    {
        Txt_Title.text = Singleton<LanguageManager>.Instance.getLanguageByTID("vacation_limit_tittle");
        Txt_TimeCountDown.text = string.Empty;

        for (int i = 0; i < items.Count; i++)
        {
            // Needs at least four filtered items, since itemDatas[i] is read for each of the four
            // cards.
            items[i].SetHeroData(itemDatas[i]);
        }
    }

    void OnButtonClick(GameObject btnObj)
    {
        if (btnObj == Btn_Close.gameObject)
        {
            UIManager.PopUI();
        }
        else
        {
            return;
        }
    }

    public void SetPriceData(Dictionary<string, string> priceInfo)
    {
        allPrices = priceInfo;
        for (int i = 0; i < items.Count; i++)
        {
            // A null map updates nothing, and ids missing from the map keep their current price.
            if(allPrices != null)
            {
                if (allPrices.ContainsKey(itemDatas[i].id))
                {
                    items[i].SetPrice(allPrices[itemDatas[i].id]);
                }
            }
        }
    }

    public void OnPurchaseSuccess(string productId)
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Stops at the first card with this product id; an unmatched id changes nothing.
            if (items[i].heroData.id == productId)
            {
                items[i].OnPurchaseSuccess(productId);
                anims[i].SetActive(true);
                StartCoroutine(HideAnimObj(anims[i]));
                break;
            }
        }
    }

    private IEnumerator RefreshBuyHeroCountdown() 
    {
        // The end time is parsed once; the label first updates after one second and keeps updating
        // until the coroutine stops.
        DateTime endTime = DateTime.Parse(Singleton<TempNetData>.Instance.summerActivity.summerHeroEndTime);
        while (true)
        {
            yield return new WaitForSeconds(1f);
            Txt_TimeCountDown.text = LoginPanelManager.GetDountDown(endTime);
        }
    }

    private IEnumerator HideAnimObj(GameObject aniObj)
    {
        yield return new WaitForSeconds(1f);
        aniObj.SetActive(false);
    }

    void OnDestroy()
    {
        // Stops the countdown and any pending animation hide.
        StopAllCoroutines();
    }
}

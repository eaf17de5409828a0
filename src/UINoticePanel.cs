/*
 * Builds an announcement panel from the notice JSON held by NativeDataManager. Start parses it,
 * sorts the tabs, drops tabs whose names are null or repeated, and creates one tab button per
 * remaining entry; 0.2 s later the first tab opens. Choosing a tab destroys the previous content
 * and instantiates a text, image or award prefab, chosen by tab type and looked up by the tab's
 * label text. NoticeReceiveReward posts a reward request, and ResponseReward plays coin or diamond
 * animations, adds the amounts to the user's totals and reports the result through the stored
 * handler. JumpToConcretePanel pops the current UI and opens a screen chosen by a string.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class UINoticePanel : MonoBehaviour
{
    public GameObject scaleContainer;

    public UIScrollView tabsScroll;
    public GameObject tabsGrid;

    public GameObject tabsPrefab;
    public GameObject textPrefab;
    public GameObject imgPrefab;
    public GameObject awardPrefab;
    public GameObject awardItemPrefab;
    public GameObject tImgPrefab;

    public UILabel noticeTitle;

    public GameObject goldNum;

    public GameObject diamondNum;

    public GameObject animPanel;

    public UILabel goldLabel;
    public UILabel diamondLabel;

    public GameObject coinAndDiamondObj;

    /// <summary>
    /// The button that receives the reward. ResponseReward passes it to PlayFlyAnim as the starting
    /// point, and StartRewardAddAnim disables and relabels it. PlayFlyAnim's own fromObj parameter
    /// hides this field inside that method.
    /// </summary>
    public GameObject fromObj;
    public int cOrD;

    public UILabel noNoticeLabel;
    public UILabel noNoticeBtnLabel;

    /// <summary>
    /// Both dictionaries are keyed by tabDocName, which is also written into each tab's
    /// Label_Confirm. InitNoticeTabContent reads that label back to find the data, so names must be
    /// unique, and Start enforces this.
    /// </summary>
    private Dictionary<string, int> tabsTypeDic = new Dictionary<string, int>();
    private Dictionary<string, SingleNoticePanelData> singleNoticeDic = new Dictionary<string, SingleNoticePanelData>();
    private List<SingleNoticePanelData> singleNoticeList;
    private List<GameObject> tabList = new List<GameObject>();
    private GameObject currentTab;
    private GameObject currentContent;

    private static Dictionary<string, int> kv;

    /// <summary>
    /// Receives an activity id and a received flag. ResponseReward passes true for codes 0 and 500
    /// and false for 502.
    /// </summary>
    public delegate void VerifyEventDelegate(int id, bool isReceive);
    public VerifyEventDelegate handler;

    void Start()
    {
        goldLabel.text = UserDataManager.Instance.CoinNum.ToString();
        diamondLabel.text = UserDataManager.Instance.DiamondNum.ToString();

        NoticePanelData noticeTabsData = JsonMapper.ToObject<NoticePanelData>(NativeDataManager.Instance.GetNoticeJsonData());

        singleNoticeList = noticeTabsData.data.tabs;
        // A missing tabs list shows the empty-state view, the parent of noNoticeLabel, and builds
        // nothing. An empty but non-null list passes this check, creates no tabs and never
        // schedules the first tab.
        if (singleNoticeList == null)
        {
            noNoticeLabel.transform.parent.gameObject.SetActive(true);
            noNoticeLabel.text = LanguageManager.Instance.getLanguageByTID("board_nomore_tips");
            noNoticeBtnLabel.text = LanguageManager.Instance.getLanguageByTID("home");
            Debugger.LogError("公告面板列表为空");
            return;
        }

        // Sort() with no comparer uses SingleNoticePanelData's own comparison. The resulting order
        // decides which tab comes first and is opened automatically.
        singleNoticeList.Sort();
        for (int i = 0; i < singleNoticeList.Count; i++)
        {
            SingleNoticePanelData noticeTabData = singleNoticeList[i];
            // Null and repeated names are both logged and skipped, so after sorting the first tab
            // with a given name wins.
            if (noticeTabData.tabDocName == null || tabsTypeDic.ContainsKey(noticeTabData.tabDocName))
            {
                if (noticeTabData.tabDocName == null)
                {
                    Debugger.LogError("页签名为空");
                    continue;
                }
                Debugger.LogError("重名页签");
                continue;
            }
            tabsTypeDic.Add(noticeTabData.tabDocName, noticeTabData.tabType);
            singleNoticeDic.Add(noticeTabData.tabDocName, noticeTabData);
            GameObject tabObj = NGUITools.AddChild(tabsGrid, tabsPrefab);
            tabList.Add(tabObj);
            tabObj.transform.Find("Label_Confirm").GetComponent<UILabel>().text = noticeTabData.tabDocName;
            // Assigned with "=", so each tab has exactly one click handler.
            UIEventListener.Get(tabObj).onClick = OnClickItem;
        }
        if (tabList.Count > 0)
        {
            // Invoke finds the method by its name string, so renaming OnClickItemStart would
            // silently stop the first tab from opening.
            Invoke("OnClickItemStart", 0.2f);
        }
    }

    public void InitNoticeTabContent(GameObject gameObj)
    {
        // The clicked tab is identified only by its label text, which must still equal the key
        // stored in tabsTypeDic.
        string tabName = gameObj.transform.Find("Label_Confirm").GetComponent<UILabel>().text;
        int tabType = tabsTypeDic[tabName];
        // Clicking the tab that is already selected returns without rebuilding. Otherwise the old
        // tab is deselected before the new one is selected.
        if (currentTab != null)
        {
            if (tabName == currentTab.transform.Find("Label_Confirm").GetComponent<UILabel>().text)
                return;
            else
                SetSelect(currentTab, false);
        }

        SetSelect(gameObj, true);

        if (currentContent != null)
        {
            // Only one content object exists at a time; the previous one is destroyed before the
            // new prefab is added.
            Destroy(currentContent);
        }

        // Type 1 builds text content, 2 builds image content, and 3 builds an award activity. Each
        // copies the tab id and subtitle from the tab's data.
        if (tabType == 1)
        {
            currentContent = NGUITools.AddChild(scaleContainer, textPrefab);
            UINoticeTextPanel tabContent = currentContent.GetComponent<UINoticeTextPanel>();
            tabContent.textContent = singleNoticeDic[tabName].announceContent;
            tabContent.panelId = singleNoticeDic[tabName].id;
            noticeTitle.text = singleNoticeDic[tabName].subDocName;
        }
        else if (tabType == 2)
        {
            currentContent = NGUITools.AddChild(scaleContainer, imgPrefab);
            UINoticeImgPanel tabContent = currentContent.GetComponent<UINoticeImgPanel>();
            tabContent.imgContent = singleNoticeDic[tabName].announceContent;
            tabContent.panelId = singleNoticeDic[tabName].id;
            noticeTitle.text = singleNoticeDic[tabName].subDocName;
        }
        else if (tabType == 3)
        {
            currentContent = NGUITools.AddChild(scaleContainer, awardPrefab);
            UINoticeActivePanel tabContent = currentContent.GetComponent<UINoticeActivePanel>();
            tabContent.panelId = singleNoticeDic[tabName].id;
            noticeTitle.text = singleNoticeDic[tabName].subDocName;
            AnnounceActiveBean actContent = singleNoticeDic[tabName].announceActive;
            tabContent.activeContent = actContent;
            string iconName = string.Empty;
            // Icon value 1 selects sprite "laba" and 2 selects "lihe"; any other value leaves the
            // sprite name empty.
            if (actContent.icon == 1)
                iconName = "laba";
            else if (actContent.icon == 2)
                iconName = "lihe";
            tabContent.icon.spriteName = iconName;
            // Names beyond the length of textList are ignored. Labels are only switched on here
            // because each tab change builds a fresh prefab.
            for (int j = 0; j < actContent.docNames.Count; j++)
            {
                if (j < tabContent.textList.Length)
                {
                    tabContent.textList[j].text = actContent.docNames[j];
                    tabContent.textList[j].gameObject.SetActive(true);
                }
            }

            // One award item per entry in announceActiveTypes. Each gets references to this panel,
            // its content panel and its data before Init runs, and is registered under its item
            // id.
            for (int k = 0; k < actContent.announceActiveTypes.Count; k++)
            {
                GameObject item = NGUITools.AddChild(tabContent.gridObj, awardItemPrefab);
                UINoticeAwardItem itemContent = item.GetComponent<UINoticeAwardItem>();
                itemContent.noticePanel = this;
                itemContent.noticeActivePanel = tabContent;
                itemContent.activeContent = actContent;
                itemContent.activeItemContent = actContent.announceActiveTypes[k];
                itemContent.panelId = singleNoticeDic[tabName].id;
                itemContent.Init();
                tabContent.awardItemList.Add(itemContent.activeItemContent.id, itemContent);
            }
        }
        // After being parented, the new content is moved 100 units to the right of the prefab's
        // local position.
        currentContent.transform.localPosition += Vector3.right * 100f;
    }

    public void OnClickItem(GameObject gameObj)
    {
        InitNoticeTabContent(gameObj);
    }

    public void OnClickItemStart()
    {
        GameObject gameObj = tabList[0];
        InitNoticeTabContent(gameObj);
    }


    private void SetSelect(GameObject gameObj, bool isSelect)
    {
        // The tab prefab must contain a child "sel1" and a child "Label_Confirm" that has a
        // TweenPosition and a UILabel.
        GameObject selObj = gameObj.transform.Find("sel1").gameObject;
        TweenPosition textTween = gameObj.transform.Find("Label_Confirm").GetComponent<TweenPosition>();
        UILabel tabLabel = gameObj.transform.Find("Label_Confirm").GetComponent<UILabel>();
        selObj.SetActive(isSelect);
        if (isSelect)
        {
            textTween.PlayForward();
            tabLabel.color = Color.white;
        }
        else
        {
            textTween.PlayReverse();
            // Unselected tabs show their label in grey, 0.7 on each channel.
            tabLabel.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
        // Set for both select and deselect. In InitNoticeTabContent the select call comes last, so
        // currentTab ends as the newly chosen tab.
        currentTab = gameObj;
    }

    public void OnClose()
    {
        Singleton<AudioManager>.Instance.playButton();
        UIManager.PopUI();
    }

    //hot fix 要求添加点击公告跳转英雄商店功能
    public static void JumpToConcretePanel(string type)
    {
        // Pops first, so the opened screen replaces this panel. A type not listed below only pops.
        UIManager.PopUI();

        switch (type)
        {
            // "Hero" and "PWhero" open the same hero selection UI.
            case "Hero":
                UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
                break;
            case "PWhero":
                UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
                break;
            case "5v5":
                // "5v5" goes through the existing start UI and does nothing if that UI is absent.
                GameObject startUI = UIManager.GetUI(UIType.UI_Start);
                if (startUI)
                {
                    startUI.GetComponent<LoginPanelManager>().OnTeam5V5Button();
                }
                break;
            case "Team":
                UIManager.CreateUI(UIType.UI_CreateTeam);
                break;
            case "FirstCharge":
                UIManager.CreateUI(UIType.UI_FirstCharge);
                break;
            case "Gold":
                // "Gold" and "Diamond_1" set isChangePanel on the store's StorePanelManager;
                // "Diamond_2" opens the diamond store without setting it.
                UIClass goldStore = UIManager.CreateUI(UIType.UI_GlodCoinStore);
                goldStore.obj.GetComponent<StorePanelManager>().isChangePanel = true;
                break;
            case "Diamond_1":
                UIClass diamondStore = UIManager.CreateUI(UIType.UI_DiamondStore);
                diamondStore.obj.GetComponent<StorePanelManager>().isChangePanel = true;
                break;
            case "Diamond_2":
                UIManager.CreateUI(UIType.UI_DiamondStore);
                break;
            case "SummerHero":
                UIManager.CreateUI(UIType.UI_BuyHeroPanel);
                break;
        }
    }

    /// <summary>
    /// Plays the count-up for one currency. It then adds the amount to the stored total, updates
    /// the label, shows the "+N" popup, disables and relabels the reward button, and hides the coin
    /// and diamond container two seconds later. A reward with both currencies runs two of these at
    /// the same time.
    /// </summary>
    private IEnumerator StartRewardAddAnim(int addNum, int cOrD)
    {
        if (cOrD == 1)
        {
            yield return StartCoroutine(PlayAutoNum(addNum, cOrD));
            // The stored total changes only after the count-up, because PlayAutoNum counts from
            // the stored value. This line also sets the final exact text, whatever the count-up
            // reached.
            UserDataManager.Instance.CoinNum += addNum;
            goldLabel.text = UserDataManager.Instance.CoinNum.ToString();
            PlayAddNumAnimation(addNum, cOrD);
        }
        else if (cOrD == 2)
        {
            yield return StartCoroutine(PlayAutoNum(addNum, cOrD));
            UserDataManager.Instance.DiamondNum += addNum;
            diamondLabel.text = UserDataManager.Instance.DiamondNum.ToString();
            PlayAddNumAnimation(addNum, cOrD);
        }
        fromObj.transform.GetComponent<UIButton>().isEnabled = false;
        fromObj.transform.Find("label").GetComponent<UILabel>().text = LanguageManager.Instance.getLanguageByTID("card_reward_collected");

        yield return new WaitForSeconds(2f);
        coinAndDiamondObj.SetActive(false);
    }

    /// <summary>
    /// Spawns the gold or diamond animation prefab from Resources at fromObj's position and tweens
    /// its children toward the counter sprite. Any cOrD other than 1 takes the diamond path.
    /// Amounts of 7 or more use every child; smaller amounts use one child per unit, for example 3
    /// coins activate children 0 to 2.
    /// </summary>
    public void PlayFlyAnim(GameObject fromObj, int addCount, int cOrD)
    {
        Transform toObj;
        string pstr;
        if (cOrD == 1)
        {
            pstr = "prefab/Animator/gold_ani";
            toObj = goldNum.transform.FindChild("gold_sprite");
        }
        else
        {
            pstr = "prefab/Animator/diamond_ani";
            toObj = diamondNum.transform.FindChild("diamond_sprite");
        }

        GameObject innerAnimPanel = NGUITools.AddChild(animPanel, Resources.Load(pstr) as GameObject);
        innerAnimPanel.transform.position = fromObj.transform.position;

        int count;
        if (addCount >= 7)
        {
            count = innerAnimPanel.transform.childCount;
        }
        else
        {
            count = addCount;
        }
        
        GameObject cObj = null;
        for (int i = 0; i < count; i++)
        {
            cObj = innerAnimPanel.transform.GetChild(i).gameObject;
            TweenTransform fromTweenT = cObj.GetComponent<TweenTransform>();
            TweenAlpha fromTweenA = cObj.GetComponent<TweenAlpha>();
            fromTweenT.to = toObj;
            cObj.SetActive(true);
            if (fromTweenA)
            {
                fromTweenA.ResetToBeginning();
                fromTweenA.PlayForward();
            }
        }

        // The spawned animation is destroyed after 2 s, whatever the tween lengths.
        DestroyObject(innerAnimPanel, 2f);
    }

    /// <summary>
    /// Shows the "gold" or "diamond" child with the added amount in its Number label, then replays
    /// its position and alpha tweens. The finish callback on the position tween hides it again.
    /// </summary>
    private void PlayAddNumAnimation(int addNum, int cOrD)
    {
        GameObject targetObj = null;
        if (cOrD == 1)
        {
            targetObj = goldNum.transform.FindChild("gold").gameObject;
        }
        else if (cOrD == 2)
        {
            targetObj = diamondNum.transform.FindChild("diamond").gameObject;
        }

        if (targetObj != null)
        {
            UILabel num = targetObj.transform.FindChild("Number").GetComponent<UILabel>();
            num.text = addNum.ToString();
            targetObj.gameObject.SetActive(true);
            TweenPosition fromTweenP = targetObj.GetComponent<TweenPosition>();
            TweenAlpha fromTweenA = targetObj.GetComponent<TweenAlpha>();
            if (fromTweenP)
            {
                fromTweenP.ResetToBeginning();
                fromTweenP.PlayForward();
                EventDelegate.Callback bk = delegate
                {
                    targetObj.gameObject.SetActive(false);
                };
                EventDelegate.Add(fromTweenP.onFinished, bk);
            }
            if (fromTweenA)
            {
                fromTweenA.ResetToBeginning();
                fromTweenA.PlayForward();
            }
        }
    }

    /// <summary>
    /// Counts the counter label up from the stored total over about 1.5 s. The number of steps is
    /// estimated from the current frame time. For example, with deltaTime 0.02 there are 75 steps,
    /// and adding 200 gives 2 per step plus the remainder 50 at step 74, for 200 in all. Adding 30
    /// to 75 steps gives 30 steps of 1.
    /// </summary>
    private IEnumerator PlayAutoNum(int addCount, int cOrD)
    {
        UILabel autoLabel = null;
        int currentNum = 0;
        if (cOrD == 1)
        {
            currentNum = UserDataManager.Instance.CoinNum;
            autoLabel = goldNum.transform.FindChild("gold_label").GetComponent<UILabel>();
        }
        else if (cOrD == 2)
        {
            currentNum = UserDataManager.Instance.DiamondNum;
            autoLabel = diamondNum.transform.FindChild("diamond_label").GetComponent<UILabel>();
        }

        if (autoLabel == null)
            yield return 0;

        int tempNum = 0;
        float timer = 1.5f;
        // The step count comes from a single frame's deltaTime. If later frames are slower, the
        // timer can reach zero before all steps finish, and then StartRewardAddAnim's final label
        // write sets the exact value.
        int runCounts = (int)(timer / Time.deltaTime);
        int runAdd;
        if (addCount <= runCounts)
        {
            runAdd = 1;
            runCounts = addCount;
        }
        else
        {
            runAdd = addCount / runCounts;
        }

        while (timer >= 0 && tempNum < runCounts)
        {
            yield return 0;
            tempNum++;
            currentNum += runAdd;
            autoLabel.text = currentNum.ToString();
            // The remainder of the integer division is added once, one step before the last, so
            // the steps sum to addCount.
            int yu = addCount % runCounts;
            if (yu > 0 && tempNum == (runCounts - 1))
            {
                Debugger.Log("yu add : " + yu);
                currentNum += yu;
                autoLabel.text = currentNum.ToString();
            }
            timer -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Shows the loading indicator and replaces the stored handler, which becomes null when none is
    /// passed. It then sends a reward request with user, device, version and tab fields.
    /// ResponseReward is the callback and hides the loading indicator.
    /// </summary>
    public void NoticeReceiveReward(int actBussId, string labelType, int bussId, int type, int panelId, VerifyEventDelegate handler = null)
    {
        UIManager.showLoading(true);
        this.handler = handler;
        JsonObject jsonData = new JsonObject();
        jsonData.encode("actBussId", actBussId);
        jsonData.encode("userId", UserDataManager.Instance.UserId);
        jsonData.encode("labelType", labelType);
        jsonData.encode("bussId", bussId);
        jsonData.encode("clientVersion", Application.version);
        jsonData.encode("deviceId", DeviceHelper.getDeviceId());
        jsonData.encode("type", type);
        jsonData.encode("tabId", panelId);
        string requestHead = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_NewNoticeReward, jsonData, string.Empty, ResponseReward);
        Debug.Log("devlog receivereward url:" + requestHead);
    }

    /// <summary>
    /// Hides loading first, then branches on the response code. Code 0 plays animations for each
    /// nonzero coin or diamond amount and reports actBussId as received. Code 501 shows an expired
    /// tip. Codes 500 and 502 report the id in message as received or not received. Other codes,
    /// and failed requests, change nothing except a log line on failure.
    /// </summary>
    private void ResponseReward(NetData netData)
    {
        UIManager.showLoading(false);
        NoticePanelReceiveData noticePanelData = JsonMapper.ToObject<NoticePanelReceiveData>(netData._data);
        Debug.Log(netData._data);
        if (netData._isSuccess)
        {
            if (noticePanelData.code == 0)
            {
                if(noticePanelData == null)
                {
                    Debug.LogError("领取奖励数据为空");
                    return;
                }

                // The container must be active before the fly and count animations run inside it.
                coinAndDiamondObj.SetActive(true);

                if (noticePanelData.data.coin != 0)
                {
                    PlayFlyAnim(fromObj, noticePanelData.data.coin, 1);
                    StartCoroutine(StartRewardAddAnim(noticePanelData.data.coin, 1));
                }

                if (noticePanelData.data.diamond != 0)
                {
                    PlayFlyAnim(fromObj, noticePanelData.data.diamond, 2);
                    StartCoroutine(StartRewardAddAnim(noticePanelData.data.diamond, 2));
                }

                if (handler != null)
                {
                    handler(noticePanelData.data.actBussId, true);
                }
            } else if (noticePanelData.code == 501)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("board_expired_tips"), new Vector3(0, Screen.height / 10f * 2f, 0), false);
                return;
            } else if (noticePanelData.code == 500)
            {
                if (handler != null)
                {
                    // message must hold an integer id, because int.Parse throws on anything else.
                    handler(int.Parse(noticePanelData.message), true);
                }
                return;
            } else if (noticePanelData.code == 502)
            {
                if (handler != null)
                {
                    handler(int.Parse(noticePanelData.message), false);
                }
                return;
            }
        }
        else
        {
            Debug.Log("devlog Notice.isSuccess = false");
        }
    }
}

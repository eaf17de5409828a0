/*
 * Drives an in-game debug panel: a toggle button opens a paged list of test categories, and
 * choosing one relabels four shared buttons (fun1–fun4) whose clicks run that category's actions.
 * functionTypeIndex is the shared state: refreshAllBtn uses it to set labels and visibility, and
 * funLogic uses it to route each click, with the button position 0–3, to a per-category handler.
 * Categories cover protocol statistics, test user ids, a skill timer, purchase reports, ads, event
 * reporting, HTTP and JSON checks, battle network values, protocol 63 switches and clearing cached
 * config. Start must run first, since it looks up every child object the handlers use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
public class gzNode : MonoBehaviour
{
    public bool isShow = false;
    /// <summary>
    /// 测试广告是否可以加载
    /// </summary>
    public const bool testAD = true;

    /// <summary>
    /// Numbers matching positions in funTypeName and the cases in refreshAllBtn and funLogic; those
    /// switches use the literal values rather than these names.
    /// </summary>
    public const int FTI_NULL = 0;
    public const int FTI_PROTOCOL = 1;
    public const int FTI_USER_ID = 2;
    public const int FTI_TEST_JIGUANGQIANG = 3;
    public const int FTI_TALKINGDATA_TEST = 4;
    public const int FTI_AD_TEST = 5;
    public const int FTI_AD_MESSAGE = 6;
    public const int FTI_TEST_INFOC = 7;
    public const int FTI_TEST_HTTP = 8;
    public const int FTI_TEST_5V5 = 9;
    public const int FTI_BATTLE_LOGIC = 10;
    public const int FIT_PROTOCOL_63 = 11;
    public const int FIT_CLEAR_CONFIG_BUFFER = 12;

    //测试按钮
    public int loopTime = 10;
    /// <summary>
    /// Alpha applied to the message background when alphaLogic dims it from fully opaque.
    /// </summary>
    public float alphaValue = 0.7f;
    public GameObject testButton;
    /// <summary>
    /// Label inside the bg object; refreshMessage fills it with ProtocolDataManage's report.
    /// </summary>
    public UILabel lbl;
    public GameObject lblBg;
    public GameObject groupOb;
    /// <summary>
    /// Gate for the repeating refresh: loopUpdateLogic returns at once until this is set.
    /// </summary>
    public bool isLoopLogic = false;
    public float time = 0;


    private GameObject alphaObj;

    /*
     * 0 功能
     * 1 协议
     * 2 帐号
     * 3 技能
     * 4 TD
     * 5 广告
     * 6 测广告
     * 7. 测infoc
     * 8. cdn
     * 9. 5v5
     * 10. battle
     * 11. protocol63
     * 12. 清缓存
     */
    private string[] funTypeName = new string[]
    {"功能","协议","帐号","技能","TD","广告","测广告","测infoc","cdn","5v5","battle","协议63","清缓存"};
    /// <summary>
    /// The four shared action buttons; each category's init method relabels or hides them.
    /// </summary>
    private GameObject fun1;
    private GameObject fun2;
    private GameObject fun3;
    private GameObject fun4;
    /// <summary>
    /// Selected category, an index into funTypeName; 0 is the idle state in which the button group
    /// and page panel are hidden.
    /// </summary>
    private int functionTypeIndex = 0;
    public UILabel funTypeLbl;
    /// <summary>
    /// Prefab instantiated by the protocol category's fourth button.
    /// </summary>
    public GameObject reporter;//测试窗

    /// <summary>
    /// The nine page buttons fun1–fun9: slots 1–6 pick categories, 7 is previous page, 8 closes and
    /// 9 is next page.
    /// </summary>
    public List<GameObject> funPageList = new List<GameObject>();
    /// <summary>
    /// Categories per page; with 13 names getMaxPage gives 3 pages.
    /// </summary>
    private int onePageCount = 6;
    public int curPageIndex = 0;
    public bool showFun = false;
    public GameObject funPagePanel;
    #region 测试TalkingData
    /// <summary>
    /// Next order number for the purchase tests, incremented after each request; successOrderIndex
    /// is only displayed.
    /// </summary>
    public int orderIndex = 1;
    public int successOrderIndex = 1;
    #endregion

    // Use this for initialization
    void Start()
    {
        // The channel list is requested before any UI lookup; the child lookups below use fixed
        // paths, and a missing child makes the .gameObject access throw, leaving the panel
        // unwired.
        Singleton<GzChannelCdnSupportManager>.Instance.getChannelList();
        testButton = transform.Find("testLogin").gameObject;
        lblBg = transform.Find("bg").gameObject;
        lbl = lblBg.transform.Find("Label").GetComponent<UILabel>();
        UIEventListener.Get(testButton.gameObject).onClick = testButtonLogic;

        groupOb = transform.Find("buttongroup").gameObject;
        fun1 = groupOb.transform.Find("fun1").gameObject;
        fun2 = groupOb.transform.Find("fun2").gameObject;
        // First call after loopTime seconds, then every loopTime seconds (10 by default);
        // loopUpdateLogic checks isLoopLogic itself.
        InvokeRepeating("loopUpdateLogic", loopTime, loopTime);
        fun3 = groupOb.transform.Find("fun3").gameObject;
        fun4 = groupOb.transform.Find("fun4").gameObject;

        UIEventListener.Get(fun1).onClick = fun1Click;
        UIEventListener.Get(fun2).onClick = fun2Click;
        UIEventListener.Get(fun3).onClick = fun3Click;
        UIEventListener.Get(fun4).onClick = fun4Click;

        initFunPage();

    }

    public void initFunPage()
    {


        funPagePanel = transform.Find("testLogin/functionList").gameObject;

        funPageList.Clear();
        // Expects children fun1 to fun9 under functionList; their order in funPageList is what
        // refreshPageInfo indexes by.
        for (int i = 1; i <= 9; i++)
        {
            GameObject onePage = transform.Find("testLogin/functionList/fun" + i).gameObject;
            funPageList.Add(onePage);
            UIEventListener.Get(onePage).onClick = funPageFun;
        }
    }

    public void funPageFun(GameObject go)
    {
        // Takes the last character of the object name as the button number, so only single-digit
        // names such as fun1–fun9 parse.
        int funIndex = int.Parse(go.name.Substring(go.name.Length - 1, 1));
        Debug.Log("点击的是" + funIndex);
        switch (funIndex)
        {
            //前一页
            case 7:
                {
                    curPageIndex--;
                    // Clamps at the first page before relabelling.
                    if (curPageIndex <= 0)
                    {
                        curPageIndex = 0;
                    }
                    refreshPageInfo();
                }
                break;
            case 8:
                {
                    // Closing resets to category 0, which hides the group and page panel through
                    // refreshFunButtonLogic.
                    showFun = false;
                    functionTypeIndex = 0;
                    refreshFunButtonLogic();
                }
                break;
            case 9:
                {
                    curPageIndex++;
                    // Clamps to the last page, getMaxPage() - 1.
                    if (curPageIndex >= getMaxPage())
                    {
                        curPageIndex = getMaxPage() - 1;
                    }
                    refreshPageInfo();
                }
                break;
            default:
                {
                    // Maps a slot on the current page to a category, e.g. page 1, slot 3 gives 6 *
                    // 1 + 3 = 9 (5v5); slots past the 13 names are ignored. Slots start at 1, so
                    // category 0 is reached only through the close button.
                    int funIndexLogic = onePageCount * curPageIndex + funIndex;
                    if (funIndexLogic >= funTypeName.Length)
                    {
                        break;
                    }
                    functionTypeIndex = funIndexLogic;
                    refreshFunButtonLogic();
                }
                break;
        }
    }

    /// <summary>
    /// 得到最大页数
    /// </summary>
    public int getMaxPage()
    {
        int result = 1;
        // Ceiling division: 13 names at 6 per page give remainder 1, (13 - 1) / 6 = 2, plus 1 for
        // the partial page = 3.
        int yushu = funTypeName.Length% onePageCount;
        result = (funTypeName.Length - yushu)/onePageCount;
        if (yushu > 0)
        {
            result++;
        }
        return result;
    }

    /// <summary>
    /// 刷新页面的信息
    /// 目前设计的是第8个为取消的按钮、第9个为下一页，第7个为上一页
    /// </summary>
    public void refreshPageInfo()
    {
        // Labels start one past the page base, matching funPageFun's mapping; e.g. page 1 fills
        // slots 1–6 with names 7–12, and slots beyond the list are blanked.
        int startIndex = curPageIndex * onePageCount + 1;
        int maxIndex = startIndex + onePageCount;
        for (int i = startIndex; i < maxIndex; i++)
        {
            if (i >= funTypeName.Length)
            {
                funPageList[i - startIndex].transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                funPageList[i - startIndex].transform.Find("Label").GetComponent<UILabel>().text = funTypeName[i];
            }
        }
    }

    /// <summary>
    /// 刷新所有的按钮
    /// </summary>
    public void refreshAllBtn()
    {
        // All four are shown first because the category methods only hide what they do not use,
        // and setButtonLbl also activates its button.
        fun1.SetActive(true);
        fun2.SetActive(true);
        fun3.SetActive(true);
        fun4.SetActive(true);

        // Category 0 matches no case, so the four buttons stay active with their previous labels.
        switch (functionTypeIndex)
        {
            case 1:
                {
                    initButtonClickOfProtocol();
                }
                break;
            case 2:
                {
                    initButtonClickOfNewUser();
                }
                break;
            case 3:
                {
                    initButtonClickOfTestSkill();
                }
                break;
            case 4:
                {
                    initButtonClickOfTalkingData();
                }
                break;
            case 5:
                {
                    initButtonClickOfAD();
                }
                break;
            case 6:
                {
                    initButtonClickOfADMessage();
                }
                break;
            case 7:
                {
                    initButtonClickOfInfoc();
                }
                break;
            case 8:
                {
                    initButtonClickOfHttp();
                }
                break;
            case 9:
                {
                    initButtonClickOf5V5();
                }
                break;
            case 10:
                {
                    initBattleNetLogic();
                }
                break;
            case 11:
                {
                    initButtonClickOfProtocol63();
                }
                break;
            case 12:
                {
                    initButtonClearConfigBuffer();
                }
                break;
        }
        // funTypeLbl is not looked up in Start, so this relies on the field being assigned on the
        // component.
        funTypeLbl.text = funTypeName[functionTypeIndex];
    }

    public void initButtonClearConfigBuffer()
    {
        // Only two actions exist here, so fun3 and fun4 are hidden after the labels are set.
        setButtonLbl(fun1, "配置");
        setButtonLbl(fun2, "皮肤");
        fun3.SetActive(false);
        fun4.SetActive(false);
    }

    public void initButtonClickOfProtocol63()
    {
        // The label reflects the current send flag; funLogicOfProtocol63 calls this again after
        // each click so the label follows a toggle.
        if (GzOptimization.IsSendProtocol63())
        {
            setButtonLbl(fun1, "发63");
        }
        else
        {
            setButtonLbl(fun1, "不发63");
        }
        setButtonLbl(fun2, "主动63");
        setButtonLbl(fun3, "主动40");
        setButtonLbl(fun4, "信息");
    }

    /// <summary>
    /// battle网络层数字值
    /// </summary>
    public void initBattleNetLogic()
    {
        setButtonLbl(fun1, "减");
        setButtonLbl(fun2, "加");
        // Shows the current MAX_BREAK_NUM; funLogicOfBattleLogic re-runs this after each change.
        setButtonLbl(fun3, GzNetLogic.Instance().MAX_BREAK_NUM.ToString());
        setButtonLbl(fun4, "信息");
    }

    /// <summary>
    /// 上传确修接口
    /// </summary>
    public void initButtonClickOf5V5()
    {
        // Only the send button is used; the others stay hidden until another category's
        // refreshAllBtn shows them again.
        setButtonLbl(fun1, "发送 ");
        fun2.SetActive(false);
        fun3.SetActive(false);
        fun4.SetActive(false);
    }

    public void initButtonClickOfHttp()
    {
        setButtonLbl(fun1, "访问1 ");
        setButtonLbl(fun2, "读json ");
        setButtonLbl(fun3, "写json ");
        setButtonLbl(fun4, "写cdn ");
    }

    public void initButtonClickOfInfoc()
    {
        setButtonLbl(fun1, "产生事件");
        fun2.SetActive(false);
        fun3.SetActive(false);
        fun4.SetActive(false);
    }

    public void initButtonClickOfADMessage()
    {
        setButtonLbl(fun1, "信息");
        setButtonLbl(fun2, "是否可播");
        setButtonLbl(fun3, "java信息");
        fun4.SetActive(false);
    }

    public void initButtonClickOfProtocol()
    {
        setButtonLbl(fun1, "开始");
        setButtonLbl(fun2, "停止");
        setButtonLbl(fun3, "透明");
        setButtonLbl(fun4, "reporter");
    }

    public void initButtonClickOfNewUser()
    {
        setButtonLbl(fun1, "加1");
        setButtonLbl(fun2, "减1");
        // Shows the current test user id; the +1 and -1 handlers update this label directly.
        setButtonLbl(fun3, GzCreateTestUser.getTestUserIDOfString());
        fun4.SetActive(false);
    }

    public void initButtonClickOfTestSkill()
    {
        setButtonLbl(fun1, "加5");
        setButtonLbl(fun2, "减5");
        setButtonLbl(fun3, ArrowController.TEST_JI_GUANG_QIANG_TIME.ToString());
        fun4.SetActive(false);
    }

    public void initButtonClickOfTalkingData()
    {
        setButtonLbl(fun1, "定单");
        setButtonLbl(fun2, "购买");
        setButtonLbl(fun3, orderIndex + ":" + successOrderIndex);
        // Label set, then hidden; funLogicOfTalkingData calls setButtonLbl on fun3, which shows it
        // again after the first order or purchase click.
        fun3.SetActive(false);
        fun4.SetActive(false);
    }

    public void initButtonClickOfAD()
    {
        setButtonLbl(fun1, "获取");
        setButtonLbl(fun2, "插屏");
        setButtonLbl(fun3, "显示");
        setButtonLbl(fun4, "隐藏");
    }

    public void setButtonLbl(GameObject go, string txt)
    {
        // Also activates the button, so a caller that wants it hidden must call SetActive(false)
        // after this.
        go.transform.Find("Label").GetComponent<UILabel>().text = txt;
        go.SetActive(true);
    }


    void Update()
    {
    }


    /// <summary>
    /// 刷新测试信息
    /// </summary>
    public void refreshMessage()
    {
        lbl.text = ProtocolDataManage.printMessage();

    }



    public void testButtonLogic(GameObject go)
    {
        // Toggles the button group and page panel together, then relabels pages and buttons for
        // the current category.
        showFun = !showFun;

        groupOb.SetActive(showFun);
        funPagePanel.SetActive(showFun);

        //刷新文字
        refreshPageInfo();
        //刷新显示状态
        refreshAllBtn();
    }

    public void refreshFunButtonLogic()
    {
        // The message background is shown only for the protocol category (1); category 0 hides the
        // group and the page panel.
        lblBg.SetActive(functionTypeIndex == 1);
        groupOb.SetActive(!(functionTypeIndex == 0));
        funPagePanel.SetActive(!(functionTypeIndex == 0));

        //刷新文字
        refreshPageInfo();
        //刷新显示状态
        refreshAllBtn();
        Debug.LogError("逻辑完成");
    }

    /// <summary>
    /// 测试网络
    /// </summary>
    /// <param name="go"></param>
    public void testLoginLogic(GameObject go)
    {
        Debug.LogError("点击了testlogin");
        // Random.Range with ints excludes the upper bound, so names run from testgz_1 to
        // testgz_9999.
        string loginName = "testgz_" + UnityEngine.Random.Range(1, 10000).ToString();
        // Requires an active object named LoginPanel(Clone) with a LoginPanelManager; otherwise
        // this throws.
        GameObject.Find("LoginPanel(Clone)").GetComponent<LoginPanelManager>().inputLabel.text = loginName;
        Singleton<UserDataManager>.Instance.NickName = loginName;
        JsonObject request = new JsonObject();
        request.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        string deviceID = DeviceHelper.getDeviceId();

        request.encode("hardid", deviceID);
        request.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
        request.encode("nickName", loginName);

        request.encode("我给你发了个不认识的", "我看我会不会收到");



        string sendReqkey = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER, request, string.Empty,
            new NetManager.EventHandler((NetData netData) =>
            {
                // The reply is recorded with ProtocolDataManage under netData._key before success
                // is checked, so receipts are counted even for failed requests.
                ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_REGISTER, netData._key);

                Debug.LogError("不是特别重要的随机名字");
                if (!netData._isSuccess)
                {
                    Debug.LogError("协议错误");
                    return;
                }
                JsonData jsonInfo = JsonMapper.ToObject(netData._data);
                // The reply is parsed with LitJson, and its top-level keys are logged only when it
                // contains a data field.
                if (jsonInfo != null && ((IDictionary)jsonInfo).Contains("data"))
                {
                    Debug.LogError(jsonInfo.ToString());
                    foreach (string key in jsonInfo.Keys)
                    {
                        Debug.LogError(key + " : " + jsonInfo[key]);
                    }
                    Debug.LogError("输出完成");
                    return;
                }
            }));
    }

    /// <summary>
    /// Plays the login video ad only when AdsManager reports it can be shown, and logs whether the
    /// show call returned true.
    /// </summary>
    private void startLoopLogic()
    {
        if (Singleton<AdsManager>.Instance.loginVideoIsCanShow())
        {
            Debug.LogError("可以播放主屏广告");
            bool isTrue = Singleton<AdsManager>.Instance.showLoginVideo(true);
            if (isTrue)
            {
                Debug.Log("返回为真");
            }
            else
            {
                Debug.Log("返回为假");
            }
        }
        else
        {
            Debug.LogError("不可播主屏广告");
        }
    }

    /// <summary>
    /// Shows the interstitial through GzAdManager and logs the result.
    /// </summary>
    private void stopLoopLogic()
    {
        Debug.LogError("播 放 插屏");
        bool isOk = GzAdManager.showInnerVideo();
        Debug.LogError("是否成功 " + isOk);
    }



    /// <summary>
    /// 循环逻辑
    /// </summary>
    private void loopUpdateLogic()
    {
        // Runs on the InvokeRepeating timer set in Start; it refreshes only when isLoopLogic is
        // set and the button group is visible.
        if (!this.isLoopLogic)
        {
            return;
        }
        if (groupOb.activeSelf)
        {
            print("更新");
            refreshMessage();
        }
    }

    private void alphaLogic()
    {
        // Toggles between opaque and alphaValue; the exact comparison with 1 means any other
        // alpha, alphaValue included, switches back to opaque.
        if (lblBg.GetComponent<UISprite>().color.a == 1)
        {
            lblBg.GetComponent<UISprite>().color = new Color(0, 0, 0, alphaValue);
        }
        else
        {
            lblBg.GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
        }
    }

    /// <summary>
    /// Advances the test user id and shows the new value on fun3.
    /// </summary>
    void createNewUserLogic()
    {
        GzCreateTestUser.setTestUserIDNext();
        setButtonLbl(fun3, GzCreateTestUser.getTestUserIDOfString());
    }

    /// <summary>
    /// Steps the test user id back and refreshes fun3 the same way.
    /// </summary>
    void backUserLogic()
    {
        GzCreateTestUser.SetTestUserIDFront();
        setButtonLbl(fun3, GzCreateTestUser.getTestUserIDOfString());
    }


    #region 按钮逻辑
    /// <summary>
    /// Each of the four shared buttons passes its position 0–3 to funLogic.
    /// </summary>
    public void fun1Click(GameObject go)
    {
        funLogic(0);
    }
    public void fun2Click(GameObject go)
    {
        funLogic(1);
    }
    public void fun3Click(GameObject go)
    {
        funLogic(2);
    }
    public void fun4Click(GameObject go)
    {
        funLogic(3);
    }
    #endregion

    public void funLogic(int funIndex)
    {
        // Routes by the selected category; category 0 has no case, so clicks do nothing there.
        switch (functionTypeIndex)
        {
            //协议
            case 1:
                {
                    funLogicOfProtocol(funIndex);
                }
                break;
            case 2:
                {
                    funLogicOfUserID(funIndex);
                }
                break;
            case 3:
                {
                    funLogicOfJiGuangQiang(funIndex);
                }
                break;
            case 4:
                {
                    funLogicOfTalkingData(funIndex);
                }
                break;
            case 5:
                {
                    funLogicOfADTest(funIndex);
                }
                break;
            case 6:
                {
                    funLogicOfADMessage(funIndex);
                }
                break;
            case 7:
                {
                    funLogicOfInfoc(funIndex);
                }
                break;
            case 8:
                {
                    funLogicOfHttp(funIndex);
                }
                break;
            case 9:
                {
                    funLogicOf5V5(funIndex);
                }
                break;
            case 10:
                {
                    funLogicOfBattleLogic(funIndex);
                }
                break;
            case 11:
                {
                    funLogicOfProtocol63(funIndex);
                }
                break;
            case 12:
                {
                    funLogicOfClearConfigBuffer(funIndex);
                }
                break;
        }
    }

    /// <summary>
    /// Button 0 clears cached game config and button 1 cached skins; the other buttons are hidden
    /// for this category.
    /// </summary>
    public void funLogicOfClearConfigBuffer(int funIndex)
    {
        switch (funIndex)
        {
            //配置
            case 0:
                {
                    AlriDor_ClearAllData.ClearGameConfig();
                }
                break;
            //皮肤
            case 1:
                {
                    AlriDor_ClearAllData.clearSkin();
                }
                break;
        }
    }

    public void funLogicOfProtocol63(int funIndex)
    {
        switch (funIndex)
        {
            //发63
            case 0:
                {
                    // Flips the send-protocol-63 setting; the label refresh at the end shows the
                    // new state.
                    if (GzOptimization.IsSendProtocol63())
                    {
                        GzOptimization.SetSendProtocol63(false);
                    }
                    else
                    {
                        GzOptimization.SetSendProtocol63(true);
                    }
                }
                break;
            // Button 1 (主动63) calls loadConfig and button 2 (主动40) syncUserData; button 3 has an
            // empty case.
            case 1:
                {
                    Singleton<UserDataManager>.Instance.loadConfig();
                }
                break;
            case 2:
                {
                    Singleton<UserDataManager>.Instance.syncUserData();
                }
                break;
            case 3:
                {

                }
                break;
        }
        initButtonClickOfProtocol63();
    }

    public void funLogicOfProtocol(int funIndex)
    {
        switch (funIndex)
        {
            case 0:
                {
                    startLoopLogic();
                }
                break;
            case 1:
                {
                    stopLoopLogic();
                }
                break;
            case 2:
                {
                    alphaLogic();
                }
                break;
            //测试窗
            case 3:
                // Instantiates the reporter prefab only when no object named Reporter is found.
                GameObject o = GameObject.Find("Reporter");
                if (o == null)
                {
                    Instantiate(reporter);
                }
                break;
        }
    }

    public void funLogicOfUserID(int funIndex)
    {
        switch (funIndex)
        {
            //加1
            case 0:
                {
                    createNewUserLogic();
                }
                break;
            //减1
            case 1:
                {
                    backUserLogic();
                }
                break;
        }
    }

    public void funLogicOfJiGuangQiang(int funIndex)
    {
        switch (funIndex)
        {
            //加5
            case 0:
                {
                    // No bounds are applied, so repeated presses can take the value below zero;
                    // refreshAllBtn then shows it on fun3.
                    ArrowController.TEST_JI_GUANG_QIANG_TIME += 5;
                }
                break;
            //减5
            case 1:
                {
                    ArrowController.TEST_JI_GUANG_QIANG_TIME -= 5;
                }
                break;
        }
        refreshAllBtn();
    }

    public void funLogicOfTalkingData(int funIndex)
    {
        switch (funIndex)
        {
            case 0:
                {
                    // The order number becomes the order id string and is incremented after each
                    // request, so every click uses a new id.
                    FentaRel.payBuyOfProductId(orderIndex + string.Empty, "gold_skins_trial_card");
                    orderIndex++;
                }
                break;
            case 1:
                {
                    FentaRel.payBuyOfProductIdOfTest(orderIndex + string.Empty, "gold_skins_trial_card");
                    orderIndex++;
                }
                break;
        }

        // Shows fun3 again with the updated counter pair.
        setButtonLbl(fun3, orderIndex + ":" + successOrderIndex);

    }

    /// <summary>
    /// Button 0 shows the insert-screen ad, 1 tries the login video, and 2 and 3 show or hide the
    /// sibling ADScene object, which must exist under the parent.
    /// </summary>
    public void funLogicOfADTest(int funIndex)
    {
        switch (funIndex)
        {
            case 0:
                {
                    Singleton<AdsManager>.Instance.showInsertScreen();
                    Debug.Log("播放插屏广告");
                }
                break;
            case 1:
                {
                    if (Singleton<AdsManager>.Instance.loginVideoIsCanShow())
                    {
                        Debug.LogError("可以播放主屏广告");
                        bool isTrue = Singleton<AdsManager>.Instance.showLoginVideo(true);
                        if (isTrue)
                        {
                            Debug.Log("返回为真");
                        }
                        else
                        {
                            Debug.Log("返回为假");
                        }
                    }
                    else
                    {
                        Debug.LogError("不可播主屏广告");
                    }
                }
                break;
            case 2:
                {
                    transform.parent.Find("ADScene").gameObject.SetActive(true);
                }
                break;
            case 3:
                {
                    transform.parent.Find("ADScene").gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Logs one of GzAdMessage's reports; button 3 is hidden for this category.
    /// </summary>
    public void funLogicOfADMessage(int funIndex)
    {
        Debug.LogError("funLogicOfADMessage" + funIndex);
        switch (funIndex)
        {
            case 0:
                {
                    Debug.LogError(GzAdMessage.instance.getAdMessage());
                }
                break;
            case 1:
                {
                    Debug.LogError(GzAdMessage.instance.getCanPlayMessage());
                }
                break;
            case 2:
                {
                    Debug.LogError(GzAdMessage.instance.getJavaMessage());
                }
                break;
        }
    }

    /// <summary>
    /// Ignores the button index; only button 0 is visible here, and it reports one ads archive
    /// event for the offline-relive scene with value 4.
    /// </summary>
    public void funLogicOfInfoc(int funIndex)
    {

        Debug.LogError("产生infoC事件开始");
        InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_OFFLINE_RELIVE, 4);
        Debug.LogError("产生infoC事件结束");
    }


    /// <summary>
    /// Button 0 fetches the remote config text, 1 runs the JSON round trip, 2 writes a config file
    /// and 3 writes the CDN config through GzCdnManager.
    /// </summary>
    public void funLogicOfHttp(int funIndex)
    {
        Debug.LogError("funLogicOfHttp:" + funIndex);
        switch (funIndex)
        {
            case 0:
                {
                    cdnLogic();
                }
                break;
            case 1:
                {
                    jsonLogic();
                }
                break;
            case 2:
                {
                    jsonFile();
                }
                break;
            case 3:
                {
                    writeCdnConfig();
                }
                break;
        }
    }

    public void writeCdnConfig()
    {
        Singleton<GzCdnManager>.Instance.WriteCdnConfigFile();
    }

    ///<summary>
    ///Test Url
    ///</summary>
    public void cdnLogic()
    {
        Debug.LogError("cdnLogic");
        // The fetch runs as a coroutine so the frame is not blocked while waiting.
        StartCoroutine(URLLogic());

    }

    IEnumerator URLLogic()
    {
        Debug.LogError("URLLogic");
        string url = "http://cdn.example/downloadFile/arrow/arrow_taptap_every_day.txt";
        Debug.LogError("读取地址" + url);
        // yield return waits until the download finishes; the using block disposes the WWW after
        // its text is passed to GzConfigManager.Check and logged.
        using (WWW www = new WWW(url))
        {
            yield return www;
            string configData = www.text;
            GzConfigManager.Check(configData);
            Debug.LogError(www.text);
        }
    }

    public void funLogicOfBattleLogic(int funIndex)
    {
        // Button 2 only displays MAX_BREAK_NUM and has no case; button 3 logs GzNetData's report,
        // and the label is refreshed after every click.
        switch (funIndex)
        {
            //减
            case 0:
                {
                    GzNetLogic.Instance().subNum();
                }
                break;
            //加
            case 1:
                {
                    GzNetLogic.Instance().addNum();
                }
                break;
            //信息
            case 3:
                {
                    Debug.LogError(GzNetData.getInstance().getMessage());
                }
                break;
        }
        initBattleNetLogic();
    }

    public void urlLogic2()
    {
        UnityWebRequest Uwr = new UnityWebRequest();
        string Url = "http://cdn.example/downloadFile/arrow/arrow_1.0.txt";
        Uwr.url = Url;

    }

    #region json测试

    /// <summary>
    /// Round-trips a TestJsonItem through LitJson: serialise, log the JSON, then deserialise and
    /// print the fields to confirm they survive.
    /// </summary>
    public void jsonLogic()
    {
        TestJsonItem testItem = new TestJsonItem();
        testItem.a = "aaaa";
        testItem.gzname = "gzname";
        string result = JsonMapper.ToJson(testItem);
        Debug.LogError(result);

        TestJsonItem ti = JsonMapper.ToObject<TestJsonItem>(result);
        ti.printMessage();
    }

    public void jsonFile()
    {
        // Writes a default GzConfigItem through its toFile method.
        GzConfigItem gi = new GzConfigItem();
        gi.toFile();
    }

    #endregion


    #region 5v5测试
    /// <summary>
    /// Only button 0 is visible for this category; it asks BattleManager to upload a test battle
    /// result.
    /// </summary>
    public void funLogicOf5V5(int funIndex)
    {
        switch (funIndex)
        {
            case 0:
                {
                    Singleton<BattleManager>.Instance.testUploadBattleResult();
                }
                break;

        }
    }
    #endregion
}

/// <summary>
/// Two public string fields for the JSON round trip in jsonLogic; LitJson's JsonMapper maps public
/// fields by name.
/// </summary>
public class TestJsonItem
{
    public string a = "a";
    public string gzname = "gz";


    public void printMessage()
    {
        Debug.LogError("a" + a + ":" + gzname);
    }
}

/*
 * Drives the lobby screen of a Unity game. Awake and Start find child widgets by hierarchy path,
 * fill labels from the language table and user data, wire click handlers and register listeners on
 * the shared EventDispatcher, and OnDestroy removes the same listeners. Most entry buttons follow
 * one chain: the cloud update URL check, then network reachability, then the account sync state.
 * They either act at once, or store the target in enterNetType and ask UserDataManager to sync;
 * checkAccountUserdataSyncCallBack or the isSyncSwitch polling in Update later replays that target
 * through intoNetEntranceByEntrance. arenaIndex, moved by the arrow buttons, picks the background,
 * icon, lock panel and arena used when a match starts, while the remaining methods send HTTP
 * requests through NetManager and open panels from their callbacks.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using LitJson;

public partial class LoginPanelManager : MonoBehaviour
{
    public const int DOUBLE_DENIER_OPEN = 1;
    public const int DOUBLE_DENIER_CLOSE = 0;
    public const bool IS_TEST_216_PROTOCOL = false;
    /// <summary>
    /// Static, so its value outlives any single instance of this panel. Awake clears it the first
    /// time it runs, so the start-game tracking event is sent once while this value stays in
    /// memory, not each time the lobby is rebuilt.
    /// </summary>
    public static bool IS_Login_In_Game = true;

    public GameObject logo;
    /// <summary>
    /// Filled in Start with the children title_bg1 to title_bg4. showBgByIndex reads it at
    /// arenaIndex - 1, so entry 0 belongs to arena 1.
    /// </summary>
    private List<GameObject> bgList = new List<GameObject>();
    public UIPanel loginPanel;
    public UILabel currentScore;
    public UILabel bestScore;
    public UIInput inputItem;
    public UILabel inputLabel;
    public UIButton startButton;
    public UIButton offlineButton;
    public UIButton activityButton;
    public UIButton settingButton;
    public UIButton noticeButton;
    public UIButton testButton;
    public UIButton chooseSkinButton;
    public UIButton SkinButton;
    public UIPlayTween panelInAnim;
    public UILabel collectPercent;
    public GameObject testObj;

    public GameObject unlockobj;
	public GameObject lockobj;
	public UILabel howtoUnlockLabel;
	public UILabel nextArenaUnlockSkillLabel;
	

    public UIButton buttonLeft;
    public UIButton buttonRight;
    public UIButton moreButton;
    public GameObject skinButtonRedot;
    public UIButton oppoButton;
    /// <summary>
    /// Arrow animation node. initUI and OnButtonRight turn it on when NativeDataManager reports an
    /// unlock-right flag for the arena after the current one, and OnButtonLeft and OnButtonRight
    /// turn it off.
    /// </summary>
    [Header("右箭头动画节点")]
    [SerializeField]
    private GameObject rightAction;

	public UILabel teamBtnLabel;
	public UIButton teamBtn;
	public UILabel goldLabel;

    public GameObject titleBG;
	public UILabel diamondLabel;

    public UIButton adsBtn;

    public UILabel timeActivityInfo;
    public UILabel timeActivityInfo2;
    public UILabel timeActivityTitle;
    public UISprite timeActivityLock;
    public UISprite timeActivityTime;
    public UIButton timeActivityBtn;
    public UISprite timeBg;

    /// <summary>
    /// Background currently shown by showBgByIndex; it is hidden before the next one is activated,
    /// so at most one background set up through that method is visible.
    /// </summary>
    private GameObject curBg;
    /// <summary>
    /// Distance in local units that the start and offline button labels drop while their button is
    /// held down, applied in OnStartButtonPress and OnOfflineButtonPress.
    /// </summary>
    private float m_y = 13f;

	public UILabel label_arenaname;
	/// <summary>
	/// Skin resource id behind the sprite name char_&lt;id&gt; on chooseSkinButton; skinIconUpdate
	/// compares against it so the three sprite names are rewritten only when the id changes.
	/// </summary>
	private int curSkinID = 1;

	/// <summary>
	/// Loaded lazily by onNameChange on its first call and kept for later calls.
	/// </summary>
	private List<string> sensitiveWord;
	/// <summary>
	/// Static, so the delay check in networkDelayCheck starts at most once while this value stays
	/// in memory; it is set only after the check has actually been started.
	/// </summary>
	private static bool ms_bHasDelayChecked = false;
    /// <summary>
    /// Arena icon currently shown, kept in step with curBg by showBgByIndex.
    /// </summary>
    private GameObject curArena;
    public UISprite m_sprOneUnlimitedBetaTag;
    public UISprite m_sprOneUnlimitedIOSBetaTag;
    public UISprite m_sprOneUnlimitedNewTag;
    public UISprite m_sprShopRedDot;
    [Header("首充")]
    [SerializeField]
    public UIWidget m_wdgFirstChargeContainer;
    private GameObject arenaicon;
    /// <summary>
    /// Filled in Start with the children arena_icon1 to arena_icon4, in the same order as bgList,
    /// so one index selects a matching background and icon.
    /// </summary>
    private List<GameObject> arenaList = new List<GameObject>();
    public GameObject nexttipbgObj ;
    /// <summary>
    /// Found in Start before initUI runs; updateUILockState writes the unlock progress text into
    /// it, so it must be set before that method is first called.
    /// </summary>
    private UILabel lock_con;

    /// <summary>
    /// Hidden in Start; setVedioAdCount shows it with the total count.
    /// </summary>
    private Transform videoCounts; //视频次数
    /// <summary>
    /// Hidden in Start; onSyncWeekCardStateFinish shows it when ads or week cards give a nonzero
    /// count.
    /// </summary>
    private Transform diamondCounts; //钻石按钮
    private UILabel rewardLabel;

    //大逃杀按钮
    [Header("大逃杀相关")]
    [SerializeField]
    public UIButton m_btnBattleRoyaleStart;
    public UIButton m_btnBigBattleRoyaleStart;
    public UISprite m_btnBattleRoyaleWait;
    public UISprite m_btnBattleRoyaleTime;
    public UILabel m_labelBattleRoyaleTitle;
    public UILabel m_labelBattleRoyaleInfo;
    public UILabel m_labelBattleRoyaleBtnLabel;
    public UILabel m_labelBattleRoyaleWaitBtnLabel;
	public UILabel m_labelBattleRoyaleTimeBtnLabel;
    /// <summary>
    /// Last nickname sent by ReportedNickName. Because Update calls that method every frame while
    /// the name input is focused, this comparison keeps it to one request per change of the text.
    /// </summary>
    private string _lastReportedNickName;
    //夏日大师感谢礼
    public UIButton Btn_SummerOneDollar;
    public UIButton Btn_SummerBuyHero;
	public UILabel Txt_SummerBuyHero;
    public UIButton Btn_NewPlayerHero;
    public GameObject emailIcon;
    public UIButton Btn_DoubleDenier;
    public UIButton Btn_WeekendActivity;
    public UIButton eggActivityBtn;
    public UILabel v5ArcDesc;
    public UILabel limtedArcDesc;
    public UILabel battleArcDesc;
    //  开始按钮按下抬起  统一解决背景问题
    private Transform startlabel;
    private Transform offlinelabel;
    private float labely;

    private bool startPress = false;
    private bool offlinePress = false;

    /// <summary>
    /// Window of the timed activity read by activityUpdate, which does nothing while
    /// _activityIsOpen is false.
    /// </summary>
    private DateTime _startDateTime;
    private DateTime _endDateTime;
    private int _activityBattleTime;
    private bool _hasCloudData = false;
    private bool _activityIsOpen = false;

    /// <summary>
    /// Seconds waited on a running account sync, raised by timeCountSynchDataIng once a second.
    /// Zero means the timer has not started; Update gives up once the value passes 15.
    /// </summary>
    private float loadingCoutTime = 0;

    /// <summary>
    /// Set when a button is pressed while a sync is in progress. Update then polls localSyncDataIng
    /// and replays enterNetType when the sync ends.
    /// </summary>
    private bool isSyncSwitch = false;

    /// <summary>
    /// Entry to resume after an account sync. Buttons set it before calling checkAccountSync;
    /// checkAccountUserdataSyncCallBack resets it to None after a successful replay.
    /// </summary>
    private IntoNetEntranceType enterNetType = IntoNetEntranceType.None;

    /// <summary>
    /// The first entry is the layout anchor. Update places each following active entry 90 units to
    /// the right of the previous one.
    /// </summary>
    public List<GameObject> buttons;

    /// <summary>
    /// Last ad count returned by the server; onSyncWeekCardStateFinish adds the week-card counts to
    /// it.
    /// </summary>
    private int adCount = 0;     //视频次数
    #region new start panel
    /// <summary>
    /// Seconds since the button row was last laid out; Update resets it after each layout pass,
    /// about every half second.
    /// </summary>
    private float refreshBtnTimer = 0;
    #endregion

    /// <summary>
    /// Makes Update send the ad count request once after sync finishes; onUpdateUI clears it so a
    /// later id update can trigger another request.
    /// </summary>
    private bool isLoadVideo;
    /// <summary>
    /// 1-based arena selection, cast straight to EArenaType. The bounds 1 to 4 match the four
    /// backgrounds and icons found in Start.
    /// </summary>
    private int arenaIndex = 1;
    private int arenaMaxIndex = 4;
    private int minArenaIndex = 1;

    private void Awake() {
        // These paths must match the prefab hierarchy; if a node is renamed, Find returns null and
        // the chained call throws here.
        battleArcDesc = transform.Find("Container/unlock/BattleRoyale_button/activityIng/Label").transform.GetComponent<UILabel>();
        v5ArcDesc = transform.Find("Container/unlock/5v5_button/activityIng/Label").transform.GetComponent<UILabel>();
        limtedArcDesc = transform.Find("Container/unlock/TimerActivity/activityIng/Label").transform.GetComponent<UILabel>();
        skinButtonRedot = transform.Find("SkinButton/skin/redotnew").gameObject;

        emailIcon = transform.Find("Container/emailBtn").gameObject;
        UIEventListener.Get(emailIcon).onClick = OnClickEmail;
        // On two channels, a real-name panel opens when the realName pref is 0 and the stored
        // realNameTime differs from today's short-date string ("d" format in the current culture).
        if (DeviceHelper.getChannel().Equals("sisanjj") || DeviceHelper.getChannel().Equals("oppo"))
        {
            int realName = PlayerPrefs.GetInt("realName");
            if (realName == 0)
            {
                string realNameTime = PlayerPrefs.GetString("realNameTime");
                if (DateTime.Now.ToString("d") != realNameTime)
                {
                    transform.Find("ViewRealNamePanel").gameObject.SetActive(true);
                }
            }
        }

        /* 新卡图 */
        SetNewCardSp();
        // Sends the start-game event only on the first Awake while the static flag is still true.
        if (IS_Login_In_Game)
        {
            IS_Login_In_Game = false;
            FentaRel.TKEvent(FentaRel.TKE_START_GAME_NUM);
        }

        //216协议测试
        ShowTest216Protocol();
    }


    private void SetNewCardSp()
    {
        // Every channel but one gets the same sprite name; only the button's sprite changes here,
        // not its click handler.
        UISprite spr = Btn_NewPlayerHero.gameObject.transform.GetComponent<UISprite>();
        if (DeviceHelper.getChannel().Equals("taptap"))
        {
            spr.spriteName = "newCardHuawei";
        }
        else if (DeviceHelper.getChannel().Equals("oppo"))
        {
            spr.spriteName = "newCardOPPO";
        }
        else if (DeviceHelper.getChannel().Equals("huawei"))
        {
            spr.spriteName = "newCardHuawei";
        }
        else
        {
            spr.spriteName = "newCardHuawei";
        }
    }
    private void RefreshShopRedDot(object obj)
    {
        // Lights the shop red dot when a skin config is marked new (skinNew == 1), is not unlocked
        // for the user, and belongs to a skin type whose new tab NativeDataManager allows. The
        // loop stops at the first match; the argument is ignored, so the method fits the
        // event-listener signature.
        bool state = false;
        List<SkinItemConfig> skinConfigList = LoadSkill.getSkinConfigList();
        foreach (SkinItemConfig config in skinConfigList)
        {
            if (config.skinNew == 1 && !Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id) && Singleton<NativeDataManager>.Instance.isShowNewSkinTab(config.skinType))
            {
                state = true;
                break;
            }
        }
        if (m_sprShopRedDot != null)
        {
            m_sprShopRedDot.enabled = state;
        }
    }
    void Start()
    {

        // Clears the fight-count state held in TempNetData each time the lobby starts.
        Singleton<TempNetData>.Instance.clearFightNumLogic();
        // Until the GDPR_HAD_AGREED pref is nonzero, the agree callback is hooked so a later
        // consent reaches the ad SDK. Both branches initialize the consent utility.
        if (PlayerPrefs.GetInt("GDPR_HAD_AGREED", 0) == 0)
        {
            CMPGDPRUtils.Initialize();
            CMPGDPRUtils.Instance.onAgreeCallBack = OnGDPRAgree;
        }
        else
        {
            CMPGDPRUtils.Initialize();
        }
        if (SkinButton != null)
        {
            UIEventListener.Get(SkinButton.gameObject).onClick = ChooseSkinButtonCallBack;
        }

        if (chooseSkinButton != null)
        {
            UIEventListener.Get(chooseSkinButton.gameObject).onClick = ChooseSkinButtonCallBack;
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.SHOW_HOME_INTERFACE);

        loginPanel.depth = 101;
        arenaicon = transform.Find("Container").Find("arena").gameObject;
        // Reads the saved arena before initUI, which uses arenaIndex for the arrows, background
        // and lock state.
        arenaIndex = (int)Singleton<UserDataManager>.Instance.getArenaType();
        inputItem.defaultText = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");
        Debugger.Log("UserDataManager.Instance.NickName:   " + Singleton<UserDataManager>.Instance.NickName);
        // An empty nickname in UserDataManager falls back to the nickname stored in native data.
        if (Singleton<UserDataManager>.Instance.NickName == string.Empty)
        {
            inputItem.value = Singleton<NativeDataManager>.Instance.getNickName(string.Empty);
        }
        else
        {
            inputItem.value = Singleton<UserDataManager>.Instance.NickName;
        }

        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_In_Start;

        startlabel = startButton.transform.Find("StartLabel");
        offlinelabel = offlineButton.transform.Find("StartLabel");
        startlabel.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("battle_online_daluandou");
        offlinelabel.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("offline_game");

        // Must be found before initUI, because updateUILockState writes the lock condition text
        // into this label.
        lock_con = lockobj.transform.Find("lock_con").GetComponent<UILabel>();
        activityButton.transform.FindChild("TeamBtnLabel").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("championship_mode");
        howtoUnlockLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_howtounlock");
		
		teamBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("createroom_teamplay");

        // The skin id gives the sprite name, e.g. id 12 gives char_12 for the normal, hover and
        // pressed states.
        curSkinID = Singleton<UserDataManager>.Instance.GetSkinResID();

        string skinImg = "char_" + curSkinID.ToString();
        chooseSkinButton.normalSprite = skinImg;
        chooseSkinButton.hoverSprite = skinImg;
        chooseSkinButton.pressedSprite = skinImg;

        if (titleBG)
        {
            // Exactly four children with suffixes 1 to 4 are expected; if one is missing,
            // FindChild returns null and the gameObject access throws.
            for (int i = 0; i < 4; i++)
            {
                var str = "title_bg" + (i + 1);
                bgList.Add(titleBG.transform.FindChild(str).gameObject);

            }
        }


        if (arenaicon)
        {
            for (int i = 0; i < 4; i++)
            {
                var str = "arena_icon" + (i + 1);
                arenaList.Add(arenaicon.transform.FindChild(str).gameObject);

            }
        }
        // Runs after bgList, arenaList and lock_con are filled, since it calls updateUILockState,
        // which reads all three.
        initUI();
        // On the CN channel, the theatre entry is hidden when video ads are not needed and ads are
        // masked.
        if (UmengUtils.m_channel == ChannelType.CN && !GzAdManager.IsNeedShowVedioAdCN() && GzAdManager.MaskAds())
        {
            Transform chongwu = transform.FindChild("Container/theatre");
            if (chongwu != null)
            {
                chongwu.gameObject.SetActive(false);
            }
        }

        //如果渠道号是头条，显示免费挑战
        if (Singleton<AndroidNativeUtils>.Instance.getChanel().Equals("toutiao"))
        {
            Transform chongwu = transform.FindChild("Container/theatre");
            if (chongwu != null)
            {
                chongwu.gameObject.SetActive(true);
            }
        }

        // Both badges start hidden; the ad count and week-card responses decide later whether to
        // show them.
        videoCounts = transform.FindChild("Container/theatre/times"); //视频次数
        if (videoCounts != null)
        {
            videoCounts.gameObject.SetActive(false);
        }

        diamondCounts = transform.FindChild("home_diamond/times"); //钻石按钮状态
        if (diamondCounts != null)
        {
            diamondCounts.gameObject.SetActive(false);
        }

        testObj.SetActive(Debugger.ifStartUIShowTesting);

        #region 夏日大师感谢礼
        Btn_SummerOneDollar = transform.FindChild("Container/summerOneDollar").GetComponent<UIButton>();
        Btn_SummerBuyHero = transform.FindChild("Container/summerBuyHero").GetComponent<UIButton>();
        Txt_SummerBuyHero = transform.FindChild("Container/summerBuyHero/Time/TimeLabel").GetComponent<UILabel>();

        UIEventListener.Get(Btn_SummerOneDollar.gameObject).onClick = OnSummerOneDollarClick;
        UIEventListener.Get(Btn_SummerBuyHero.gameObject).onClick = OnSummerBuyHeroClick;
        UIEventListener.Get(Btn_NewPlayerHero.gameObject).onClick = OnNewPlayerHeroClick;
        UIEventListener.Get(eggActivityBtn.gameObject).onClick = OpenEggActivityPanelLogic;
        RefreshSummer();
        #endregion

        #region 双蛋活动
        UIEventListener.Get(Btn_DoubleDenier.gameObject).onClick = OnDoubleDenierClick;
        UIEventListener.Get(Btn_WeekendActivity.gameObject).onClick = ClickWeekendActivityLogic;
        
        #endregion

        // isTestPlayer comes from native storage, while isTesting is a separate flag.
        // startOnlineGame sets isTesting for test players, which makes later lobby loads
        // auto-start.
        Singleton<GameValues>.Instance.isTestPlayer = Singleton<NativeDataManager>.Instance.getTesting();
        //自动测试
        if (Singleton<GameValues>.Instance.isTesting)
        {
            // InvokeRepeating by method name calls OnStartButtonClick after one second and then
            // every second, so a testing build keeps trying to start online matches.
            InvokeRepeating("OnStartButtonClick", 1.0f, 1.0f);
        }
        // Refreshes the shop red dot once on open; this handler is not registered on any event
        // here.
        RefreshShopRedDot(null);

        //自动刷新大逃杀状态
        onUpdateBattleRoyaleUI(null);

        //自动刷新内部推广卡的UI
        refreshInnerPushUI();

        checkTimeBattle();

        if (GzDebug.gz_test_protocol_Marquee) {
            refreshMarqueeInfo(true, true);
        }
        
        // Each listener added here has a matching RemoveEventListener in OnDestroy. A listener
        // added here without a removal there would stay registered on the shared dispatcher after
        // the panel is destroyed.
        EventDispatcher.instance.AddEventListener(EventNameList.eEventNameChanged, onNameChanged);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventUpdateFirstChargeState, onUpdateFirstChargeUI);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventUpdateIdUI, onUpdateUI);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventUpdateBattleRoyaleState, onUpdateBattleRoyaleUI);
        // 商城皮肤面板改版之后的红点显示接口
        EventDispatcher.instance.AddEventListener(EventNameList.eEventRefreshSkinShopRedDot, NewRefreshSkinRed);
        // Fired right after registering, so NewRefreshSkinRed sets the skin red dot on open.
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshSkinShopRedDot, null);

        EventDispatcher.instance.AddEventListener(EventNameList.eEventStartGuide, onStartGuide);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventRefreshHomeGlodAndDiamond, OnRefreshHomeGlodAndDiamond);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventNewPlayerCardBtnUpdate, UpdateNewPlayerCardBtn);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventChirsBtn, WhetherOpenDoubleDenierActivity);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventWeekendActivityBtnRefresh, ShowWeekenActivityIcon);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventActivityEggBtnRefresh, ShowActivityEggLogic);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventActivityMatchTitleRefresh, ShowActivityTitle);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventRefreshEmailRedot, RefreshEmailRedot);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventRequestNewEmail, TrySyncNewEamil);
        // New mail is requested at once only when the account is already synced.
        if (Singleton<UserDataManager>.Instance.getUserSynchroizedType() == UserSynchroizedType.SynchronizedFinish)
        {
            EventDispatcher.instance.InvokeEvent(EventNameList.eEventRequestNewEmail, null);
        }

        //翻翻乐新手激活礼包
        if (Singleton<NativeDataManager>.Instance.getAcceptAward() == -1 && Singleton<NativeDataManager>.Instance.getOldUserAcceptAward() == 1)
        {
            UIManager.CreateUI(UIType.UI_newMoneySystem);
        }
        else
        {
            Singleton<UpdateTipsManager>.Instance.OnStart();
        }
        syncWeekCardState();

        Debugger.Log("loginpanel start end");

        if (Application.internetReachability == NetworkReachability.NotReachable && NetForNotice.Instance.isStart == true)
        {
            NetForNotice.Instance.isStart = false;//断网状态进入游戏，游戏内再回到大厅时禁止再次请求免费试玩
        }
        // Runs each event handler once with null, so the activity buttons and titles match the
        // current state before any event fires.
        WhetherOpenDoubleDenierActivity(null);
        ShowWeekenActivityIcon(null);
        ShowActivityEggLogic(null);
        ShowActivityTitle(null);
        RefreshSevenDayRecord();
        //新卡活动按钮替换登陆按钮的位置，直接刷
        transform.Find("ShinkPanel/wBtns/newPlayerActivity").gameObject.SetActive(Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen());
        // The community button is hidden by default and shown only on the CN channel with one
        // specific channel string, which is also where its click handler is attached.
        oppoButton.gameObject.SetActive(false);
        if (UmengUtils.m_channel == ChannelType.CN && Singleton<AndroidNativeUtils>.Instance.getChanel().Equals("oppo"))
        {
            oppoButton.gameObject.SetActive(true);
            UIEventListener.Get(oppoButton.gameObject).onClick = OnOppoClick;
        }
    }
    #region 显示活动标题
    public void ShowActivityTitle(object obj)
    {
        // Maps each activity's activityGame id to a mode button: 9 battle royale, 5 the 5v5 mode,
        // 3 the timed mode. The double-egg check runs first and the weekend check second, so when
        // both name the same mode, the weekend result decides the badge and label. Update calls
        // this every frame, and an event also triggers it.
        if (Singleton<DoubleEggActivityVarDataManger>.Instance.IsActivityOpen())
        {
            ShowTimeByMatchId(Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame, true);
            if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 9)
            {
                battleArcDesc.text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_activity");
            }
            else if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 5)
            {
                v5ArcDesc.text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_activity");
            }
            else if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 3)
            {
                limtedArcDesc.text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_activity");
            }
        }
        else {
            ShowTimeByMatchId(Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame, false);
        }
        if (Singleton<WeekendActivityVarManger>.Instance.IsActivityOpen())
        {
            ShowTimeByMatchId(Singleton<WeekendActivityVarManger>.Instance.activityGame, true);
            if (Singleton<WeekendActivityVarManger>.Instance.activityGame == 9)
            {
                battleArcDesc.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity");
            }
            else if (Singleton<WeekendActivityVarManger>.Instance.activityGame == 5)
            {
                v5ArcDesc.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity");
            }
            else if (Singleton<WeekendActivityVarManger>.Instance.activityGame == 3)
            {
                limtedArcDesc.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity");
            }

        }
        else
        {
            ShowTimeByMatchId(Singleton<WeekendActivityVarManger>.Instance.activityGame, false);
        }
    }

    public void ShowTimeByMatchId(int ActivityType,bool isShow)
    {
        // Ids other than 9, 5 and 3 leave every badge as it is. Each call searches the hierarchy
        // with transform.Find, and Update drives this every frame.
        if (ActivityType == 9)
        {
            if (isShow)
            {
                transform.Find("Container/unlock/BattleRoyale_button/activityIng").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Container/unlock/BattleRoyale_button/activityIng").gameObject.SetActive(false);
            }
        }
        else if (ActivityType == 5)
        {
            if (isShow)
            {
                transform.Find("Container/unlock/5v5_button/activityIng").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Container/unlock/5v5_button/activityIng").gameObject.SetActive(false);
            }
        }
        else if (ActivityType == 3)
        {
            if (isShow)
            {
                transform.Find("Container/unlock/TimerActivity/activityIng").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Container/unlock/TimerActivity/activityIng").gameObject.SetActive(false);
            }
        }
    }
    #endregion
    private void OnGDPRAgree(bool agree)
    {
        // Only consent is forwarded; a refusal changes nothing here.
        if (agree)
        {
            IronSource.Agent.setConsent(true);
            DeviceHelper.InsertScreenAdShowInformed(true);
        }
    }
    //发送请求购买道具
    public void AddNums()
    {
        // Sends a test purchase with the fixed prop id 500 and count 20; the response goes to
        // ShowAddNums, which has an empty body.
        JsonObject jo = new JsonObject();
        jo.encode("propId", 500);
        jo.encode("num", 20);
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Test_Buy, jo, string.Empty, ShowAddNums);
    }

    public void ShowAddNums(NetData netData)
    {
    }


    void OnDestroy()
    {
        // Removes every listener Start added; the order does not matter, but the event names and
        // handlers must match exactly.
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventNameChanged, onNameChanged);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventUpdateIdUI, onUpdateUI);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventUpdateFirstChargeState, onUpdateFirstChargeUI);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventUpdateBattleRoyaleState, onUpdateBattleRoyaleUI);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventRefreshSkinShopRedDot, NewRefreshSkinRed);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventStartGuide, onStartGuide);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventRefreshHomeGlodAndDiamond, OnRefreshHomeGlodAndDiamond);

        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventNewPlayerCardBtnUpdate, UpdateNewPlayerCardBtn);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventChirsBtn, WhetherOpenDoubleDenierActivity);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventWeekendActivityBtnRefresh, ShowWeekenActivityIcon);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventActivityEggBtnRefresh, ShowActivityEggLogic);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventActivityMatchTitleRefresh, ShowActivityTitle);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventRefreshEmailRedot, RefreshEmailRedot);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventRequestNewEmail, TrySyncNewEamil);

        StopCoroutine(enableRoyaleBtn());
    }

    private void UpdateNewPlayerCardBtn(object obj) 
    {
        // The lookup and the activity check run inside try, so an exception is logged and does not
        // escape into the event dispatch.
        try
        {
            Transform trans = gameObject.transform.Find("ShinkPanel/wBtns/newPlayerActivity");
            if (trans != null)
            {
                trans.gameObject.SetActive(Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen());
            }
            else
            {
                //old version only has 3 buttons in right side.
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    private void OnRefreshHomeGlodAndDiamond(object obj)
    {
        // Raised when currency changes: rewrites the coin and diamond labels and re-evaluates the
        // seven-day login button.
        goldUpdate();
        RefreshSevenDayRecord();
    }

    private void onUpdateOneUnLimitedMode(object obj)
    {
        // OneUnlimitedMode 2 shows the beta tag and 3 shows the new tag; any other value hides
        // both.
        if (m_sprOneUnlimitedBetaTag != null)
        {
            m_sprOneUnlimitedBetaTag.gameObject.SetActive(Singleton<TempNetData>.Instance.OneUnlimitedMode == 2);
        }

        if (m_sprOneUnlimitedNewTag != null)
        {
            m_sprOneUnlimitedNewTag.gameObject.SetActive(Singleton<TempNetData>.Instance.OneUnlimitedMode == 3);
        }
    }

    private void onUpdateUI(object obj)
    {
        // Clearing isLoadVideo lets Update send another ad count request once the user is synced.
        // The rest reloads the best score and the saved arena, then redraws the arrows and lock
        // state.
        isLoadVideo = false;
        int bestScore = Singleton<UserDataManager>.Instance.getBestScore();
        this.bestScore.text = Singleton<LanguageManager>.Instance.getLanguageByTID("bestscore") + bestScore.ToString();
        arenaIndex = (int)Singleton<UserDataManager>.Instance.getArenaType();
        updateChangeAreanLeftRightButton();

        updateUILockState();
        buttonLeft.gameObject.SetActive(true);
        buttonRight.gameObject.SetActive(true);
        if (arenaIndex == minArenaIndex)
        {
            buttonLeft.gameObject.SetActive(false);
        }
        if (arenaIndex == arenaMaxIndex)
        {
            buttonRight.gameObject.SetActive(false);
        }
        
    }

    private void onUpdateFirstChargeUI(object data)
    {
        // The first-charge container stays visible only while the user has not made a first
        // charge.
        if (m_wdgFirstChargeContainer != null)
        {
            m_wdgFirstChargeContainer.gameObject.SetActive(true);
        }

        if (m_wdgFirstChargeContainer != null)
        {
            m_wdgFirstChargeContainer.gameObject.SetActive(!Singleton<UserDataManager>.Instance.HasFirstCharge);
        }
    }


    private void onNameChanged(object data)
    {
        // Shows the server-side nickname after special characters have been replaced by NetUtil.
        if (inputItem != null)
        {
            inputItem.value = NetUtil.replaceSpecialString(Singleton<UserDataManager>.Instance.NickName);
        }
    }

    /***
     * 更新推送卡的UI
     * 推送卡的按钮
    ***/
    public void refreshInnerPushUI()
    {
        // The CN channel hides the more-games button and returns before either check. Elsewhere,
        // DeviceHelper decides whether that button and its red dot show. The settings red dot is
        // hidden only when the settings inner card can show but its red dot cannot; in every other
        // case it is left as it is.
        if (UmengUtils.m_channel == ChannelType.CN)
        {
            moreButton.gameObject.SetActive(false);
            return;
        }

        if (DeviceHelper.canShowFamilyGames())
        {
            InfocUtils.reportTabShow(TAB_SENCE.SENCE_FAMILY, 1);
            Debugger.Log("innerPush canShowFamilyGames");

            moreButton.gameObject.SetActive(true);

            UISprite red = moreButton.transform.FindChild("redot").GetComponent<UISprite>();
            if (DeviceHelper.canShowFamilyGamesRedDot())
            {
                Debugger.Log("innerPush canShowFamilyGamesRedDot");

                red.gameObject.SetActive(true);
            }
            else
            {
                Debugger.Log("innerPush can not ShowFamilyGamesRedDot");

                red.gameObject.SetActive(false);
            }
        }

        else
        {
            moreButton.gameObject.SetActive(false);
            Debugger.Log("innerPush can not ShowFamilyGames");

        }


        if (DeviceHelper.canShowSettingInnerCard())
        {
            InfocUtils.reportTabShow(TAB_SENCE.SENCE_SETTING, 1);
            Debugger.Log("innerPush canShowSettingInnerCard");
            UISprite white = settingButton.transform.FindChild("redot").GetComponent<UISprite>();
            if (DeviceHelper.canShowSettingInnerCardRedDot())
            {
                Debugger.Log("innerPush canShowSettingInnerCardRedDot");
            }
            else
            {
                Debugger.Log("innerPush can not ShowSettingInnerCardRedDot");

                white.gameObject.SetActive(false);
            }
        }
        else
        {
            Debugger.Log("innerPush can not ShowSettingInnerCard");

        }

    }

    /// <summary>
    /// 刷新时间竞技场界面
    /// 设置活动倒计时 结束时间 是否上线等信息
    /// </summary>
    private void resetTimeActivityLanguage()
    {
        // Without cloud data, the info line shows the waiting text and the second line is hidden.
        // The Unity object checks skip any widget not assigned in the inspector.
        if (timeActivityInfo)
        {
                if (_hasCloudData)
                {
                    timeActivityInfo.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_5v5_info");
                    timeActivityInfo2.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_5v5_info2");
                }
                else
                {
                    timeActivityInfo.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_wait");
                    timeActivityInfo2.gameObject.SetActive(false);
                }
        }

        if (timeActivityTitle)
        {
            timeActivityTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_5v5_title");
        }

        if (timeActivityLock && timeActivityLock.transform.FindChild("WaitLabel"))
        {
            timeActivityLock.transform.FindChild("WaitLabel").GetComponent<UILabel>().text
                = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_wait");
        }

        if (timeActivityTime && timeActivityTime.transform.FindChild("TimeLabel"))
        {
            timeActivityTime.transform.FindChild("TimeLabel").GetComponent<UILabel>().text
                = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time");
        }

        if (timeActivityBtn && timeActivityBtn.transform.FindChild("WaitLabel"))
        {
            timeActivityBtn.transform.FindChild("WaitLabel").GetComponent<UILabel>().text
                = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_start_game");
        }
    }

    private void activityUpdate()
    {
        // Runs every frame while the activity is open. Before the start it writes a countdown;
        // between start and end it switches to the start button; after the end it shows the lock.
        // The activeSelf checks make each switch happen only on the first frame of its phase. At
        // the exact end tick, neither of the last two branches matches.
        if (_activityIsOpen)
        {
            // Formatting and re-parsing the current time drops the fractional seconds, so the
            // comparisons and the countdown use whole seconds.
            DateTime now = DateTime.Parse(DateTime.Now.ToString());
            if (now.Ticks <= _startDateTime.Ticks)
            {
                TimeSpan ts = DateDiff(now, _startDateTime);
                var reset = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time");
                // Hours include whole days, e.g. 1 day 2 h 3 min 4 s is written as 26:03:04, each
                // part zero-padded to two digits.
                int iHour = ts.Days * 24 + ts.Hours;
                int iMin = ts.Minutes;
                int iSec = ts.Seconds;
                timeActivityTime.transform.FindChild("TimeLabel").GetComponent<UILabel>().text = reset + " " + iHour.ToString().PadLeft(2, '0') + ":" + iMin.ToString().PadLeft(2, '0') + ":" + iSec.ToString().PadLeft(2, '0');
            }
            else if (now.Ticks > _startDateTime.Ticks && now.Ticks < _endDateTime.Ticks)
            {
                if (!timeActivityBtn.gameObject.activeSelf)
                {
                    timeActivityLock.gameObject.SetActive(false);
                    timeActivityTime.gameObject.SetActive(false);
                    timeActivityBtn.gameObject.SetActive(true);
                    if (timeBg)
                    {
                        timeBg.GetComponent<UIButton>().enabled = true;
                    }
                }
            }
            else if (now.Ticks > _endDateTime.Ticks)
            {
                if (!timeActivityLock.gameObject.activeSelf)
                {
                    timeActivityLock.gameObject.SetActive(true);
                    timeActivityTime.gameObject.SetActive(false);
                    timeActivityBtn.gameObject.SetActive(false);
                    if (timeBg)
                    {
                        timeBg.GetComponent<UIButton>().enabled = false;
                    }
                }
            }
        }
    }

    public static TimeSpan DateDiff(DateTime DateTime1, DateTime DateTime2)
    {
        string dateDiff = null;
        // Returns the absolute difference of the two times; Duration makes the order of the
        // arguments irrelevant. For example, 10:00:05 and 10:00:00 give 5 seconds either way
        // round.
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        TimeSpan ts = ts1.Subtract(ts2).Duration();
        dateDiff = ts.Days.ToString() + "天" + ts.Hours.ToString() + "小时" + ts.Minutes.ToString() + "分钟" + ts.Seconds.ToString() + "秒";
        return ts;
    }

    /// <summary>
    /// 时间活动专属
    /// </summary>
    public void OnTimeActivityBtn()
    {
        // Order of checks: an update URL opens the update tips, an empty name shows a tip, no
        // network shows a tip. Otherwise an unsynced account is synced with Team5v5 stored for
        // replay, and a synced one creates a 5v5 team. While a sync is running, nothing happens
        // beyond the button sound.
        Singleton<AudioManager>.Instance.playButton();

        string url = _getUpdateUrl();
        if (url != string.Empty)
        {
            GameLogic.SetUpdateUrl(url);

			UIManager.CreateUI(UIType.UI_UpdateTips);
        }
        else
        {
            string name = inputItem.value;
            if (name.Length == 0)
            {
                // The tip is parented under the shared tips panel, placed a fifth of the screen
                // height above the center, and after 1 s tweened up another tenth over 0.3 s. For
                // a height of 720, it moves from y 144 to 216. Its background is the label width
                // plus 500.
                GameObject tip = Instantiate(Resources.Load("prefab/Tips/tips1")) as GameObject;
                tip.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
                tip.transform.localScale = Vector3.one * 1f;
                tip.transform.localPosition = new Vector3(0, GameConfigs.height / 10 * 2, 0);
                UILabel label = tip.GetComponent<UILabel>();
                label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");

                UISprite bg = tip.transform.Find("bg").GetComponent<UISprite>();
                bg.width = label.width + 500;

                TweenPosition tweenPos = tip.AddComponent<TweenPosition>();
                tweenPos.from = tip.transform.localPosition;
                tweenPos.to = tip.transform.localPosition + new Vector3(0, GameConfigs.height / 10 * 1, 0);
                tweenPos.duration = 0.3f;
                tweenPos.delay = 1f;
                tweenPos.PlayForward();
                return;
            }

            if (DeviceHelper.isNetworkReady())
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                Debugger.Log("onTimeActivityButton: userSyncType   " + (int)userSyncType);
                Singleton<AudioManager>.Instance.playButton();
                if (userSyncType == UserSynchroizedType.NoSynchronized)
                {
                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("801");
                    enterNetType = IntoNetEntranceType.Team5v5;
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
                }
                else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    Singleton<NativeDataManager>.Instance.SetTempNickName(name);
                    Singleton<Team5v5Manager>.Instance.createTeam(onCreate5v5Team);

                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("41");
                }
            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            }
        }

    }

    private void onCreate5v5Team(bool bSuccess, Team5v5Manager.ERROR_CODE code)
    {
        // Hides the loading mask on every outcome; a failure is only logged with its error code.
        UIManager.showLoading(false);

        if (bSuccess)
        {
            BuyHeroActivitiesDataManager.DebugLog("UI_Team5V5Panel", "33333333333");
            UIManager.CreateUI(UIType.UI_Team5V5Panel);
        }
        else
        {
            Debugger.Log("创建5v5组队失败，错误码是 + " + code);
        }
    }

    /// <summary>
    /// 所有界面专属
    /// </summary>
    /// <param name="obj"></param>
    private void ChooseSkinButtonCallBack(GameObject obj) {
        // Both skin buttons route here, so they share OpenChooseHeroPanel's sync handling.
        OpenChooseHeroPanel();
    }

    private void ChooseSkinButtonCallBackOld(GameObject obj)
    {
        // Same steps as OpenChooseHeroPanel, including hiding the currency bar after opening the
        // hero panel.
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_HOME_HERO_BUTTON);
        Singleton<AudioManager>.Instance.playButton();
        if (DeviceHelper.isNetworkReady())
        {
            UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
            Debugger.Log("onChooseSkinButton: userSyncType   " + (int)userSyncType);
            if (userSyncType == UserSynchroizedType.NoSynchronized)
            {
                enterNetType = IntoNetEntranceType.ChooseHero;
                UIManager.showLoading(true);
                UIManager.setLoadingResquestType("701");
                Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
            }
            else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
            {
                UIClass ac = UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
                hideGoldAndDiamondUI();
            }
        }
        else
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
        }
    }

    private void intoNetEntranceByEntrance()
    {
        // Replays the action stored in enterNetType once the account is synced. Each branch
        // repeats the synced branch of the button that stored the value, and None or an unlisted
        // value only hides the loading mask. enterNetType is not reset here:
        // checkAccountUserdataSyncCallBack resets it, and the Update polling path leaves it set.
        UIManager.showLoading(false);

        if (enterNetType == IntoNetEntranceType.ChooseHero)
        {
            UIClass ac = UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
        }
        else if (enterNetType == IntoNetEntranceType.publicPorted)
        {
            // OneUnlimitedMode 1 selects the plain unlimited mode; any other value selects the
            // addition variant, as in OnStartButtonClick.
            EModeType mode = Singleton<TempNetData>.Instance.OneUnlimitedMode == 1 ? EModeType.eOneUnlimited : EModeType.eOneUnlimitedAddition;
            GameLogic.ModeManager.setModeType(mode);
            Singleton<AgeManager>.Instance.arenaType = (EArenaType)arenaIndex;
            startOnlineGame();
        }
        else if (enterNetType == IntoNetEntranceType.TeamBattle)
        {
            Singleton<NativeDataManager>.Instance.SetTempNickName(inputItem.value);
            UIManager.CreateUI(UIType.UI_CreateTeam);
        }
        else if (enterNetType == IntoNetEntranceType.TimeLimited)
        {
            GameLogic.ModeManager.setModeType(EModeType.eOneLimited);
            Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
            if (Singleton<GameValues>.Instance.TeamBattle)
            {
                Singleton<GameValues>.Instance.TeamBattle = false;
            }
            startOnlineGame();
        }
        else if (enterNetType == IntoNetEntranceType.Team5v5)
        {
            Singleton<NativeDataManager>.Instance.SetTempNickName(inputItem.value);

            Singleton<Team5v5Manager>.Instance.createTeam(createTeamCallback);
            UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_5V5_ENTRANCE);
        }
        else if (enterNetType == IntoNetEntranceType.diamond)
        {
            Singleton<AudioManager>.Instance.playButton();
            UIManager.CreateUI(UIType.UI_DiamondStore);
        }
        else if (enterNetType == IntoNetEntranceType.Gold)
        {
            Singleton<AudioManager>.Instance.playButton();
            UIManager.CreateUI(UIType.UI_GlodCoinStore);
        }
        else if (enterNetType == IntoNetEntranceType.Notice)
        {
            PrepareShowNocicePanel();
        }
        else if (enterNetType == IntoNetEntranceType.BattleRoyale)
        {
            gotoBattleRoyale();
        }
    }

    private void checkAccountUserdataSyncCallBack(int state)
    {
        // State 1 replays the stored entry and then clears it. States -1 and -2 only hide the
        // loading mask and keep enterNetType. Any other state does nothing, so the mask stays up.
        if (state == 1)   // UserDataManager.SYNC_FINISH
        {
            intoNetEntranceByEntrance();
            enterNetType = IntoNetEntranceType.None;
        }
        else if (state == -1 || state == -2)   // UserDataManager.SYNC_NO_PLAYER_RECORD || UserDataManager.SYNC_NETWORK_UNACCESSABLE
        {
            UIManager.showLoading(false);
        }
    }

    public void updateLanguage()
    {
        // Re-applies every localized text after a language switch. Score labels are rewritten only
        // when a best score exists, the lock text only when the lock panel is visible, and the
        // marquee is refreshed without hiding it first.
        resetTimeActivityLanguage();

        inputItem.defaultText = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");
        startlabel.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("battle_online_daluandou");
        offlinelabel.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("offline_game");
		
		teamBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("createroom_teamplay");
        activityButton.transform.FindChild("TeamBtnLabel").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("championship_mode");

        int finalScore = Singleton<UserDataManager>.Instance.getFinalScore();
        int bestScore = Singleton<UserDataManager>.Instance.getBestScore();
        if (bestScore != 0)
        {
            currentScore.text = Singleton<LanguageManager>.Instance.getLanguageByTID("currentscore") + finalScore.ToString();
            this.bestScore.text = Singleton<LanguageManager>.Instance.getLanguageByTID("bestscore") + bestScore.ToString();
        }
        if (Singleton<AgeManager>.Instance.getArenaUnlock(EArenaType.eHeigh))
        {
            label_arenaname.text = Singleton<LanguageManager>.Instance.getLanguageByTID(Singleton<AgeManager>.Instance.getArenaTidByType(arenaIndex));
        }
        else
        {
            label_arenaname.text = Singleton<LanguageManager>.Instance.getLanguageByTID(Singleton<AgeManager>.Instance.getArenaTidByType(arenaIndex));
        }
        howtoUnlockLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_howtounlock");
        if (lockobj.activeSelf)
        {
            updateUILockState();
        }
        refreshMarqueeInfo(false, true);

        m_labelBattleRoyaleTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("battle_royale_button_1");
    }

    private void initUI()
    {
        // Both the diamond and the gold buttons go to OnDiamondButton, which picks the store tab
        // from the clicked object's name.
        UIEventListener.Get(transform.FindChild("home_diamond").FindChild("diamondButton").gameObject).onClick = OnDiamondButton;
        UIEventListener.Get(transform.FindChild("home_gold").FindChild("goldButton").gameObject).onClick = OnDiamondButton;

        int finalScore = Singleton<UserDataManager>.Instance.getFinalScore();
        int bestScore = Singleton<UserDataManager>.Instance.getBestScore();
        // A best score of 0 hides both score labels; otherwise both show the current and best
        // score with their localized prefixes.
        if (bestScore == 0)
        {
            currentScore.gameObject.SetActive(false);
            this.bestScore.gameObject.SetActive(false);
        }
        else
        {
            currentScore.gameObject.SetActive(true);
            this.bestScore.gameObject.SetActive(true);
            currentScore.text = Singleton<LanguageManager>.Instance.getLanguageByTID("currentscore") + finalScore.ToString();
            this.bestScore.text = Singleton<LanguageManager>.Instance.getLanguageByTID("bestscore") + bestScore.ToString();
        }

        // Pushes the saved arena into AgeManager so a match started right away uses it.
        Singleton<AgeManager>.Instance.arenaType = (EArenaType)arenaIndex;
        updateChangeAreanLeftRightButton();

        updateUILockState();

        if (Singleton<UserDataManager>.Instance.getShowHeighGuide())
        {
            Debugger.Log("==========显示第一次新手引导==========");
        }

        updateTest();

        Vector3 settingButtonPos = settingButton.transform.parent.localPosition;
        Vector3 noticeButtonPos = noticeButton != null ? noticeButton.transform.parent.localPosition : Vector3.zero;

        // Buttons are scaled by the smaller of the width and height ratios to 1280x720; at exactly
        // 1280x720 the factor is 1, so the notice button sits 90 units right of the settings
        // button.
        float width = GameConfigs.width / 1280;
        float height = GameConfigs.height / 720;
        float factor = Mathf.Min(width, height);

        // When no notice button is assigned in the inspector, it is looked up by path and given
        // its click handler here.
        if (noticeButton == null) {
            noticeButton = transform.FindChild("noticeButtonContainer/noticeButton").gameObject.GetComponent<UIButton>();
            UIEventListener.Get(noticeButton.gameObject).onClick = OnNoticeButton;
        }

        noticeButton.transform.parent.localPosition = new Vector3(settingButtonPos.x + factor * 90, settingButtonPos.y, settingButtonPos.z);

        // Plays the right-arrow animation when the next arena carries an unlock-right flag in
        // native data.
        if (Singleton<NativeDataManager>.Instance.getArenaUnlockRight(arenaIndex + 1))
        {
            rightAction.SetActive(true);
        }

		if (diamondLabel)
		{
			diamondLabel.text = Singleton<NativeDataManager>.Instance.getDiamondNum(0).ToString();
		}

        if (m_wdgFirstChargeContainer != null)
        {
            m_wdgFirstChargeContainer.gameObject.SetActive(!Singleton<UserDataManager>.Instance.HasFirstCharge);
        }
    }

    public void updateChangeAreanLeftRightButton()
    {
        // Shows both arrows, then hides the one at a bound: arenaIndex 1 hides the left arrow and
        // 4 hides the right one. The null checks guard only the first SetActive calls.
        if (buttonLeft)
        {
            buttonLeft.gameObject.SetActive(true);
        }
        if (buttonRight)
        {
            buttonRight.gameObject.SetActive(true);
        }

        if (arenaIndex == minArenaIndex)
        {
            buttonLeft.gameObject.SetActive(false);
        }
        if (arenaIndex == arenaMaxIndex)
        {
            buttonRight.gameObject.SetActive(false);
        }

        label_arenaname.text = Singleton<LanguageManager>.Instance.getLanguageByTID(Singleton<AgeManager>.Instance.getArenaTidByType(arenaIndex));
    }

    /// <summary>
    /// 大逃杀冷却时间
    /// </summary>
    private void updateBattleRoyaleCD()
    {
        // Formats the remaining cooldown seconds as hh:mm:ss using TotalHours, so times past a day
        // keep counting hours; for example, 90061 s gives 25:01:01.
        System.TimeSpan ts = new System.TimeSpan(0, 0, (int)Singleton<TempNetData>.Instance.BattleRoyaleCDTime);
        string hh = string.Format("{0:D2}", (int)ts.TotalHours);
        string mm = string.Format("{0:D2}", ts.Minutes);
        string ss = string.Format("{0:D2}", ts.Seconds);
        string label = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time") + hh + ":" + mm + ":" + ss;
    }

    // Update is called once per frame
    void Update()
    {
        // Every frame: activity titles, button layout, nickname reporting, currency labels, the
        // activity countdown, the ad count request and sync polling, in that order.
        ShowActivityTitle(null);
        refreshBtnTimer += Time.deltaTime;
        // About every half second, the active buttons after buttons[0] are laid out in 90-unit
        // steps and inactive ones are skipped. For [A, hidden B, C, D], C lands at A+90 and D at
        // A+180.
        if (buttons != null && buttons.Count >= 2 && refreshBtnTimer > 0.5f)
        {
            GameObject btn = buttons[0];
            int index = 1;
            for (int i = 1; i < buttons.Count; ++i)
            {
                if (!buttons[i].activeSelf)
                {
                    continue;
                }
                buttons[i].transform.localPosition = btn.transform.localPosition + new Vector3(90, 0, 0)*index;
                index++;
            }
            refreshBtnTimer = 0;
        }

        // Runs each frame while the name input has focus; ReportedNickName sends a request only
        // when the text has changed.
        if (inputItem.isSelected) {
            ReportedNickName();
        }

		goldUpdate();
        activityUpdate();
        if (Singleton<TempNetData>.Instance.BattleRoyaleCDTime > 0)
        {
            updateBattleRoyaleCD();
        }
        // One-shot ad count request after the sync finishes, sent only outside CN or on one
        // specific channel, and only while the debug protocol flag is on.
        if (!isLoadVideo && Singleton<UserDataManager>.Instance.getUserSynchroizedType() == UserSynchroizedType.SynchronizedFinish)
        {
            isLoadVideo = true;
            if (UmengUtils.m_channel != ChannelType.CN || GzAdManager.isJinliChannel())
            {
                if (GzDebug.gz_test_protocol_Vidio)
                {
                    sychVedioCountDown();
                }
            }
        }


        // Polling path set by buttons pressed during a sync. When the sync stops, the resulting
        // state decides between the no-network tip and replaying the entry. While it runs, a
        // one-second counter starts; loadingCoutTime is set to 1 as the started marker, and once
        // it passes 15 (about 15 s later) the panel gives up and forces the state to
        // NoSynchronized.
        if (isSyncSwitch)
        {
            if (Singleton<UserDataManager>.Instance.localSyncDataIng == false)
            {
                isSyncSwitch = false;

                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                if (userSyncType == UserSynchroizedType.NoSynchronized)
                {
                    UIManager.showLoading(false);
                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
                }
                else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    UIManager.showLoading(false);
                    Debugger.Log("UserDataManager.Instance.localSyncDataIng:  true    ");
                    intoNetEntranceByEntrance();
                }

                loadingCoutTime = 0;
                CancelInvoke("timeCountSynchDataIng");
            }
            else
            {
                Debugger.Log("UserDataManager.Instance.localSyncDataIng:    " + Singleton<UserDataManager>.Instance.localSyncDataIng + " loadingCoutTime:  " + loadingCoutTime);
                if (Singleton<UserDataManager>.Instance.localSyncDataIng && loadingCoutTime > 15)
                {
                    CancelInvoke("timeCountSynchDataIng");
                    loadingCoutTime = 0;
                    UIManager.showLoading(false);
                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);

                    isSyncSwitch = false;
                    Singleton<UserDataManager>.Instance.localSyncDataIng = false;
                    Singleton<UserDataManager>.Instance.UserSynchroizedType = UserSynchroizedType.NoSynchronized;
                }
                else if (loadingCoutTime == 0)
                {
                    loadingCoutTime = 1;
                    InvokeRepeating("timeCountSynchDataIng", 1f, 1f);
                }
            }
        }
    }

    public void timeCountSynchDataIng()
    {
        // Called by name through InvokeRepeating from Update; CancelInvoke with the same name
        // stops it.
        loadingCoutTime++;
    }

    private void DebugArenaData()
    {
        // Logs each arena's stored stats for indices 1 up to, but not including, eALL; the last
        // line only prints the eALL marker.
        for (int i = 1; i < (int)EArenaType.eALL; i++)
        {
            Debugger.Log("====================" + (EArenaType)i + "====================");
            Debugger.Log((EArenaType)i + " unlock " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].unlock);
            Debugger.Log((EArenaType)i + " gameNumber " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].gameNumber);
            Debugger.Log((EArenaType)i + " killoffline " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].killoffline);
            Debugger.Log((EArenaType)i + " killonline " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].killonline);
            Debugger.Log((EArenaType)i + " killofflineover " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].killofflineover);
            Debugger.Log((EArenaType)i + " killonlineover " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].killonlineover);
            Debugger.Log((EArenaType)i + " maxHPoffline " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].maxHPoffline);
            Debugger.Log((EArenaType)i + " maxHPonline " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].maxHPonline);
            Debugger.Log((EArenaType)i + " maxofflineScore " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].maxofflineScore);
            Debugger.Log((EArenaType)i + " maxonlineScore " + Singleton<UserDataManager>.Instance.arenaData.arenaList[i].maxonlineScore);
        }
        Debugger.Log("====================" + EArenaType.eALL + "====================");
    }

    public void updateUILockState()
    {
        // Arena 1 is always unlocked. Other arenas are unlocked when AgeManager says so or a debug
        // flag opens all areas; otherwise the lock panel shows a condition and progress.
        showBgByIndex(arenaIndex);

        if (arenaIndex == 1)
        {
            unlockobj.SetActive(true);
            lockobj.SetActive(false);
        }
        else
        {
            if (Singleton<AgeManager>.Instance.getArenaUnlock((EArenaType)arenaIndex) || GzDebug.OPEN_ALL_FIGHT_AREA)
            {
                unlockobj.SetActive(true);
                lockobj.SetActive(false);
            }
            else
            {
                unlockobj.SetActive(false);
                lockobj.SetActive(true);
                if (nextArenaUnlockSkillLabel)
                {
                    switch (arenaIndex)
                    {
                        case 2:
                            nextArenaUnlockSkillLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_unlockHeighArenaDes");
                            string lock_conStr = Singleton<LanguageManager>.Instance.getLanguageByTID("login_unlockHeighArenaCondition");

                            float lockScore = Singleton<UserDataManager>.Instance.getBestScore();
                            // Bracketed codes are label color tags closed by [-]. Arena 2 compares
                            // the best score with GameConfigs.ArenaHeighScore; arena 3 compares
                            // offline plus online kills in the eHeigh arena with 200 (e.g. 120
                            // kills shows 120/200); arena 4 compares kills in the eHot arena with
                            // 300.
                            lock_con.text = "[575454]" + lock_conStr + "   [-][35BF15]" + lockScore + "[-][575454]/" + GameConfigs.ArenaHeighScore + "[-]";
                            break;
						case 3:
                            nextArenaUnlockSkillLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_unlockHotArenaDes");
							string unlock3 = Singleton<LanguageManager>.Instance.getLanguageByTID(Singleton<AgeManager>.Instance.getArenaTidByType(2));
							UserArenaData heighData = Singleton<UserDataManager>.Instance.GetArenaData();
							string lock_conStr3 = Singleton<LanguageManager>.Instance.getLanguageByTID("login_unlockHotArenaCondition");
							float lockScore3 = heighData.arenaList[(int)EArenaType.eHeigh].killoffline + heighData.arenaList[(int)EArenaType.eHeigh].killonline;
							lock_con.text = "[575454]" + unlock3 + " " + lock_conStr3 + "   [-][35BF15]" + lockScore3 + "[-][575454]/" + 200 + "[-]";
							break;
						case 4:
							nextArenaUnlockSkillLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_unlockDarkArenaDes");							
							string unlock4 = Singleton<LanguageManager>.Instance.getLanguageByTID(Singleton<AgeManager>.Instance.getArenaTidByType(3));
							UserArenaData hotData = Singleton<UserDataManager>.Instance.GetArenaData();
							string lock_conStr4 = Singleton<LanguageManager>.Instance.getLanguageByTID("login_unlockHotArenaCondition");
							float lockScore4 = hotData.arenaList[(int)EArenaType.eHot].killoffline + hotData.arenaList[(int)EArenaType.eHot].killonline;
							lock_con.text = "[575454]" + unlock4 + " " + lock_conStr4 + "[-]   [35BF15]" + lockScore4 + "[-][575454]/" + 300 + "[-]";
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

	//检测是否有5v5对局
	public void Check5V5()
	{
		// Asks Team5v5Manager to check for a running 5v5 game; the result is handled there.
		Singleton<Team5v5Manager>.Instance.check5V5Game();
	}


    public void onNameChange()
    {
        // List.Contains compares the whole input with each listed word, so a listed word inside a
        // longer name is not caught here; a match replaces the name with a fixed placeholder.
        if (null == sensitiveWord)
        {
            sensitiveWord = LoadSkill.GetSensitiveWord();
        }

        if (sensitiveWord.Contains(inputItem.value))
        {
            inputItem.value = "敏感词";
        }
        else
        {
            inputItem.value = NetUtil.replaceSpecialString(inputItem.value);
        }
    }

    public void OnStartButtonClick()
    {
        // Revive counters are reset before any branch, so they are cleared even when the update
        // tips open instead of a match.
        Singleton<TempNetData>.Instance.ReliveTimes = 0;
        Singleton<TempNetData>.Instance.ShowRevivePanelTimes = 0;
        Singleton<GameValues>.Instance.skyPanel.SetActive(true);
        string url = _getUpdateUrl();
        if (url == string.Empty)
        {
            if (DeviceHelper.isNetworkReady())
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                Debugger.Log("login: userSyncType   " + (int)userSyncType);
                Singleton<AudioManager>.Instance.playButton();
                // A synced account picks the mode from OneUnlimitedMode and the arena from
                // arenaIndex. An unsynced one stores publicPorted and syncs first. A sync already
                // in progress does nothing beyond the sound.
                if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    EModeType mode = Singleton<TempNetData>.Instance.OneUnlimitedMode == 1 ? EModeType.eOneUnlimited : EModeType.eOneUnlimitedAddition;


                    GameLogic.ModeManager.setModeType(mode);
                    Singleton<AgeManager>.Instance.arenaType = (EArenaType)arenaIndex;
                    startOnlineGame();
                }
                else if (userSyncType == UserSynchroizedType.NoSynchronized)
                {
                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("601");
                    enterNetType = IntoNetEntranceType.publicPorted;
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
                }
            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            }
        }
        else
        {
            GameLogic.SetUpdateUrl(url);

            UIManager.CreateUI(UIType.UI_UpdateTips);
        }

        // The team-battle flag and the analytics event are handled on every path, including the
        // update-tips and offline ones.
        if (Singleton<GameValues>.Instance.TeamBattle)
        {
            Singleton<GameValues>.Instance.TeamBattle = false;
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.ONLINE_PORTED_MODE);
    }

    public void startOnlineGame()
    {
        // Shared start for online matches. An empty name shows a tip and hides the loading mask
        // that a caller may have shown. Test players get a random name instead of the typed one. A
        // first game goes through onHideLoginView, any other game registers with BattleStartNet,
        // and then one arena event is sent.
        Singleton<AudioManager>.Instance.playButton();


        string name = inputItem.value;
        if (name.Length == 0)
        {
            GameObject tip = Instantiate(Resources.Load("prefab/Tips/tips1")) as GameObject;
            tip.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
            tip.transform.localScale = Vector3.one * 1f;
            tip.transform.localPosition = new Vector3(0, GameConfigs.height / 10 * 2, 0);
            UILabel label = tip.GetComponent<UILabel>();
            label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");

            UISprite bg = tip.transform.Find("bg").GetComponent<UISprite>();
            bg.width = label.width + 500;

            TweenPosition tweenPos = tip.AddComponent<TweenPosition>();
            tweenPos.from = tip.transform.localPosition;
            tweenPos.to = tip.transform.localPosition + new Vector3(0, GameConfigs.height / 10 * 1, 0);
            tweenPos.duration = 0.3f;
            tweenPos.delay = 1f;
            tweenPos.PlayForward();
            UIManager.showLoading(false);

            return;
        }
            Singleton<GameValues>.Instance.OnNet = true;
            Singleton<NativeDataManager>.Instance.setOnline(true);
            Singleton<SkillManager>.Instance.updateWeightCSV();

            // isTesting is set only for test players, which makes the next Start auto-click the
            // start button.
            if (Singleton<GameValues>.Instance.isTestPlayer)
            {
                Singleton<TempNetData>.Instance.nickName = Singleton<GameValues>.Instance.getRandomName().Trim();
            }
            else
            {
                Singleton<TempNetData>.Instance.nickName = name;
            }

        UmengUtils.m_builder.SendMessageByID(GAEventType.NETGAMENUMBER);
            Singleton<GameValues>.Instance.clear(true);

            if (Singleton<UserDataManager>.Instance.getIsFirstGame())
        {
            onHideLoginView(null);
        }
            else
        {
            if (Singleton<GameValues>.Instance.isTestPlayer)
            {
                Singleton<GameValues>.Instance.isTesting = true;
            }
            Singleton<BattleStartNet>.Instance.requestRegister(Singleton<TempNetData>.Instance.nickName);
        }

        if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eLow)
		{
			UmengUtils.m_builder.SendMessageByID(GAEventType.Online_low_arena_count_key);
		}
		else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHeigh)
		{
			UmengUtils.m_builder.SendMessageByID(GAEventType.Online_high_arena_count_key);
		}
		else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHot)
		{
			UmengUtils.m_builder.SendMessageByID(GAEventType.Online_hot_arena_count_key);
		}
		else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eDark)
		{
			UmengUtils.m_builder.SendMessageByID(GAEventType.Online_dark_arena_count_key);
		}
    }

    private void OnStartButtonPress(GameObject go, bool state)
    {
        // The label moves down by m_y while pressed and back to labely on release, so the label
        // follows the button's pressed sprite.
        startPress = state;

        if (state)
        {
            startlabel.localPosition = new Vector3(0, labely - m_y, 0);
        }
        else
        {
            startlabel.localPosition = new Vector3(0, labely, 0);
        }
    }

    private void OnStartButtonHover(GameObject go, bool state)
    {
        Debugger.Log("OnStartButtonHover " + state);
    }

    private void OnOfflineButtonPress(GameObject go, bool state)
    {
        offlinePress = state;

        if (state)
        {
            offlinelabel.localPosition = new Vector3(0, labely - m_y, 0);
        }
        else
        {
            offlinelabel.localPosition = new Vector3(0, labely, 0);
        }
    }

    private void onHideLoginView(object data)
    {
        // Pops every UI panel and then starts play through GameValues.
        UIManager.PopAll();
        Singleton<GameValues>.Instance.playAgain();
    }
    public void onStartGuide(object data)
    {
        //report new user guide
        InfocUtils.reportNewUserGuide(0, 0);
        // Reports the guide start and invokes OnOfflineButton by name after 0.5 s, so a new user's
        // first match is offline.
        Invoke("OnOfflineButton", 0.5f);
    }
    public void OnOfflineButton()
    {
        // Sets up a local match in order: mode, rewards, arena, offline flags and nickname, then a
        // random map id and monsters, before the UI is popped. Disabling offlineButton blocks
        // further taps on it.
        Singleton<TempNetData>.Instance.ReliveTimes = 0;
        Singleton<TempNetData>.Instance.ShowRevivePanelTimes = 0;

        Singleton<MiniMapManager>.Instance.HideMap();
        GameLogic.ModeManager.setModeType(EModeType.eOneUnlimited);
        Singleton<BattleManager>.Instance.resetReward();
        Singleton<AgeManager>.Instance.arenaType = (EArenaType)arenaIndex;
        Singleton<AudioManager>.Instance.playButton();
        offlineButton.enabled = false;
        Singleton<GameValues>.Instance.OnNet = false;
        Singleton<NativeDataManager>.Instance.setOnline(false);
        Singleton<SkillManager>.Instance.updateWeightCSV();
        Singleton<TempNetData>.Instance.nickName = inputItem.value;
		Singleton<UserDataManager>.Instance.NickName = inputItem.value;

        Singleton<MapRandomer>.Instance.randomMapId();
        Singleton<MonsterManager>.Instance.MonsterInit();

		UIManager.PopAll();
		UmengUtils.m_builder.SendMessageByID(GAEventType.GAMENUMBER);

        // Players past their first game get a random map; the first game keeps the map id chosen
        // above.
        if (!Singleton<UserDataManager>.Instance.getIsFirstGame())
        {
            Singleton<MapRandomer>.Instance.randomMap();
        }
        // Hides all three connection icons, since they do not apply offline.
        if (GameLogic.UIRootController != null)
        {
            if (GameLogic.UIRootController.wifiGood != null)
                GameLogic.UIRootController.wifiGood.SetActive(false);
            if (GameLogic.UIRootController.wifibed != null)
                GameLogic.UIRootController.wifibed.SetActive(false);
            if (GameLogic.UIRootController.wifioff != null)
                GameLogic.UIRootController.wifioff.SetActive(false);
        }

        Singleton<GameValues>.Instance.playAgain();

        if (Singleton<GameValues>.Instance.quitGameBtn != null)
        {
            Singleton<GameValues>.Instance.quitGameBtn.SetActive(true);
        }
        

        if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eLow)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_low_arena_count_key);
        }
        else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHeigh)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_high_arena_count_key);
        }
        else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eHot)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_hot_arena_count_key);
        }
        else if (Singleton<AgeManager>.Instance.arenaType == EArenaType.eDark)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Offline_dark_arena_count_key);
        }

        // Offline play shows the single-player rank panel and hides the 5v5 rank and team-kill
        // objects.
        if (Singleton<GameValues>.Instance.rankObject)
        {
            Singleton<GameValues>.Instance.rankObject.SetActive(true);
        }

        if (Singleton<GameValues>.Instance.rank5V5Object)
        {
            Singleton<GameValues>.Instance.rank5V5Object.SetActive(false);
            Singleton<GameValues>.Instance.teamkilling5V5.SetActive(false);
        }
        
    }

    public void OnSettingButton()
    {
        // The settings inner-card click is reported only when that card can be shown.
        if (DeviceHelper.canShowSettingInnerCard())
        {
            InfocUtils.reportTabShow(TAB_SENCE.SENCE_SETTING, 2);
        }
        Singleton<AudioManager>.Instance.playButton();
        UIManager.CreateUI(UIType.UI_SettingPanel);
    }

    public void OnNoticeButton(GameObject btn)
    {
        // The notice panel click is reported only when NetForNotice has not started.
        if (NetForNotice.Instance.isStart == false)
        {
            InfocUtils.ReportNoticePanel(0, 0, 1);
        }
        if (DeviceHelper.isNetworkReady())
        {
            FentaRel.TKEvent("TKE_NOTICE_BOARD_CLICK");
            UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
            Debugger.Log("login: userSyncType   " + (int)userSyncType);
            // Unsynced accounts sync with Notice stored for replay; during a running sync,
            // Update's polling replays it; synced accounts load the notice data at once.
            if (userSyncType == UserSynchroizedType.NoSynchronized)
            {
                UIManager.showLoading(true);
                enterNetType = IntoNetEntranceType.Notice;
                Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
            }
            else if (userSyncType == UserSynchroizedType.SynchronizedIng)
            {
                enterNetType = IntoNetEntranceType.Notice;
                UIManager.showLoading(true);
                isSyncSwitch = true;
            }
            else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
            {
                PrepareShowNocicePanel();
            }
        }
        else
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
        }
    }

    public void PrepareShowNocicePanel()
    {
        // Loading the notice data is left to NetForNotice, which is also expected to show the
        // panel.
        NetForNotice.Instance.LoadNoticeData();
    }

    public void OnFreeAdButton()
    {
        Singleton<AudioManager>.Instance.playButton();
        UIManager.CreateUI(UIType.UI_FreeAd);
    }

    private void OnDiamondButton(GameObject obj)
    {
        // Offline shows a tip. Unsynced accounts sync with the diamond entry stored; during a
        // running sync, Update polls; synced accounts open the store. The tab is chosen by the
        // clicked object's name: diamondButton opens the diamond tab and any other name the gold
        // tab.
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_DIAMONDS_ICON);
        Umeng.Analytics.Event("mag_buy_new_card");
        if (DeviceHelper.isNetworkReady())
        {
            UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
            Debugger.Log("onDiamondButton: userSyncType   " + (int)userSyncType);
            Singleton<AudioManager>.Instance.playButton();
            if (userSyncType == UserSynchroizedType.NoSynchronized)
            {
                Debug.LogError(GzDebug.GetLogError("未同步"));
                UIManager.showLoading(true);
                enterNetType = IntoNetEntranceType.diamond;
                UIManager.setLoadingResquestType("501");
                Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
            }
            else if (userSyncType == UserSynchroizedType.SynchronizedIng)
            {
                enterNetType = IntoNetEntranceType.diamond;
                UIManager.showLoading(true);
                UIManager.setLoadingResquestType("502");
                isSyncSwitch = true;
            }
            else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
            {
                Singleton<AudioManager>.Instance.playButton();
				UIClass ac = UIManager.CreateUI(UIType.UI_DiamondStore);

				StorePanelManager s = ac.obj.GetComponent<StorePanelManager>();
				if (obj.name == "diamondButton")
				{
                    Debug.LogError("按的是钻石");
					s.SetStoreType(UIType.UI_DiamondStore);
				}
				else
				{
                    Debug.LogError("按的是金币");
					s.SetStoreType(UIType.UI_GlodCoinStore);
				}

                s.SetFromType(UIType.UI_Start, null);
            }
        }
        else
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
        }
    }

    private void OnGlodButton(GameObject obj)
    {
        // Same sync pattern as OnDiamondButton, without the running-sync branch; the synced branch
        // opens the diamond store UI without choosing a tab.
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_COINS_ICON);
        if (DeviceHelper.isNetworkReady())
        {
            UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
            Debugger.Log("onGoldButton: userSyncType   " + (int)userSyncType);
            Singleton<AudioManager>.Instance.playButton();
            if (userSyncType == UserSynchroizedType.NoSynchronized)
            {
                UIManager.showLoading(true);
                enterNetType = IntoNetEntranceType.Gold;

                UIManager.setLoadingResquestType("401");
                Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
            }
            else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
            {
                Singleton<AudioManager>.Instance.playButton();
                UIManager.CreateUI(UIType.UI_DiamondStore);
            }
        }
        else
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
        }
    }

    public void OnTimeBattleButton()
    {
        // The click is tracked only when either activity points at the timed mode (id 3).
        if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 3 || Singleton<WeekendActivityVarManger>.Instance.activityGame == 3)
        {
            FentaRel.TKEvent(FentaRel.TKE_1220_LIMTED_ACTIVITY_CLICK);
        }
        Singleton<AudioManager>.Instance.playButton();
        string url = _getUpdateUrl();
        if (url == string.Empty)
        {
            if (DeviceHelper.isNetworkReady())
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                Debugger.Log("onTimeBattleButton: userSyncType   " + (int)userSyncType);
                Singleton<AudioManager>.Instance.playButton();
                if (userSyncType == UserSynchroizedType.NoSynchronized)
                {
                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("301");
                    enterNetType = IntoNetEntranceType.TimeLimited;
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
                }
                else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    // The timed mode always uses the eHeigh arena, whatever arena is selected.
                    GameLogic.ModeManager.setModeType(EModeType.eOneLimited);
                    Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
                    if (Singleton<GameValues>.Instance.TeamBattle)
                    {
                        Singleton<GameValues>.Instance.TeamBattle = false;
                    }
                    startOnlineGame();
                }
            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            }
        }
        else
        {
            GameLogic.SetUpdateUrl(url);

			UIManager.CreateUI(UIType.UI_UpdateTips);
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.FLASH_GAME_MODE);
    }

    public void OnTeam5V5Button()
    {
        // Unlike OnStartButtonClick, the empty-name check comes before the update URL check here.
        if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 5 || Singleton<WeekendActivityVarManger>.Instance.activityGame == 5)
        {
            FentaRel.TKEvent(FentaRel.TKE_1220_5V5_ACTIVITY_CLICK);
        }
        Singleton<AudioManager>.Instance.playButton();
        string name = inputItem.value;
        if (name.Length == 0)
        {
            GameObject tip = Instantiate(Resources.Load("prefab/Tips/tips1")) as GameObject;
            tip.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
            tip.transform.localScale = Vector3.one * 1f;
            tip.transform.localPosition = new Vector3(0, GameConfigs.height / 10 * 2, 0);
            UILabel label = tip.GetComponent<UILabel>();
            label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");

            UISprite bg = tip.transform.Find("bg").GetComponent<UISprite>();
            bg.width = label.width + 500;

            TweenPosition tweenPos = tip.AddComponent<TweenPosition>();
            tweenPos.from = tip.transform.localPosition;
            tweenPos.to = tip.transform.localPosition + new Vector3(0, GameConfigs.height / 10 * 1, 0);
            tweenPos.duration = 0.3f;
            tweenPos.delay = 1f;
            tweenPos.PlayForward();
            return;
        }
        string url = _getUpdateUrl();
        if (url == string.Empty)
        {
            if (DeviceHelper.isNetworkReady())
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                Debugger.Log("on5v5Button: userSyncType   " + (int)userSyncType);
                Singleton<AudioManager>.Instance.playButton();
                if (userSyncType == UserSynchroizedType.NoSynchronized)
                {
                    enterNetType = IntoNetEntranceType.Team5v5;
                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("201");
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
                }
                else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    Singleton<NativeDataManager>.Instance.SetTempNickName(name);
                    Singleton<Team5v5Manager>.Instance.createTeam(createTeamCallback);
                    UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_5V5_ENTRANCE);
                }
            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            }
        }
        else
        {
            GameLogic.SetUpdateUrl(url);

			UIManager.CreateUI(UIType.UI_UpdateTips);
		}
    }

    private void createTeamCallback(bool bSuccess, Team5v5Manager.ERROR_CODE code)
    {
        // Opens the 5v5 panel on success and only logs the code on failure; the loading mask is
        // hidden either way.
        if (bSuccess)
        {
            UIManager.CreateUI(UIType.UI_Team5V5Panel);
        }
        else
        {
            Debugger.Log("create team fail error code is " + code);
        }
        UIManager.showLoading(false);
    }

    public void OnTeamButton()
    {
        // Same order as OnTeam5V5Button; a synced account saves the typed name as the temporary
        // nickname before opening the create-team panel.
        string name = inputItem.value;
        if (name.Length == 0)
        {
            GameObject tip = Instantiate(Resources.Load("prefab/Tips/tips1")) as GameObject;
            tip.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
            tip.transform.localScale = Vector3.one * 1f;
            tip.transform.localPosition = new Vector3(0, GameConfigs.height / 10 * 2, 0);
            UILabel label = tip.GetComponent<UILabel>();
            label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");

            UISprite bg = tip.transform.Find("bg").GetComponent<UISprite>();
            bg.width = label.width + 500;

            TweenPosition tweenPos = tip.AddComponent<TweenPosition>();
            tweenPos.from = tip.transform.localPosition;
            tweenPos.to = tip.transform.localPosition + new Vector3(0, GameConfigs.height / 10 * 1, 0);
            tweenPos.duration = 0.3f;
            tweenPos.delay = 1f;
            tweenPos.PlayForward();
            return;
        }
        string url = _getUpdateUrl();
        if (url == string.Empty)
        {
            if (DeviceHelper.isNetworkReady())
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                Debugger.Log("onTeamButton: userSyncType   " + (int)userSyncType);
                Singleton<AudioManager>.Instance.playButton();
                if (userSyncType == UserSynchroizedType.NoSynchronized)
                {
                    enterNetType = IntoNetEntranceType.TeamBattle;
                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("101");
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
                }
                else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    Singleton<NativeDataManager>.Instance.SetTempNickName(name);
                    UIManager.CreateUI(UIType.UI_CreateTeam);
                }
            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            }
        }
        else
        {
            GameLogic.SetUpdateUrl(url);
			UIManager.CreateUI(UIType.UI_UpdateTips);
		}
    }

    public void OnRateButton()
    {
        Singleton<AudioManager>.Instance.playButton();
        RateManager.OpenUrl();
    }

    public void OnMoreButton()
    {
        FentaRel.TKEvent("TKE_LIEBAO_GAME_CLICK");
        InfocUtils.reportTabShow(TAB_SENCE.SENCE_FAMILY, 2);
        Singleton<AudioManager>.Instance.playButton();
        UIManager.CreateUI(UIType.UI_MoreGames);
    }

    public void OnTestButton()
    {
        // Toggles the test-player flag, saves it in native data and redraws the test button.
        Singleton<GameValues>.Instance.isTestPlayer = !Singleton<GameValues>.Instance.isTestPlayer;
        Singleton<NativeDataManager>.Instance.setTesting(Singleton<GameValues>.Instance.isTestPlayer);
        updateTest();
    }


    public void OnChangeNameButton()
    {
        Singleton<AudioManager>.Instance.playButton();
        // Puts a random name in the input, saves it as the temporary nickname and reports it at
        // once.
        string name = Singleton<GameValues>.Instance.getRandomName();
		inputItem.value = name;
		Singleton<NativeDataManager>.Instance.SetTempNickName(name);
        ReportedNickName();
    }

    private void updateTest()
    {
        // Both label copies and the sprite follow the stored testing flag.
        if (Singleton<NativeDataManager>.Instance.getTesting())
        {
            testButton.transform.Find("SkillLabel").GetComponent<UILabel>().text = "testing";
            testButton.transform.Find("SkillLabel_shadow").GetComponent<UILabel>().text = "testing";
            testButton.normalSprite = "voice";
        }
        else
        {
            testButton.transform.Find("SkillLabel").GetComponent<UILabel>().text = "dont test";
            testButton.transform.Find("SkillLabel_shadow").GetComponent<UILabel>().text = "dont test";
            testButton.normalSprite = "mute";
        }
    }

    public void OnButtonLeft()
    {
        // Returns at the lower bound. Otherwise it steps down, hides the left arrow on reaching 1
        // and shows the right arrow when leaving 4 (e.g. 4 to 3). The new arena is saved in
        // UserDataManager and the lock state redrawn.
        Singleton<AudioManager>.Instance.playButton();
        if (arenaIndex == minArenaIndex)
        {
            return;
        }
        rightAction.SetActive(false);
        arenaIndex--;
        if (arenaIndex == minArenaIndex)
        {
            buttonLeft.gameObject.SetActive(false);
        }
        if (arenaIndex == arenaMaxIndex - 1)
        {
            buttonRight.gameObject.SetActive(true);
        }

        label_arenaname.text = Singleton<LanguageManager>.Instance.getLanguageByTID(Singleton<AgeManager>.Instance.getArenaTidByType(arenaIndex));

        Singleton<AgeManager>.Instance.arenaType = (EArenaType)arenaIndex;
        Singleton<UserDataManager>.Instance.setArenaType(Singleton<AgeManager>.Instance.arenaType);
        updateUILockState();
    }

    public void OnButtonRight()
    {
        Singleton<AudioManager>.Instance.playButton();
        if (arenaIndex == arenaMaxIndex)
        {
            return;
        }

        // Entering an arena with the unlock-right flag clears that flag. After the step, the arrow
        // animation shows again if the arena after the new one also has the flag; e.g. moving from
        // 2 clears the flag for 3 and checks it for 4.
        if (Singleton<NativeDataManager>.Instance.getArenaUnlockRight(arenaIndex + 1))
        {
            Singleton<NativeDataManager>.Instance.setNewArenaUnlock(arenaIndex + 1);
            rightAction.SetActive(false);
        }

        arenaIndex++;
        if (arenaIndex < arenaMaxIndex && Singleton<NativeDataManager>.Instance.getArenaUnlockRight(arenaIndex + 1))
        {
            rightAction.SetActive(true);
        }
        if (arenaIndex == arenaMaxIndex)
        {
            buttonRight.gameObject.SetActive(false);
        }
        if (arenaIndex == minArenaIndex + 1)
        {
            buttonLeft.gameObject.SetActive(true);
        }

        label_arenaname.text = Singleton<LanguageManager>.Instance.getLanguageByTID(Singleton<AgeManager>.Instance.getArenaTidByType(arenaIndex));


        Singleton<AgeManager>.Instance.arenaType = (EArenaType)arenaIndex;
        Singleton<UserDataManager>.Instance.setArenaType(Singleton<AgeManager>.Instance.arenaType);

        updateUILockState();
        // After the arena is saved, the first-unlock state for the eHeigh arena is marked as seen
        // when it is still set.
        if (Singleton<UserDataManager>.Instance.getArenaHeighFirstUnlock())
        {
            Singleton<UserDataManager>.Instance.setArenaHeighFirstUnlock(); //Heigh场解锁提示
        }
    }

	//刷新钻石和金币
	private void goldUpdate()
	{
		// Compares the strings first, so the labels are assigned only when a count changes, even
		// though Update calls this every frame.
		if (goldLabel.text != Singleton<UserDataManager>.Instance.CoinNum.ToString())
		{
			goldLabel.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
		}
		if (diamondLabel.text != Singleton<NativeDataManager>.Instance.getDiamondNum(0).ToString())
		{
			diamondLabel.text = Singleton<NativeDataManager>.Instance.getDiamondNum(0).ToString();
		}

	}

	private void skinIconUpdate()
	{
		// Rewrites the three sprite names only when the equipped skin resource id differs from
		// curSkinID.
		if (curSkinID != Singleton<UserDataManager>.Instance.GetSkinResID())
		{
			curSkinID = Singleton<UserDataManager>.Instance.GetSkinResID();
			string skinImg = "char_" + curSkinID.ToString();
			chooseSkinButton.normalSprite = skinImg;
			chooseSkinButton.hoverSprite = skinImg;
			chooseSkinButton.pressedSprite = skinImg;
		}
	}

	private void showBgByIndex(int index)
    {
        // The index is 1-based; a value outside the background list leaves the current background
        // and icon unchanged. The icon comes from arenaList at the same position.
        int i = index-1;
        if (i >= 0 && i < bgList.Count)
        {
            if (curBg)
            {
                curBg.SetActive(false);
            }
            curBg = bgList[i];
            curBg.SetActive(true);

            if (curArena)
            {
                curArena.SetActive(false);
            }
            curArena = arenaList[i];
            curArena.SetActive(true);

        }
    }

    protected void networkDelayCheck()
    {
        Debugger.Log("[delay] ready check.");
        // Returns at once once a check has started. A missing cloud section or a global_delay_open
        // of 0 or less returns without setting the flag, so a later call reads the cloud data
        // again.
        if (ms_bHasDelayChecked) 
        {
            return;
        }

        Debugger.Log("[delay] start check.");

        string section = "section_global_delay";
        string cloudData = DeviceHelper.getCloudData(2, section);

        if (cloudData == string.Empty)
        {
            Debugger.Log("[delay] no cloud section '" + section + "'.");
            return;
        }

        Debugger.Log("[delay] cloud data = " + cloudData);

        JsonData json = LitJson.JsonMapper.ToObject(cloudData);

        int global_delay_open = (int)json["global_delay_open"];

        if (global_delay_open <= 0)
        
        {
            return;
        }

        // The three values are read from the cloud JSON and handed to NetManager, which runs the
        // check.
        string delayServerUrl = (string)json["delayServerUrl"];
        string reportServerUrl = (string)json["reportServerUrl"];
        string reportToken = (string)json["reportToken"];

        Singleton<NetManager>.Instance.networkChect(delayServerUrl, reportServerUrl, reportToken);

        ms_bHasDelayChecked = true;
    }

    protected string _getUpdateUrl()
    {
        // 国内版玩家无版本管理
        if (UmengUtils.m_channel == ChannelType.CN)
        {
            return string.Empty;
        }

        // Every caller treats an empty string as no update and goes on with its own action.
        string section = "section_update";
        string cloudData = DeviceHelper.getCloudData(2, section);

        if (cloudData == string.Empty)
        {
            Debugger.Log("[update] no cloud section '" + section + "'.");
            return string.Empty;
        }

        Debugger.Log("[update] cloud data = " + cloudData);

        JsonData json = LitJson.JsonMapper.ToObject(cloudData);

        if (((IDictionary)json).Contains("version"))
        {
            // Version throws on a string it cannot parse, and a version with fewer parts compares
            // lower, so a local 1.2 against a cloud 1.2.0 does return the URL.
            Version localVer = new Version(DeviceHelper.getVersionCode());
            Version cloudVer = new Version((string)json["version"]);
            // An update URL is returned only when the local version is lower than the cloud
            // version. With local 1.2.0 and cloud 1.2.0 the player is not sent to the update page.
            if (localVer < cloudVer)
            {
                if (((IDictionary)json).Contains("url"))
                {
                    string url = (string)json["url"];
                    Debugger.Log("[update] url = " + url);
                    return url;
                }
                else
                {
                    Debugger.Log("[update] no url in json.");
                    return string.Empty;
                }
            }
            else
            {
                Debugger.Log("[update] localVer >= cloudVer (" + localVer + " >= " + cloudVer + ").");
                return string.Empty;
            }
        }
        else
        {
            Debugger.Log("[update] no version in json.");
        }
        return string.Empty;
    }

    private void refreshMarqueeInfo(bool bIsHide = true, bool bIsSendMsg = true)
    {
        // Returns at once when GzProcessFlag disallows the marquee.
        if (!GzProcessFlag.Instance.canRunMarquee())
        {
            return;
        }

        if (nexttipbgObj)
        {
            // Old users with at most 10 gold marquee showings get a fixed local text. Otherwise
            // the bar is hidden when bIsHide is set, and the server text is requested when
            // bIsSendMsg is set.
            if (Singleton<NativeDataManager>.Instance.getOldUserAcceptAward() == 1 && Singleton<NativeDataManager>.Instance.getGoldMarqueeCount() <= 10)
            {
                nexttipbgObj.SetActive(true);
                nexttipbgObj.transform.Find("nexttip").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
                nexttipbgObj.transform.Find("nexttip").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("shengjitishi_2_bs");
                // Text width is estimated at 30 units per character; past 1400 the tween end and
                // duration grow with it. For example, 50 characters give 1500, so to.x becomes
                // -1900 and the duration (800 + 1500) / 80 = 28.75 s.
                int textLength = nexttipbgObj.transform.Find("nexttip").GetComponent<UILabel>().text.Length * 30;
                if (textLength > 1400)
                {
                    nexttipbgObj.transform.Find("nexttip").GetComponent<TweenPosition>().to.x = -400 - textLength;
                    nexttipbgObj.transform.Find("nexttip").GetComponent<UITweener>().duration = (800 + textLength) / 80f;
                }
            }
            else
            {
                if (bIsHide)
                {
                    nexttipbgObj.SetActive(false);
                    nexttipbgObj.transform.Find("nexttip").GetComponent<UILabel>().text = string.Empty;
                }

                nexttipbgObj.transform.Find("nexttip").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;

                if (bIsSendMsg)
                {
                    sendMarqueeRequest();
                }
            }
        }
    }

    private void sendMarqueeRequest()
    {
        // Sends nothing unless the debug marquee flag is on.
        if (!GzDebug.gz_test_marquee)
        {
            return;
        }
        JsonObject jo = new JsonObject();

        String language = "CN";

        // Languages without a case keep the default code CN.
        switch (Singleton<LanguageManager>.Instance.getLanguageType())
        {
            case SystemLanguage.ChineseSimplified:
                language = "CN";
                break;
            case SystemLanguage.English:
                language = "EN";
                break;
            case SystemLanguage.Portuguese:
                language = "BX";
                break;
            case SystemLanguage.Spanish:
                language = "ES";
                break;
            case SystemLanguage.Russian:
                language = "RU";
                break;
            case SystemLanguage.ChineseTraditional:
                language = "CNTR";
                break;
            case SystemLanguage.Japanese:
                language = "JP";
                break;
            case SystemLanguage.Korean:
                language = "KR";
                break;
            default:
                break;
        }

        jo.encode("lan", language);
        jo.encode("key", "pmd");
        // Records the request start under the task name, so the response can report how long it
        // took.
        GzTimeManage.Instance.addStartTime(NetConfig.HttpTaskType.HttpTaskType_Marquee.ToString());
        string r = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Marquee, jo, string.Empty, responseMarquee);
    }

    private void responseMarquee(NetData netData)
    {
        // Reports the request time and URL, then removes their entries from NetManager, before
        // looking at success.
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_Marquee
        , netData._errorCode
        , Singleton<NetManager>.Instance.httpRequestTime[netData._key]             //耗时
        , Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);              //url
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_Marquee, netData._key);

        // A failure, empty data or unparsable JSON hides the bar through refreshMarqueeInfo with
        // bIsSendMsg false, so no new request is sent in a loop. Code 0 with an empty value also
        // hides it; any other code leaves the bar as it was.
        if (netData == null || !netData._isSuccess)
        {
            refreshMarqueeInfo(true, false);
            Debugger.Log("lanxu netData == null||netData._isSuccess==false");
            return;
        }

        if (string.IsNullOrEmpty(netData._data))
        {
            refreshMarqueeInfo(true, false);
            Debugger.Log("lanxu netData._data is true");
            return;
        }
        MarqueeServerInfo data = LitJson.JsonMapper.ToObject<MarqueeServerInfo>(netData._data);
        if (data == null)
        {
            refreshMarqueeInfo(true, false);
            Debugger.Log("lanxu data == null || string.IsNullOrEmpty(data.data)");
            return;
        }
        if (data.code == 0)
        {
            if (string.IsNullOrEmpty(data.data.value))
            {
                refreshMarqueeInfo(true, false);
                return;
            }
            if (nexttipbgObj)
            {
                nexttipbgObj.SetActive(true);
                nexttipbgObj.transform.Find("nexttip").GetComponent<UILabel>().text = data.data.value;
                // Uses the same length estimate and scroll adjustment as refreshMarqueeInfo.
                int textLength = nexttipbgObj.transform.Find("nexttip").GetComponent<UILabel>().text.Length * 30;
                if (textLength > 1400)
                {
                    nexttipbgObj.transform.Find("nexttip").GetComponent<TweenPosition>().to.x = -400 - textLength;
                    nexttipbgObj.transform.Find("nexttip").GetComponent<UITweener>().duration = (800 + textLength) / 80f;
                }
            }
        }
    }

    public void hideGoldAndDiamondUI()
    {
        // Hides the currency bar while a full-screen panel such as the hero or mail panel is open;
        // showGoldAndDiamondUI restores it.
        Transform gold = transform.FindChild("home_gold");
        Transform diamond = transform.FindChild("home_diamond");
        if (gold)
        {
            gold.gameObject.SetActive(false);

        }
        if (diamond)
        {
            diamond.gameObject.SetActive(false);
        }
    }

    public void showGoldAndDiamondUI()
    {
        Transform gold = transform.FindChild("home_gold");
        Transform diamond = transform.FindChild("home_diamond");
        if (gold)
        {
            gold.gameObject.SetActive(true);
        }
        if (diamond)
        {
            diamond.gameObject.SetActive(true);
        }
    }

    private void checkOldUserGoldLabelShow()
    {

    }

    /**************** 视频次数 *******************/
    //http协议请求服务器剩余视频次数
    private void sychVedioCountDown()
    {
        // Sends the user id, the device id and Unity's device identifier, and records the start
        // time for reporting.
        Debugger.Log("yuhan sychVedioCountDown");
        JsonObject jo = new JsonObject();
        jo.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        string deviceID = DeviceHelper.getDeviceId();
        jo.encode("deviceId", deviceID);
        jo.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
        jo.encode("idType", 0);
        GzTimeManage.Instance.addStartTime(ReportHttpTaskType.HttpTaskType_GetVedioCountDown.ToString());
        string httpUrl = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, jo, string.Empty, onResponseVedioCountDown);
        Debugger.Log("sychVedioCountDown url: " + httpUrl);
    }

    private void onResponseVedioCountDown(NetData netData)
    {
        // Logs and reports the timing, then frees the request entries. Only a successful response
        // with code 0 updates adCount and the badge; other results leave both unchanged.
        GzTimeManage.Instance.LogDiffTimeStr("收到查询视频时间协议", ReportHttpTaskType.HttpTaskType_GetVedioCountDown.ToString(), true);
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_GetVedioCountDown, netData._errorCode
        , Singleton<NetManager>.Instance.httpRequestTime[netData._key]             //耗时
        , Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]
        );              //url

        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_GetVedioCountDown, netData._key);
        Debugger.Log("yuhan onResponseVedioCountDown: " + netData._data.ToString());
        if (netData._isSuccess)
        {
            VedioAdCountDown adCountDownJo = LitJson.JsonMapper.ToObject<VedioAdCountDown>(netData._data);
            if (adCountDownJo.code == 0)
            {
                int count = adCountDownJo.data.a_times;
                adCount = count;
                setVedioAdCount(count);
            }
        }
    }

    /// <summary>
    /// 设置主界面上右上角红色小按钮"视频次数"
    /// </summary>
    public void setVedioAdCount(int count)
    {
        // Looks the badge up again if Start could not find it, and returns when it is still
        // missing.
        if (videoCounts == null)
        {
            videoCounts = transform.FindChild("Container/theatre/times");
            if (videoCounts == null)
            {
                return;
            }
        }

        // Adds one for each active week card to the ad count; for example, an active common card
        // and a count of 2 show 3.
        int commonCardDayCount = Singleton<NativeDataManager>.Instance.getWeekCardCommon() > 0 ? 1 : 0;
        int advanceCardDayCount = Singleton<NativeDataManager>.Instance.getWeekCardAdvance() > 0 ? 1 : 0;
        int result = commonCardDayCount + advanceCardDayCount + count;
        if (result > 0)
        {
            videoCounts.gameObject.SetActive(true);
            videoCounts.GetComponent<UILabel>().text = result.ToString();
        }
        else
        {
            videoCounts.gameObject.SetActive(false);
        }
         
        videoCounts.gameObject.SetActive(count > 0);
    }

    public void RefreshSevenDayRecord()
    {
      // The red sprite shows while a gift can be claimed; once the seven days are over, the whole
      // button is hidden. Nothing changes when the sprite node is missing.
      Transform SevenDayBtn = transform.FindChild("ShinkPanel/wBtns/continuousLogin/sprite");
      if (SevenDayBtn != null)
      {
        SevenDayBtn.gameObject.SetActive(Singleton<UserDataManager>.Instance.CanAcceptGift());
        if (Singleton<UserDataManager>.Instance.SevenDaysOver())
        {
          
          Transform parentBtn = transform.FindChild("ShinkPanel/wBtns/continuousLogin");
          if (parentBtn != null)
          {
            parentBtn.gameObject.SetActive(false);
          }
        }
      }
    }

    #region 首充逻辑
    public void onClickFirstChargeBtn()
    {
        // Offline shows a weak-signal tip placed by Screen.height. Otherwise it requests the
        // first-charge data and, only on code 0, opens the panel and passes it the data; every
        // response hides the loading mask first.
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_FIRSTPAY_ICON);
        if (!DeviceHelper.isNetworkReady()) {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak")
                    , new Vector3(0, Screen.height / 10f * 2f, 0), false);
            return;
        }

        UIManager.showLoading(true);

        FirstChargeRewardUpLoadData reqData = new FirstChargeRewardUpLoadData();
        reqData.userId = Singleton<UserDataManager>.Instance.UserId;
        Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_FirstCharge, reqData, (NetData netData) =>
        {
            Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_FirstCharge, netData._errorCode
            , Singleton<NetManager>.Instance.httpRequestTime[netData._key]             //耗时
            , Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);              //url
            Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);

            UIManager.showLoading(false);

            if (netData._isSuccess)
            {
                FirstChargeRewardRecvContent recvContent = LitJson.JsonMapper.ToObject<FirstChargeRewardRecvContent>(netData._data);
                if (recvContent.code == 0)
                {
                    UIClass firstChargePanel = UIManager.CreateUI(UIType.UI_FirstCharge);
                    if (firstChargePanel != null && firstChargePanel.obj != null)
                    {
                        UIFirstChargePanel firstChargeManager = firstChargePanel.obj.GetComponent<UIFirstChargePanel>();
                        if (firstChargeManager != null)
                        {
                            firstChargeManager.setDataToPanel(recvContent.data);
                        }
                    }
                }
            }
        });
    }
    #endregion

    #region 周卡
    private void syncWeekCardState()
    {
        // Asks CommonHttpManager to refresh the week-card state; the result arrives in
        // onSyncWeekCardStateFinish.
        Debugger.Log ("syncWeekCardState");
        Singleton<CommonHttpManager>.Instance.refreshWeekCardStateRequest(onSyncWeekCardStateFinish);
    }

    private void onSyncWeekCardStateFinish (bool bSuccess, int errorCode)
    {
        // The badge shows when adCount plus one for each active week card is above 0. adCount is
        // still 0 if the ad count response has not arrived yet. Error codes -1, -2 and -4 are only
        // logged, and other codes are ignored.
        if (bSuccess)
        {
            int commonCardDayCount = Singleton<NativeDataManager>.Instance.getWeekCardCommon() > 0 ? 1 : 0;
            int advanceCardDayCount = Singleton<NativeDataManager>.Instance.getWeekCardAdvance() > 0 ? 1 : 0;
            int result = adCount + commonCardDayCount + advanceCardDayCount;
            if (result > 0)
            {
                diamondCounts.gameObject.SetActive(true);
            }
            else
            {
                diamondCounts.gameObject.SetActive(false);
            }
        }
        else if (errorCode == -1)
        {
            Debugger.Log ("参数为空");
        }
        else if (errorCode == -2)
        {
            Debugger.Log ("玩家的userId为空");
        }
        else if (errorCode == -4)
        {
            Debugger.Log ("玩家尚未购买任何卡片");
        }
    }
    #endregion END - 周卡

    #region 大逃杀模式模块
    public void onClickBattleRoyaleBtn()
    {
        // The click is tracked when either activity points at battle royale (id 9).
        if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 9 || Singleton<WeekendActivityVarManger>.Instance.activityGame == 9)
        {
            FentaRel.TKEvent(FentaRel.TKE_1220_BATTEL_ACTIVITY_CLICK);
        }
        if (!DeviceHelper.isNetworkReady())
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection")
                , new Vector3(0, GameConfigs.height / 10 * 2, 0), true);
            return;
        }

        // A sync in progress returns silently. Past this point both start buttons are disabled
        // against repeated taps, and every exit path enables them again, either directly or in a
        // callback.
        UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
        if (userSyncType == UserSynchroizedType.SynchronizedIng)
        {
            return;
        }

        if (m_btnBattleRoyaleStart != null)
        {
            m_btnBattleRoyaleStart.enabled = false;
        }

        if (m_btnBigBattleRoyaleStart != null)
        {
            m_btnBigBattleRoyaleStart.enabled = false;
        }

		Singleton<AudioManager>.Instance.playButton();

        Singleton<GameValues>.Instance.skyPanel.SetActive(true);
        string url = _getUpdateUrl();
        if (url == string.Empty)
        {
                string name = inputItem.value;
                if (name.Length == 0)
                {
                    GameObject tip = Instantiate(Resources.Load("prefab/Tips/tips1")) as GameObject;
                    tip.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
                    tip.transform.localScale = Vector3.one * 1f;
                    tip.transform.localPosition = new Vector3(0, GameConfigs.height / 10 * 2, 0);
                    UILabel label = tip.GetComponent<UILabel>();
                    label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");

                    UISprite bg = tip.transform.Find("bg").GetComponent<UISprite>();
                    bg.width = label.width + 500;

                    TweenPosition tweenPos = tip.AddComponent<TweenPosition>();
                    tweenPos.from = tip.transform.localPosition;
                    tweenPos.to = tip.transform.localPosition + new Vector3(0, GameConfigs.height / 10 * 1, 0);
                    tweenPos.duration = 0.3f;
                    tweenPos.delay = 1f;
                    tweenPos.PlayForward();
                    UIManager.showLoading(false);
                    
                    if (m_btnBattleRoyaleStart != null)
                    {
                        m_btnBattleRoyaleStart.enabled = true;
                    }

                    if (m_btnBigBattleRoyaleStart != null)
                    {
                        m_btnBigBattleRoyaleStart.enabled = true;
                    }
                    return;
                }

                if (Debugger.ifLog)
                {
                    Debugger.Log("login: userSyncType   " + (int)userSyncType);
                }

                if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    // A typed name different from the stored nickname is first registered with the
                    // server; only a response containing data saves the new nickname and continues
                    // to gotoBattleRoyale.
                    if (name.CompareTo(Singleton<UserDataManager>.Instance.NickName) != 0)
                    {
                        //这里进行改名请求

                        JsonObject jo = new JsonObject();
                        jo.encode("userId", Singleton<UserDataManager>.Instance.UserId);
                        string deviceID = DeviceHelper.getDeviceId();
                        jo.encode("hardid", deviceID);
                        jo.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
                        jo.encode("nickName", name);

                        string httpStart = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER, jo, string.Empty,
                            (NetData netData) =>
                            {
                                Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_REGISTER, netData._errorCode
                                    , Singleton<NetManager>.Instance.httpRequestTime[netData._key]             //耗时
                                    , Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
                                Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
                                ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_REGISTER, netData._key);
                                if (!netData._isSuccess)
                                {
                                    if (m_btnBattleRoyaleStart != null)
                                    {
                                        m_btnBattleRoyaleStart.enabled = true;
                                    }

                                    if (m_btnBigBattleRoyaleStart != null)
                                    {
                                        m_btnBigBattleRoyaleStart.enabled = true;
                                    }
                                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection")
                                         , new Vector3(0, GameConfigs.height / 10 * 2, 0), true);
                                    return;
                                }

                                JsonData json = LitJson.JsonMapper.ToObject(netData._data);
                                if (json != null && ((IDictionary)json).Contains("data"))
                                {
                                    Singleton<UserDataManager>.Instance.NickName = name;
                                    gotoBattleRoyale();
                                }
                                else
                                {
                                    if (m_btnBattleRoyaleStart != null)
                                    {
                                        m_btnBattleRoyaleStart.enabled = true;
                                    }

                                    if (m_btnBigBattleRoyaleStart != null)
                                    {
                                        m_btnBigBattleRoyaleStart.enabled = true;
                                    }
                                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection")
                                        , new Vector3(0, GameConfigs.height / 10 * 2, 0), true);
                                }
                            });
                    }
                    else
                    {
                        gotoBattleRoyale();
                    }
                }
                else if (userSyncType == UserSynchroizedType.NoSynchronized)
                {
                    // For an unsynced account, the buttons are enabled again at once, and the sync
                    // callback later replays BattleRoyale through intoNetEntranceByEntrance.
                    UIManager.showLoading(true);
                    enterNetType = IntoNetEntranceType.BattleRoyale;
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
                    if (m_btnBattleRoyaleStart != null)
                    {
                        m_btnBattleRoyaleStart.enabled = true;
                    }

                    if (m_btnBigBattleRoyaleStart != null)
                    {
                        m_btnBigBattleRoyaleStart.enabled = true;
                    }
                }
        }
        else
        {
            GameLogic.SetUpdateUrl(url);
			UIManager.CreateUI(UIType.UI_UpdateTips);
            if (m_btnBattleRoyaleStart != null)
            {
                m_btnBattleRoyaleStart.enabled = true;
            }

            if (m_btnBigBattleRoyaleStart != null)
            {
                m_btnBigBattleRoyaleStart.enabled = true;
            }
        }
    }

    private void gotoBattleRoyale()
    {
        // Marks the first game as done before the request. State 0 or 1 opens the battle royale
        // panel. State 3 keeps the pairing JSON, sets the eHeigh arena, battle royale mode and
        // pairing state, and connects the socket. Any other state, code or a missing code enables
        // the buttons again and shows a network tip.
        InfocUtils.reportBattleRoyaleEnter(InfocUtils.BattleRoyaleEnterClickType.BattleRoyaleEnterClickType_Enter);
        BattleRoyaleSendContent sc = new BattleRoyaleSendContent();
        Singleton<UserDataManager>.Instance.setIsFirstGame();
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, sc, (NetData netdata) => 
        {
            Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_BattleRoyale, netdata._errorCode
                    ,Singleton<NetManager>.Instance.httpRequestTime[netdata._key]             //耗时
                    , Singleton<NetManager>.Instance.m_dicHttpUrls[netdata._key]);              //url
            ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, netdata._key);
            if (!netdata._isSuccess)
            {
                if (Debugger.ifLog)
                {
                    Debug.Log("mobai : net error");
                }

                if (m_btnBattleRoyaleStart != null)
                {
                    m_btnBattleRoyaleStart.enabled = true;
                }

                if (m_btnBigBattleRoyaleStart != null)
                {
                    m_btnBigBattleRoyaleStart.enabled = true;
                }
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("net_error_check_your_net")
                    , new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
                return;
            }
            JsonData json = LitJson.JsonMapper.ToObject(netdata._data);
            if (((IDictionary)json).Contains("code"))
            {
                int code = (int)json["code"];
                if (code == 0)
                {
                    JsonData jsonData = json["data"];

                    //state 0 or 1 进入面板
                    //state 3 加载材料

                    int state = (int)jsonData["state"];
                    
                    
                    if (state == 0 || state == 1)
                    {
                        UIManager.CreateUI(UIType.UI_BattleRoyalePanel);
                        if (m_btnBattleRoyaleStart != null)
                        {
                            m_btnBattleRoyaleStart.enabled = true;
                        }

                        if (m_btnBigBattleRoyaleStart != null)
                        {
                            m_btnBigBattleRoyaleStart.enabled = true;
                        }
                    }
                    else if (state == 3)
                    {
                        InfocUtils.reportBattleRoyaleEnter(InfocUtils.BattleRoyaleEnterClickType.BattleRoyaleEnterClickType_InBattle);
                        UIManager.showLoading(true);
                        Singleton<TempNetData>.Instance.pairJsonData = LitJson.JsonMapper.ToObject(NetUtil.replaceString(netdata._data));
                        Debugger.Log(Singleton<TempNetData>.Instance.pairJsonData.ToJson());
                        //利用普通开局流程
                        Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
                        GameLogic.ModeManager.setModeType(EModeType.eBattleRoyale);
                        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_Paring;
                        Singleton<GameValues>.Instance.OnNet = true;
                        Singleton<NetManager>.Instance.onConnectSocket();
                        // On the matching path, the buttons are enabled again one second later by
                        // the coroutine rather than at once.
                        StartCoroutine(enableRoyaleBtn());
                    }
                    else
                    {
                        if (Debugger.ifLog)
                        {
                            Debug.Log("mobai : code is " + code);
                        }
                        if (m_btnBattleRoyaleStart != null)
                        {
                            m_btnBattleRoyaleStart.enabled = true;
                        }

                        if (m_btnBigBattleRoyaleStart != null)
                        {
                            m_btnBigBattleRoyaleStart.enabled = true;
                        }
                        Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("net_error_check_your_net")
                            , new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
                    }
                }
                else
                {
                    if (Debugger.ifLog)
                    {
                        Debug.Log("mobai : code is " + code);
                    }

                    if (m_btnBattleRoyaleStart != null)
                    {
                        m_btnBattleRoyaleStart.enabled = true;
                    }

                    if (m_btnBigBattleRoyaleStart != null)
                    {
                        m_btnBigBattleRoyaleStart.enabled = true;
                    }
                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("net_error_check_your_net")
                        , new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
                }
            }
            else
            {
                if (m_btnBattleRoyaleStart != null)
                {
                    m_btnBattleRoyaleStart.enabled = true;
                }

                if (m_btnBigBattleRoyaleStart != null)
                {
                    m_btnBigBattleRoyaleStart.enabled = true;
                }
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("net_error_check_your_net")
                    , new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
                if (Debugger.ifLog)
                {
                    Debug.Log("mobai : code is missing");
                }
            }
        });
        if (Debugger.ifLog)
        {
            Debug.Log("mobai : 大逃杀url is " + url);
        }
    }

    IEnumerator enableRoyaleBtn()
    {
        // Waits one second, then enables both battle royale start buttons if they exist.
        yield return new WaitForSeconds(1);
        if (m_btnBattleRoyaleStart != null)
        {
            m_btnBattleRoyaleStart.enabled = true;
        }

        if (m_btnBigBattleRoyaleStart != null)
        {
            m_btnBigBattleRoyaleStart.enabled = true;
        }
    }
    #endregion


    public bool CheckInputname()
    {
        // Returns false and shows the same rising tip as the start buttons when the name input is
        // empty; otherwise returns true.
        if (inputItem.value.Length == 0)
        {
            GameObject tip = Instantiate(Resources.Load("prefab/Tips/tips1")) as GameObject;
            tip.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
            tip.transform.localScale = Vector3.one * 1f;
            tip.transform.localPosition = new Vector3(0, GameConfigs.height / 10 * 2, 0);
            UILabel label = tip.GetComponent<UILabel>();
            label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");

            UISprite bg = tip.transform.Find("bg").GetComponent<UISprite>();
            bg.width = label.width + 500;

            TweenPosition tweenPos = tip.AddComponent<TweenPosition>();
            tweenPos.from = tip.transform.localPosition;
            tweenPos.to = tip.transform.localPosition + new Vector3(0, GameConfigs.height / 10 * 1, 0);
            tweenPos.duration = 0.3f;
            tweenPos.delay = 1f;
            tweenPos.PlayForward();
            return false;
        }
        return true;
    }


	private void ReportedNickName()
	{
        // Reads the displayed label text, not inputItem.value. On a change, it saves the text as
        // the nickname and sends a register request whose callback only frees the protocol record.
        // The field starts null, so the first call always sends.
        if (_lastReportedNickName != inputLabel.text)
        {
            Singleton<UserDataManager>.Instance.NickName = inputLabel.text;

            JsonObject jo = new JsonObject();
            jo.encode("userId", Singleton<UserDataManager>.Instance.UserId);
            string deviceID = DeviceHelper.getDeviceId();
            jo.encode("hardid", deviceID);
            jo.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
            jo.encode("nickName", inputLabel.text);
			

            //UI_Start中将nickname在服务器上改变
            string httpStart = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER
            , jo
            , string.Empty
            , (NetData netData) =>
            {
                ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_REGISTER, netData._key);
            });
        }

        _lastReportedNickName = inputLabel.text;

	}

    //打开购买英雄
    public void OnClickLimitBuyHero()
    {
        // Does nothing while the buy-hero activity is closed; otherwise it marks the panel as
        // opened by the player, opens it and reports the click.
        if (!Singleton<BuyHeroActivitiesDataManager>.Instance.IsOpen)
        {
            return;
        }
        Singleton<BuyHeroActivitiesDataManager>.Instance.IsInitiative = true;
        UIManager.CreateUI(UIType.UI_BuyHeroActivities);
        InfocUtils.ReportBuyHeroActivities(InfocUtils.BuyHeroActivitiesAction.ClickShowButton);
    }

    #region 圣诞节活动
    public void OpenChristmasUI()
    {
        // Fetching the Christmas data is left to UserDataManager; false is passed as its argument.
        Singleton<UserDataManager>.Instance.GetChristmasActivityData(false);
    }

    public void OpenSevenLoginActivityUI()
    {
        Singleton<UserDataManager>.Instance.GetSevenLoginActivityData();
    }
    #endregion
    public void OnWatchAdBtnClick()
    {
        // Tracks the click and opens the theatre panel.
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_THEATRE_ICON);
        UIManager.CreateUI(UIType.UI_TheatrePanel);
    }

    public void OnOppoClick(GameObject gameObject)
    {
        // Calls the native method gotoOppoCommunity by name through AndroidNativeUtils.
        Singleton<AndroidNativeUtils>.Instance.Call("gotoOppoCommunity");
    }

    #region 夏日大师感谢礼
    /// <summary>
    /// 刷新夏日大师按钮的解锁逻辑
    /// </summary>
    public void RefreshSummer()
    {
        // With summerOpen 1, each button follows its own flag and the countdown coroutine restarts
        // when the hero offer is open; any other value hides both buttons.
        if (Singleton<TempNetData>.Instance.summerOpen == 1)
        {
            Btn_SummerOneDollar.gameObject.SetActive(Singleton<TempNetData>.Instance.summerActivity.summerDollarOpen == 1);
            Btn_SummerBuyHero.gameObject.SetActive(Singleton<TempNetData>.Instance.summerActivity.summerHeroOpen == 1);
            StopCoroutine(RefreshBuyHeroCountdown());
            if (Singleton<TempNetData>.Instance.summerActivity.summerHeroOpen == 1)
            {
                StartCoroutine(RefreshBuyHeroCountdown());
            }
        }
        else
        {
            Btn_SummerOneDollar.gameObject.SetActive(false);
            Btn_SummerBuyHero.gameObject.SetActive(false);
        }
    }
	/// <summary>
	/// 刷新购买英雄的倒计时
	/// </summary>
	/// <returns></returns>
	private IEnumerator RefreshBuyHeroCountdown()
	{
       
        // Parses the end time once, so a malformed string throws here. The label is then rewritten
        // every second; the first update comes after one second.
        DateTime overTime = DateTime.Parse(Singleton<TempNetData>.Instance.summerActivity.summerHeroEndTime);
        while (true)
        {
            yield return new WaitForSeconds(1);
            Txt_SummerBuyHero.text = GetDountDown(overTime);
        }
	}
    /// <summary>
    /// 新手卡点击逻辑
    /// </summary>
    public void OnNewPlayerHeroClick(GameObject btnObj)
    {
        // Inactive buttons, no network, or the GP channel without the store app stop here with a
        // tip. Otherwise it shows the loading mask and requests the card data, which
        // OpenNewPlayerCardPanel handles.
        if (btnObj.activeSelf == false)
        {
            return;
        }
        if (!DeviceHelper.isNetworkReady())
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID(
                        "no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            return;
        }

        if (UmengUtils.m_channel == ChannelType.GP
                && !Singleton<AndroidNativeUtils>.Instance.isExistGoogleMarket())
        {
            string toastTip = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_no_googleplay");
            Singleton<TipsManager>.Instance.showTipOnce(toastTip, new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            return;
        }

        UIManager.showLoading(true);
        JsonObject jo = new JsonObject();
        jo.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_New_Player_Card, jo, string.Empty, OpenNewPlayerCardPanel);
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_NEW_PLAYER_CARD_ICON);
    }
	#region 检查后端配置的活动是否开启和打开活动
	/// <summary>
	/// 打开活动列表面板
	/// </summary>
	/// <param name="obj"></param>
	public void OpenEggActivityPanelLogic(GameObject obj)
	{
		// Opens the activity egg panel directly, without any network check.
		UIManager.CreateUI(UIType.UI_ActivityEggPanel);
	}

	/// <summary>
	/// 打开活动界面
	/// </summary>
	/// <param name="netData">后端协议返回的验证是否活动开启</param>
	public void ShowActivityPanelLogic(NetData netData)
	{
		// Ignores the response and opens the same panel as OpenEggActivityPanelLogic.
		UIManager.CreateUI(UIType.UI_ActivityEggPanel);
	}


	#endregion

	/// <summary>
	/// 协议成功返回之后显示新手卡总面板
	/// </summary>
	/// <param name="netData"></param>
	public void OpenNewPlayerCardPanel(NetData netData)
    {
        // Stores the card config, fires the button update event so the lobby button follows the
        // new state, then opens the card panel if the activity is open, or shows a finished tip
        // otherwise.
        UIManager.showLoading(false);
        NewPlayerCardDataBase database = LitJson.JsonMapper.ToObject<NewPlayerCardDataBase>(netData._data);
        Singleton<UserDataManager>.Instance.newPlayerCardDataConfig = database;
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventNewPlayerCardBtnUpdate, null);
        if (Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen())
        {
            //直接打开新卡的总面板
            UIManager.CreateUI(UIType.UI_NewPlayerPanel);
        }
        else 
        {
            Debugger.LogError("传送了 错误的活动状态详细请看上面的红色日志打印==========================");
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("xmas_login_finish_tips"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
        }
    }
    /// <summary>
    /// 一元充礼
    /// </summary>
    /// <param name="btnObj"></param>
    public void OnSummerOneDollarClick(GameObject btnObj)
    {
        // Same gate as the new-player card: active button, network, and the store app on GP. It
        // then reports click type 2 and opens the one-dollar panel.
        if (btnObj.activeSelf == false)
        {
            return;
        }
        if (!DeviceHelper.isNetworkReady())
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID(
                        "no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            return;
        }
        if (UmengUtils.m_channel == ChannelType.GP
                && !Singleton<AndroidNativeUtils>.Instance.isExistGoogleMarket())
        {
            string toastTip = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_no_googleplay");
            Singleton<TipsManager>.Instance.showTipOnce(toastTip, new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            return;
        }
        InfocUtils.ReportClickSummerActivity(2);
        
        UIManager.CreateUI(UIType.UI_OneDollarPanel);
    }
    /// <summary>
    /// 打开特惠购买英雄面板
    /// </summary>
    /// <param name="btnObj"></param>
    public void OnSummerBuyHeroClick(GameObject btnObj)
    {
        // Same gate as OnSummerOneDollarClick; it reports click type 1 and opens the buy-hero
        // panel.
        if (btnObj.activeSelf == false)
        {
            return;
        }
        if (!DeviceHelper.isNetworkReady())
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID(
                        "no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            return;
        }

        if (UmengUtils.m_channel == ChannelType.GP
                && !Singleton<AndroidNativeUtils>.Instance.isExistGoogleMarket())
        {
            string toastTip = Singleton<LanguageManager>.Instance.getLanguageByTID("check_order_fail_no_googleplay");
            Singleton<TipsManager>.Instance.showTipOnce(toastTip, new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            return;
        }
        InfocUtils.ReportClickSummerActivity(1);
        UIManager.CreateUI(UIType.UI_BuyHeroPanel);
    }

    public static string GetDountDown(DateTime overTime)
    {
        // Remaining time from now: one day or more gives days and hours, e.g. "1d:5h"; less gives
        // unpadded hours, minutes and seconds, e.g. "5h:3m:9s". A past end time gives negative
        // parts.
        var startTime = DateTime.Now;
        TimeSpan result = overTime - startTime;
        if (result.Days >= 1)
        {
            return string.Format("{0}d:{1}h", result.Days, result.Hours);
        }
        else
        {
            return string.Format("{0}h:{1}m:{2}s", result.Hours, result.Minutes, result.Seconds);
        }
    }
    #endregion

    #region 双蛋活动
    public void OnDoubleDenierClick(GameObject obj)
    {
        // Tracks the click, shows the loading mask and requests the activity data;
        // OpenDoubleDenierLogic hides the mask.
        FentaRel.TKEvent(FentaRel.TKE_1220_MAINPENAL_ACTIVITY_CLICK);
        UIManager.showLoading(true);
        JsonObject jo = new JsonObject();
        jo.encode("user", Singleton<UserDataManager>.Instance.UserId);
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_Activity_data, jo, string.Empty, OpenDoubleDenierLogic);
    }

    public void OpenDoubleDenierLogic(NetData netData)
    {
        UIManager.showLoading(false);
        if (netData != null && netData._data != null)
        {
            // Copies the double-egg score and achievement progress, then the weekend ones, into
            // their managers by achievement id. It then selects activity 2 and opens the activity
            // panel.
            SyncActivityDataBase SyncActivityDataBase_1 = LitJson.JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
            Debugger.LogError(SyncActivityDataBase_1.data.activityOfChrisAndNewYear == null);
            if (SyncActivityDataBase_1.data != null)
            {
                if (SyncActivityDataBase_1.data.activityOfChrisAndNewYear != null)
                {
                    Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = SyncActivityDataBase_1.data.activityOfChrisAndNewYear.doubleEggActivityScore;
                    for (int i = 0; i < SyncActivityDataBase_1.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent DoubleActivityAchievementContent_1 = SyncActivityDataBase_1.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];
                        DoubleEggAchievementVarDataItem DoubleEggAchievementVarDataItem_1 = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(DoubleActivityAchievementContent_1.achievementId);
                        DoubleEggAchievementVarDataItem_1.achievementProgress = DoubleActivityAchievementContent_1.achievementProgress;
                         DoubleEggAchievementVarDataItem_1.achievementStatus = DoubleActivityAchievementContent_1.achievementStatus;
                    }
                }

                if (SyncActivityDataBase_1.data.acitivityOfWeekend != null)
                {
                    Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = SyncActivityDataBase_1.data.acitivityOfWeekend.weekendScore;
                    for (int i = 0; i < SyncActivityDataBase_1.data.acitivityOfWeekend.weekendAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent DoubleActivityAchievementContent_2 = SyncActivityDataBase_1.data.acitivityOfWeekend.weekendAchievementContent[i];
                        DoubleEggAchievementVarDataItem DoubleEggAchievementVarDataItem_1 = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(DoubleActivityAchievementContent_2.achievementId);

                        DoubleEggAchievementVarDataItem_1.achievementProgress = DoubleActivityAchievementContent_2.achievementProgress;
                        DoubleEggAchievementVarDataItem_1.achievementStatus = DoubleActivityAchievementContent_2.achievementStatus;
                    }
                }
                ActivityConstant.CurChooseActivityId = 2;


                UIManager.CreateUI(UIType.UI_DoubleDenierPanel);
            }
        }
    }

    /// <summary>
    /// 和上面的逻辑是一样只不过变的是活动ID和跳转的主界面界面
    /// </summary>
    /// <param name="obj"></param>
    public void ClickWeekendActivityLogic(GameObject obj)
    {
        // Passes the NetData overload of the same name as the callback; overload resolution picks
        // it from the delegate type.
        UIManager.showLoading(true);
        JsonObject jo = new JsonObject();
        jo.encode("user", Singleton<UserDataManager>.Instance.UserId);
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_Activity_data, jo, string.Empty, ClickWeekendActivityLogic);
    }

    public void ClickWeekendActivityLogic(NetData netData)
    {
        UIManager.showLoading(false);
        if (netData != null && netData._data != null)
        {
            // Same copy as OpenDoubleDenierLogic, but activity 1 is selected before the shared
            // panel opens.
            SyncActivityDataBase SyncActivityDataBase_1 = LitJson.JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
            Debugger.LogError(SyncActivityDataBase_1.data.activityOfChrisAndNewYear == null);
            if (SyncActivityDataBase_1.data != null)
            {
                if (SyncActivityDataBase_1.data.activityOfChrisAndNewYear != null)
                {
                    Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = SyncActivityDataBase_1.data.activityOfChrisAndNewYear.doubleEggActivityScore;
                    for (int i = 0; i < SyncActivityDataBase_1.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent DoubleActivityAchievementContent_1 = SyncActivityDataBase_1.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];
                        DoubleEggAchievementVarDataItem DoubleEggAchievementVarDataItem_1 = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(DoubleActivityAchievementContent_1.achievementId);
                        DoubleEggAchievementVarDataItem_1.achievementProgress = DoubleActivityAchievementContent_1.achievementProgress;
                        DoubleEggAchievementVarDataItem_1.achievementStatus = DoubleActivityAchievementContent_1.achievementStatus;
                    }
                }

                if (SyncActivityDataBase_1.data.acitivityOfWeekend != null)
                {
                    Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = SyncActivityDataBase_1.data.acitivityOfWeekend.weekendScore;
                    for (int i = 0; i < SyncActivityDataBase_1.data.acitivityOfWeekend.weekendAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent DoubleActivityAchievementContent_2 = SyncActivityDataBase_1.data.acitivityOfWeekend.weekendAchievementContent[i];
                        DoubleEggAchievementVarDataItem DoubleEggAchievementVarDataItem_1 = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(DoubleActivityAchievementContent_2.achievementId);

                        DoubleEggAchievementVarDataItem_1.achievementProgress = DoubleActivityAchievementContent_2.achievementProgress;
                        DoubleEggAchievementVarDataItem_1.achievementStatus = DoubleActivityAchievementContent_2.achievementStatus;
                    }
                }
                ActivityConstant.CurChooseActivityId = 1;


                UIManager.CreateUI(UIType.UI_DoubleDenierPanel);
            }
        }
    }



    /// <summary>
    /// 判断双倍返利活动是否开启
    /// </summary>
    /// <param name="obj"></param>
    private void WhetherOpenDoubleDenierActivity(object obj)
    {
        // The button is shown only while UserDataManager reports an open activity.
        Btn_DoubleDenier.gameObject.SetActive(Singleton<UserDataManager>.Instance.HaveHasOpenActivity());

        if (Debugger.ifLog)
        {
            Debugger.LogError("WhetherOpenDoubleDenierActivity(object obj)WhetherOpenDoubleDenierActivity(object obj)"); ;
        }
    }
    #endregion


    #region 重构新增
    /// <summary>
    /// 打开选择英雄界面
    /// </summary>
    public void OpenChooseHeroPanel()
    {
        // Offline shows a tip. Unsynced accounts sync with ChooseHero stored for replay. Synced
        // accounts open the hero panel and hide the currency bar. A sync in progress is ignored.
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_HOME_HERO_BUTTON);
        Singleton<AudioManager>.Instance.playButton();
        if (DeviceHelper.isNetworkReady())
        {
            UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
            Debugger.Log("onChooseSkinButton: userSyncType   " + (int)userSyncType);
            if (userSyncType == UserSynchroizedType.NoSynchronized)
            {
                enterNetType = IntoNetEntranceType.ChooseHero;
                UIManager.showLoading(true);
                UIManager.setLoadingResquestType("701");
                Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);
            }
            else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
            {
                UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
                hideGoldAndDiamondUI();
            }
        }
        else
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
        }
    }
    #endregion

    #region 活动宝箱
    /// <summary>
    /// 显示活动宝箱UI
    /// </summary>
    /// <param name="obj"></param>
    public void ShowActivityEggLogic(object obj)
    {
        // The button follows boxIsActive == 1, and its redot child follows whether ad or coin
        // tries remain; the redot child must exist.
        eggActivityBtn.gameObject.SetActive(Singleton<BoxEggActivityVarSystem>.Instance.boxIsActive == 1);
        eggActivityBtn.gameObject.transform.Find("redot").gameObject.SetActive(Singleton<BoxEggActivityVarSystem>.Instance.HasAdvAndCoinNums());
    }
    #endregion

    #region 周末活动
    /// <summary>
    /// 管理周末活动是否显示
    /// </summary>
    /// <param name="obj"></param>
    private void ShowWeekenActivityIcon(object obj)
    {
        // Hides the weekend button whatever the state or the event argument.
        Btn_WeekendActivity.gameObject.SetActive(false);
    }

    #endregion

    public void Click216Logic(GameObject go)
    {
        // Sends the typed text as the index of a test request; the response handler ExchangeLogic
        // has an empty body.
        UIInput input = transform.Find("Container/testProtocolBtn/input216protocol").GetComponent<UIInput>();
        UIManager.showLoading(true);
        JsonObject jo = new JsonObject();
        jo.encode("user", Singleton<UserDataManager>.Instance.UserId);
        jo.encode("index", input.value);
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_test_216, jo, string.Empty, ExchangeLogic);
    }

    public void ExchangeLogic(NetData netData)
    {

    }


    #region 商城的皮肤下的红点
    public void NewRefreshSkinRed(object obj)
    {
        // The red dot shows if any skin system is marked new; an empty list leaves it hidden.
        bool state = false;
        List<HeroSkinSystem> skinSystemList = Singleton<HeroSkinManager>.Instance.skinSystemList;
        if (skinSystemList.Count > 0)
        {
            foreach (HeroSkinSystem item in skinSystemList)
            {
                if (item._new == true)
                {
                    state = true;
                }
            }
        }
        skinButtonRedot.SetActive(state);
    }
    #endregion

    #region 邮件部分
    public void OnClickEmail(GameObject obj)
    {
        // Works only for a synced account; offline shows a tip, and other sync states do nothing.
        // New mail or pending mail ids sync first and the panel opens in OpenEmailPanel; otherwise
        // the panel opens at once.
        if (DeviceHelper.isNetworkReady())
        {
            UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
            if (userSyncType == UserSynchroizedType.SynchronizedFinish)
            {
                FentaRel.TKEvent("TKE_EMAIL_ICON_CLICK");
                if (Singleton<LocalEmailManager>.Instance.HaveNewEmail || Singleton<LocalEmailManager>.Instance.GetNeedEmailId() != string.Empty)
                {
                    SyncEmails();
                }
                else
                {
                    hideGoldAndDiamondUI();
                    UIManager.CreateUI(UIType.UI_EmailPanel);
                }

            }
        }
        else
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
        }

    }

    /// <summary>
    /// 请求后端，大厅Button打开邮箱，同步数据
    /// </summary>
    public void SyncEmails()
    {
        // UpdateTime is parsed with long.Parse, so it must hold a numeric string; the stored mail
        // ids and channel id go with it.
        UIManager.showLoading(true);
        JsonObject jo = new JsonObject();
        jo.encode("langID", (int)Singleton<LanguageManager>.Instance.getLanguageType());
        jo.encode("recivetime", long.Parse(Singleton<LocalEmailManager>.Instance.UpdateTime));
        jo.encode("mailIDs", Singleton<LocalEmailManager>.Instance.GetNeedEmailId());
        jo.encode("channelID", Singleton<LocalEmailManager>.Instance.GetCurChanneliD());
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_Email_Data, jo, string.Empty, OpenEmailPanel);
    }

    /// <summary>
    /// 响应后端，通知打开大厅，填充数据
    /// </summary>
    /// <param name="netData"></param>
    public void OpenEmailPanel(NetData netData)
    {
        // On code 0, clears the new-mail flag, merges the returned mail into LocalEmailManager,
        // saves the server's receive time for the next sync and opens the panel. Any other
        // response only hides the loading mask.
        UIManager.showLoading(false);
        if (netData != null && netData._data != null)
        {
            OpenEmailDataBase openEmailDataBase = LitJson.JsonMapper.ToObject<OpenEmailDataBase>(netData._data);
            if (openEmailDataBase.code == 0)
            {
                Singleton<LocalEmailManager>.Instance.HaveNewEmail = false;
                List<EmailData> emailById = openEmailDataBase.data.mailById;
                List<EmailData> emailContent = openEmailDataBase.data.mailContent;
                string maildIDs = openEmailDataBase.data.mailIDs;
                Singleton<LocalEmailManager>.Instance.GetNewEmailData(emailById, emailContent, maildIDs);
                Singleton<LocalEmailManager>.Instance.UpdateTime = openEmailDataBase.data.recivetime.ToString();

                hideGoldAndDiamondUI();
                UIManager.CreateUI(UIType.UI_EmailPanel);
            }
        }
    }

    /// <summary>
    /// 监听大厅界面内请求新邮件数据
    /// </summary>
    public void TrySyncNewEamil(object obj)
    {
        // The red dot is refreshed first. Then a request is sent on the first lobby visit, or when
        // the time since the last request, in DateTimeToMilliseconds units, reaches
        // RequestDeltaTime. For example, last 1,000,000 and now 1,300,000 give 300,000.
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshEmailRedot, null);
        if (Singleton<LocalEmailManager>.Instance.LastRequestStatusTime == string.Empty) //说明是第一次进入大厅
        {
            SyncNewEamil();
        }
        else
        {
            long cur = long.Parse(Singleton<LocalEmailManager>.Instance.LastRequestStatusTime);
            long timeStamp = Singleton<LocalEmailManager>.Instance.DateTimeToMilliseconds(DateTime.UtcNow);
            long deltaTime = timeStamp - cur;
            if (deltaTime >= Singleton<LocalEmailManager>.Instance.RequestDeltaTime)
            {
                SyncNewEamil();
            }
        }
    }

    /// <summary>
    /// 请求后端，大厅请求新邮件的逻辑（查询是否有新邮件）
    /// </summary>
    public void SyncNewEamil()
    {
        // Asks the server only whether new mail exists, sending the channel id; GetNewEmailData
        // handles the answer.
        JsonObject jo = new JsonObject();
        jo.encode("channelID", Singleton<LocalEmailManager>.Instance.GetCurChanneliD());
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_New_Email, jo, string.Empty, GetNewEmailData);
    }


    /// <summary>
    /// 响应后端，大厅请求新邮件的逻辑
    /// </summary>
    /// <param name="netData"></param>
    public void GetNewEmailData(NetData netData)
    {
        // Acts only on code 0 while the start UI exists. Without a saved pull time, any count
        // above 0 marks new mail; otherwise a newer server receive time does, e.g. a saved 500
        // against 620. Both times are then saved and the red dot refreshed.
        if (netData != null && netData._data != null)
        {

            NewEmailDataBase newEmailDataBase = LitJson.JsonMapper.ToObject<NewEmailDataBase>(netData._data);
            if (newEmailDataBase.code == 0 && UIManager.GetUI(UIType.UI_Start) != null)
            {
                string newEmailUpdateTime = Singleton<LocalEmailManager>.Instance.NewEmailUpdateTime;
                if (newEmailUpdateTime == string.Empty)
                {
                    if (newEmailDataBase.data.num > 0)
                    {
                        Singleton<LocalEmailManager>.Instance.HaveNewEmail = true;
                    }
                }
                else
                {
                    //存在上次请求时间
                    long lastPullTime = long.Parse(newEmailUpdateTime);
                    long curPullTime = newEmailDataBase.data.recivetime;
                    if (lastPullTime < curPullTime)
                    {
                        Singleton<LocalEmailManager>.Instance.HaveNewEmail = true;
                    }
                }
                Singleton<LocalEmailManager>.Instance.NewEmailUpdateTime = newEmailDataBase.data.recivetime.ToString();
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshEmailRedot, null);
                Singleton<LocalEmailManager>.Instance.LastRequestStatusTime = Singleton<LocalEmailManager>.Instance.DateTimeToMilliseconds(DateTime.UtcNow).ToString();


            }
        }
    }

    /// <summary>
    /// 刷新红点
    /// </summary>
    /// <param name="obj"></param>
    public void RefreshEmailRedot(object obj)
    {
        // The mail icon's dot shows for new mail or any unread mail already stored.
        bool new_Mail = Singleton<LocalEmailManager>.Instance.HaveNewEmail;
        int oldMail = Singleton<LocalEmailManager>.Instance.GetEmailNoRead();
        emailIcon.transform.Find("NewEmailIcon").gameObject.SetActive(new_Mail || oldMail > 0);
    }
    #endregion
}

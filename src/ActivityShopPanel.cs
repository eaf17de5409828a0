/*
 * Runs an NGUI activity shop screen that lists the player's activities as side buttons, restyles
 * the panel for the chosen one, and fills a scroll view with exchange items. Awake resolves child
 * widgets by path, builds one button per activity and selects the first. That selection sets the
 * static ActivityConstant.CurChooseActivityId, which the later branches read: 2 takes the
 * double-egg data, and 1 (or, in the styling code, any other value) takes the weekend data. Start
 * wires the description toggles, fills the score label and subscribes to score updates, and
 * OnDestroy removes both subscriptions. The tips panel leads, once the activity is confirmed open,
 * into one of three online modes picked by the activity's game id; the time-limited and 5v5
 * entries first check for an update URL, network and account sync, resuming through a stored entry
 * type after sync. ShowActivityPanelLogic copies server activity data into the two managers and
 * reopens the egg panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ActivityShopPanel : MonoBehaviour
{

	/// <summary>
	/// Score icon beside the score label; its sprite switches per activity, and InitComponent
	/// re-resolves it by path, so an inspector assignment is replaced at Awake.
	/// </summary>
	public UISprite greenHatSp;
    public const int CAN_EXCHANGE_STATUS = 1;
    public const int UNABLE_EXCHANGE_STATUS = 0;

    public const int EX_EVERY_DAY = 1;
    public const int EX_TOTAL_AMOUNT = 0;

    public const int AC_NOT_FINISH = 1;
    public const int AC_FINISH_WITH_NO_GET = 2;
    public const int AC_HAVE_GET = 3;


    public List<AchieveItem> allAItems = new List<AchieveItem>();
    /// <summary>
    /// Cleared and refilled by InitExchangeItem each time the exchange list is rebuilt, so it only
    /// holds components of the items currently in the scroll view.
    /// </summary>
    public List<ExchangeItem> allExItems = new List<ExchangeItem>();


    /// <summary>
    /// Shows the current activity score, written by InitUI and RefreshHatNums from whichever
    /// manager matches CurChooseActivityId.
    /// </summary>
    UILabel greenHatLabel;

    /// <summary>
    /// Parent of the instantiated exchange items and the panel that SpringPanel scrolls in
    /// ClickActivityBtnLogic; exchangeItemPref is the prefab cloned for each item.
    /// </summary>
    GameObject exchangeScrowView;
    GameObject exchangeItemPref;

    GameObject shopPanel;

    /// <summary>
    /// Like most public widget fields here, these are reassigned by path lookups in InitComponent,
    /// so values set in the inspector do not survive Awake.
    /// </summary>
    public UISprite mainPanelBg;
    public UISprite titleBg;

    GameObject normalHand;
    UIButton shopButton;
    UIButton achieveButton;
    UILabel dateLabel;
    UILabel exchangeTime;

    public UILabel titleLabel;
    public UILabel documentLabel;

    public UILabel tipLabel;
    public UISprite lingdangSp;
	public UISprite snow;
    public UISprite shopClose;
    public UISprite achiveClose;

    public UISprite titlebg_bg;
    public UISprite shopPanelBg;
    public UISprite turnToBattleBg;

    public GameObject sp1;
    public GameObject sp2;
	public GameObject acticityInfoBtn;
	public GameObject activityDes;
	public GameObject activityDesBtn;
    public GameObject turnToBattle;
	public GameObject turnToBattleBtn;
	public GameObject turnToEggBtn;
	public GameObject tipsPanel;
	public GameObject beSureBtn;
	public GameObject cancleBtn;
    public GameObject addScoreBtn;
	/// <summary>
	/// Remembers which online entry (TimeLimited or Team5v5) started an account sync, so
	/// checkAccountUserdataSyncCallBack can resume the right one through intoNetEntranceByEntrance.
	/// </summary>
	IntoNetEntranceType enterNetType;

    public GameObject closePanelBtn;
    /// <summary>
    /// Hidden while the tips panel or the activity description is open and shown again when either
    /// closes.
    /// </summary>
    public GameObject bannereffect;

    public UILabel goldNumLb;
    public UILabel diamondNumLb;
    public UILabel tipTitle;
    /// <summary>
    /// Nickname used to enter online modes; set by NeedCheckName or RandomName, and an empty value
    /// stops startOnlineGame and OnTeam5V5Button with an input-name tip.
    /// </summary>
    public string UserName = string.Empty;

    /// <summary>
    /// The activity button currently highlighted; ClickActivityBtnLogic resets it before marking
    /// the newly clicked one.
    /// </summary>
    public ViewActivityItemBtn lastChooseBtn;





    /// <summary>
    /// InitComponent must run first: InitLeftBtns clones shopButton, and its default selection
    /// calls SetTitleAndScoreSp, which writes to widgets that InitComponent looks up.
    /// </summary>
    void Awake()
    {
        InitComponent();
        InitLeftBtns();
    }
	// Use this for initialization
	void Start ()
    {

        // Runs after Awake has already selected the first activity, so the labels and the exchange
        // list are filled again here for that same activity.
        InitUI();
        SetTitleAndScoreSp();
	}

    /// <summary>
    /// Restyles the shared header, banner and labels for the chosen activity and rebuilds the
    /// exchange list. Id 2 takes the first branch; any other id, including 1, gets the weekend
    /// styling. Both branches write to the same widgets, so a switch overwrites the previous
    /// layout. A property set in only one branch keeps its earlier value after a switch.
    /// </summary>
    public void SetTitleAndScoreSp()
    {
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            // Recorded on each call, including the default selection made during Awake and the
            // call from Start.
            FentaRel.TKEvent(FentaRel.TKE_1220_CHRISMAS_LABEL_CLICK);
            // Colours are given as 0–255 channel values divided by 255; for example 190 / 255.0f
            // is about 0.745.
            mainPanelBg.color = new Color(190 / 255.0f, 165 / 255.0f, 247 / 255.0f);
            titlebg_bg.color = new Color(144 / 255.0f, 109 / 255.0f, 213 / 255.0f);
            titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_activity");
            string labelStr = Singleton<LanguageManager>.Instance.getLanguageByTIDWithLine("egg_activity_des");
            // The description text goes to the Label that sits beside activityDes under the same
            // parent, not to activityDes itself.
            activityDes.transform.parent.gameObject.transform.Find("Label").GetComponent<UILabel>().text = labelStr;
            greenHatSp.spriteName = "602";
            lingdangSp.spriteName = "pic_heroshop_Xmas_3";
			greenHatSp.SetDimensions (55,55);
            sp1.gameObject.SetActive(true);
            sp2.gameObject.SetActive(false);
			snow.gameObject.SetActive (true);
            string startDate = Singleton<DoubleEggActivityVarDataManger>.Instance.startDate;
            string endDate = Singleton<DoubleEggActivityVarDataManger>.Instance.endDate;
            string exendDate = Singleton<DoubleEggActivityVarDataManger>.Instance.exchangeEndDate;
			// The date range is the localized prefix, a colon, the start date, a full-width tilde
			// and the end date; with start A and end B the label reads prefix:A～B.
			dateLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_over_time") + ":"+startDate+"～"+endDate; ;
			documentLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("chrimas_activity_dsc");
			dateLabel.fontSize = 28;
			dateLabel.transform.localPosition = new Vector3(162f,-15f,0);
			dateLabel.fontStyle = UnityEngine.FontStyle.Normal;
			dateLabel.effectStyle = UILabel.Effect.Shadow;
			dateLabel.effectColor = new Color(0f / 255f, 0f / 255f, 0f / 255f);
			dateLabel.effectDistance = new Vector2(1.5f, 1.5f);
			dateLabel.width = 442;
			dateLabel.height = 50;
            // The exchange end date is shown only for this activity; the weekend branch hides the
            // label rather than clearing its text.
            exchangeTime.text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_exchange_end_time") + ":" + exendDate;
            exchangeTime.gameObject.SetActive(true);
			documentLabel.transform.localPosition = new Vector3 (196f,33f,0f);
			documentLabel.fontSize = 56;
			documentLabel.width = 596;
			documentLabel.height = 62;
			turnToBattle.transform.transform.localPosition = new Vector3 (811f,-105f,0);

			acticityInfoBtn.transform.transform.localPosition = new Vector3 (1043f,-31f,0);
			acticityInfoBtn.transform.transform.GetComponent<UISprite>().spriteName = "activityInfo";
			acticityInfoBtn.GetComponent<UIButton>().normalSprite = "activityInfo";
			documentLabel.effectStyle = UILabel.Effect.Shadow;
			documentLabel.effectColor = new Color(0f / 255f, 0f / 255f, 0f / 255f);
			documentLabel.effectDistance = new Vector2(2f, 2f);
        }
        else
        {
            FentaRel.TKEvent(FentaRel.TKE_1220_WEEKEND_LABEL_CLICK);
            mainPanelBg.color = new Color(109 / 255.0f, 154 / 255.0f, 247 / 255.0f);
            titlebg_bg.color = new Color(91 / 255.0f, 132 / 255.0f, 220 / 255.0f);
            titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity");
            string labelStr = Singleton<LanguageManager>.Instance.getLanguageByTIDWithLine("weekend_acticity_des");
            activityDes.transform.parent.gameObject.transform.Find("Label").GetComponent<UILabel>().text = labelStr;
			activityDes.transform.parent.gameObject.transform.Find("Label").GetComponent<UILabel>();
            greenHatSp.spriteName = "601";
			greenHatSp.SetDimensions (55,55);
            lingdangSp.spriteName = "wcicon";
            sp1.gameObject.SetActive(false);
            sp2.gameObject.SetActive(true);
			snow.gameObject.SetActive (false);
            // The weekend date is a single localized string, not built from manager dates as in
            // the other branch.
            dateLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity_date");
            documentLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity_dsc");
			dateLabel.transform.localPosition = new Vector3 (87.3f,-16f,0f);
            dateLabel.effectStyle = UILabel.Effect.None;
			dateLabel.fontSize = 30;
			dateLabel.width = 280;
			dateLabel.height = 48;
			dateLabel.fontStyle = UnityEngine.FontStyle.Normal;
            exchangeTime.gameObject.SetActive(false);
			documentLabel.transform.localPosition = new Vector3 (121f,40.7f,0f);
			documentLabel.fontSize = 50;
			documentLabel.width = 500;
			documentLabel.height = 58;
			turnToBattle.transform.transform.localPosition = new Vector3 (730f,-106f,0);
			acticityInfoBtn.transform.transform.localPosition = new Vector3 (880.5f,-29f,0);
			acticityInfoBtn.transform.transform.GetComponent<UISprite>().spriteName = "activityInfo1";
			acticityInfoBtn.GetComponent<UIButton>().normalSprite = "activityInfo1";
            documentLabel.effectStyle = UILabel.Effect.Outline8;
            documentLabel.effectColor = new Color(1f, 1f, 1f);
            documentLabel.effectDistance = new Vector2(2f, 2f);
        }
        // Rebuilt on every call so the scroll view matches the newly chosen activity.
        InitExchangeItem();
    }
    /// <summary>
    /// Listener for eEventActivityScore and also called directly after each selection; the argument
    /// is ignored and the score is read fresh from the manager matching the current activity.
    /// </summary>
    void RefreshHatNums(object obj)
    {
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            greenHatLabel.text = Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum.ToString();
            print("documentLabel======="+documentLabel.gameObject.name);
        }
        else
        {
            greenHatLabel.text = Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum.ToString();

        }
    }

    /// <summary>
    /// Called once from Start. Wires the description toggles, fills the score and date labels,
    /// rebuilds the exchange list and subscribes to score updates; OnDestroy removes that
    /// subscription.
    /// </summary>
    void InitUI()
    {
		// One handler serves both the info button and the description background;
		// OnActicityInfoBtn tells them apart by the clicked object.
		UIEventListener.Get(acticityInfoBtn.gameObject).onClick = OnActicityInfoBtn;
		UIEventListener.Get(activityDes.gameObject).onClick = OnActicityInfoBtn;
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            greenHatLabel.text = Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum.ToString();
            Debugger.LogError("DoubleEggActivityVarDataManger.Instance.activityNum.ToString()" + Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum.ToString());
            string startDate = Singleton<DoubleEggActivityVarDataManger>.Instance.startDate;
            string endDate = Singleton<DoubleEggActivityVarDataManger>.Instance.endDate;
            string exendDate = Singleton<DoubleEggActivityVarDataManger>.Instance.exchangeEndDate;
            dateLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_over_time") + ":" + startDate + "～" + endDate; ;
            exchangeTime.text = Singleton<LanguageManager>.Instance.getLanguageByTID("double_egg_exchange_end_time") + ":" + exendDate;
            exchangeTime.gameObject.SetActive(true);
        }
        else
        {
            greenHatLabel.text = Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum.ToString();
            dateLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weekend_activity_date");
            exchangeTime.gameObject.SetActive(false);
            Debugger.LogError("WeekendActivityVarManger.Instance.weekendScoreNum.ToString()" + Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum.ToString());

        }
		InitExchangeItem ();
        // Registered in Start, so score events raised before Start do not reach RefreshHatNums;
        // the label is filled directly above instead.
        EventDispatcher.instance.AddEventListener(EventNameList.eEventActivityScore, RefreshHatNums);
    }

    /// <summary>
    /// Resolves widgets by their path under this transform and wires click handlers, so renaming or
    /// moving a child in the prefab hierarchy breaks the matching lookup. Order matters:
    /// greenHatSp, turnToBattleBtn and shopButton must be assigned before the lookups that start
    /// from them.
    /// </summary>
    void InitComponent()
    {
        shopButton = transform.Find("AllGo/shopButton").GetComponent<UIButton>();
        achieveButton = transform.Find("AllGo/achieveButton").GetComponent<UIButton>();

        shopPanel = transform.Find("AllGo/shopPanel").gameObject;

        mainPanelBg = shopPanel.transform.Find("bg").GetComponent<UISprite>();
        titleBg = shopPanel.transform.Find("titlebg_bg").GetComponent<UISprite>();

        // The exchange item prefab is loaded once here and reused for every item InitExchangeItem
        // creates.
        exchangeItemPref = Resources.Load("UIPanels/ExChangeItem") as GameObject;
        exchangeScrowView = shopPanel.transform.Find("Scroll View").gameObject;

        greenHatLabel = shopPanel.transform.Find("titlebg_bg/greenHat/Label").GetComponent<UILabel>();
        dateLabel = shopPanel.transform.Find("adverBg/dateLabel").GetComponent<UILabel>();
        titleLabel = shopPanel.transform.Find("titlebg_bg/titleLabel").GetComponent<UILabel>();
        greenHatSp = shopPanel.transform.Find("titlebg_bg/greenHat").GetComponent<UISprite>();
        lingdangSp = shopPanel.transform.Find("titlebg_bg/lingdang").GetComponent<UISprite>();
        documentLabel = shopPanel.transform.Find("adverBg/documentLabel").GetComponent<UILabel>();
        sp1 = shopPanel.transform.Find("adverBg/doubleEgg").gameObject;
        sp2 = shopPanel.transform.Find("adverBg/weekendBg").gameObject;
		acticityInfoBtn = shopPanel.transform.Find("activityInfo").gameObject;
		activityDes = shopPanel.transform.Find ("activityDes/bg").gameObject;
		turnToBattle = shopPanel.transform.Find ("turnToBattle").gameObject;
		turnToBattleBtn = turnToBattle.transform.Find ("Button").gameObject;
		// Both the turnToBattle button and addScoreBtn open the tips panel through OpenTipsPanel.
		UIEventListener.Get (turnToBattleBtn).onClick = OpenTipsPanel;
		shopPanel.transform.Find ("turnToBattle/Label").GetComponent<UILabel>().text = Singleton<LanguageManager> .Instance.getLanguageByTID("to_get_activity_score");
		turnToEggBtn = shopPanel.transform.Find ("turnToEgg").gameObject;
		UIEventListener.Get (turnToEggBtn).onClick = OpenEggActivityPanelLogic;
		tipsPanel = transform.Find ("AllGo/tipsPanel").gameObject;
		beSureBtn = tipsPanel.transform.Find ("back/beSureBtn").gameObject;
		// Confirming in the tips panel goes to jumpToFight, which checks again that the activity
		// is open before entering a mode.
		UIEventListener.Get (beSureBtn.gameObject).onClick = jumpToFight;
		beSureBtn.transform.Find ("Label").GetComponent<UILabel>().text= Singleton<LanguageManager> .Instance.getLanguageByTID("button_confirm");
		cancleBtn = tipsPanel.transform.Find ("back/cancleBtn").gameObject;
		UIEventListener.Get (cancleBtn.gameObject).onClick = CloseTipsPanel;
		snow = shopPanel.transform.Find ("titlebg_bg/snow").GetComponent<UISprite>();
		shopClose = shopButton.transform.Find ("closeBg").GetComponent<UISprite>();
		titlebg_bg = shopPanel.transform.Find ("titlebg_bg").GetComponent<UISprite>();
		shopPanelBg = shopPanel.transform.Find ("bg").GetComponent<UISprite>();
		turnToBattleBg = turnToBattleBtn.transform.GetComponent<UISprite>();
		addScoreBtn = greenHatSp.transform.Find ("addScoreBtn").gameObject;
		UIEventListener.Get (addScoreBtn.gameObject).onClick = OpenTipsPanel;
		tipLabel = tipsPanel.transform.Find ("back/tipLabel").GetComponent<UILabel>();

		closePanelBtn = transform.Find ("AllGo/shopPanel/titlebg_bg/Return").gameObject;
		UIEventListener.Get (closePanelBtn).onClick = OnReturnBtnClick;
		bannereffect = transform.Find ("AllGo/shopPanel/adverBg/doubleEgg/bannereffect").gameObject;

        goldNumLb = transform.Find("AllGo/shopPanel/home_gold/gold_label").GetComponent<UILabel>();
        diamondNumLb = transform.Find("AllGo/shopPanel/home_diamond/diamond_label").GetComponent<UILabel>();


        // Removed in OnDestroy; the direct call below fills the labels immediately instead of
        // waiting for the first event.
        EventDispatcher.instance.AddEventListener(EventNameList.eEventActivityPanelDiamondAndGoldRefresh, RefreshGoldAndDiamond);



        RefreshGoldAndDiamond(null);

        tipTitle = tipsPanel.transform.Find("back/left_top").GetComponent<UILabel>();
        tipTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("tip_title_activity");
        exchangeTime = shopPanel.transform.Find("adverBg/exchangeTime").GetComponent<UILabel>();

    }

    /// <summary>
    /// The event argument is ignored; each count is turned into text by concatenating it with an
    /// empty string.
    /// </summary>
    public void RefreshGoldAndDiamond(object obj)
    {
        goldNumLb.text = Singleton<UserDataManager>.Instance.CoinNum + "";
        diamondNumLb.text = Singleton<UserDataManager>.Instance.DiamondNum + "";
    }

    /// <summary>
    /// Clones the shopButton template once per activity item under AllGo and then selects the
    /// first. Expects at least one item, because it looks up the child named activityItemBtn0
    /// afterwards.
    /// </summary>
    public void InitLeftBtns()
    {
        List<ActivityVarItem> items = Singleton<UserDataManager>.Instance.GetActivityVarItems();
        GameObject allGo = transform.Find("AllGo").gameObject;

        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = NGUITools.AddChild(allGo, shopButton.gameObject);
            item.name = "activityItemBtn"+i;
            // Buttons are stacked 247 units apart going down; the third item (i = 2) sits at y =
            // -494.
            item.gameObject.transform.localPosition = new Vector3(0,(0-247*i),0);

            // Each clone gets the world rotation (180, 0, 90) rather than keeping the template's
            // rotation.
            item.gameObject.transform.eulerAngles = new Vector3(180, 0, 90);
            item.gameObject.SetActive(true);

            ViewActivityItemBtn viewActivityItemBtn = item.transform.GetComponent<ViewActivityItemBtn>();
            // Every clone starts with CloseHardBg(true); only the selected button is later passed
            // false.
            viewActivityItemBtn.CloseHardBg(true);

            viewActivityItemBtn.SetCurActivityItem(items[i]);


            // All activity buttons share one click handler, which reads the activity from the
            // clicked button's own ViewActivityItemBtn.
            UIEventListener.Get(item).onClick = ClickActivityBtnLogic;
        }
        ClickActivityBtnLogic(transform.Find("AllGo/activityItemBtn0").gameObject);
    }

    /// <summary>
    /// Switches the panel to the clicked button's activity. CurChooseActivityId is set before
    /// SetTitleAndScoreSp and RefreshHatNums because both branch on it. The spring then scrolls the
    /// exchange list back to (231, -325) with strength 100.
    /// </summary>
    public void ClickActivityBtnLogic(GameObject go)
    {
        // Null only on the first selection, made from InitLeftBtns.
        if (lastChooseBtn != null)
        {
            lastChooseBtn.CloseHardBg(true);
        }
        lastChooseBtn = go.transform.GetComponent<ViewActivityItemBtn>();
        lastChooseBtn.CloseHardBg(false);
        ActivityConstant.CurChooseActivityId = go.transform.GetComponent<ViewActivityItemBtn>().curActivityItem.ActivityId;
        
        SetTitleAndScoreSp();
       
        RefreshHatNums(null);
        
        SpringPanel.Begin(exchangeScrowView, new Vector3(231f, -325f, 0), 100);

    }


	/// <summary>
	/// Opens the confirmation tips panel for the chosen activity's game mode. If that activity's
	/// manager reports it closed, it shows a not-started tip and returns instead. Ids other than 1
	/// and 2 skip the check and open the panel.
	/// </summary>
	public void OpenTipsPanel(GameObject go)
	{
        int curActivityId = 0;
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            curActivityId = Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame;
            if (Singleton<DoubleEggActivityVarDataManger>.Instance.IsActivityOpen() == false)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time_is_not_begin"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
                return;
            }
        }
        else if (ActivityConstant.CurChooseActivityId == 1)
        {
            curActivityId = Singleton<WeekendActivityVarManger>.Instance.activityGame;
            if (Singleton<WeekendActivityVarManger>.Instance.IsActivityOpen() == false)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time_is_not_begin"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
                return;
            }
        }
        tipsPanel.SetActive(true);
        // The banner effect stays hidden while the tips panel is up; CloseTipsPanel restores it.
        bannereffect.SetActive(false);
        setTipText(go);
	}
	/// <summary>
	/// Passes the current activity's game id to SetTextStr with an empty prefix; for activity ids
	/// other than 1 and 2 the tip label is left as it was.
	/// </summary>
	public void setTipText(GameObject go)
	{
        string foreDesc = string.Empty;
        string lastDesc = Singleton<LanguageManager>.Instance.getLanguageByTID("turn_to_battle_desc");
        if (ActivityConstant.CurChooseActivityId == 2)
		{
            SetTextStr(Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame, foreDesc, lastDesc);
		}
		else if (ActivityConstant.CurChooseActivityId == 1)
		{
            SetTextStr(Singleton<WeekendActivityVarManger>.Instance.activityGame, foreDesc, lastDesc);
            
		}

	}

    /// <summary>
    /// Picks the mode name for game ids 9, 5 and 3; any other id keeps the passed-in prefix. The
    /// result is joined to the suffix with NGUI colour tags, so the mode name and the rest of the
    /// sentence render in two colours. For id 5 the text is the 5v5 title followed by the
    /// turn-to-battle description.
    /// </summary>
    public void SetTextStr(int activityGameId,string foreDesc,string lateDesc)
    {
        if (activityGameId == 9)
        {
            foreDesc = Singleton<LanguageManager>.Instance.getLanguageByTID("battle_royale_button_1");
        }
        else if (activityGameId == 5)
        {
            foreDesc = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_5v5_title");
        }
        else if (activityGameId == 3)
        {
            foreDesc = Singleton<LanguageManager>.Instance.getLanguageByTID("championship_mode");
        }
        tipLabel.text = "[4694ff]" + foreDesc + "[250050]" + lateDesc;
    }

	/// <summary>
	/// Undoes the visibility changes made by OpenTipsPanel.
	/// </summary>
	public void CloseTipsPanel(GameObject go)
	{
		tipsPanel.gameObject.SetActive(false);
		bannereffect.SetActive(true);
	}

    /// <summary>
    /// Closes this panel and notifies other UI. When FROM_WHERE_TO_OPEN is 1, it is reset to 0
    /// before StartForceLogic runs, so a later return does not start it again. gotoBattleRoyale
    /// also calls this before opening its own panel.
    /// </summary>
    public void OnReturnBtnClick(GameObject obj)
    {
        UIManager.PopUI();


        if (ActivityConstant.FROM_WHERE_TO_OPEN == 1)
        {
            ActivityConstant.FROM_WHERE_TO_OPEN = 0;
            Singleton<UserDataManager>.Instance.StartForceLogic(string.Empty, 1);
        }

        EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityEggBtnRefresh, null);

        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRequestNewEmail, null);//请求邮件
    }



    /// <summary>
    /// Hides the shop panel and moves the visible closeBg from the clicked button to the shop
    /// button. It then loads achievement items for the current activity: id 2 from the double-egg
    /// manager, any other id from the weekend manager.
    /// </summary>
    public void InitAchievementDataOld(GameObject obj)
    {
        shopPanel.SetActive(false);
        normalHand.SetActive(false);
        obj.gameObject.transform.Find("closeBg").gameObject.SetActive(false);
        shopButton.gameObject.transform.Find("closeBg").gameObject.SetActive(true);

        List<DoubleEggAchievementVarDataItem> items = new List<DoubleEggAchievementVarDataItem>();
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            items = Singleton<DoubleEggActivityVarDataManger>.Instance.GetAchievementItemsOfDoubleEgg();
        }
        else
        {
            items = Singleton<WeekendActivityVarManger>.Instance.GetAllWeekendAchievementItems();
        }

       


    }


    /// <summary>
    /// Rebuilds the exchange scroll view for the current activity. Items whose exChangeId has no
    /// entry in ExChangeShipDicDataManager are dropped first, so the layout positions stay
    /// contiguous among the kept items. With an id other than 1 or 2 the list is empty and the view
    /// is only cleared.
    /// </summary>
    void InitExchangeItem()
    {
        List<DoubleEggActivityVarDataItem> items = new List<DoubleEggActivityVarDataItem>();
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            items = Singleton<DoubleEggActivityVarDataManger>.Instance.GetAllOrderExchangeItems();
        }
        else if (ActivityConstant.CurChooseActivityId == 1)
        {
            items = Singleton<WeekendActivityVarManger>.Instance.GetAllOrderWeekendExchangeItemsOfWeekend();
        }

        if (exchangeScrowView.transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same during
            // this loop and each old child is reached by index; the items added below are created
            // after the loop.
            for (int j = 0; j < exchangeScrowView.transform.childCount; j++)
            {
                Destroy(exchangeScrowView.transform.GetChild(j).gameObject);
            }
        }
        // Cleared together with the old objects so it mirrors only the items created below.
        allExItems.Clear();

		//兑换項
        List<DoubleEggActivityVarDataItem> newItems = new List<DoubleEggActivityVarDataItem>();
        // The first pass only filters, so index i in the second pass counts kept items and drives
        // their spacing.
        for (int i = 0; i < items.Count; i++)
        {
            ExChangeShipDicItem exChangeShipDicItem = Singleton<ExChangeShipDicDataManager>.Instance.GetExChangeDicItemOfId(items[i].exChangeId);
            if (exChangeShipDicItem != null)
            {
                newItems.Add(items[i]);
            }
            else
            {

            }
            
        }
        for (int i = 0; i < newItems.Count; i++)
        {
            ExChangeShipDicItem exChangeShipDicItem = Singleton<ExChangeShipDicDataManager>.Instance.GetExChangeDicItemOfId(newItems[i].exChangeId);
            if (exChangeShipDicItem != null)
            {
                GameObject exchangeItem = NGUITools.AddChild(exchangeScrowView, exchangeItemPref);
                exchangeItem.name = "ExchangeItem" + i.ToString();
                // Items are laid out 250 units apart horizontally from x = -31; the third kept
                // item (i = 2) sits at x = 469.
                exchangeItem.transform.localPosition = new Vector3(-31 + 250 * i, 12f, 0);
                ExchangeItem exItem = exchangeItem.GetComponent<ExchangeItem>();
                allExItems.Add(exItem);
                exItem.Init(newItems[i]);
            }
        }

    }

    /// <summary>
    /// Removes both listeners added in InitComponent and InitUI, so the dispatcher no longer calls
    /// into this panel after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventActivityScore, RefreshHatNums);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventActivityPanelDiamondAndGoldRefresh, RefreshGoldAndDiamond);
    }
	/// <summary>
	/// Clicking the description background hides the description's parent and restores the banner
	/// effect. Clicking the info button shows the description and hides the banner effect. Any
	/// other object does nothing.
	/// </summary>
	void OnActicityInfoBtn(GameObject go)
	{
		if(go == activityDes.gameObject)
		{
			activityDes.transform.parent.gameObject.SetActive(false);
           
			bannereffect.SetActive (true);
		}
		else if(go == acticityInfoBtn.gameObject)
		{
			activityDes.transform.parent.gameObject.SetActive(true);
    
			bannereffect.SetActive (false);
		}
	}

    /// <summary>
    /// Hides the tips panel, then maps the game id to an entry: 5 to 5v5, 9 to battle royale, 3 to
    /// the time-limited battle. Any other id only hides the panel. That includes 0, which
    /// jumpToFight passes when the activity id is neither 1 nor 2.
    /// </summary>
    public void OpenNextPanelOfActivityId(int activityGameType)
    {
        tipsPanel.gameObject.SetActive(false);
        switch (activityGameType)
        {
            case 5:
                OnTeam5V5Button();
                break;
            case 9:
                gotoBattleRoyale();
                break;
            case 3:
                OnTimeBattleButton();
                break;
            default:
                break;
        }
    }




	/// <summary>
	/// Handler for the tips panel's confirm button. Records the event, checks again that the chosen
	/// activity is open, reads that activity's game id and hands it to OpenNextPanelOfActivityId.
	/// </summary>
	public void jumpToFight(GameObject go)
	{
        FentaRel.TKEvent(FentaRel.TKE_1220_SHOP_TURN_BATTEL);
        int curActivityId = 0;
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            curActivityId = Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame;
            if (Singleton<DoubleEggActivityVarDataManger>.Instance.IsActivityOpen()==false)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time_is_not_begin"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
                return;
            }
        }
        else if (ActivityConstant.CurChooseActivityId == 1)
        {
            curActivityId = Singleton<WeekendActivityVarManger>.Instance.activityGame;
            if (Singleton<WeekendActivityVarManger>.Instance.IsActivityOpen() == false)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time_is_not_begin"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
                return;
            }
        }
        OpenNextPanelOfActivityId(curActivityId);
	}

    /// <summary>
    /// An empty string means no update is required, and callers carry on into the match. In the CN
    /// channel this is always empty. Otherwise a URL is returned only when the cloud section has
    /// both a version and a url, and the local version is less than the cloud one.
    /// </summary>
    protected string _getUpdateUrl()
    {
        if (UmengUtils.m_channel == ChannelType.CN)
        {
            return "";
        }

        string section = "section_update";
        // Reads the named section from the cloud data; a non-empty result is expected to be a JSON
        // object with optional version and url keys.
        string dataStr = DeviceHelper.getCloudData(2, section);

        if (dataStr == String.Empty)
        {
            Debugger.Log("[update] no cloud section '" + section + "'.");
            return "";
        }

        Debugger.Log("[update] cloud data = " + dataStr);

        // JsonMapper.ToObject throws on text that is not valid JSON, and the IDictionary casts
        // below need the root to be an object.
        JsonData dataObj = JsonMapper.ToObject(dataStr);

        // version
        if (((IDictionary)dataObj).Contains("version"))
        {
            // System.Version parses dotted numeric strings such as 1.2.0 and throws on anything
            // else, so both the device version code and the cloud value must use that form.
            Version localVer = new Version(DeviceHelper.getVersionCode());
            Version cloudVer = new Version((string)dataObj["version"]);
            // The comparison is strict, so equal versions return no URL. For example,
            // local 1.2.0 against cloud 1.2.0 does not send the player to the update screen.
            if (localVer < cloudVer)
            {
                // url
                if (((IDictionary)dataObj).Contains("url"))
                {
                    string url = (string)dataObj["url"];
                    Debugger.Log("[update] url = " + url);
                    return url;
                }
                else
                {
                    Debugger.Log("[update] no url in json.");
                    return "";
                }
            }
            else
            {
                Debugger.Log("[update] localVer >= cloudVer (" + localVer + " >= " + cloudVer + ").");
                return "";
            }
        }
        else
        {
            Debugger.Log("[update] no version in json.");
            return "";
        }
    }

    /// <summary>
    /// Generates a random nickname and stores it as the temporary nickname, on the user data and in
    /// UserName. It then sends a register request with the user id, both device identifiers and the
    /// new name. UserName is set before the request returns; the response callback only records the
    /// protocol key.
    /// </summary>
    public void RandomName()
    {
        string randomName = Singleton<GameValues>.Instance.getRandomName();
        Singleton<NativeDataManager>.Instance.SetTempNickName(randomName);


        Singleton<UserDataManager>.Instance.NickName = randomName;
        UserName = randomName;
        JsonObject data = new JsonObject();
        data.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        var hardid = DeviceHelper.getDeviceId();
        data.encode("hardid", hardid);
        data.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);
        data.encode("nickName", randomName);

        var nData = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER, data, "", (netData) =>
        {

            ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_REGISTER, netData._key);


        }
        );
    }




    /// <summary>
    /// Entry for the time-limited mode (game id 3). An update URL takes priority and opens the
    /// update tips instead. Otherwise, with a network, an unsynchronized account is synced first
    /// and resumed through intoNetEntranceByEntrance, while a synchronized one starts at once.
    /// Other sync states do nothing. The mode analytics event is sent on every path.
    /// </summary>
    public void OnTimeBattleButton()
    {
        Singleton<AudioManager>.Instance.playButton();

        string updateUrl = _getUpdateUrl();
        if (updateUrl == "")
        {
            if (DeviceHelper.isNetworkReady())
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                Debugger.Log("onTimeBattleButton: userSyncType   " + (int)userSyncType);

                Singleton<AudioManager>.Instance.playButton();
                if (userSyncType == UserSynchroizedType.UnSynchronized)
                {
                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("301");
                    //进入角斗场需要先同步角色相关数据
                    enterNetType = IntoNetEntranceType.TimeLimited;
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);

                }
                else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    // Mode, arena and TeamBattle are set before startOnlineGame, which reads
                    // arenaType to pick its analytics event; from this path that is the high-arena
                    // event.
                    GameLogic.ModeManager.setModeType(EModeType.eOneLimited);
                    Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
                    if (Singleton<GameValues>.Instance.TeamBattle)
                        Singleton<GameValues>.Instance.TeamBattle = false;

                    startOnlineGame();
                }
                else
                {

                }
            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
            }
        }
        else
        {
            GameLogic.SetUpdateUrl(updateUrl);
            UIManager.CreateUI(UIType.UI_UpdateTips);
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.FLASH_GAME_MODE);
    }


    /// <summary>
    /// Refreshes UserName, then either shows an input-name tip and stops, or marks the session
    /// online. In the second case it picks the network nickname (a fresh random one for test
    /// players) and sends the register request for battle.
    /// </summary>
    public void startOnlineGame()
    {

        Singleton<AudioManager>.Instance.playButton();



        NeedCheckName();
        string name = UserName;

        if (name.Length == 0)
        {
            // The tip starts at 20% of the screen height and, after a 1 s delay, tweens up another
            // 10% over 0.3 s; with GameConfigs.height 720 it moves from y = 144 to y = 216.
            GameObject effect = (GameObject)GameObject.Instantiate(Resources.Load("prefab/Tips/tips1"));
            effect.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
            effect.transform.localScale = Vector3.one * 1;
            effect.transform.localPosition = new Vector3(0, GameConfigs.height / 10f * 2f, 0);
            UILabel label = effect.GetComponent<UILabel>();
            label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");
            UISprite bg = effect.transform.Find("bg").GetComponent<UISprite>();
            // The background is the label width plus 500 units, so a 300-wide label gets an
            // 800-wide background.
            bg.width = label.width + 500;
            TweenPosition tp = effect.AddComponent<TweenPosition>();
            tp.from = effect.transform.localPosition;
            tp.to = effect.transform.localPosition + new Vector3(0f, GameConfigs.height / 10f * 1f, 0f);
            tp.duration = 0.3f;
            tp.delay = 1f;
            tp.PlayForward();
            // Loading is hidden here because this method can be reached after a sync that turned
            // loading on.
            UIManager.showLoading(false);
            return;
        }
        Singleton<GameValues>.Instance.OnNet = true;
        Singleton<NativeDataManager>.Instance.setOnline(true);
        Singleton<SkillManager>.Instance.updateWeightCSV();
        if (Singleton<GameValues>.Instance.isTestPlayer == true)
        {
            Singleton<TempNetData>.Instance.nickName = Singleton<GameValues>.Instance.getRandomName().Trim();

        }
        else
            Singleton<TempNetData>.Instance.nickName = name;

        UmengUtils.m_builder.SendMessageByID(GAEventType.NETGAMENUMBER);
        Singleton<GameValues>.Instance.clear(true);
        if (Singleton<GameValues>.Instance.isTestPlayer == true)
        {
            Singleton<GameValues>.Instance.isTesting = true;
        }
        // Registers with the nickname held in TempNetData, which is the random name for test
        // players and UserName otherwise.
        Singleton<BattleStartNet>.Instance.requestRegister(Singleton<TempNetData>.Instance.nickName);

        // Sends one arena-count event matching arenaType; arena types other than these four send
        // none.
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
    /// <summary>
    /// 检查是否需要重新弹出名字
    /// </summary>
    private void NeedCheckName()
    {
        // Only acts while the start UI exists; otherwise UserName keeps its current value, which
        // is empty until a name has been set.
        GameObject obj_ui_start = UIManager.GetUI(UIType.UI_Start);
        if (obj_ui_start != null)
        {
            LoginPanelManager loginPanelManager = obj_ui_start.GetComponent<LoginPanelManager>();
            // A non-empty name typed in the login input takes priority; when it differs from the
            // stored temporary nickname it also replaces that and TempNetData's nickname. With no
            // typed name, RandomName creates and registers one.
            if (loginPanelManager != null && loginPanelManager.inputItem != null && loginPanelManager.inputItem.value != String.Empty)
            {
                string nickName = loginPanelManager.inputItem.value;

                if (nickName != Singleton<NativeDataManager>.Instance.GetTempNickName())
                {
                    Singleton<NativeDataManager>.Instance.SetTempNickName(nickName);
                    Singleton<TempNetData>.Instance.nickName = nickName;
                    UserName = nickName;
                    Debugger.LogError("\tRandomName();123\tRandomName();123\tRandomName();\t123RandomName();");
                }
                else
                {
                    UserName = nickName;
                    Debugger.LogError("\tRandomName();\tRandomName();\tRandomName();\tRandomName();");
                }
            }
            else
            {
                RandomName();
                Debugger.LogError("\tRandomName();\tRandomName();\tRandomName();\tRandomName();11111111");
            }
        }
    }



    /// <summary>
    /// Entry for the 5v5 mode (game id 5). Unlike the time-limited entry, the name check comes
    /// before the update check, so an empty name stops here even when an update is pending. The
    /// synchronized path stores the name and requests a team; the unsynchronized path stores
    /// Team5v5 and resumes after sync.
    /// </summary>
    public void OnTeam5V5Button()
    {

        Singleton<AudioManager>.Instance.playButton();
        NeedCheckName();
        string name = UserName;
        // Same floating tip as in startOnlineGame, but without hiding loading, since loading has
        // not been shown yet on this path.
        if (name.Length == 0)
        {
            GameObject effect = (GameObject)GameObject.Instantiate(Resources.Load("prefab/Tips/tips1"));
            effect.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
            effect.transform.localScale = Vector3.one * 1;
            effect.transform.localPosition = new Vector3(0, GameConfigs.height / 10f * 2f, 0);
            UILabel label = effect.GetComponent<UILabel>();
            label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("inputname");
            UISprite bg = effect.transform.Find("bg").GetComponent<UISprite>();
            bg.width = label.width + 500;
            TweenPosition tp = effect.AddComponent<TweenPosition>();
            tp.from = effect.transform.localPosition;
            tp.to = effect.transform.localPosition + new Vector3(0f, GameConfigs.height / 10f * 1f, 0f);
            tp.duration = 0.3f;
            tp.delay = 1f;
            tp.PlayForward();
            return;
        }

        string updateUrl = _getUpdateUrl();
        if (updateUrl == "")
        {



            if (DeviceHelper.isNetworkReady())
            {

                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                Debugger.Log("on5v5Button: userSyncType   " + (int)userSyncType);

                Singleton<AudioManager>.Instance.playButton();
                if (userSyncType == UserSynchroizedType.UnSynchronized)
                {
                    //进入角斗场需要先同步角色相关数据
                    enterNetType = IntoNetEntranceType.Team5v5;
                    UIManager.showLoading(true);
                    UIManager.setLoadingResquestType("201");
                    Singleton<UserDataManager>.Instance.checkAccountSync(checkAccountUserdataSyncCallBack);

                }
                else if (userSyncType == UserSynchroizedType.SynchronizedFinish)
                {
                    // createTeamCallback opens the team panel on success and hides loading in
                    // either case.
                    Singleton<NativeDataManager>.Instance.SetTempNickName(name);
                    Singleton<Team5v5Manager>.Instance.createTeam(createTeamCallback);

                    UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_5V5_ENTRANCE);
                }

            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
            }
        }
        else
        {
            GameLogic.SetUpdateUrl(updateUrl);
            UIManager.CreateUI(UIType.UI_UpdateTips);
        }
    }

    /// <summary>
    /// Intoes the net entrance by entrance.
    /// </summary>
    void intoNetEntranceByEntrance()
    {

        if (enterNetType == IntoNetEntranceType.Team5v5)
        {
            Singleton<NativeDataManager>.Instance.SetTempNickName(UserName);
            Singleton<Team5v5Manager>.Instance.createTeam(createTeamCallback);

            UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_5V5_ENTRANCE);
        }
        else if (enterNetType == IntoNetEntranceType.TimeLimited)
        {
            GameLogic.ModeManager.setModeType(EModeType.eOneLimited);
            Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
            if (Singleton<GameValues>.Instance.TeamBattle)
                Singleton<GameValues>.Instance.TeamBattle = false;

            startOnlineGame();

        }
    }

    /// <summary>
    /// Sync result: 1 continues into the stored entry, -1 and -2 hide the loading indicator, and
    /// other values leave loading as it is.
    /// </summary>
    private void checkAccountUserdataSyncCallBack(int state)
    {
        if (state == 1)
        {
            intoNetEntranceByEntrance();
        }
        else if (state == -1 || state == -2)
        {
            UIManager.showLoading(false);
        }


    }

    /// <summary>
    /// Opens the 5v5 team panel on success and logs the error code on failure; loading is hidden in
    /// both cases.
    /// </summary>
    void createTeamCallback(bool bSuccess, Team5v5Manager.ERROR_CODE code)
    {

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

    /// <summary>
    /// Entry for battle royale (game id 9), without the update, network or sync checks of the other
    /// entries. Asks the server for the player's battle royale state. State 0 or 1 closes this
    /// panel and opens the battle royale panel. State 3 stores the pairing data and connects the
    /// socket to rejoin a match. Any other state, a nonzero code or a missing code shows a network
    /// error tip.
    /// </summary>
    void gotoBattleRoyale()
    {
        // 点击大逃杀按钮之后打点
        InfocUtils.reportBattleRoyaleEnter(InfocUtils.BattleRoyaleEnterClickType.BattleRoyaleEnterClickType_Enter);

        BattleRoyaleSendContent sendContent = new BattleRoyaleSendContent();
        Singleton<UserDataManager>.Instance.setIsFirstGame();
        string httpUrl = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, sendContent, (netdata) =>
        {
            //http battle royale 统计
            Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_BattleRoyale, netdata._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netdata._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netdata._key]);

            ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_BattleRoyale, netdata._key);

            JsonData responseData = LitJson.JsonMapper.ToObject(netdata._data);
            if (((IDictionary)responseData).Contains("code"))
            {
                // The cast to int requires code, and later state, to be JSON integers in the
                // response.
                int code = (int)responseData["code"];
                if (code == 0)
                {
                    JsonData data = responseData["data"];
                    int battleState = (int)data["state"];

                    if (battleState == 0 || battleState == 1)
                    {
                        // OnReturnBtnClick pops this panel first, and the battle royale panel is
                        // created after it.
                        OnReturnBtnClick(this.gameObject);
                        UIManager.CreateUI(UIType.UI_BattleRoyalePanel);
                    }
                    else if (battleState == 3)
                    {
                        // 进入大逃杀界面打点
                        InfocUtils.reportBattleRoyaleEnter(InfocUtils.BattleRoyaleEnterClickType.BattleRoyaleEnterClickType_InBattle);

                        UIManager.showLoading(true);

                        // The raw response is passed through NetUtil.replaceString before parsing
                        // and kept as the pairing data for the match.
                        Singleton<TempNetData>.Instance.pairJsonData = LitJson.JsonMapper.ToObject(NetUtil.replaceString(netdata._data));

                        Debugger.Log(Singleton<TempNetData>.Instance.pairJsonData.ToJson());

                        // Arena, mode, game state and the online flag are all set before the
                        // socket connection starts.
                        Singleton<AgeManager>.Instance.arenaType = EArenaType.eHeigh;
                        GameLogic.ModeManager.setModeType(EModeType.eBattleRoyale);

                        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_Paring;
                        Singleton<GameValues>.Instance.OnNet = true;

                        Singleton<NetManager>.Instance.onConnectSocket();
                        StartCoroutine(enableRoyaleBtn());
                    }
                    else
                    {
                        if (Debugger.ifLog)
                        {
                            Debug.Log("kaiwen : code is " + code);

                        }
                        Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("net_error_check_your_net"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
                    }
                }
                else
                {
                    if (Debugger.ifLog)
                    {
                        Debug.Log("kaiwen : code is " + code);

                    }
                    Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("net_error_check_your_net"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
                }
            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("net_error_check_your_net"), new Vector3(0, GameConfigs.height / 10f * 2f, 0), false);
                if (Debugger.ifLog)
                {
                    Debug.Log("kaiwen : code is missing");

                }
            }
        }
        );
        if (Debugger.ifLog)
        {
            Debug.Log("kaiwen : 大逃杀url is " + httpUrl);
        }
    }

    IEnumerator enableRoyaleBtn()
    {

       

        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Pops this panel and then creates the egg activity panel.
    /// </summary>
    public void OpenEggActivityPanelLogic(GameObject obj)
    {
        UIManager.PopUI();
		UIManager.CreateUI(UIType.UI_ActivityEggPanel);
    }
    /// <summary>
    /// Response handler for activity sync. Hides loading, copies both activities' scores and
    /// per-achievement progress and status into their managers, then pops the current UI and opens
    /// the egg activity panel. When the response or its data is null, it only hides loading.
    /// </summary>
    public void ShowActivityPanelLogic(NetData netData)
    {
        UIManager.showLoading(false);

        if (netData != null && netData._data != null)
        {
            // Deserialized into the typed SyncActivityDataBase, so field names in the response
            // must match its members.
            SyncActivityDataBase syncActivityData = JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
            Debugger.LogError(syncActivityData.data != null && syncActivityData.data.activityOfChrisAndNewYear == null);
            if (syncActivityData.data != null)
            {

                if (syncActivityData.data.activityOfChrisAndNewYear != null)
                {
                    Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = syncActivityData.data.activityOfChrisAndNewYear.doubleEggActivityScore;
                    Debugger.LogError("DoubleEggActivityVarDataManger.Instance.activityNum" + Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum);
                    Debugger.LogError("data.acitivityOfChrisAndNewYear.doubleEggActivityScore" + syncActivityData.data.activityOfChrisAndNewYear.doubleEggActivityScore);
                    // Each server achievement is matched to a local item by achievementId; the
                    // loop expects every id to exist locally, since the lookup result is written
                    // to directly.
                    for (int i = 0; i < syncActivityData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent achieveItem = syncActivityData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];
                        DoubleEggAchievementVarDataItem eggAchievementVarDataItem = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(achieveItem.achievementId);
                        eggAchievementVarDataItem.achievementProgress = achieveItem.achievementProgress;
                        eggAchievementVarDataItem.achievementStatus = achieveItem.achievementStatus;


                    }

                }


                // The weekend block is handled independently of the double-egg one, and either may
                // be absent from the response.
                if (syncActivityData.data.acitivityOfWeekend != null)
                {
                    Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = syncActivityData.data.acitivityOfWeekend.weekendScore;

                    for (int i = 0; i < syncActivityData.data.acitivityOfWeekend.weekendAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent achieveItem = syncActivityData.data.acitivityOfWeekend.weekendAchievementContent[i];
                        DoubleEggAchievementVarDataItem eggAchievementVarDataItem = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(achieveItem.achievementId);
                        eggAchievementVarDataItem.achievementProgress = achieveItem.achievementProgress;
                        eggAchievementVarDataItem.achievementStatus = achieveItem.achievementStatus;


                    }




                }
            }

            // Runs whenever the response had data, even if the parsed data section was null, so
            // the egg panel opens after any non-empty response.
            UIManager.PopUI();
            UIManager.CreateUI(UIType.UI_ActivityEggPanel);


        }
    }
}

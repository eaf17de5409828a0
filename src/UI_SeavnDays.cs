/*
 * Runs a seven-day login reward panel and its per-day reward items. The panel adds one reward item
 * component per day to existing child objects, gives each its config entry, then sets every item's
 * button state from a per-day claim record string and the login count. Claiming sends a request.
 * The response updates user totals and the record, marks the item complete, and plays a skin,
 * egg-coin or coin/diamond animation. The coin/diamond animation reaches back into the panel's
 * public labels and sprites through UIManager. Egg-coin claims fire an event that the panel
 * listens for between Start and OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Owns the seven reward items and the coin/diamond display that item animations fly toward and
/// count up on.
/// </summary>
public class UISevenLoginPanel : MonoBehaviour
{
    private UILabel m_TitleLbl;
    private UILabel m_CurrentDaysLbl;
    private UIButton m_CloseBtn;
    /// <summary>
    /// Index i holds the item for day i + 1, in the same order as item_1 to item_7 and the award
    /// config entries.
    /// </summary>
    private List<SevenLoginRewardItem> m_RewardItems;

    /// <summary>
    /// These widgets are public because SevenLoginRewardItem reads them from the panel to aim its
    /// fly-in animation and to run its counter.
    /// </summary>
    public UILabel m_PlayerCoinLbl;
    public UILabel m_PlayerDiamondLbl;
    public UISprite m_PlayerCoinSp;
    public UISprite m_PlayerDiamondSp;
    public UISprite m_PlayerGameCoinSp;

    public GameObject m_HeroIconObj;

    /// <summary>
    /// Sets how many item_N children are wired up, and caps the login count passed to the items.
    /// </summary>
    int m_ActivityDaysNum = 7;
    /// <summary>
    /// These are hidden templates; OpreateSkinAnim clones one for day 2 and the other for any other
    /// day, and activates the clone.
    /// </summary>
    public GameObject m_HeroAniObj2;
    public GameObject m_HeroAniObj7;

    /// <summary>
    /// All lookups happen before RefreshUI and SetItemsState, because both methods write to the
    /// labels and items found here.
    /// </summary>
    void Start()
    {
        m_CloseBtn = transform.FindChild("scaleContainer/Return").GetComponent<UIButton>();
        m_TitleLbl = transform.FindChild("scaleContainer/title").GetComponent<UILabel>();
        m_CurrentDaysLbl = transform.FindChild("scaleContainer/label_day").GetComponent<UILabel>();
        m_RewardItems = new List<SevenLoginRewardItem>();
        // The award config must hold at least seven entries, because it is indexed by i with no
        // bounds check.
        for (int i = 0; i < m_ActivityDaysNum; ++i)
        {
            var item = transform.FindChild("scaleContainer/item_" + (i + 1));
            // For an active object, Unity runs Awake inside AddComponent, so the item's widget
            // fields are set before SetRewardData uses them.
            var viewItem = item.gameObject.AddComponent<SevenLoginRewardItem>();
            m_RewardItems.Add(viewItem);
            viewItem.SetRewardData(Singleton<TempNetData>.Instance.sevenloginAwardConfig[i]);
        }

        m_PlayerCoinLbl = transform.FindChild("MoveContainer/Num_gold/gold_label").GetComponent<UILabel>();
        m_PlayerDiamondLbl = transform.FindChild("MoveContainer/Num_diamond/diamond_label").GetComponent<UILabel>();
        m_PlayerCoinSp = transform.FindChild("MoveContainer/Num_gold/gold_sprite").GetComponent<UISprite>();
        m_PlayerDiamondSp = transform.FindChild("MoveContainer/Num_diamond/diamond_sprite").GetComponent<UISprite>();

        m_HeroIconObj = transform.FindChild("MoveContainer2/skin").gameObject;
        m_HeroIconObj.SetActive(false);

        m_HeroAniObj2 = transform.FindChild("scaleContainer/hero_ani2").gameObject;
        m_HeroAniObj2.SetActive(false);

        m_HeroAniObj7 = transform.FindChild("scaleContainer/hero_ani7").gameObject;
        m_HeroAniObj7.SetActive(false);

        // The close button and the hero icon share one handler, which tells them apart by the
        // clicked object.
        UIEventListener.Get(m_CloseBtn.gameObject).onClick = CloseHandler;
        UIEventListener.Get(m_HeroIconObj).onClick = CloseHandler;
        RefreshUI();
        SetItemsState();

        // The listener is removed in OnDestroy, so only a live panel receives the egg effect
        // event.
        EventDispatcher.instance.AddEventListener(EventNameList.eEventGetEggEffectRefresh, ShowNiuEggEffect);
    }

    /// <summary>
    /// The close button pops the current UI. The hero icon opens the hero choice panel on top. Any
    /// other object does nothing.
    /// </summary>
    private void CloseHandler(GameObject btnObj)
    {
        if (btnObj == m_CloseBtn.gameObject)
        {
            UIManager.PopUI();
        }
        else if (btnObj == m_HeroIconObj)
        {
            UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
        }
    }

    public void RefreshUI()
    {
        m_TitleLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("newplayer_login_gift_title");
        // The format string receives the raw login count, which is not capped at seven here.
        m_CurrentDaysLbl.text = string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("xmas_login_daycount_desc"), Singleton<TempNetData>.Instance.userSevenLoginCount);

        m_PlayerCoinLbl.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
        m_PlayerDiamondLbl.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
    }

    /// <summary>
    /// Each character of the draw record is one day's claim state, read as a digit. Days past the
    /// end of the string count as 0. Example: record "11" with login count 9 caps the count to 7,
    /// days 1 and 2 get state 1, and days 3 to 7 get state 0.
    /// </summary>
    public void SetItemsState()
    {
        var charArr = Singleton<TempNetData>.Instance.userSevenDrawRecord.ToCharArray();
        var loginCountNum = Singleton<TempNetData>.Instance.userSevenLoginCount > m_ActivityDaysNum ? m_ActivityDaysNum : Singleton<TempNetData>.Instance.userSevenLoginCount;
        // The loop bound is a literal 7, so it has to match m_ActivityDaysNum and the number of
        // items created in Start.
        for (int i = 0; i < 7; ++i)
        {
            var item = m_RewardItems[i];
            if (i >= charArr.Length)
            {
                item.SetReceiveSate(0, loginCountNum);
            }
            else
            {
                // int.Parse throws on any character that is not a digit.
                item.SetReceiveSate(int.Parse(charArr[i].ToString()), loginCountNum);
            }
        }
    }

	void OnDestroy()
	{
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventGetEggEffectRefresh, ShowNiuEggEffect);
	}

    /// <summary>
    /// Plays the egg-coin pickup effect on item_1's ani object. Three tweens start together after
    /// 0.2 s and run for 1 s each. The rotation reaches 1800 degrees (five turns), the position
    /// goes from (12, -20) to (701, -386), and the scale shrinks to zero.
    /// </summary>
    public void ShowNiuEggEffect(object obj)
    {
        var coinSp = gameObject.transform.Find("scaleContainer/item_1/ani").gameObject;
        coinSp.SetActive(true);

        // Each call adds fresh tween components; the finish callback destroys them so they do not
        // pile up across calls.
        var tss = coinSp.gameObject.AddComponent<TweenRotation>();
        tss.from = new Vector3(0, 0, 0);
        tss.to = new Vector3(0, 0, 1800);
        tss.duration = 1f;
        tss.delay = 0.2f;
        tss.PlayForward();

        var t = coinSp.gameObject.AddComponent<TweenPosition>();
        t.from = new Vector3(12, -20, 0f);
        t.to = new Vector3(701f, -386f, 0);
        t.duration = 1f;
        t.delay = 0.2f;
        t.PlayForward();

        var ts = coinSp.gameObject.AddComponent<TweenScale>();
        ts.from = new Vector3(1f, 1f, 1f);
        ts.to = new Vector3(0f, 0f, 0f);
        ts.duration = 1f;
        ts.delay = 0.2f;
        ts.PlayForward();

        // Only the scale tween's finish is hooked. All three tweens share the same delay and
        // duration, so the other two have finished too.
        EventDelegate.Add(ts.onFinished, delegate
        {
            // The effect panel is found two levels above this panel and is hidden once the coin
            // has shrunk away.
            transform.parent.parent.Find("getHeroEffecrPanel").gameObject.SetActive(false);
            Destroy(tss);
            Destroy(ts);
            Destroy(t);
            coinSp.gameObject.SetActive(false);
        });
    }
}

/// <summary>
/// One day's reward cell. It shows the reward, switches between claim, locked, done and go-to-egg
/// buttons, and sends the claim request and handles its reply.
/// </summary>
public class SevenLoginRewardItem : MonoBehaviour
{
    public UILabel m_NameLbl;
    public UILabel m_DayLbl;
    public UIButton m_ButtonOk;
    public UISprite m_ButtonComplete;
    public UISprite m_ButtonDisable;

    public GameObject m_RewardHeroObj;
    public GameObject m_RewardCoinObj;
    public GameObject m_RewardDiamondObj;

    public UISprite m_HeroIconSp;
    public UILabel m_HeroHpLbl;
    /// <summary>
    /// Filled in Awake with skillicon1 to skillicon3, so list index j matches child skillicon(j +
    /// 1).
    /// </summary>
    public List<UISprite> m_SkillIcons = new List<UISprite>();
    /// <summary>
    /// Set by SetRewardData; every other method reads it, so SetRewardData must run before any of
    /// them.
    /// </summary>
    GetSevenActivityRewardReturn mData;
    public UILabel m_CountLbl;

    GameObject m_TipsObj;
    public UIButton m_ButtonTurn;
    public UILabel m_ButtonTurnLable;

    void Awake()
    {
        m_NameLbl = transform.FindChild("name").GetComponent<UILabel>();
        m_DayLbl = transform.FindChild("label_day").GetComponent<UILabel>();
        m_ButtonOk = transform.FindChild("button_ok").GetComponent<UIButton>();
        m_ButtonComplete = transform.FindChild("button_complete").GetComponent<UISprite>();
        m_ButtonDisable = transform.FindChild("button_disable").GetComponent<UISprite>();
        m_RewardHeroObj = transform.FindChild("hero").gameObject;
        m_RewardCoinObj = transform.FindChild("gold").gameObject;
        m_RewardDiamondObj = transform.FindChild("diamond").gameObject;
        m_HeroIconSp = transform.FindChild("hero/herosprite").GetComponent<UISprite>();
        m_HeroHpLbl = transform.FindChild("hero/hps").GetComponent<UILabel>();
        m_CountLbl = transform.FindChild("count").GetComponent<UILabel>();

        m_ButtonTurn = transform.FindChild("button_turn").GetComponent<UIButton>();
        m_ButtonTurnLable = transform.FindChild("button_turn/turnlabel").GetComponent<UILabel>();

        m_ButtonTurnLable.text = Singleton<LanguageManager>.Instance.getLanguageByTID("turn_to_niudan");

        m_TipsObj = transform.FindChild("tips").gameObject;
        m_TipsObj.SetActive(false);

        for (int i = 1; i <= 3; ++i)
        {
            var item = transform.FindChild("hero/skills/skillicon" + i).GetComponent<UISprite>();
            m_SkillIcons.Add(item);
        }

        UIEventListener.Get(m_ButtonOk.gameObject).onClick = OnGetRewardClick;
        UIEventListener.Get(m_ButtonTurn.gameObject).onClick = TurnToEggActivity;

        // The tips object is visible only while the hero reward is held down, because the press
        // state is passed straight through.
        UIEventListener.Get(m_RewardHeroObj).onPress = (GameObject go, bool state) =>
       {
            m_TipsObj.SetActive(state);
        };
    }

    /// <summary>
    /// Pops the current UI before opening the egg activity panel, then records a tracking event.
    /// </summary>
    public void TurnToEggActivity(GameObject go)
    {
        UIManager.PopUI();
        UIManager.CreateUI(UIType.UI_ActivityEggPanel);
        FentaRel.TKEvent(FentaRel.TKE_1220_LOGIN_NIU_CLICK);
    }

    /// <summary>
    /// Copies activity scores and each achievement's progress and status into the managers' items,
    /// matched by achievement id. The egg panel is created only when netData and its payload are
    /// non-null; a null inner data block still opens it without an update.
    /// </summary>
    public void ShowActivityPanelLogic(NetData netData)
    {
        UIManager.showLoading(false);
        if (netData != null && netData._data != null)
        {
            SyncActivityDataBase data = JsonMapper.ToObject<SyncActivityDataBase>(netData._data);

            Debugger.LogError(data.data == null || data.data.activityOfChrisAndNewYear == null);
            if (data.data != null)
            {
                //圣诞扭蛋
                if (data.data.activityOfChrisAndNewYear != null)
                {
                    Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = data.data.activityOfChrisAndNewYear.doubleEggActivityScore;
                    Debugger.LogError("DoubleEggActivityVarDataManger.Instance.activityNum" + Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum);
                    Debugger.LogError("data.acitivityOfChrisAndNewYear.doubleEggActivityScore" + data.data.activityOfChrisAndNewYear.doubleEggActivityScore);
                    for (int i = 0; i < data.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; ++i)
                    {
                        var itemProg = data.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];
                        var item = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(itemProg.achievementId);
                        item.achievementProgress = itemProg.achievementProgress;
                        item.achievementStatus = itemProg.achievementStatus;
                    }
                }
                //周末双倍
                if (data.data.acitivityOfWeekend != null)
                {
                    Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = data.data.acitivityOfWeekend.weekendScore;
                    for (int i = 0; i < data.data.acitivityOfWeekend.weekendAchievementContent.Length; ++i)
                    {
                        var itemProg = data.data.acitivityOfWeekend.weekendAchievementContent[i];
                        var item = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(itemProg.achievementId);
                        item.achievementProgress = itemProg.achievementProgress;
                        item.achievementStatus = itemProg.achievementStatus;
                    }
                }
            }
            UIManager.CreateUI(UIType.UI_ActivityEggPanel);
            FentaRel.TKEvent(FentaRel.TKE_1220_LOGIN_NIU_CLICK);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Visibility depends on the amounts, not on the type. ChangeStringToInt turns null or
    /// non-numeric text into 0, which hides that reward object.
    /// </summary>
    public void SetRewardData(GetSevenActivityRewardReturn data)
    {
        mData = data;
        m_RewardHeroObj.SetActive(!string.IsNullOrEmpty(mData.skinId));
        m_RewardDiamondObj.SetActive(ChangeStringToInt(mData.diamondNum) > 0);
        m_RewardCoinObj.SetActive((ChangeStringToInt(mData.coinNum) > 0 || ChangeStringToInt(mData.gameCoinNum) > 0));
        RefreshUI();
    }

    /// <summary>
    /// Sets the buttons for state 0 (claimable) or 1 (claimed), or locks the item when its day is
    /// later than dayNum. Example: day "5" with dayNum 3 is locked. Any other state value leaves
    /// the buttons as they were.
    /// </summary>
    public void SetReceiveSate(int state, int dayNum)
    {
        if (int.Parse(mData.day) > dayNum)
        {
            m_ButtonOk.gameObject.SetActive(false);
            m_ButtonDisable.gameObject.SetActive(true);
            m_ButtonTurn.gameObject.SetActive(false);
        }
        else if (state == 0)
        {
            m_ButtonOk.gameObject.SetActive(true);
            m_ButtonDisable.gameObject.SetActive(false);
            m_ButtonTurn.gameObject.SetActive(false);
        }
        else if (state == 1)
        {
            m_ButtonOk.gameObject.SetActive(false);
            m_ButtonComplete.gameObject.SetActive(true);
            m_ButtonTurn.gameObject.SetActive(false);
        }

        // These checks run after the branches above and override them. A claimed type "4" item
        // shows the go-to-egg button instead of done.
        if (mData.type == "4" && state == 1)
        {
            m_ButtonOk.gameObject.SetActive(false);
            m_ButtonDisable.gameObject.SetActive(false);
            m_ButtonTurn.gameObject.SetActive(true);
            m_ButtonComplete.gameObject.SetActive(false);

        }
        // A type "3" item whose skin is already unlocked shows done whatever its state and day.
        if (this.mData.type == "3" && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(int.Parse(mData.skinId)))
        {
            m_ButtonOk.gameObject.SetActive(false);
            m_ButtonDisable.gameObject.SetActive(false);
            m_ButtonComplete.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Types "1", "2" and "4" show a localized name and the matching amount. Any other type is
    /// drawn as a skin reward, and its skinId must then parse as an int.
    /// </summary>
    private void RefreshUI()
    {
        if (this.mData.type == "1")
        {
            m_NameLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Golden");
            m_CountLbl.text = mData.coinNum;
        }
        else if (mData.type == "2")
        {
            m_NameLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("result_reward_diamond");
            m_CountLbl.text = mData.diamondNum;
        }
        else if (mData.type == "4")
        {
            m_NameLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("result_reward_7Day_gameCoinNum");
            m_CountLbl.text = mData.gameCoinNum;
        }
        else
        {
            RefreshHeroItem(int.Parse(mData.skinId));
        }
    }

    /// <summary>
    /// Skill ids are separated by ';'. Empty entries are skipped without taking a slot. An id
    /// missing from the skill table still uses up a slot and leaves that icon untouched. Example:
    /// "101;;205" fills icons 1 and 2, then icon 3 and info3 are hidden. At most three non-empty
    /// ids fit the three icons.
    /// </summary>
    public void RefreshHeroItem(int id)
    {
        SkinItemConfig SkinItemConfigData = Singleton<ConditionManager>.Instance.getSkinItemConfig(id);
        m_NameLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_name_{0}", SkinItemConfigData.id));
        m_HeroIconSp.spriteName = string.Format("char_{0}", SkinItemConfigData.skinId);
        m_HeroHpLbl.text = SkinItemConfigData.hp.ToString();
        // The count is cleared because a skin reward has no amount.
        m_CountLbl.text = string.Empty;
        if (LoadSkill.getSkillDictionary("CSV/skill") != null)
        {
            string[] skillIds = SkinItemConfigData.skillIds.Split(';');
            int skillIndex = 0;
            foreach (string sid in skillIds)
            {
                if (sid == string.Empty)
                    continue;
                if (LoadSkill.getSkillDictionary("CSV/skill").ContainsKey(int.Parse(sid)))
                {

                    SkillData skill = LoadSkill.getSkillDictionary("CSV/skill")[int.Parse(sid)];
                    m_SkillIcons[skillIndex].gameObject.SetActive(true);
                    m_SkillIcons[skillIndex].GetComponent<UIButton>().normalSprite = skill.icon;
                    m_SkillIcons[skillIndex].spriteName = skill.icon;
                    Transform childTF = m_TipsObj.transform.FindChild("info" + (skillIndex + 1));

                    if (childTF != null)
                    {
                        NGUITools.SetActive(childTF.gameObject, true);
                        childTF.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_des_" + skill.ContentID);
                        childTF.FindChild("name").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_title_" + skill.ContentID);
                    }
                }
                skillIndex++;
            }

            // Hides every slot from the first unused one up to slot 3, both the icon and its tip
            // line.
            for (int j = skillIndex; j < 3; j++)
            {
                NGUITools.SetActive(m_TipsObj.transform.FindChild("info" + (j + 1)).gameObject, false);
                m_SkillIcons[j].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first log whose totalDays equals day, or null when the list is null or nothing
    /// matches.
    /// </summary>
    static ChristmasActivityData.TotalLoginLog GetTotalLoginLog(int day)
    {
        var data = Singleton<UserDataManager>.Instance.ChristmasRecvData.data;
        if (data.totalLoginLog == null)
            return null;

        foreach (var log in data.totalLoginLog)
        {
            if (log.totalDays == day)
                return log;
        }
        return null;
    }

    /// <summary>
    /// Shows loading until RecvSevenData hides it. The request carries only the user id and this
    /// item's day.
    /// </summary>
    public void OnGetRewardClick(GameObject go)
    {
        UIManager.showLoading(true);
        JsonObject j = new JsonObject();
        j.encode("userId", Singleton<UserDataManager>.Instance.UserId);
        j.encode("day", mData.day);
        var msgId = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_SevenLoginActivity, j, string.Empty, RecvSevenData);
        Debug.Log(msgId);
    }

    /// <summary>
    /// Acts only on a successful, non-empty reply with code 0. Other codes show a tip at 20% of the
    /// screen height, for example y = 216 on a 1080-pixel screen. Loading is hidden in every case.
    /// </summary>
    public void RecvSevenData(NetData netdata)
    {
        Debugger.LogError("返回数据" + netdata._data);
        UIManager.showLoading(false);
        if (netdata._isSuccess && netdata._data.Length > 0)
        {
            var scenveDayAwardConfig = JsonMapper.ToObject<ScenveDayAwardConfig>(netdata._data);
            if (scenveDayAwardConfig.code == 0)
            {
                if (!string.IsNullOrEmpty(scenveDayAwardConfig.data.skin))
                {
                    // The skin field may list several comma-separated ids, and each one is
                    // unlocked.
                    var strIdArr = scenveDayAwardConfig.data.skin.Split(',');
                    for (int i = 0; i < strIdArr.Length; ++i)
                    {
                        Singleton<UserDataManager>.Instance.setUnlockSkinId(int.Parse(strIdArr[i]), true);
                    }
                }
                if (scenveDayAwardConfig.data.coin > 0)
                {
                    // Coin and diamond values replace the stored totals instead of adding to them,
                    // so the reply carries the new totals.
                    Singleton<UserDataManager>.Instance.CoinNum = scenveDayAwardConfig.data.coin;
                }
                if (scenveDayAwardConfig.data.diamond > 0)
                {
                    Singleton<UserDataManager>.Instance.DiamondNum = scenveDayAwardConfig.data.diamond;
                }
                // Replaces the character for this day with "1" to mark it claimed. Example: record
                // "1000000" and day "2" gives "1100000". The record must already be at least day
                // characters long.
                Singleton<TempNetData>.Instance.userSevenDrawRecord = Singleton<TempNetData>.Instance.userSevenDrawRecord.Remove(int.Parse(this.mData.day) - 1, 1);
                Singleton<TempNetData>.Instance.userSevenDrawRecord = Singleton<TempNetData>.Instance.userSevenDrawRecord.Insert(int.Parse(this.mData.day) - 1, "1");

                Singleton<TempNetData>.Instance.userSevenDrawLoginCount++;
                // Passing this item's own day as dayNum keeps the locked branch from being taken,
                // so the claimed state applies.
                SetReceiveSate(1, int.Parse(mData.day));

                if (scenveDayAwardConfig.data.type == 3)
                {
                    OpreateSkinAnim(scenveDayAwardConfig.data);
                }
                else if (scenveDayAwardConfig.data.type == 4)
                {
                    if (scenveDayAwardConfig.data.gameCoin > 0)
                    {
                        Debugger.LogError("当前是收到扭蛋的  类型 类型是 4 |||||||||||||||||||||||" + scenveDayAwardConfig.data.gameCoin);

                        // The egg-coin prop count is set to the received amount. The item is
                        // created with prop id 500 if it does not exist yet.
                        PropVarDataItem gameCoinPropVarData = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_ID_EGG_NIU);
                        if (gameCoinPropVarData == null)
                        {
                            gameCoinPropVarData = new PropVarDataItem()
                            {
                                propId = 500,
                                propNum = scenveDayAwardConfig.data.gameCoin
                            };
                            Singleton<PropVarDataManger>.Instance.PutPropItemData(gameCoinPropVarData);
                        }
                        else
                        {
                            gameCoinPropVarData.propNum = scenveDayAwardConfig.data.gameCoin;
                        }

                        // Triggers the panel's ShowNiuEggEffect through the event registered in
                        // its Start.
                        EventDispatcher.instance.InvokeEvent(EventNameList.eEventGetEggEffectRefresh, null);
                    }
                    else
                    {
                        Debugger.LogError("当前收到 协议中扭蛋币的数量是============" + scenveDayAwardConfig.data.gameCoin);
                    }
                }
                else
                {
                    // Covers types other than 3 and 4, which in practice are coin (1) and diamond
                    // (2).
                    OpreatCoinAndDiamondAnim(scenveDayAwardConfig.data.type, scenveDayAwardConfig.data.getCount());

                    //钻石来源统计 连续签到领取
                    if (mData.type == "2")
                    {
                        InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_SEVEN_DAY, ChangeStringToInt(mData.diamondNum));
                    }
                }

                EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);

                // The start screen's seven-day record is refreshed only when that UI and its
                // LoginPanelManager both exist.
                GameObject go = UIManager.GetUI(UIType.UI_Start);
                if (go)
                {
                    LoginPanelManager lpm = go.GetComponent<LoginPanelManager>();
                    if (lpm)
                    {
                        lpm.RefreshSevenDayRecord();
                    }
                }

                string count = mData.getCount();
                InfocUtils.ReportGetSevenDayReward(ChangeStringToInt(mData.day), ChangeStringToInt(mData.type), ChangeStringToInt(count));

            }
            else
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("get_reward_failed") + " code:" + scenveDayAwardConfig.code, new Vector3(0, Screen.height / 10f * 2f, 0f), false);
                Debug.LogError(scenveDayAwardConfig.message);
            }
        }
    }

    /// <summary>
    /// Clones the day-2 or day-7 hero animation template under this item's parent, at this item's
    /// world position. It fills in the skin's hp, sprite and skill icons, shows the clone and
    /// destroys it after 1.5 s.
    /// </summary>
    private void OpreateSkinAnim(ScenveDayAwardConfig.GetReward data)
    {
        UISevenLoginPanel parent = UIManager.GetUI(UIType.UI_SevenLoginActivity).GetComponent<UISevenLoginPanel>();
        if (parent == null)
        {
            return;
        }
        GameObject m_HeroAniObj = this.mData.day == "2" ? Instantiate(parent.m_HeroAniObj2) : Instantiate(parent.m_HeroAniObj7);
        var tf = m_HeroAniObj.transform;
        tf.parent = transform.parent;
        tf.localScale = Vector3.one;
        tf.localRotation = Quaternion.identity;
        tf.position = transform.position;

        SkinItemConfig SkinItemConfigData = Singleton<ConditionManager>.Instance.getSkinItemConfig(int.Parse(mData.skinId));
        tf.FindChild("hero/hps").GetComponent<UILabel>().text = SkinItemConfigData.hp.ToString();
        tf.FindChild("hero/herosprite").GetComponent<UISprite>().spriteName = string.Format("char_{0}", SkinItemConfigData.skinId);
        if (LoadSkill.getSkillDictionary("CSV/skill") != null)
        {
            string[] skillIds = SkinItemConfigData.skillIds.Split(';');
            int skillIndex = 0;
            foreach (string sid in skillIds)
            {
                if (sid == string.Empty)
                    continue;
                if (LoadSkill.getSkillDictionary("CSV/skill").ContainsKey(int.Parse(sid)))
                {
                    SkillData skill = LoadSkill.getSkillDictionary("CSV/skill")[int.Parse(sid)];
                    var icon = tf.FindChild("hero/skills/skillicon" + (skillIndex+1)).GetComponent<UISprite>();
                    icon.gameObject.SetActive(true);
                    icon.spriteName = skill.icon;
                }
                skillIndex++;
            }

            // Hides the unused trailing icons counting down from the highest index, so with one
            // skill icons 3 and 2 get hidden and 1 keeps its skill.
            for (int j = 0; j < 3 - skillIndex; j++)
            {
                var icon = tf.FindChild("hero/skills/skillicon" + (3 - j)).GetComponent<UISprite>();
                icon.gameObject.SetActive(false);
            }
        }

        m_HeroAniObj.SetActive(true);
        Destroy(m_HeroAniObj, 1.5f);
    }

    /// <summary>
    /// Type 4 stops early with a log. Type 1 flies gold toward the panel's coin sprite, and
    /// anything else flies diamonds toward the diamond sprite. Each child of the loaded prefab
    /// tweens to the target and destroys itself when done.
    /// </summary>
    private void OpreatCoinAndDiamondAnim(int type, int addCount)
    {
        UISevenLoginPanel parent = UIManager.GetUI(UIType.UI_SevenLoginActivity).GetComponent<UISevenLoginPanel>();
        if (parent == null)
        {
            return;
        }
        if (type == 4)
        {
            Debug.LogError("扭蛋图标没做");
            return;
        }
        Transform targetTf = type == 1 ? parent.m_PlayerCoinSp.transform : parent.m_PlayerDiamondSp.transform;
        string spriteName = type == 1 ? "prefab/Animator/gold_ani" : "prefab/Animator/diamond_ani";
        // The prefab path must exist under Resources, because the loaded object is passed straight
        // to AddChild.
        var coinAni = NGUITools.AddChild(parent.gameObject, Resources.Load(spriteName) as GameObject);
        coinAni.transform.localPosition = transform.localPosition;
        int addCountPer = addCount / coinAni.transform.childCount;
        for (int i = 0; i < coinAni.transform.childCount; ++i)
        {
            GameObject diamondObj = coinAni.transform.GetChild(i).gameObject;
            diamondObj.SetActive(true);
            var tt = diamondObj.GetComponent<TweenTransform>();
            var ta = diamondObj.GetComponent<TweenAlpha>();
            tt.to = targetTf;
            if (ta)
            {
                ta.ResetToBeginning();
                ta.PlayForward();
            }
            EventDelegate.Add(tt.onFinished, delegate
            {
                Destroy(diamondObj);
            });
        }

        if (type == 1)
        {
            // The counter counts up from the label's current text to the user total, which
            // RecvSevenData has already updated.
            this.StartCoroutine(RefreshCoinAndDiamond(parent.m_PlayerCoinLbl, Singleton<UserDataManager>.Instance.CoinNum));
        }
        else
        {
            this.StartCoroutine(RefreshCoinAndDiamond(parent.m_PlayerDiamondLbl, Singleton<UserDataManager>.Instance.DiamondNum));
        }
        // The prefab and the parent label refresh both run after 2 s. This matches roughly the 40
        // counter steps of 0.05 s each.
        Destroy(coinAni, 2f);
        // Invoke finds the method by its name, so renaming RefreshParentUI breaks this call
        // without a compile error.
        Invoke("RefreshParentUI", 2f);
    }

    /// <summary>
    /// The counter moves in about 40 steps of at least 1. Example: going from 100 to 505 uses steps
    /// of 10, passes the target at 510 after 41 ticks, and then is set to exactly 505. If the
    /// target is not above the label, the loop is skipped.
    /// </summary>
    IEnumerator RefreshCoinAndDiamond(UILabel label, int targetNum)
    {
        int addNumPer = Mathf.Max(1, (targetNum - int.Parse(label.text)) / 40);
        int addCount = targetNum - int.Parse(label.text);
        while (int.Parse(label.text) < targetNum)
        {
            label.text = (int.Parse(label.text) + addNumPer).ToString();
            yield return new WaitForSeconds(0.05f);
        }
        label.text = targetNum.ToString();
        // The yellow "+N" copy starts 40 units below, rises 1 unit every 0.05 s until it is 25
        // below (15 ticks), and is then destroyed.
        var copy = Instantiate(label.gameObject, label.transform);
        copy.GetComponent<UILabel>().text = "+" + addCount;
        copy.GetComponent<UILabel>().color = Color.yellow;
        copy.transform.localScale *= 0.8f;
        copy.transform.localPosition = label.transform.localPosition - new Vector3(0, 40, 0);
        while (copy.transform.localPosition.y < (label.transform.localPosition - new Vector3(0, 25, 0)).y)
        {
            copy.transform.localPosition += new Vector3(0, 1, 0);
            yield return new WaitForSeconds(0.05f);
        }
        Destroy(copy);
    }

    /// <summary>
    /// Reloads the panel's title, day count and coin/diamond labels from the singletons once the
    /// animation has finished.
    /// </summary>
    private void RefreshParentUI()
    {
        var parent = UIManager.GetUI(UIType.UI_SevenLoginActivity).GetComponent<UISevenLoginPanel>();
        if (parent != null)
        {
            parent.RefreshUI();
        }
    }

    /// <summary>
    /// Null or empty text returns 0. Unparsable text also returns 0, because TryParse sets numValue
    /// to 0 when it fails.
    /// </summary>
    int ChangeStringToInt(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return 0;
        }
        int numValue = 0;
        int.TryParse(value, out numValue);
        return numValue;
    }
}

/// <summary>
/// Holds only public fields and has no logic of its own.
/// </summary>
public class DiamondItemData
{
    public string id;
    public int type;
    public int isShow;
    public int cardType;
    public int tag;
    public int count;
    public int weekCardcount;
    public string picId;
    public string price;
    public string zhekou;
    public string description;
}

/// <summary>
/// Holds only public fields and has no logic of its own.
/// </summary>
public class GlodItemData
{
    public string id;
    public int isShow;
    public int tag;
    public int count;
    public string picId;
    public int consumeDiamond;
    public string zhekou;
    public string description;
}

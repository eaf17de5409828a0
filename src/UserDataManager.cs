/*
 * Keeps the player's profile (id, nickname, coins, diamonds, skins, arena records and best scores)
 * in one singleton and writes most changes straight to the local store, then runs the startup
 * chain against the server. The chain runs in this order: init loads local values and calls
 * checkAccountSync. That call either registers a new id or goes to loadConfigLogic, which fetches
 * the game config and the user sync. responseSyncUserData merges the server state back in and
 * passes it to the activity, qualifying and prop managers. Callers waiting on a sync get one-shot
 * callbacks with 1, -1 or -2. The rest decides which pop-ups to force (first pay, new player card,
 * seven-day login, holiday activities), limited to once per day and a fixed number of times
 * through PlayerPrefs.
 */
using Qualifying;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Singleton whose fields start at the defaults declared below until init() overwrites them from
/// the local store. Most property setters write through to the store at once, so assigning a
/// property is enough to persist it.
/// </summary>
public class UserDataManager : Singleton<UserDataManager>
{
    /// <summary>
    /// The three FORCE_* values are panel ids in WhichPanel and ForcePanel and also the bounds of
    /// Random.Range calls, so Range(1, 2 + 1) yields 1 or 2. FORCE_FIRST_PAY_PANEL is also used as
    /// the step of 1 when the PlayerPrefs counters are incremented.
    /// </summary>
    private const int FORCE_FIRST_PAY_PANEL = 1;

    private const int FORCE_NEW_PLAYER_CARD_PANEL = 2;

    private const int FORCE_NOTHING = 0;

    public const string FOUI_DIAMOND_SHOP_FIRST_BACK = "FOUI_DIAMOND_SHOP_FIRST_BACK";

    public const string FOUI_HERO_CHOICE_FIRST_BACK = "FOUI_HERO_CHOICE_FIRST_BACK";

    public const string FOUI_HERO_LEGEND_FIRST_BACK = "FOUI_HERO_LEGEND_FIRST_BACK";

    /// <summary>
    /// PlayerPrefs key holding the day string of the last session in which the seven-login panel
    /// was opened after a sync; isCurDayFirstInGame compares it with today.
    /// </summary>
    public const string FOUI_FIRST_LOAD_GAME = "FOUI_FIRST_LOAD_GAME";

    /// <summary>
    /// openType values for ForcePanel: LOGIN_GAME_TYPE opens the new player panel directly,
    /// NEED_POP_TYPE first requests card data through NewCardOpenLogic.
    /// </summary>
    public const int LOGIN_GAME_TYPE = 1;

    public const int NEED_POP_TYPE = 2;

    /// <summary>
    /// PlayerPrefs counter of how many times the first pay panel has been forced; ForcePanel
    /// increments it and WhichPanel and BothNoNeedForce compare it with FOUI_FORCE_LIMIT.
    /// </summary>
    public const string FOUI_FIRST_PAY_NUM = "FOUI_FIRST_PAY_NUM";

    /// <summary>
    /// PlayerPrefs counter of how many times the new player card panel has been forced, kept the
    /// same way as FOUI_FIRST_PAY_NUM.
    /// </summary>
    public const string FOUI_NEW_PLAYER_NUM = "FOUI_NEW_PLAYER_NUM";

    /// <summary>
    /// Limit for both forced-panel counters. init also uses it for the gold marquee count, which is
    /// incremented only while it is at most 10, so it stops at 11.
    /// </summary>
    public const int FOUI_FORCE_LIMIT = 10;

    /// <summary>
    /// Receives the sync result: 1 on success, -1 when the server answered with bad data or a
    /// non-zero code, -2 when the request itself failed.
    /// </summary>
    public delegate void SyncDataEventHandler(int syncDataState);

    /// <summary>
    /// One-shot callback: checkAccountSync replaces it only when given a non-null handler, and
    /// every register or sync response that invokes it sets it back to null.
    /// </summary>
    public SyncDataEventHandler syncCallbacks;

    /// <summary>
    /// Invoked before syncCallbacks with the same result code in every branch of
    /// responseSyncUserData, then cleared.
    /// </summary>
    private SyncDataEventHandler syncCallback_2;

    /// <summary>
    /// Overwritten from settlementCoinMultiple in syncDataToLoacl on each successful sync.
    /// </summary>
    public int videoGetCoinMultiple { get; protected set; }

    /// <summary>
    /// Returns 2 while GetNewCardIsOpen is true and 1 otherwise, so coin rewards double only while
    /// the player's card is active.
    /// </summary>
    public int getCoinMultipleOfActive()
    {
        if (Singleton<UserDataManager>.Instance.GetNewCardIsOpen() == true)
        {
            return 2;
        }

        return 1;
    }

    /// <summary>
    /// Taken from adDiamondNum in syncDataToLoacl on each successful sync.
    /// </summary>
    public int adDiamondNum { get; protected set; }

    /// <summary>
    /// Parsed from qualifyingGameSeasonReward during sync; if the parse throws, the exception is
    /// logged and the previous list stays.
    /// </summary>
    public List<QualifyingRewardCfg> mQualifyingRewardCfgList { get; private set; }

    /// <summary>
    /// Set to false during every successful sync and when the Christmas request returns -101; if it
    /// is still true at the end of responseSyncUserData, the Christmas data is fetched.
    /// </summary>
    public bool mSaleActiveOpen { get; set; }

    public string mChristmasActivityStartTime { get; set; }

    public string mChristmasActivityEndTime { get; set; }

    public List<ChristmasDayAwardConfig> mEveryDayLoginAwardConfig { get; private set; }

    public List<ChristmasTotleAwardConfig> mTotalLoginAwardConfig { get; private set; }

    //新人卡片的一系列状态及时间
    public NewPlayerCardDataBase newPlayerCardDataConfig { get; set; }

    /// <summary>
    /// True only when ActivityNewPlayerCardIsOpen holds, the config and its data are present, and
    /// cardStatus is exactly 1; any other status, including 0, gives false.
    /// </summary>
    public bool GetNewCardIsOpen()
    {
        if (ActivityNewPlayerCardIsOpen() == false)
        {
            return false;
        }

        if (this.newPlayerCardDataConfig == null)
        {
            return false;
        }

        if (this.newPlayerCardDataConfig.data == null)
        {
            return false;
        }

        return this.newPlayerCardDataConfig.data.cardStatus == 1;
    }

    /// <summary>
    /// Returns false only when the activity is open, the card is open (cardStatus 1) and the
    /// current time is still before endtime; every other case, including no config at all, counts
    /// as over time.
    /// </summary>
    public bool NewPlayerCardIsOverTime()
    {
        if (ActivityNewPlayerCardIsOpen() == true)
        {
            if (GetNewCardIsOpen() == true)
            {
                // endtime is parsed from a string on each call, so a non-numeric value throws
                // FormatException; it is compared in milliseconds with GetCurrentTimeUnix.
                if (GetCurrentTimeUnix() >= long.Parse(newPlayerCardDataConfig.data.endtime))
                {
                    return true;
                }

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The epoch is converted to local time so that subtracting it from the local DateTime.Now
    /// gives the milliseconds elapsed since the Unix epoch, the same unit as the card's endtime.
    /// </summary>
    public long GetCurrentTimeUnix()
    {
        TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long unixTime = (long)ts.TotalMilliseconds;
        return unixTime;
    }

    /// <summary>
    /// True only when activityStatus is 1 and cardStatus is 1 or more; a missing config or data, or
    /// any other activityStatus, gives false.
    /// </summary>
    public bool NewPlayerCardIsBuy()
    {
        if (this.newPlayerCardDataConfig == null)
        {
            return false;
        }

        if (this.newPlayerCardDataConfig.data == null)
        {
            return false;
        }

        if (this.newPlayerCardDataConfig.data.activityStatus == 1)
        {
            if (this.newPlayerCardDataConfig.data.cardStatus >= 1)
            {
                return true;
            }

            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns false only when config or data is missing, or when activityStatus is 1 and
    /// cardStatus is above 1. For example, activityStatus 1 with cardStatus 0 or 1 gives true,
    /// activityStatus 1 with cardStatus 2 gives false, and activityStatus 0 with any cardStatus
    /// gives true.
    /// </summary>
    public bool ActivityNewPlayerCardIsOpen()
    {
        if (this.newPlayerCardDataConfig == null)
        {
            return false;
        }

        if (this.newPlayerCardDataConfig.data == null)
        {
            return false;
        }

        if (this.newPlayerCardDataConfig.data.activityStatus == 1)
        {
            if (this.newPlayerCardDataConfig.data.cardStatus <= 1)
            {
                return true;
            }

            return false;
        }

        return true;
    }

    //*******************************所有围绕新人卡片的逻辑  end*******************************

    //*******************************全服排行榜及活动皮肤 start*******************************

    public long GlobalRank
    {
        get { return m_globalRank; }
        set { m_globalRank = value; }
    }

    /// <summary>
    /// Values below 1 are raised to 1, so 0 or -5 are stored as 1; the sync response writes it from
    /// qualifyingScore through this setter.
    /// </summary>
    public int QualifyingScore
    {
        get { return m_qualifyingScroe; }
        set
        {
            if (value < 1)
            {
                value = 1;
            }

            m_qualifyingScroe = value;
        }
    }

    /// <summary>
    /// The setter raises eEventUpdateFirstChargeState on every assignment, even when the value does
    /// not change. The field starts as true, so until a sync sets it, WhichPanel and
    /// BothNoNeedForce treat the first charge as already done.
    /// </summary>
    public bool HasFirstCharge
    {
        get
        {
            return m_bHasFirstCharge;
        }

        set
        {
            this.m_bHasFirstCharge = value;
            EventDispatcher.instance.InvokeEvent(EventNameList.eEventUpdateFirstChargeState);
        }
    }

    //*******************************全国排行榜及活动皮肤 end*******************************

    //Local Data
    private NativeDataManager LocalData
    {
        // Fetches the NativeDataManager singleton on first use and caches it. Members that use
        // m_localData directly (CoinNum, addCoin, costCoin, initArenaData, SaveArenaData,
        // setUnlockSkinId) rely on this getter having run first; init touches it before any of
        // them.
        get
        {
            if (m_localData == null)
            {
                m_localData = Singleton<NativeDataManager>.Instance;
            }
            return m_localData;
        }
    }

    //User Data
    public int UserId
    {
        get
        {
            return m_nUserId;
        }

        // Persists the id at once, so the id set in responseRegister survives restarts.
        set
        {
            m_nUserId = value;
            LocalData.saveUserId(m_nUserId);
        }
    }

    /// <summary>
    /// -1 means no id has been assigned yet; normalRegister registers when it sees -1, and init
    /// treats both 0 and -1 as having no id.
    /// </summary>
    private int m_nUserId = -1;

    public string NickName
    {
        get
        {
            return m_strNickName;
        }

        set
        {
            m_strNickName = value;
            LocalData.saveNickName(m_strNickName);
        }
    }

    private string m_strNickName = string.Empty;

    private string m_strDeviceId = string.Empty;

    /// <summary>
    /// The setter saves the value and mirrors it into the prop system's coin item. If that item
    /// does not exist yet, a new one with propId 401 is created and added, so the prop system
    /// always holds the current coin count after an assignment.
    /// </summary>
    public int CoinNum
    {
        get
        {
            return m_nCoinNum;
        }
        set
        {
            m_nCoinNum = value;
            m_localData.saveCoinNum(m_nCoinNum);
            //通知道具系统
            PropVarDataItem item = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_COIN_ID);
            if (item != null)
            {
                item.propNum = m_nCoinNum;
            }
            else
            {
                item = new PropVarDataItem();
                item.propId = 401;
                item.propNum = m_nCoinNum;
                Singleton<PropVarDataManger>.Instance.PutPropItemData(item);
            }
        }
    }

    /// <summary>
    /// Negative amounts are treated as 0. Only the field and the local store change here; the prop
    /// system's coin item is left as it was, unlike with the CoinNum setter.
    /// </summary>
    public void addCoin(int nAdd)
    {
        nAdd = nAdd < 0 ? 0 : nAdd;
        m_nCoinNum += nAdd;
        m_localData.saveCoinNum(m_nCoinNum);
    }

    /// <summary>
    /// Negative costs are treated as 0 and the balance never drops below 0: holding 30 and spending
    /// 50 leaves 0, not -20.
    /// </summary>
    public void costCoin(int nCost)
    {
        nCost = nCost < 0 ? 0 : nCost;
        m_nCoinNum -= nCost;
        m_nCoinNum = m_nCoinNum < 0 ? 0 : m_nCoinNum;
        m_localData.saveCoinNum(m_nCoinNum);
    }

    /// <summary>
    /// Same write-through as CoinNum, but for diamonds: it saves, then updates or creates the prop
    /// item (propId 402 when created).
    /// </summary>
    public int DiamondNum
    {
        get
        {
            return m_nDiamondNum;
        }
        set
        {
            m_nDiamondNum = value;
            LocalData.saveDiamondNum(m_nDiamondNum);
            //通知道具系统
            PropVarDataItem item = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_DIAMOND_ID);
            if (item != null)
            {
                item.propNum = value;
            }
            else
            {
                item = new PropVarDataItem();
                item.propId = 402;
                item.propNum = m_nDiamondNum;
                Singleton<PropVarDataManger>.Instance.PutPropItemData(item);
            }
        }
    }

    public int SkinId
    {
        get
        {
            return m_nCurSkinId;
        }
        set
        {
            m_nCurSkinId = value;
            LocalData.saveSkinId(m_nCurSkinId);
        }
    }

    public bool getIsFirstGame()
    {
        return m_bIsNewUser;
    }
    /// <summary>
    /// Marks the player as no longer on the first game and persists the change; getIsFirstGame
    /// returns false from then on.
    /// </summary>
    public void setIsFirstGame()
    {
        m_bIsNewUser = false;
        LocalData.saveNewUser(!m_bIsNewUser);
    }


    /// <summary>
    /// Stored as its int value in the local store and cast back to EArenaType in init.
    /// </summary>
    public EArenaType ArenaType
    {
        get
        {
            return m_emArenaType;
        }
        set
        {
            m_emArenaType = value;
            LocalData.saveArenaType((int)m_emArenaType);
        }
    }

    /// <summary>
    /// Only a higher value is accepted and saved: with a best of 120, assigning 90 changes nothing
    /// and assigning 150 stores 150. OnlineBestScore and BestScore below follow the same rule.
    /// </summary>
    public int OfflineBestScore
    {
        get
        {
            return m_nOffLineBestScore;
        }
        set
        {
            if (value <= m_nOffLineBestScore)
            {
                return;
            }
            m_nOffLineBestScore = value;
            LocalData.saveOfflineBestScore(m_nOffLineBestScore);
        }
    }

    public int OnlineBestScore
    {
        get
        {
            return m_nOnLineBestScore;
        }
        set
        {
            if (value <= m_nOnLineBestScore)
            {
                return;
            }
            m_nOnLineBestScore = value;
            LocalData.saveOnlineBestScore(m_nOnLineBestScore);
        }
    }

    public int BestScore
    {
        get
        {
            return m_nBestScore;
        }
        set
        {
            if (value <= m_nBestScore)
            {
                return;
            }
            m_nBestScore = value;
            LocalData.saveBestScore(m_nBestScore);
        }
    }

    /// <summary>
    /// Unlike the best-score properties, this overwrites and saves every value, lower ones
    /// included.
    /// </summary>
    public int FinalScore
    {
        get
        {
            return m_nFinalScore;
        }
        set
        {
            m_nFinalScore = value;
            LocalData.setFinalScore(m_nFinalScore);
        }
    }

    public UserArenaData arenaData
    {
        get { return m_arenaData; }
    }

    /// <summary>
    /// Saves only when the value actually changes, so repeated assignments of the same id do not
    /// touch the store.
    /// </summary>
    public int ResSkinId
    {
        get
        {
            return m_nResSkinId;
        }
        set
        {
            if (m_nResSkinId != value)
            {
                m_nResSkinId = value;
                LocalData.saveResSkinId(m_nResSkinId);
            }
        }
    }

    /// <summary>
    /// The setter raises eEventUpdateBattleRoyaleState. Several places assign
    /// m_emUserSynchroizedType directly and so change the state without raising that event; only a
    /// successful sync goes through the property.
    /// </summary>
    public UserSynchroizedType UserSynchroizedType
    {
        set
        {
            m_emUserSynchroizedType = value;
            EventDispatcher.instance.InvokeEvent(EventNameList.eEventUpdateBattleRoyaleState);
        }

        get { return m_emUserSynchroizedType; }
    }

    private int m_nCurSkinId = 1;
    private bool m_bIsNewUser = true;
    private EArenaType m_emArenaType = EArenaType.eLow;
    private int m_nCoinNum;
    private int m_nDiamondNum;
    private int m_nResSkinId;
    private int m_nOffLineBestScore;
    private int m_nOnLineBestScore;
    private int m_nBestScore;
    private int m_nFinalScore;
    private UserArenaData m_arenaData;
    private string m_strCheckOut = string.Empty;
    private List<int> m_listUnlockedSkins = new List<int>();
    private long m_globalRank;
    private int m_qualifyingScroe;
    private bool m_bHasFirstCharge = true;

    //初始化
    private void init()
    {
        // loginLogStr gathers markers like "-1,", "2register," and "7syncUserDataOK," as login
        // proceeds, so the string shows how far startup got.
        Singleton<TempNetData>.Instance.loginLogStr += "-1,";

        // The id is passed to TempNetData only when it is a real one; 0 and -1 both mean none yet.
        if (m_nUserId != 0 && m_nUserId != -1)
        {
            //补丁更新
            Singleton<TempNetData>.Instance.userId = m_nUserId;
        }

        // This is the first LocalData access in init, so it also fills the m_localData cache that
        // the code below uses directly (getCoinNum, initArenaData).
        m_strNickName = LocalData.getNickName(string.Empty);
        m_nCurSkinId = LocalData.getSkinId(1);
        m_nResSkinId = LocalData.getResSkinId(1);
        Singleton<TempNetData>.Instance.loginLogStr += "-2,";
        // The argument is the default used when nothing is stored, so a fresh install starts with
        // 0 coins.
        m_nCoinNum = LocalData.getCoinNum(0);

        if (Debugger.ifLog)
        {
            Debugger.Log(" ----------------------m_nCoinNum:  " + m_nCoinNum);
        }

        m_nDiamondNum = LocalData.getDiamondNum(0);
        m_bIsNewUser = LocalData.getIsNewUser();
        m_emArenaType = (EArenaType)LocalData.getArenaType(EArenaType.eLow);
        m_nOffLineBestScore = LocalData.getOfflineBestScore();
        m_nOnLineBestScore = LocalData.getOnlineBestScore();
        m_nBestScore = LocalData.getBestScore();
        m_nFinalScore = LocalData.getFinalScore();
        m_strCheckOut = LocalData.getCheckOutString();
        // Skin 1 is marked unlocked on every start, so it stays unlocked even if its stored flag
        // was cleared.
        Singleton<UserDataManager>.Instance.setUnlockSkinId(1, true);//1号皮肤初始都解锁
        Singleton<TempNetData>.Instance.loginLogStr += "-3,";


        // Runs after the local values above and before the award and money steps; m_arenaData must
        // exist before any sync merges arena results into it.
        initArenaData();

        if (Debugger.ifLog)
        {
            Debugger.Log("----------------UserDataManager.Instance.getIsFirstGame() :   " + Singleton<UserDataManager>.Instance.getIsFirstGame() + "  award: " + Singleton<NativeDataManager>.Instance.getOldUserAcceptAward());
        }

        // An award flag of -1 means not decided yet. The first start decides once: 1 for a player
        // who has played before, 0 for a first-time player. Later starts keep that value.
        if (Singleton<NativeDataManager>.Instance.getOldUserAcceptAward() == -1)
        {
            if (Singleton<UserDataManager>.Instance.getIsFirstGame() == false)
            {
                Singleton<NativeDataManager>.Instance.setOldUserAcceptAward(1);
            }
            else
            {
                Singleton<NativeDataManager>.Instance.setOldUserAcceptAward(0);
            }
        }

        Singleton<TempNetData>.Instance.loginLogStr += "-4,";
        // Counts each start for old players only; players whose flag is 0 never increment it.
        if (Singleton<NativeDataManager>.Instance.getOldUserAcceptAward() == 1)
        {
            int count = LocalData.getOldUserGameNum() + 1;
            LocalData.setOldUserGameNum(count);
        }

        Singleton<TempNetData>.Instance.loginLogStr += "-5,";
        if (Singleton<NativeDataManager>.Instance.getOldUserAcceptAward() == 1)
        {
            int goldNum = Singleton<NativeDataManager>.Instance.getGoldMarqueeCount();
            if (Debugger.ifLog)
            {
                Debugger.Log("----------------NativeDataManager.Instance.getGoldMarqueeCount() : " + goldNum);
            }

            // The count grows by one per start while it is at most FOUI_FORCE_LIMIT (10), so it
            // ends at 11 and then stays there.
            if (goldNum <= UserDataManager.FOUI_FORCE_LIMIT)
            {
                goldNum += 1;
                Singleton<NativeDataManager>.Instance.setGoldMarqueeCount(goldNum);
            }
        }

        Singleton<TempNetData>.Instance.loginLogStr += "-6,";

        // One-time currency migration, gated by newMoneySystem being -1. It runs only for old
        // players and then sets the flag to 1. For players whose award flag is 0 the check repeats
        // on every start but the body never runs.
        if (Singleton<NativeDataManager>.Instance.getNewMoneySystem() == -1)
        {
            if (Singleton<NativeDataManager>.Instance.getOldUserAcceptAward() == 1)
            {
                // The old balance is divided by 100, rounded and capped at 2500: 123456 becomes
                // 1234.56 and is rounded to 1235, while 300000 becomes 3000 and is capped to 2500.
                // The log line records old and new values before the store is overwritten.
                int newCoin = Mathf.RoundToInt(float.Parse(m_nCoinNum.ToString()) / 100);
                if (newCoin > 2500)
                {
                    newCoin = 2500;
                }

                string str = "fist transform:  new gold " + newCoin + " old gold: " + m_nCoinNum + " diamond: " + m_nDiamondNum;
                Utils.saveLog(str);
                m_nCoinNum = newCoin;
                LocalData.saveCoinNum(newCoin);
                Singleton<NativeDataManager>.Instance.setNewMoneySystem(1);
            }
        }

        // Stays true until a register or sync response clears it, so other code can tell that the
        // startup sync is still running.
        localSyncDataIng = true;

        Singleton<TempNetData>.Instance.loginLogStr += "0init,";

        string str2 = "init:   gold: " + m_nCoinNum + " diamond: " + m_nDiamondNum;
        Utils.saveLog(str2);

        // Passing null keeps any callback already stored in syncCallbacks instead of clearing it.
        checkAccountSync(null);
    }

    /// <summary>
    /// Sets the state field directly, without raising the state event, then starts registration or
    /// sync. A non-null handler replaces any pending syncCallbacks, and the earlier one is not
    /// invoked.
    /// </summary>
    public void checkAccountSync(SyncDataEventHandler handler)
    {
        m_emUserSynchroizedType = UserSynchroizedType.SynchronizedIng;

        if (handler != null)
        {
            syncCallbacks = handler;
        }

        Singleton<TempNetData>.Instance.loginLogStr += "1checkAccountSync,";

        normalRegister();
    }

    //是不是第一次注册 获取userid  是  走注册接口  否  应该直接同步数据
    private void normalRegister()
    {
        // Registers when there is no id yet or when the local register flag was never set;
        // otherwise the stored id is reused and the chain goes straight to the config and sync
        // requests.
        if (m_nUserId == -1 || !LocalData.getRegisterFlag())
        {
            register();

            if (Debugger.ifLog)
            {
                Debugger.Log("zhongqiu log : register");
            }
        }
        else
        {
            Debug.LogError("UserDataManager.normalRegister()" + Time.time);
            loadConfigLogic();
            if (Debugger.ifLog)
            {
                Debugger.Log("zhongqiu log : syncUserData");
            }
        }
    }

    /// <summary>
    /// Sends the current id (-1 on a fresh install), the device id from DeviceHelper, Unity's
    /// deviceUniqueIdentifier as oldHardid, and the stored nickname; the answer arrives in
    /// responseRegister.
    /// </summary>
    public void register()
    {
        JsonObject req = new JsonObject();
        req.encode("userId", m_nUserId);

        string deviceId = DeviceHelper.getDeviceId();
        req.encode("hardid", deviceId);
        req.encode("oldHardid", SystemInfo.deviceUniqueIdentifier);

        //曾用名
        req.encode("nickName", Singleton<NativeDataManager>.Instance.getNickName(string.Empty));

        Singleton<TempNetData>.Instance.loginLogStr += "2register,";

        // Records the start time under the register task name; responseRegister logs the elapsed
        // time under the same key.
        GzTimeManage.Instance.addStartTime(NetConfig.HttpTaskType.HttpTaskType_REGISTER.ToString());
        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_REGISTER, req, string.Empty, responseRegister);

        if (Debugger.ifLog)
        {
            Debugger.Log("register url is " + url);
        }
    }

    /// <summary>
    /// Ends the register step. On success it stores the new id and continues the chain through
    /// loadConfigLogic. On failure it reports -2 (network) or -1 (bad body) to syncCallbacks and
    /// marks the state as not synchronized.
    /// </summary>
    private void responseRegister(NetData netData)
    {
        GzTimeManage.Instance.LogDiffTimeStr("注册回调", NetConfig.HttpTaskType.HttpTaskType_REGISTER.ToString(), true);

        // The request time and URL are looked up by netData._key before RemoveRegisterHttpTime
        // drops that entry, so this report must run before the removal.
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_REGISTER, netData._errorCode, Singleton<NetManager>
            .Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_REGISTER, netData._key);
        // Both a failed request and an empty body take the -2 path; checking the length here also
        // lets the Substring call below read the first character.
        if (netData._isSuccess == false || netData._data.Length <= 0)
        {
            Singleton<TempNetData>.Instance.loginLogStr += "3registerfalse,";
            if (Debugger.ifLog)
            {
                Debugger.Log("responseRegister 连接失败 1");
            }

            UmengUtils.m_builder.SendMessageByID(GAEventType.ERROENET, "http_" + NetConfig.HttpTaskType.HttpTaskType_REGISTER.ToString() + "errorcode= " + netData._errorCode + "msg: " + netData._data);
            if (syncCallbacks != null)
            {
                syncCallbacks(-2);
                syncCallbacks = null;
            }

            m_emUserSynchroizedType = UserSynchroizedType.NoSynchronized;

            localSyncDataIng = false;

            // A first-time player still gets the guide when registration fails, so startup
            // continues without a server id.
            if (Singleton<UserDataManager>.Instance.getIsFirstGame() == true)
            {
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventStartGuide);
            }
            return;
        }

        if (Debugger.ifLog)
        {
            Debugger.Log("== register json ===" + netData._data);
        }

        LitJson.JsonData jsonData = null;

        // Only a body that starts with "{" is handed to the JSON mapper; anything else is treated
        // as missing data and takes the -1 path below.
        if (netData._data.Substring(0, 1) != "{")
        {
            jsonData = null;
        }
        else
        {
            jsonData = LitJson.JsonMapper.ToObject(netData._data);
        }

        if (jsonData != null && jsonData.Contains("data"))
        {
            // The body's "data" field holds the new id; it is cast to int, and UserId's setter
            // persists it.
            int user_id = (int)jsonData["data"];
            UserDataManager.Instance.UserId = user_id;
            Singleton<TempNetData>.Instance.userId = user_id;
            // Setting the register flag here means the next start skips register() in
            // normalRegister and goes straight to loadConfigLogic.
            LocalData.setRegisterFlag();
            if (Debugger.ifLog)
            {
                Debugger.Log("注册回调数据 ===" + netData._data);
            }

            Singleton<TempNetData>.Instance.loginLogStr += "3.1registerOK,";
            DeviceHelper.CMPInitPurchase();
            //同步数据接口
            loadConfigLogic();
        }
        else
        {
            Singleton<TempNetData>.Instance.loginLogStr += "4registerdataerror,";
            if (Debugger.ifLog)
            {
                Debugger.Log("responseRegister 连接失败 2 code==" + netData._data);
            }
            if (syncCallbacks != null)
            {
                syncCallbacks(-1);
                syncCallbacks = null;
            }

            m_emUserSynchroizedType = UserSynchroizedType.NoSynchronized;

            localSyncDataIng = false;

            if (Singleton<UserDataManager>.Instance.getIsFirstGame() == true)
            {
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventStartGuide);
            }
        }
    }

    /// <summary>
    /// Requests the game config (the "63" request) and applies skills, ad timings and revive
    /// settings from it. It also decides whether to start the user sync ("40") from here or leave
    /// that to loadConfigOfCdnEnd.
    /// </summary>
    public void loadConfig()
    {
        Debug.LogError("loadConfig");
        // With this debug switch on, the sync is sent at once, but the method does not return and
        // goes on to the normal checks below.
        if (GzDebug.LOGIC_NOT_SEND_63)
        {
            Debug.LogError("不发63");
            Debug.LogError("直接发40");

            //同步数据接口
            syncUserData();
        }

        // When the 63 request is turned off, neither the config nor the sync is sent from here.
        if (!GzOptimization.IsSendProtocol63())
        {
            Debug.LogError("不发送63协议");
            return;
        }

        try
        {
            if (!GzDebug.gz_test_loadConfig)
            {
                return;
            }

            // With CDN data available, protocol_63_read_type chooses whether to fetch. Type 0
            // always fetches. Type 1 skips when isCurDayLogic reports the config was already
            // handled today. Type 2 skips when the stored config version is at or above the CDN's
            // protocol_63_version. Other values fetch.
            if (Singleton<GzCdnManager>.Instance.canCdnLofic() == true)
            {
                var getData = true;
                if (Singleton<GzCdnManager>.Instance.getCdnData().protocol_63_read_type == 0)
                {
                }
                else if (Singleton<GzCdnManager>.Instance.getCdnData().protocol_63_read_type == 1)
                {
                    //强制调一次
                    if (GzOptimization.isCurDayLogic() == true)
                    {
                        getData = false;
                    }
                }
                else if (Singleton<GzCdnManager>.Instance.getCdnData().protocol_63_read_type == 2)
                {
                    if (Singleton<NativeDataManager>.Instance.getGameConfigVersion() >= Singleton<GzCdnManager>.Instance.getCdnData().protocol_63_version)
                    {
                        //不用再请求了
                        getData = false;
                    }
                    else
                    {
                    }
                }
                else
                {

                }

                // A skipped fetch still starts the sync when canProtocol63OverSend40 says the sync
                // follows the config request; loadConfigOfCdnEnd returns early in that case, so
                // the sync would otherwise never be sent.
                if (getData == false)
                {
                    if (GzCdnConfig.canProtocol63OverSend40() == true)
                    {
                        //如果预加载43以后   只适用新包
                        syncUserData();
                    }

                    return;
                }
            }
            else
            {

            }

            GzTimeManage.Instance.addStartTime(ReportHttpTaskType.HttpTaskType_Config.ToString());
            string jsonString = Singleton<NativeDataManager>.Instance.getGameConfig();
            // A cached config that is empty or not valid JSON is cleared along with its version,
            // so the stored version is reset to 0 before the request is built.
            if (jsonString == string.Empty || JsonCheck.IsJson(jsonString) == false)
            {
                //可能解析错误
                Singleton<NativeDataManager>.Instance.saveGameConfigVersion(0);
                Singleton<NativeDataManager>.Instance.saveGameConfig(string.Empty);
                Debug.LogError("拉取配置时 清除所有内容");
            }
            GameConfigUploadData content = new GameConfigUploadData();

            content.userId = m_nUserId;
            content.version = Singleton<NativeDataManager>.Instance.getGameConfigVersion();
            content.version = 25;
            // 1 when the channel is CN, 0 otherwise; createUserData sends the same flag with the
            // sync.
            content.isDomestic = UmengUtils.m_channel == ChannelType.CN ? 1 : 0;

            string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Config, content, delegate (NetData netData)
            {
                // The sync is started before this response is examined, so it is sent whether or
                // not the config request succeeded.
                if (GzCdnConfig.canProtocol63OverSend40() == true)
                {
                    //如果预加载43以后   只适用新包
                    syncUserData();
                }
                // As in the other response handlers, timing and URL are read by key before the
                // key's entry is removed on the next line.
                Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_Config, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
                Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
                ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_Config, netData._key);

                GzTimeManage.Instance.LogDiffTimeStr("接收拉取配置时间", ReportHttpTaskType.HttpTaskType_Config.ToString(), true);

                // The config day is recorded before the success check, so a failed request also
                // counts as this day's fetch for read type 1.
                GzOptimization.setGameConfigDay();

                if (netData._isSuccess == false)
                {
                    Debug.LogError("拉取配置失败 与服务器版本不一样 客户端版本号为" + Singleton<NativeDataManager>.Instance.getGameConfig());
                    if (Debugger.ifLog)
                    {
                        Debugger.Log("拉取配置失败");
                    }
                    return;
                }

                if (Debugger.ifLog)
                {
                    Debugger.Log("== gameconfig json ===" + netData._data);
                }

                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(netData._data);

                if (jsonData.Contains("code"))
                {
                    int code = (int)jsonData["code"];
                    if (code == 0)
                    {
                        LitJson.JsonData rootData = jsonData["data"];
                        // The server's config version decides the next step. A new version
                        // replaces the stored config text and version. An equal version means the
                        // response can omit skills, so the skill list is copied from the stored
                        // config instead.
                        int version = (int)rootData["version"];
                        string result = netData._data;

                        //解析放到此处合情合理
                        GameConfigRecvContent content2 = LitJson.JsonMapper.ToObject<GameConfigRecvContent>(result);

                        //本地版本号 不是一样 则保存最新配置
                        if (version != Singleton<NativeDataManager>.Instance.getGameConfigVersion())
                        {
                            Singleton<NativeDataManager>.Instance.saveGameConfigVersion(version);
                            Singleton<NativeDataManager>.Instance.saveGameConfig(result);
                        }
                        else
                        {
                            //本地版本号 是一样则赋值skills
                            GameConfigRecvContent oldcontent = LitJson.JsonMapper.ToObject<GameConfigRecvContent>(Singleton<NativeDataManager>.Instance.getGameConfig());
                            content2.data.skillDatas = oldcontent.data.skillDatas;
                            Debug.LogError("63配置版本号一样 从本地获取 " + version);
                        }
                        //---------------------这里开始 skills
                        Dictionary<int, SkillData> list = new Dictionary<int, SkillData>();
                        // Each server skill is converted and kept only if LoadSkill.getCanUse
                        // allows its type. The dictionary is keyed by type, so two skills of the
                        // same type make Add throw.
                        foreach (SkillData2 skill2 in content2.data.skillDatas)
                        {
                            SkillData skill = SkillData.create(skill2);
                            if (!LoadSkill.getCanUse((int)skill.type))
                            {
                                continue;
                            }
                            list.Add((int)skill.type, skill);
                        }

                        Singleton<SkillManager>.Instance.m_SkillList.Clear();
                        // The filtered dictionary replaces SkillManager's skill list as a whole.
                        Singleton<SkillManager>.Instance.m_SkillList = list;
                        // Each ad timing is overwritten only by a non-zero value, so a 0 or
                        // missing field keeps AdsManager's current setting.
                        if (content2.data.insertScreenInterval != 0)
                        {
                            AdsManager.insertScreenInterval = content2.data.insertScreenInterval;
                        }

                        if (content2.data.insertScreenValidTime != 0)
                        {
                            AdsManager.insertScreenValidTime = content2.data.insertScreenValidTime;
                        }

                        if (content2.data.insertScreenAdOverTime != 0)
                        {
                            AdsManager.insertScreenAdOverTime = content2.data.insertScreenAdOverTime;
                        }
                        if (Debugger.ifLog)
                        {
                            Debugger.Log("gameconfig homemode is " + content2.data.homeModeRun);
                        }

                        // Revive and mode settings are copied to TempNetData unconditionally,
                        // zeros included.
                        Singleton<TempNetData>.Instance.OneUnlimitedMode = content2.data.homeModeRun;
                        Singleton<TempNetData>.Instance.ReliveLevel = content2.data.reliveLevel;
                        Singleton<TempNetData>.Instance.ReliveByAdVideoIndex = content2.data.reliveByAdVideoIndex;
                        Singleton<TempNetData>.Instance.ReliveTimesInOneRound = content2.data.reliveTimesInOneRound;
                        Singleton<TempNetData>.Instance.ReviveTimeout = content2.data.reviveTimeout;

                        //九宫格时间
                        content2 = LitJson.JsonMapper.ToObject<GameConfigRecvContent>(result);
                        // battleRoyaleCDTime is read from a fresh parse of the server text, not
                        // from the object whose skill list may have been replaced above.
                        Singleton<TempNetData>.Instance.BattleRoyaleCDTime = content2.data.battleRoyaleCDTime;
                    }
                }
            });
        }
        catch (Exception e)
        {
            // Catches exceptions thrown while preparing or sending the request and logs them
            // instead of letting the startup chain stop.
            Debug.LogError("63协议异常 导致卡死");
            Debug.LogException(e);
        }

    }

    //游戏结束时同步数据
    public void syncUserData()
    {
        // An empty device id is only logged; the sync is still built and sent with it.
        string deviceId = DeviceHelper.getDeviceId();

        if (deviceId.Length == 0)
        {
            if (Debugger.ifLog)
            {
                Debugger.Log("获取device id失败");
            }
        }

        // The upload is built before the debug gate below, so createUserData runs even when
        // sending is switched off.
        SendUserDataContent content = createUserData();

        if (!GzDebug.gz_test_protocol_SyncData)
        {
            return;
        }

        string str = "syncDataBefore:   gold: " + m_nCoinNum + " diamond: " + m_nDiamondNum;
        Utils.saveLog(str);

        string json = content.encode();
        if (Debugger.ifLog)
        {
            Debugger.Log("json is " + content.encode());
        }

        Singleton<TempNetData>.Instance.loginLogStr += "5syncUserData,";

        // Start time recorded under the sync task name so the response handler's report can
        // measure the round trip.
        GzTimeManage.Instance.addStartTime(NetConfig.HttpTaskType.HttpTaskType_SyncData.ToString());

        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_SyncData, content, responseSyncUserData);
        if (Debugger.ifLog)
        {
            Debugger.Log("同步数据接口 : " + url);
        }
    }

    /// <summary>
    /// Applies the server's user state. Every branch ends by clearing localSyncDataIng, running a
    /// pending 5v5 join and possibly the Christmas request. The callbacks receive -2 for a failed
    /// request, -1 for a non-zero code and 1 after the data has been merged.
    /// </summary>
    private void responseSyncUserData(NetData netData)
    {
        QualifyingNetManager.Instance.DebugLog("SyncData", netData._data);

        // The report reads the request time and URL by key before RemoveRegisterHttpTime drops
        // them, the same ordering as the other handlers.
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_SyncData, netData._errorCode, Singleton<NetManager>
            .Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_SyncData, netData._key);

        string str = "syncData:   serverResponse ";
        UmengUtils.m_builder.SendMessageByID(GAEventType.ChHECKPROCESS, "同步数据回调");

        if (Debugger.ifLog)
        {
            Debugger.Log("ChHECKPROCESS----------  同步数据回调");
        }
        // Network failure: both callbacks get -2, the state is set to not synchronized without
        // raising the state event, and the loading screen gets error code "4".
        if (netData._isSuccess == false)
        {
            if (Debugger.ifLog)
            {
                Debugger.Log("responseSyncUserData 连接失败 1");
            }

            UmengUtils.m_builder.SendMessageByID(GAEventType.ERROENET, "http_" + NetConfig.HttpTaskType.HttpTaskType_SyncData.ToString() + "errorcode= " + netData._errorCode + "msg: " + netData._data);


            // syncCallback_2 is always invoked before syncCallbacks, and each is cleared right
            // after being called so it fires once.
            if (syncCallback_2 != null)
            {
                syncCallback_2.Invoke(-2);
                syncCallback_2 = null;
            }

            if (syncCallbacks != null)
            {
                syncCallbacks(-2);
                syncCallbacks = null;
            }

            Singleton<TempNetData>.Instance.loginLogStr += "6syncUserDatafail,";
            str += "net fail";

            m_emUserSynchroizedType = UserSynchroizedType.NoSynchronized;

            localSyncDataIng = false;

            if (Debugger.ifLog)
            {
                Debugger.Log(" fail this.localSyncDataIng:  " + localSyncDataIng);
            }
            UIManager.setLoadingResquestErrorCode("4");
            UIManager.setLoadingResquestResult(netData._data);

            // A first-time player still starts the guide after a failed sync, so the game stays
            // playable offline.
            if (Singleton<UserDataManager>.Instance.getIsFirstGame() == true)
            {
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventStartGuide);
            }
        }
        else
        {
            if (Debugger.ifLog)
            {
                Debugger.Log("同步数据返回 " + netData._data);
            }
            GzDebug.getJsonMessage(netData._data);

            // The body is mapped to SyncUserDataContent; content.code then chooses between the
            // success branch and the -1 error branch.
            SyncUserDataContent content = LitJson.JsonMapper.ToObject<SyncUserDataContent>(netData._data);

            if (content.code == 0)
            {
                str += "  serverResponseOK ";
                // The merge runs before the callbacks, so handlers reading coins, diamonds, scores
                // or skins see the server values.
                syncDataToLoacl(content);

                if (syncCallback_2 != null)
                {
                    syncCallback_2.Invoke(1);
                    syncCallback_2 = null;
                }

                if (syncCallbacks != null)
                {
                    syncCallbacks(1);
                    syncCallbacks = null;
                }

                // Set through the property so the battle royale state event fires for listeners.
                this.UserSynchroizedType = UserSynchroizedType.SynchronizedFinish;

                LocalData.saveSyncDataSucceed(1);

                Singleton<TempNetData>.Instance.loginLogStr += "7syncUserDataOK,";
                // Loading codes tell the outcomes apart: "4" for network failure, "5-" plus the
                // code on success, "6-" plus the code for a server error.
                UIManager.setLoadingResquestErrorCode("5-" + content.code);
                UIManager.setLoadingResquestResult(netData._data);

                LocalData.SetGiftBoxCountsDay(content.data.boxTimeOver);
                LocalData.SetGiftBoxCountsVideoDay(content.data.videoTimeOver);
                LocalData.SetGiftBoxLevel(content.data.levelLimit);

                Singleton<TempNetData>.Instance.battleReviveType = content.data.battleReviveType;
                Singleton<TempNetData>.Instance.reviveBaseCoin = content.data.reviveBaseCoin;
                Singleton<TempNetData>.Instance.revieviveBaseDiamoud = content.data.reviveBaseDiamond;
                Singleton<TempNetData>.Instance.revivePow = content.data.revivePow;
                Singleton<TempNetData>.Instance.summerOpen = 0;
                Singleton<TempNetData>.Instance.userSevenLoginCount = content.data.userSevenLoginCount;
                Singleton<TempNetData>.Instance.userSevenDrawLoginCount = content.data.userSevenDrawLoginCount;
                // The draw record arrives as an int whose bits are days. It is written in binary,
                // reversed so that index i holds bit i, and padded with '0' to seven characters.
                // For example 6 gives "110", reversed "011", padded "0110000", meaning days at
                // index 1 and 2 were drawn. CanAcceptGift relies on the record having at least
                // seven characters.
                Singleton<TempNetData>.Instance.userSevenDrawRecord = Convert.ToString(content.data.userSevenDrawLoginRecord, 2);
                Singleton<TempNetData>.Instance.userSevenDrawRecord = ReverseStr(Singleton<TempNetData>.Instance.userSevenDrawRecord);
                while (Singleton<TempNetData>.Instance.userSevenDrawRecord.Length < 7) Singleton<TempNetData>.Instance.userSevenDrawRecord += "0";
                // The seven-day reward config stays null until a sync succeeds;
                // GetSevenLoginActivityData refuses to open its panel while it is null.
                Singleton<TempNetData>.Instance.sevenloginAwardConfig = LitJson.JsonMapper.ToObject<List<GetSevenActivityRewardReturn>>(content.data.sevenLoginConfigs);

                // The start panel may not exist yet; its seven-day and summer widgets are
                // refreshed only when it and its LoginPanelManager are present.
                GameObject startGameObj = UIManager.GetUI(UIType.UI_Start);
                if (startGameObj)
                {
                    LoginPanelManager loginPanelManager = startGameObj.GetComponent<LoginPanelManager>();
                    if (loginPanelManager)
                    {
                        loginPanelManager.RefreshSevenDayRecord();
                        loginPanelManager.RefreshSummer();
                    }
                }

                LocalData.setWeekCardPerpetual(content.data.perpetual);
                LocalData.setWeekCardCommon(content.data.common);
                LocalData.setWeekCardCommonRemain(content.data.commonRemain);
                LocalData.setWeekCardAdvance(content.data.advance);
                LocalData.setWeekCardAdvanceRemain(content.data.advanceRemain);

                //FIRST PAY
                //========================================
                if (content.data.isNewUser == 0)
                {
                    // isNewUser 0 from the server together with a local first game marks the
                    // session as a new player's; isNewPlayer then holds back the seven-day and
                    // forced pop-ups later in this flow.
                    if (Singleton<UserDataManager>.Instance.getIsFirstGame() == true)
                    {
                        isNewPlayer = true;
                        EventDispatcher.instance.InvokeEvent(EventNameList.eEventStartGuide);
                    }
                }
                else
                {
                    // Any non-zero isNewUser ends the local first-game state. The seven-day panel
                    // opens at most once per day, only when a gift can be claimed and this session
                    // is not a new player's.
                    Singleton<UserDataManager>.Instance.setIsFirstGame();

                    if (this.CanAcceptGift() == true)
                    {
                        if (!this.isNewPlayer)
                        {
                            if (this.isCurDayFirstInGame())
                            {
                                this.GetSevenLoginActivityData();
                                // This flag makes GetNewPlayerCardData return early, so the new
                                // player card response does not stack another forced panel on top
                                // of the seven-day one.
                                GzProcessFlag.IS_SHOW_SEVEN_LOGIN_ACTIVITY_DATA = true;
                                this.setCurDayFirstInGame();
                            }
                            else
                            {
                                //不是第一次进来不弹七天 
                            }
                        }
                    }
                }

                //---------------------------read heasa--------------------//
                {
                    try
                    {
                        // A bad season reward string is logged and skipped so the qualifying
                        // fields below are still read.
                        this.mQualifyingRewardCfgList = LitJson.JsonMapper.ToObject<List<QualifyingRewardCfg>>(content.data.qualifyingGameSeasonReward);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }

                    // Rank and open time come as strings and are parsed with long.Parse, which
                    // throws on empty or non-numeric text.
                    this.GlobalRank = long.Parse(content.data.qualifyingScoreRank);
                    this.QualifyingScore = content.data.qualifyingScore;
                    // Integer division by 1000, so 15000 gives 15 and 999 gives 0.
                    Qualifying.QualifyingConfig.ShowCloseButtonCountDown = content.data.qualifyingGameMatchTimeOut / 1000;

                    Singleton<QualifyingDataManager>.Instance.ParseQualifyingRankData(content.data.qualifyingGameScoreDan);
                    Singleton<QualifyingDataManager>.Instance.IsSeasonReward = content.data.canReceiveSeasonReward == 1;
                    Singleton<QualifyingDataManager>.Instance.WinKilledNumber = content.data.qualifyingKilledNum;
                    Singleton<QualifyingDataManager>.Instance.OpenTime = long.Parse(content.data.qualifyingOpenTime);
                    Qualifying.QualifyingConfig.TeamNumber = content.data.qualifyingUserCount;

                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingGameSeasonReward = {0},", content.data.qualifyingGameSeasonReward));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingScoreRank = {0},", content.data.qualifyingScoreRank));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingScore = {0},", content.data.qualifyingScore));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingGameMatchTimeOut = {0},", content.data.qualifyingGameMatchTimeOut));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingGameScoreDan = {0},", content.data.qualifyingGameScoreDan));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("canReceiveSeasonReward = {0},", content.data.canReceiveSeasonReward));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingKilledNum = {0},", content.data.qualifyingKilledNum));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingOpenTime = {0},", content.data.qualifyingOpenTime));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingUserCount = {0},", content.data.qualifyingUserCount));
                    QualifyingNetManager.Instance.DebugLog("QualifyingStartData", string.Format("qualifyingSettleSecond = {0},", content.data.qualifyingSettleSecond));

                    // Cleared on every successful sync, so the Christmas request at the end of
                    // this method does not run after success.
                    this.mSaleActiveOpen = false;

                    InfocUtils.ReportQualifyingScore(0);
                    EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshQualifyingOpenTime);

                    // 如果需要显示赛季奖励
                    if (Singleton<QualifyingDataManager>.Instance.IsSeasonReward)
                    {
                        // When a season reward is waiting, the settlement UI opens and status
                        // polling is not started; otherwise polling starts instead.
                        UIManager.CreateUI(UIType.UI_QualifyingSeasonSettlement);
                        Singleton<QualifyingDataManager>.Instance.IsReceiveNet = true;
                    }
                    else
                    {
                        Singleton<QualifyingPollingStatusProxy>.Instance.OnStartCheckStatus();
                    }
                }

                //活动数据
                Singleton<BuyHeroActivitiesDataManager>.Instance.AnalysisNetData(content.data);
                // Stored before the holiday block below, which copies it into the activity item
                // with id 2.
                Singleton<BoxEggActivityVarSystem>.Instance.boxIsActive = content.data.boxIsActive;
                //----DoubleEggActivityData-----------Start
                if (content.data.acitivityOfChrisAndNewYear != null)
                {
                    // The holiday block only runs when the server sent it; its exchange and
                    // achievement arrays must then be non-null, since their Length is read
                    // directly.
                    Singleton<DoubleEggActivityVarDataManger>.Instance.isActive = content.data.acitivityOfChrisAndNewYear.doubleEggActivityIsActive;
                    //将父活动状态传给各个子活动做判断（炸蛋机、内购）
                    ActivityVarItem buyitem = new ActivityVarItem();
                    buyitem.ActivityId = 2;
                    buyitem.IsActive = Singleton<BoxEggActivityVarSystem>.Instance.boxIsActive;
                    buyitem.exchangeIsActive = content.data.acitivityOfChrisAndNewYear.doubleEggExchangeIsActive;
                    // PutActivityVarItem adds an item only if none with the same ActivityId
                    // exists, so a later sync does not replace the item first stored for id 2.
                    PutActivityVarItem(buyitem);

                    Singleton<DoubleEggActivityVarDataManger>.Instance.startDate = content.data.acitivityOfChrisAndNewYear.startDate;
                    Singleton<DoubleEggActivityVarDataManger>.Instance.endDate = content.data.acitivityOfChrisAndNewYear.endDate;
                    Singleton<DoubleEggActivityVarDataManger>.Instance.exchangeIsActive = content.data.acitivityOfChrisAndNewYear.doubleEggExchangeIsActive;
                    Singleton<DoubleEggActivityVarDataManger>.Instance.exchangeStartDate = content.data.acitivityOfChrisAndNewYear.doubleEggExchangeStartDate;
                    Singleton<DoubleEggActivityVarDataManger>.Instance.exchangeEndDate = content.data.acitivityOfChrisAndNewYear.doubleEggExchangeEndDate;
                    Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = content.data.acitivityOfChrisAndNewYear.doubleEggActivityScore;
                    Singleton<DoubleEggActivityVarDataManger>.Instance.scoreLimit = content.data.acitivityOfChrisAndNewYear.scoreLimit;
                    Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame = content.data.acitivityOfChrisAndNewYear.activityGame;

                    // Each exchange and achievement entry is copied into a new item and handed to
                    // the holiday manager; what happens to an id that already exists is decided
                    // there.
                    for (int i = 0; i < content.data.acitivityOfChrisAndNewYear.doubleActivityExchangeContent.Length; i++)
                    {
                        DoubleActivityExchangeContent oItem = content.data.acitivityOfChrisAndNewYear.doubleActivityExchangeContent[i];
                        DoubleEggActivityVarDataItem item = new DoubleEggActivityVarDataItem();
                        item.exChangeId = oItem.exchangeId;
                        item.exChangeSta = oItem.exchangeStatus;
                        item.exchangedNum = oItem.exchangeNum;
                        Singleton<DoubleEggActivityVarDataManger>.Instance.PutItemData(item);
                    }

                    for (int i = 0; i < content.data.acitivityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent oItem = content.data.acitivityOfChrisAndNewYear.doubleActivityAchievementContent[i];
                        DoubleEggAchievementVarDataItem item = new DoubleEggAchievementVarDataItem();
                        item.achievementId = oItem.achievementId;
                        item.achievementStatus = oItem.achievementStatus;
                        item.achievementProgress = oItem.achievementProgress;
                        Singleton<DoubleEggActivityVarDataManger>.Instance.PutAchievementItemData(item);
                    }
                }
                //-------道具系统---------------/
                Singleton<PropVarDataManger>.Instance.InitDataFromHttp40(content.data.propAllStr);//此处也要初始化coin 和diamond


                //----WEEKEND_ACTIVITY_START-----------Start
                if (content.data.acitivityOfWeekend != null)
                {
                    // The weekend activity is kept under ActivityId 1 with the same first-one-wins
                    // rule of PutActivityVarItem.
                    ActivityVarItem buyitem = new ActivityVarItem();
                    buyitem.ActivityId = 1;
                    buyitem.IsActive = content.data.acitivityOfWeekend.weekendActivityIsActive;
                    buyitem.exchangeIsActive = content.data.acitivityOfWeekend.weekendExchangeIsActive;
                    PutActivityVarItem(buyitem);

                    Singleton<WeekendActivityVarManger>.Instance.weekendActivityIsAcitve = content.data.acitivityOfWeekend.weekendActivityIsActive;
                    Singleton<WeekendActivityVarManger>.Instance.weekendStartDate = content.data.acitivityOfWeekend.weekendStartDate;
                    Singleton<WeekendActivityVarManger>.Instance.weekendEndDate = content.data.acitivityOfWeekend.weekendEndDate;
                    Singleton<WeekendActivityVarManger>.Instance.weekendExchangeStatus = content.data.acitivityOfWeekend.weekendExchangeIsActive;
                    Singleton<WeekendActivityVarManger>.Instance.weeknedExchangeStartDate = content.data.acitivityOfWeekend.weekendExchangeStartDate;
                    Singleton<WeekendActivityVarManger>.Instance.weenkendExchangeEndDate = content.data.acitivityOfWeekend.weekendExchangeEndDate;
                    Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = content.data.acitivityOfWeekend.weekendScore;
                    Singleton<WeekendActivityVarManger>.Instance.scoreLimit = content.data.acitivityOfWeekend.scoreLimit;
                    //此处传积分限制值
                    if (Debugger.ifLog)
                    {
                        Debugger.LogError("content.data.acitivityOfWeekend.scoreLimit=====" + content.data.acitivityOfWeekend.scoreLimit);
                    }
                    Singleton<WeekendActivityVarManger>.Instance.activityGame = content.data.acitivityOfWeekend.activityGame;
                    if (Debugger.ifLog)
                    {
                        Debugger.LogError("content.data.acitivityOfWeekend.activityGame=====" + content.data.acitivityOfWeekend.activityGame);
                    }

                    for (int i = 0; i < content.data.acitivityOfWeekend.weekendExchangeContent.Length; i++)
                    {
                        DoubleActivityExchangeContent oItem = content.data.acitivityOfWeekend.weekendExchangeContent[i];
                        DoubleEggActivityVarDataItem item = new DoubleEggActivityVarDataItem();
                        item.exChangeId = oItem.exchangeId;
                        item.exChangeSta = oItem.exchangeStatus;
                        item.exchangedNum = oItem.exchangeNum;
                        Singleton<WeekendActivityVarManger>.Instance.PutWeekendItem(item);
                    }

                    for (int i = 0; i < content.data.acitivityOfWeekend.weekendAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent oItem = content.data.acitivityOfWeekend.weekendAchievementContent[i];
                        DoubleEggAchievementVarDataItem item = new DoubleEggAchievementVarDataItem();
                        item.achievementId = oItem.achievementId;
                        item.achievementStatus = oItem.achievementStatus;
                        item.achievementProgress = oItem.achievementProgress;
                        Singleton<WeekendActivityVarManger>.Instance.PutAchievementItemData(item);
                    }
                }

                //----BOX_EGG_ACTIVITY_START-----------Start
                if (content.data.boxContent != null)
                {
                    // Box entries are copied field by field; coinLimit and advLimit are stored
                    // under coinNum and advNum.
                    for (int i = 0; i < content.data.boxContent.Length; i++)
                    {
                        BoxEggActivityContent oItem = content.data.boxContent[i];
                        BoxEggActivityVarItem item = new BoxEggActivityVarItem();
                        item.boxId = oItem.boxId;
                        item.isActive = oItem.isActive;
                        item.startDate = oItem.startDate;
                        item.endDate = oItem.endDate;
                        item.coinNum = oItem.coinLimit;
                        item.advNum = oItem.advLimit;
                        item.cost = oItem.cost;
                        Singleton<BoxEggActivityVarSystem>.Instance.PutItemData(item);
                    }
                }

                // Button refresh events fire after all activity managers are filled, so listeners
                // read the new state.
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventChirsBtn);
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventWeekendActivityBtnRefresh);
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityEggBtnRefresh);
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityMatchTitleRefresh);

                //-----------------------------------Read Heasa End-------------//
                if (Debugger.ifLog)
                {

                }
                // The card request is sent last; its response, GetNewPlayerCardData, decides which
                // pop-up to show after the sync.
                GetNewPlayerCardDataLogic();
                EventDispatcher.instance.InvokeEvent(EventNameList.eEventRequestNewEmail);
                //------------FIRST PAY-------------
                if (Debugger.ifLog)
                {
                    Debugger.Log("cheng gift box 条件 boxTimeOver : " + content.data.boxTimeOver + " videoTimeOver :  " + content.data.videoTimeOver + " levelLimit:  " + content.data.levelLimit);
                }
            }
            else
            {
                // A non-zero server code reports -1 to both callbacks and sets loading code "6-"
                // plus the code; unlike the network failure path it leaves localSyncDataIng to the
                // common tail below.
                str += " errorCode " + content.code;
                if (Debugger.ifLog)
                {
                    Debugger.Log("responseSyncUserData 连接失败 1");
                }

                UmengUtils.m_builder.SendMessageByID(GAEventType.ERROENET, "http_" + NetConfig.HttpTaskType.HttpTaskType_SyncData.ToString() + "errorcode= " + netData._errorCode + "msg: " + netData._data);

                if (syncCallback_2 != null)
                {
                    syncCallback_2.Invoke(-1);
                    syncCallback_2 = null;
                }

                if (syncCallbacks != null)
                {
                    syncCallbacks(-1);
                    syncCallbacks = null;
                }

                m_emUserSynchroizedType = UserSynchroizedType.NoSynchronized;

                Singleton<TempNetData>.Instance.loginLogStr += ("8syncUserDatadataerror," + content.code);

                UIManager.setLoadingResquestErrorCode("6-" + content.code);
                UIManager.setLoadingResquestResult(netData._data);

                if (Singleton<UserDataManager>.Instance.getIsFirstGame() == true)
                {
                    EventDispatcher.instance.InvokeEvent(EventNameList.eEventStartGuide);
                }
            }
        }

        // Every branch reaches this tail: the log line is saved and localSyncDataIng is cleared.
        Utils.saveLog(str);
        localSyncDataIng = false;

        if (Debugger.ifLog)
        {
            Debugger.Log(" OK this.localSyncDataIng:  " + localSyncDataIng);
        }

        // A 5v5 invite that arrived during the sync is held by set5V5InviteFlagAndRquestPar and
        // joined here, then its stored values are cleared so it runs once.
        if (inviteFlag)
        {
            Singleton<Team5v5Manager>.Instance.joinTeam(invite5V5strTeamId, invite5V5StrInvitaterId, invite5V5handler);

            inviteFlag = false;
            invite5V5strTeamId = string.Empty;
            invite5V5StrInvitaterId = string.Empty;
            invite5V5handler = null;
        }

        // After a successful sync the flag was cleared above, so this fires only on the failure
        // paths when the flag is still true.
        if (mSaleActiveOpen == true)
        {
            GetChristmasActivityData(true);
        }
    }

    //强行弹出某个panel的逻辑
    //是否强行跳出另外的panel
    private bool WhetherForceOtherPanel()
    {
        // Random.Range with int bounds excludes the maximum, so the draw is 1 or 2 and the result
        // is true about half the time.
        int WhetherOtherPanel = UnityEngine.Random.Range(FORCE_FIRST_PAY_PANEL, FORCE_NEW_PLAYER_CARD_PANEL + 1);

        return (WhetherOtherPanel == FORCE_FIRST_PAY_PANEL) ? true : false;
    }

    //跳出哪个panel
    private int WhichPanel()
    {
        // The random pick is drawn first but used only when none of the rules below applies.
        int num = UnityEngine.Random.Range(FORCE_FIRST_PAY_PANEL, FORCE_NEW_PLAYER_CARD_PANEL + 1);

        // The checks run in order. A first charge already made, or the first pay panel shown 10
        // times, means the card panel is chosen. Otherwise a card status other than 0, or the card
        // panel shown 10 times, means the first pay panel. Only when neither side is exhausted
        // does the coin flip decide.
        if (Singleton<UserDataManager>.Instance.HasFirstCharge)
        {
            return FORCE_NEW_PLAYER_CARD_PANEL;
        }

        if (PlayerPrefs.GetInt(FOUI_FIRST_PAY_NUM) >= FOUI_FORCE_LIMIT)
        {
            return FORCE_NEW_PLAYER_CARD_PANEL;
        }

        // Reads newPlayerCardDataConfig.data without a null check, so the card config must have
        // been loaded before this runs.
        if (this.newPlayerCardDataConfig.data.cardStatus != 0)
        {
            return FORCE_FIRST_PAY_PANEL;
        }

        if (PlayerPrefs.GetInt(FOUI_NEW_PLAYER_NUM) >= FOUI_FORCE_LIMIT)
        {
            return FORCE_FIRST_PAY_PANEL;
        }

        return (num == FORCE_FIRST_PAY_PANEL) ? FORCE_FIRST_PAY_PANEL : FORCE_NEW_PLAYER_CARD_PANEL;
    }

    private void ForcePanel(int panelType, int openType)
    {
        // Opens the chosen panel, increments its PlayerPrefs counter by 1 and sends tracking
        // events, including an extra one when the counter reaches FOUI_FORCE_LIMIT.
        switch (panelType)
        {
            case FORCE_FIRST_PAY_PANEL:
                {
                    OpenFirstPanelLogic();
                    PlayerPrefs.SetInt(FOUI_FIRST_PAY_NUM, (PlayerPrefs.GetInt(FOUI_FIRST_PAY_NUM) + FORCE_FIRST_PAY_PANEL));
                    if (PlayerPrefs.GetInt(FOUI_FIRST_PAY_NUM) >= FOUI_FORCE_LIMIT)
                    {
                        //达到上限跳出打点
                        FentaRel.TKEvent(FentaRel.TKE_FORCE_TO_LIMIT);
                    }

                    FentaRel.TKEvent(FentaRel.TKE_Force_First_Pay_Panel);
                }
                break;
            case FORCE_NEW_PLAYER_CARD_PANEL:
                {
                    // From the login flow the panel opens at once; with NEED_POP_TYPE the card
                    // data is fetched first and the panel opens from OpenNewPlayerCardPanel. Any
                    // other openType opens nothing but still counts as a show.
                    if (openType == LOGIN_GAME_TYPE)
                    {
                        UIManager.CreateUI(UIType.UI_NewPlayerPanel);
                    }
                    else if (openType == NEED_POP_TYPE)
                    {
                        NewCardOpenLogic();
                    }
                    PlayerPrefs.SetInt(FOUI_NEW_PLAYER_NUM, (PlayerPrefs.GetInt(FOUI_NEW_PLAYER_NUM) + FORCE_FIRST_PAY_PANEL));
                    if (PlayerPrefs.GetInt(FOUI_NEW_PLAYER_NUM) >= FOUI_FORCE_LIMIT)
                    {
                        //达到上限跳出打点
                        FentaRel.TKEvent(FentaRel.TKE_FORCE_TO_LIMIT);
                    }

                    FentaRel.TKEvent(FentaRel.TKE_Force_New_Player_Panel);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forces at most one panel per day per key. Nothing happens when BothNoNeedForce says neither
    /// panel is needed, and a forced panel appears only on a 50% draw. The return value is false on
    /// every path.
    /// </summary>
    public bool StartForceLogic(string key, int openType)
    {
        if (BothNoNeedForce())
        {
            //两个都不需要强行弹出
            return false;
        }
        // Runs when the key is empty or when the day stored under the key is not today. An empty
        // key never gets a day stored, so calls without a key can force a panel every time.
        if (key == string.Empty || PlayerPrefs.GetString(key) != GzOptimization.getCurDayStrig() || PlayerPrefs.GetString(key) == string.Empty)
        {
            //打点 进入逻辑
            FentaRel.TKEvent(FentaRel.TKE_START_FORCE_LOGIC);
            if (WhetherForceOtherPanel())
            {
                Debugger.LogError("Hxxxxxx=====执行了强行弹出的逻辑 WhetherForceOtherPanel=============");
                ForcePanel(WhichPanel(), openType);
                if (key != string.Empty)
                {
                    //key 为空 则不保存当天强行弹出的记录
                    PlayerPrefs.SetString(key, GzOptimization.getCurDayStrig());
                }
            }
            else
            {
                
            }
        }
        else
        {
            
        }

        return false;
    }

    /// <summary>
    /// A panel counts as exhausted when its goal is met (first charge made, or card status other
    /// than 0) or when it has been forced 10 times. This returns true only when both panels are
    /// exhausted: the four clauses cover each pairing of the two reasons. It reads
    /// newPlayerCardDataConfig.data directly, so card data must already be loaded.
    /// </summary>
    public bool BothNoNeedForce()
    {
        if ((Singleton<UserDataManager>.Instance.HasFirstCharge == true && this.newPlayerCardDataConfig.data.cardStatus != 0)
            || (Singleton<UserDataManager>.Instance.HasFirstCharge == true && PlayerPrefs.GetInt(FOUI_NEW_PLAYER_NUM) >= FOUI_FORCE_LIMIT)
            || (this.newPlayerCardDataConfig.data.cardStatus != 0 && PlayerPrefs.GetInt(FOUI_FIRST_PAY_NUM) >= FOUI_FORCE_LIMIT)
            || (PlayerPrefs.GetInt(FOUI_NEW_PLAYER_NUM) >= FOUI_FORCE_LIMIT) && (PlayerPrefs.GetInt(FOUI_FIRST_PAY_NUM) >= FOUI_FORCE_LIMIT))
        {
            //首充与新人
            return true;
        }

        return false;
    }

    //Start主动触发（只有开启时候调用）
    public void NewCardOpenLogic()
    {
        // The loading overlay stays up until OpenNewPlayerCardPanel hides it.
        UIManager.showLoading(true);

        JsonObject data = new JsonObject();
        data.encode("userId", Singleton<UserDataManager>.Instance.UserId);

        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_New_Player_Card, data, string.Empty, OpenNewPlayerCardPanel);
    }

    /// <summary>
    /// Stores the fetched card data, refreshes the card button and opens the panel only if
    /// ActivityNewPlayerCardIsOpen now holds; otherwise it shows a tip instead.
    /// </summary>
    public void OpenNewPlayerCardPanel(NetData netData)
    {
        UIManager.showLoading(false);

        // The body is parsed without checking _isSuccess, so a failed request reaches the mapper
        // with whatever text it carries.
        NewPlayerCardDataBase content = LitJson.JsonMapper.ToObject<NewPlayerCardDataBase>(netData._data);
        Singleton<UserDataManager>.Instance.newPlayerCardDataConfig = content;
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventNewPlayerCardBtnUpdate);
        if (Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen() == true)
        {
            UIManager.CreateUI(UIType.UI_NewPlayerPanel);
        }
        else
        {
            Debugger.LogError("传送了 错误的活动状态详细请看上面的红色日志打印==========================");
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("xmas_login_finish_tips"), new Vector3(0, GameConfigs.height / 10f * 2f, 0));
        }
    }

    /// <summary>
    /// Requests the first charge rewards and opens the first charge panel with them; the loading
    /// overlay shown here is hidden in the callback.
    /// </summary>
    public void OpenFirstPanelLogic()
    {
        UIManager.showLoading(true);

        FirstChargeRewardUpLoadData content = new FirstChargeRewardUpLoadData();
        content.userId = Singleton<UserDataManager>.Instance.UserId;

        Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_FirstCharge, (Serialize)content, delegate (NetData netData)
        {
            Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_FirstCharge, netData._errorCode, Singleton<NetManager>
                .Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
            Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);

            // The overlay is hidden for every response; a failed request or a non-zero code simply
            // opens no panel.
            UIManager.showLoading(false);
            if (netData._isSuccess == true)
            {
                FirstChargeRewardRecvContent content2 = LitJson.JsonMapper.ToObject<FirstChargeRewardRecvContent>(netData._data);

                if (content2.code == 0)
                {
                    UIClass mUi = UIManager.CreateUI(UIType.UI_FirstCharge);
                    if (mUi != null && mUi.obj != null)
                    {
                        UIFirstChargePanel mFirstChargePanel = mUi.obj.GetComponent<UIFirstChargePanel>();
                        if (mFirstChargePanel != null)
                        {
                            mFirstChargePanel.setDataToPanel(content2.data);
                        }
                    }
                }
                else
                {
                }
            }
        });
    }

    //补漏逻辑 发送62协议进行检验开启状态
    public void GetNewPlayerCardDataLogic()
    {
        // With the card activity switched off, no request is sent and the post-sync pop-up choice
        // in GetNewPlayerCardData never runs.
        if (GzOptimization.NEW_CARD_ACTIVITY == false)
        {
            return;
        }

        UIManager.showLoading(true);

        JsonObject data = new JsonObject();
        data.encode("userId", Singleton<UserDataManager>.Instance.UserId);

        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_New_Player_Card, data, string.Empty, GetNewPlayerCardData);
    }

    /// <summary>
    /// Stores the card data and, for players who are not new, picks at most one pop-up. A seven-day
    /// panel already shown this session wins. If both forced panels are exhausted, the seven-day
    /// panel opens when a gift is waiting. Else a due holiday panel opens, and failing that the
    /// first pay or card panel may be forced.
    /// </summary>
    public void GetNewPlayerCardData(NetData netData)
    {
        UIManager.showLoading(false);

        NewPlayerCardDataBase content = LitJson.JsonMapper.ToObject<NewPlayerCardDataBase>(netData._data);
        Singleton<UserDataManager>.Instance.newPlayerCardDataConfig = content;
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventNewPlayerCardBtnUpdate);
        //应该做判断然后才看是否打开的 由于是骗得大厅服 需要打开面板弹窗
        if (isNewPlayer == false)
        {
            // Set in responseSyncUserData when the seven-day panel was opened, so no second pop-up
            // follows.
            if (GzProcessFlag.IS_SHOW_SEVEN_LOGIN_ACTIVITY_DATA)
            {
                return;
            }
            else
            if (this.BothNoNeedForce())
            {
                //活动类开始逻辑
                if (this.CanAcceptGift() == true)
                {
                    this.GetSevenLoginActivityData();
                }
            }
            else if (this.IsShowActivityPanel() > 0)
            {
                // Only reached when at least one forced panel is still possible; the holiday panel
                // then takes precedence over forcing.
                this.GetDoubleEggActivityLogic();
            }
            else
            {
                // An empty key skips the once-per-day record, so this path may force a panel on
                // every sync.
                this.StartForceLogic(string.Empty, LOGIN_GAME_TYPE);
            }
        }
        else
        {

        }
    }

    //活动类强行弹出逻辑  双蛋返回2 周末返回1 否则返回0
    public int IsShowActivityPanel()
    {
        // Returns 2 when the holiday exchange is open, 1 when only the weekend exchange is open,
        // and 0 when neither is or when the panel was already shown today.
        string timeDate = PlayerPrefs.GetString("activity_time_date");

        // Both sides use the short date format "d" of the current culture, so the stored string
        // only matches when written and read under the same culture.
        if (timeDate != DateTime.Now.ToString("d"))
        {
            if (Singleton<DoubleEggActivityVarDataManger>.Instance.IsExchangeIsOpen() == true)
            {
                return 2;

            }
            else if (Singleton<WeekendActivityVarManger>.Instance.IsExchangeIsOpen() == true)
            {
                return 1;
            }
        }

        return 0;

    }

    /// <summary>
    /// Fetches current activity progress; ShowActivityPanelLogic applies it and opens the holiday
    /// panel.
    /// </summary>
    public void GetDoubleEggActivityLogic()
    {
        UIManager.showLoading(true);

        JsonObject data = new JsonObject();
        data.encode("user", Singleton<UserDataManager>.Instance.UserId);

        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_Activity_data, data, string.Empty, ShowActivityPanelLogic);
    }

    /// <summary>
    /// Updates scores and achievement progress in both activity managers, opens the holiday panel
    /// and records today under "activity_time_date" so IsShowActivityPanel returns 0 for the rest
    /// of the day.
    /// </summary>
    public void ShowActivityPanelLogic(NetData netData)
    {
        UIManager.showLoading(false);

        if (netData != null && netData._data != null)
        {
            SyncActivityDataBase content = LitJson.JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
            Debugger.LogError(content.data == null || content.data.activityOfChrisAndNewYear == null);

            if (content.data != null)
            {
                if (content.data.activityOfChrisAndNewYear != null)
                {
                    Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = content.data.activityOfChrisAndNewYear.doubleEggActivityScore;
                    for (int i = 0; i < content.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent oItem = content.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];

                        // The achievement item is looked up by id and changed in place, so it must
                        // already have been added by an earlier sync; a missing item would be
                        // dereferenced.
                        DoubleEggAchievementVarDataItem item = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(oItem.achievementId);
                        item.achievementProgress = oItem.achievementProgress;
                        item.achievementStatus = oItem.achievementStatus;
                    }
                }
                if (content.data.acitivityOfWeekend != null)
                {
                    Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = content.data.acitivityOfWeekend.weekendScore;
                    for (int i = 0; i < content.data.acitivityOfWeekend.weekendAchievementContent.Length; i++)
                    {
                        DoubleActivityAchievementContent oItem = content.data.acitivityOfWeekend.weekendAchievementContent[i];

                        DoubleEggAchievementVarDataItem item = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(oItem.achievementId);
                        item.achievementProgress = oItem.achievementProgress;
                        item.achievementStatus = oItem.achievementStatus;
                    }
                }


                // The panel opens whenever data is present, even if both activity sub-objects were
                // absent.
                ActivityConstant.CurChooseActivityId = 2;
                ActivityConstant.FROM_WHERE_TO_OPEN = 1;
                UIManager.CreateUI(UIType.UI_DoubleDenierPanel);
                FentaRel.TKEvent("TKE_1220_ACTIVITY_PANEL_OPEN");
                PlayerPrefs.SetString("activity_time_date", DateTime.Now.ToString("d"));
            }
        }
    }

    /// <summary>
    /// Stores a 5v5 invite to be joined after the current sync; responseSyncUserData makes the join
    /// call and clears these fields.
    /// </summary>
    public void set5V5InviteFlagAndRquestPar(string strTeamId, string strInvitaterId, Team5v5Manager.EventHandler handler)
    {
        inviteFlag = true;
        invite5V5strTeamId = strTeamId;
        invite5V5StrInvitaterId = strInvitaterId;
        invite5V5handler = handler;
    }

    /// <summary>
    /// True from init until the register or sync response finishes; public so other code can wait
    /// for startup to settle.
    /// </summary>
    public bool localSyncDataIng;
    private bool inviteFlag;
    private string invite5V5strTeamId;
    private string invite5V5StrInvitaterId;
    private Team5v5Manager.EventHandler invite5V5handler;
    private NativeDataManager m_localData;
    /// <summary>
    /// Set only when the server reports a new user during a first game; it blocks the seven-day and
    /// forced pop-ups for that session.
    /// </summary>
    public bool isNewPlayer;
    private UserSynchroizedType m_emUserSynchroizedType;
    //得到服务器返回数据 同步本地数据
    private void syncDataToLoacl(SyncUserDataContent content)
    {
        // Merges the server's game data into local state: first charge, currency, arena records,
        // best scores and unlocked skins, then refreshes the start panel and sends UI events.
        RecvUserDataContent data = content.data;

        string str = "syncData:   server gold: " + data.gamedata.coin + "server diamond: " + data.gamedata.diamond + " heroSkin: " + data.gamedata.skinList + " arenaList: " + data.gamedata.arenaList;
        Utils.saveLog(str);

        HasFirstCharge = (content.data.firstCharge == 0) ? false : true;
        // The setter already saves and mirrors to the prop system; the explicit save on the next
        // line writes the same value again.
        CoinNum = data.gamedata.coin;
        LocalData.saveCoinNum(m_nCoinNum);
        DiamondNum = data.gamedata.diamond;
        adDiamondNum = data.adDiamondNum;
        LocalData.saveDiamondNum(m_nDiamondNum);

        videoGetCoinMultiple = content.data.settlementCoinMultiple;

        str = "syncDataAfter:    gold: " + CoinNum + " diamond: " + DiamondNum;
        Utils.saveLog(str);

        int offlineBestScore = 0;
        int onlineBestScore = 0;
        int bestScore = 0;

        // Arenas are merged by index and the best scores are taken as maxima over all merged
        // arenas. For example, offline scores 50 and 80 with online scores 70 and 60 give offline
        // 80, online 70 and best 80.
        if (data.arenaData != null && data.arenaData.Length > 0)
        {
            for (int i = 0; i < data.arenaData.Length; ++i)
            {
                // Server entries beyond the local arena array are ignored.
                if (i >= m_arenaData.arenaList.Length)
                {
                    continue;
                }

                UserArenaOne arenaData = createArenaData(i, data.arenaData[i]);

                offlineBestScore = arenaData.maxofflineScore > offlineBestScore ? arenaData.maxofflineScore : offlineBestScore;
                onlineBestScore = arenaData.maxonlineScore > onlineBestScore ? arenaData.maxonlineScore : onlineBestScore;

                bestScore = bestScore > offlineBestScore ? bestScore : offlineBestScore;
                bestScore = bestScore > onlineBestScore ? bestScore : onlineBestScore;
            }
        }

        // These setters accept only higher values, so a server best below the local best leaves
        // the local best unchanged.
        OfflineBestScore = offlineBestScore;
        OnlineBestScore = onlineBestScore;
        BestScore = bestScore;

        SaveArenaData();

        // Server skins are only ever unlocked here; a skin unlocked locally but missing on the
        // server stays unlocked.
        List<int> listSkinId = content.data.gamedata.getUnlockSkinList();
        foreach (int skinId in listSkinId)
        {
            setUnlockSkinId(skinId, true);
        }

        GameObject startGameObj = UIManager.GetUI(UIType.UI_Start);
        if (startGameObj)
        {
            LoginPanelManager loginPanelManager = startGameObj.GetComponent<LoginPanelManager>();
            if (loginPanelManager)
            {
                loginPanelManager.updateChangeAreanLeftRightButton();
                loginPanelManager.updateUILockState();
                loginPanelManager.Check5V5();
            }
        }

        EventDispatcher.instance.InvokeEvent(EventNameList.eEventUpdateIdUI);
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshSkinShopRedDot);
    }

    public UserSynchroizedType getUserSynchroizedType()
    {
        return m_emUserSynchroizedType;
    }

    /// <summary>
    /// Works on the local arena object at this index directly and returns it. Online fields take
    /// the server value, while offline fields and gameNumber keep the larger of server and local.
    /// For example, local maxofflineScore 120 and server 90 keep 120.
    /// </summary>
    private UserArenaOne createArenaData(int index, ServerUserArenaItemData item)
    {
        UserArenaOne arenaData = m_arenaData.arenaList[index];
        arenaData.unlock = (item.unlock == 0) ? false : true;
        arenaData.maxonlineScore = item.maxonlineScore;
        // Each comparison reads the local field before it is overwritten, which is why these
        // assignments can target the same object they compare against.
        arenaData.maxofflineScore = item.maxofflineScore > m_arenaData.arenaList[index].maxofflineScore ? item.maxofflineScore : m_arenaData.arenaList[index].maxofflineScore;
        arenaData.killonline = item.killonline;
        arenaData.killoffline = item.killoffline > m_arenaData.arenaList[index].killoffline ? item.killoffline : m_arenaData.arenaList[index].killoffline;
        arenaData.killonlineover = item.killonlineover;
        arenaData.killofflineover = item.killofflineover > m_arenaData.arenaList[index].killofflineover ? item.killofflineover : m_arenaData.arenaList[index].killofflineover;
        arenaData.maxHPonline = item.maxHPonline;
        arenaData.maxHPoffline = item.maxHPoffline > m_arenaData.arenaList[index].maxHPoffline ? item.maxHPoffline : m_arenaData.arenaList[index].maxHPoffline;
        arenaData.gameNumber = item.gameNumber > m_arenaData.arenaList[index].gameNumber ? item.gameNumber : m_arenaData.arenaList[index].gameNumber;
        m_arenaData.arenaList[index].gameNumber = arenaData.gameNumber;

        if (index == 1)
        {
            Debugger.Log("(((((((((((((((((())))))))))))item.gameNumber = " + item.gameNumber);
        }

        return arenaData;
    }

    //组装上传给服务器的同步数据
    private SendUserDataContent createUserData()
    {
        // Builds the sync upload: identity, channel, currency, skins, first-game flag, time zone
        // and five arena records from local state.
        SendUserDataContent info = new SendUserDataContent();

        info.userId = m_nUserId;

        // NetConfig.platform must be numeric text, or int.Parse throws.
        info.idType = int.Parse(NetConfig.platform);

        //设备id
        string deviceId = DeviceHelper.getDeviceId();

        info.deviceId = deviceId;

        info.isDomestic = UmengUtils.m_channel == ChannelType.CN ? 1 : 0;

        info.channelId = NetForNotice.Instance.GetChannel();

        BuyHeroActivitiesDataManager.DebugLog("channelId", info.channelId.ToString());

        List<SkinData> listSkin = new List<SkinData>();

        if (Debugger.ifLog)
        {
            Debugger.Log("deviceid add devicePlatform is " + info.deviceId);
        }

        //游戏游玩数据
        info.currentSkinId = m_nCurSkinId;
        info.currentResSkinId = m_nResSkinId;
        info.coin = m_nCoinNum;
        info.diamond = m_nDiamondNum;

        // The server flag is the opposite of the local one: 0 while this is still the first game,
        // 1 afterwards.
        info.isNewUser = m_bIsNewUser ? 0 : 1;

        info.finalScore = m_nFinalScore;

        info.arenaData = new ServerUserArenaData();

        info.arenaData.highFirstUnlock = m_arenaData.heighFirstUnlock;

        // The UTC offset hours plus 12, so UTC+8 is sent as 20 and UTC-5 as 7; minutes of
        // half-hour zones are dropped.
        info.timeZone = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours + 12;

        List<ServerUserArenaItemData> list = new List<ServerUserArenaItemData>();

        // Exactly five arenas are read, so arenaList must hold at least five entries; null entries
        // are skipped and arenaId is the index plus 1.
        for (int i = 0; i < 5; ++i)
        {
            UserArenaOne arenaData = m_arenaData.arenaList[i];

            if (arenaData == null)
            {
                continue;
            }

            ServerUserArenaItemData item = new ServerUserArenaItemData();

            item.arenaId = i + 1;
            item.unlock = arenaData.unlock ? 1 : 0;
            item.maxonlineScore = arenaData.maxonlineScore;
            item.maxofflineScore = arenaData.maxofflineScore;
            item.killonline = arenaData.killonline;
            item.killoffline = arenaData.killoffline;
            item.killonlineover = arenaData.killonlineover;
            item.killofflineover = arenaData.killofflineover;
            item.maxHPonline = arenaData.maxHPonline;
            item.maxHPoffline = arenaData.maxHPoffline;
            item.gameNumber = arenaData.gameNumber;

            list.Add(item);
        }

        info.arenaData.list = list.ToArray();

        // Skin 1 is always sent as unlocked. Other skins are sent only when getIsUnlockSkinId is
        // true, which during an active new player card also includes skins with buy set to 1.
        List<SkinItemConfig> skinList = LoadSkill.getSkinConfigList();
        for (int i = 0; i < skinList.Count; i++)
        {

            if (skinList[i].id == 1)
            {
                SkinData aSkin = new SkinData();
                aSkin.id = 1;
                aSkin.unlock = 1;
                listSkin.Add(aSkin);
            }
            else
            {
                if (getIsUnlockSkinId(skinList[i].id) == false)
                {
                    continue;
                }

                SkinItemConfig scItem = skinList[i];

                SkinData aSkin = new SkinData();
                aSkin.id = scItem.id;
                // Every skin reaching this line has passed the unlock check above, so unlock is
                // always 1 here.
                aSkin.unlock = ((getIsUnlockSkinId(scItem.id)) ? 1 : 0);
                listSkin.Add(aSkin);
            }
        }

        info.skinData = listSkin.ToArray();

        return info;
    }

    /// <summary>
    /// Zeroes every arena field, locks every arena and stores an empty arena string; the reset
    /// array is not saved as JSON.
    /// </summary>
    private void clearArenaData()
    {
        for (int i = 0; i < m_arenaData.arenaList.Length; i++)
        {
            m_arenaData.arenaList[i].maxonlineScore = 0;
            m_arenaData.arenaList[i].maxofflineScore = 0;
            m_arenaData.arenaList[i].killonline = 0;
            m_arenaData.arenaList[i].killoffline = 0;
            m_arenaData.arenaList[i].killonlineover = 0;
            m_arenaData.arenaList[i].killofflineover = 0;
            m_arenaData.arenaList[i].maxHPonline = 0;
            m_arenaData.arenaList[i].maxHPoffline = 0;
            m_arenaData.arenaList[i].gameNumber = 0;
            m_arenaData.arenaList[i].unlock = false;
        }

        LocalData.saveArenaData(string.Empty);
    }

    /// <summary>
    /// Sets skin 1 as current and locks every skin listed by ConditionManager, skin 1 included,
    /// until something unlocks it again.
    /// </summary>
    private void clearSkinData()
    {
        setSkinId(1);
        List<SkinItemConfig> list = Singleton<ConditionManager>.Instance.getSkinConfigItem();
        foreach (SkinItemConfig item in list)
        {
            setUnlockSkinId(item.id, false);
        }
    }

    /// <summary>
    /// Builds a fresh arena array when nothing is stored, with only eNormal unlocked and
    /// heighFirstUnlock 0, and saves it; otherwise it parses the stored JSON.
    /// </summary>
    private void initArenaData()
    {
        string arenaDataStr = m_localData.getArenaData(string.Empty);
        if (arenaDataStr == string.Empty)
        {
            UserArenaData arenaData = new UserArenaData();
            arenaData.arenaList = new UserArenaOne[ConstData.MAXARENANUMBER];
            for (int i = 0; i < ConstData.MAXARENANUMBER; ++i)
            {
                arenaData.arenaList[i] = new UserArenaOne();
            }
            arenaData.arenaList[(int)EArenaType.eNormal].unlock = true;
            arenaData.heighFirstUnlock = 0;
            m_arenaData = arenaData;
            SaveArenaData();
        }
        else
        {
            m_arenaData = LitJson.JsonMapper.ToObject<UserArenaData>(arenaDataStr);
            if (Debugger.ifLog)
            {
                Debugger.Log("init local data(((((((((((((((((())))))))))))UserDataManager.Instance.arenaData.arenaList[(int)EArenaType.eLow].gameNumber = " + Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)EArenaType.eLow].gameNumber);
            }
        }
    }

    /// <summary>
    /// Serializes the arena data to JSON and stores it; nothing is written while m_arenaData is
    /// null.
    /// </summary>
    public void SaveArenaData()
    {
        if (m_arenaData == null)
        {
            return;
        }
        string arenaData = LitJson.JsonMapper.ToJson(m_arenaData);
        m_localData.saveArenaData(arenaData);
    }

    /// <summary>
    /// Runs init, which starts the register and sync chain, then marks skin 1 unlocked once more.
    /// </summary>
    public void OnStart()
    {
        init();
        Singleton<UserDataManager>.Instance.setUnlockSkinId(1, true);//1号皮肤初始都解锁
    }

    public void setAIBestScore(int aiBestScore)
    {
        OfflineBestScore = aiBestScore;
    }

    public int getAIBestScore()
    {
        return OfflineBestScore;
    }

    public void setBattleBestScore(int battleBestScore)
    {
        OnlineBestScore = battleBestScore;
    }

    public int getBattleBestScore()
    {
        return PlayerPrefs.GetInt("BattleBestScore", 0);
    }

    public void setBestScore(int score)
    {
        BestScore = score;
    }

    public int getBestScore()
    {
        return BestScore;
    }

    public void setFinalScore(int score)
    {
        FinalScore = score;
    }

    public int getFinalScore()
    {
        return FinalScore;
    }

    /// <summary>
    /// Each collected index has its own PlayerPrefs flag "pokedex" plus the index, where 1 means
    /// collected.
    /// </summary>
    public bool getIsCollect(int index)
    {
        string key = "pokedex" + index;
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    /// <summary>
    /// The collect count rises only the first time an index is set, so repeated calls do not
    /// inflate it.
    /// </summary>
    public void setNewCollect(int index)
    {
        string key = "pokedex" + index;
        bool isCollect = getIsCollect(index);
        if (!isCollect)
        {
            PlayerPrefs.SetInt(key, 1);
            this.addCollectNumber();
        }
    }

    private void addCollectNumber()
    {
        int number = getCollectNumber();
        number++;
        PlayerPrefs.SetInt("collectNumber", number);
    }

    private int getCollectNumber()
    {
        return PlayerPrefs.GetInt("collectNumber", 0);
    }

    /// <summary>
    /// Counts collected indices 1 to the skill count and returns a whole-number percent: 7 of 20
    /// gives 35, 1 of 3 gives 33. An empty skill list makes the division throw
    /// DivideByZeroException.
    /// </summary>
    public int getCollectPercent()
    {
        int skillCount = Singleton<SkillManager>.Instance.m_skillContent.Count;
        int collectNum = 0;
        for (int i = 1; i <= skillCount; i++)
        {
            if (this.getIsCollect(i))
            {
                collectNum++;
            }
        }
        return collectNum * 100 / skillCount;
    }

    public void setSkinId(int skinId)
    {
        SkinId = skinId;
    }

    public int getSkinId()
    {
        return SkinId;
    }

    /// <summary>
    /// The unlock flag is stored under "skinIdlock" plus the id; both unlock getters read the same
    /// key.
    /// </summary>
    public void setUnlockSkinId(int skinId, bool isUnlock)
    {
        m_localData.saveSkinState("skinIdlock" + skinId, isUnlock);
    }

    /// <summary>
    /// While the new player card activity is open and the card is active, skins whose config has
    /// buy set to 1 count as unlocked without a stored flag. Otherwise the stored flag decides.
    /// </summary>
    public bool getIsUnlockSkinId(int skinId)
    {
        //假设现在是 活动新人卡片开启状态 且 卡片是有效状态
        if (Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen() == true && Singleton<UserDataManager>.Instance.GetNewCardIsOpen() == true)
        {
            //获得配置
            SkinItemConfig mSkinItemConfig = LoadSkill.getSkinItemConfigOfKey(skinId);
            if (mSkinItemConfig != null)
            {
                if (mSkinItemConfig.buy == 1)
                {
                    return true;
                }
            }
        }
        return m_localData.getSkinUnlock("skinIdlock" + skinId, false);
    }

    /// <summary>
    /// Reads only the stored flag and ignores the new player card rule in getIsUnlockSkinId.
    /// </summary>
    public bool getIsUnlockSkinIdNeedLogic(int skinId)
    {
        return m_localData.getSkinUnlock("skinIdlock" + skinId, false);
    }

    public EArenaType getArenaType()
    {
        return ArenaType;
    }

    public void setArenaType(EArenaType type)
    {
        ArenaType = type;
    }

    /// <summary>
    /// The enum value is used as the array index, so every EArenaType value must be below the array
    /// length.
    /// </summary>
    public bool getArenaUnlock(EArenaType type)
    {
        return m_arenaData.arenaList[(int)type].unlock;
    }

    /// <summary>
    /// The first unlock of eHeigh sets heighFirstUnlock to 1, which getShowHeighGuide reads as a
    /// guide still waiting; later unlocks leave it alone.
    /// </summary>
    public void setArenaUnlock(EArenaType type)
    {
        if (type == EArenaType.eHeigh && !m_arenaData.arenaList[(int)type].unlock)
        {
            m_arenaData.heighFirstUnlock = 1;
        }
        m_arenaData.arenaList[(int)type].unlock = true;
        this.SaveArenaData();
    }

    public bool getArenaHeighFirstUnlock()
    {
        return m_arenaData.heighFirstUnlock == 1;
    }

    /// <summary>
    /// Incrementing moves the value from 1 to 2, so getArenaHeighFirstUnlock becomes false and the
    /// guide is not shown again.
    /// </summary>
    public void setArenaHeighFirstUnlock()
    {
        m_arenaData.heighFirstUnlock++;
        this.SaveArenaData();
    }

    public bool getShowHeighGuide()
    {
        return getArenaUnlock(EArenaType.eHeigh) && this.getArenaHeighFirstUnlock();
    }
    /// <summary>
    /// Reads the arena JSON from PlayerPrefs under ConstData.ARENADATA. When it is empty, a fresh
    /// array replaces m_arenaData and is saved; otherwise a separate parsed copy is returned and
    /// m_arenaData is left untouched.
    /// </summary>
    public UserArenaData GetArenaData()
    {
        string arenaData = PlayerPrefs.GetString(ConstData.ARENADATA, string.Empty);
        if (arenaData == string.Empty)
        {
            UserArenaData arenaDataNew = new UserArenaData();
            arenaDataNew.arenaList = new UserArenaOne[ConstData.MAXARENANUMBER];
            for (int i = 0; i < ConstData.MAXARENANUMBER; ++i)
            {
                arenaDataNew.arenaList[i] = new UserArenaOne();
            }
            arenaDataNew.arenaList[(int)EArenaType.eNormal].unlock = true;
            arenaDataNew.heighFirstUnlock = 0;
            m_arenaData = arenaDataNew;
            this.SaveArenaData();
            return arenaDataNew;
        }
        UserArenaData data = LitJson.JsonMapper.ToObject<UserArenaData>(arenaData);
        return data;
    }

    public void SetSkinResID(int skinResId)
    {
        ResSkinId = skinResId;
    }

    public int GetSkinResID()
    {
        return ResSkinId;
    }

    //判断是否拥有被动能力
    public bool haveBreakThroughCard()
    {
        // The card value is written in binary and that text is parsed as a decimal number, so each
        // bit becomes one decimal digit. For example 5 gives "101", read as 101; 101 % 100 % 10 is
        // 1, so bit 0 is set. Values of 1024 or more produce 11 digits and Int32.Parse throws
        // OverflowException.
        int cardValue = Singleton<NativeDataManager>.Instance.getWeekCardPerpetual();
        string cardTypes = Convert.ToString(cardValue, 2);
        cardValue = Int32.Parse(cardTypes);
        int result = cardValue % 100 % 10;
        return (result > 0) ? true : false;
    }
    public bool haveIncreaseGoldencoinsCard()
    {
        int cardValue = Singleton<NativeDataManager>.Instance.getWeekCardPerpetual();
        string cardTypes = Convert.ToString(cardValue, 2);
        cardValue = Int32.Parse(cardTypes);
        // The tens digit of the same number is bit 1: for 5 the text is "101", 101 % 100 / 10 is
        // 0, so this card is absent.
        int result = cardValue % 100 / 10;
        return (result > 0) ? true : false;
    }
    public bool haveIncreaseLuckyboxCard()
    {
        int cardValue = Singleton<NativeDataManager>.Instance.getWeekCardPerpetual();
        string cardTypes = Convert.ToString(cardValue, 2);
        cardValue = Int32.Parse(cardTypes);
        // Dividing by 100 keeps every digit from bit 2 upward, so any set bit at position 2 or
        // higher counts: 5 gives 101 / 100 = 1, true.
        int result = cardValue / 100;
        return (result > 0) ? true : false;
    }

    //*******************************meterial request data*********************************
    public ChristmasRecvContent ChristmasRecvData { get; private set; }

    /// <summary>
    /// Set by GetChristmasActivityData and read in the response to choose between the data check
    /// and opening the panel directly; reset to false after every response.
    /// </summary>
    public bool IsAutoOpen { get; set; }

    /// <summary>
    /// Without a network only a tip is shown and no request is sent, so IsAutoOpen keeps its
    /// previous value.
    /// </summary>
    public void GetChristmasActivityData(bool isAutoOpen = false)
    {
        if (DeviceHelper.isNetworkReady() == false)
        {
            Debugger.Log("wwss 当前没有网络，无法解锁皮肤");

            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak"), new UnityEngine.Vector3(0, UnityEngine.Screen.height / 10f * 2f, 0));
            return;
        }
        IsAutoOpen = isAutoOpen;
        JsonObject data = new JsonObject();
        data.encode("userId", UserId);
        data.encode("clientVersion", Debugger.cv);
        data.encode("systemType", Debugger.systemType);
        data.encode("channelId", NetForNotice.Instance.GetChannel());
        data.encode("hardId", DeviceHelper.getDeviceId());

        Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_ChristmasActivityData, data, string.Empty, RecvChristmasActivityData);
    }

    /// <summary>
    /// On code 0 the panel opens, through CheckDataAndOpenUI when auto-opened. Code -101 turns the
    /// sale flag off and shows the finished tip. Every response, failures included, ends with the
    /// update event and IsAutoOpen reset.
    /// </summary>
    private void RecvChristmasActivityData(NetData netData)
    {
        if (netData._isSuccess == true && netData._data.Length > 0)
        {
            this.ChristmasRecvData = LitJson.JsonMapper.ToObject<ChristmasRecvContent>(netData._data);

            if (this.ChristmasRecvData.code == 0)
            {
                if (IsAutoOpen == true)
                {
                    ChristmasPanel.CheckDataAndOpenUI();
                }
                else
                {
                    UIManager.CreateUI(UIType.UI_ChristmasPanel);
                }
            }
            else if (this.ChristmasRecvData.code == -101)
            {
                Singleton<UserDataManager>.Instance.mSaleActiveOpen = false;
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("xmas_login_finish_tips"), new Vector3(0, Screen.height / 10f * 2f, 0));
                Debug.LogError("code : " + ChristmasRecvData.code + " message : " + ChristmasRecvData.message);
            }
            else
            {
                Debug.LogError("code : " + ChristmasRecvData.code + " message : " + ChristmasRecvData.message);
            }
        }

        EventDispatcher.instance.InvokeEvent(EventNameList.eEventChristmasUpdate, null);
        IsAutoOpen = false;
    }

    //*******************************meterial request data end*******************************
    //7天活动actiones
    public void GetSevenLoginActivityData()
    {
        // The debug flag gz_test_SHOW_SevenLogic blocks the panel the same way a missing network
        // does, with the same weak-signal tip.
        if (DeviceHelper.isNetworkReady() == false||GzDebug.gz_test_SHOW_SevenLogic==true )
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak"), new UnityEngine.Vector3(0, UnityEngine.Screen.height / 10f * 2f, 0));
            return;
        }
        // The reward config comes from the sync response, so before the first successful sync only
        // a wait tip is shown.
        if (Singleton<TempNetData>.Instance.sevenloginAwardConfig == null)
        {
            Singleton<TipsManager>.Instance.showTipOnce("正在请求，请稍后再试", new UnityEngine.Vector3(0, UnityEngine.Screen.height / 10f * 2f, 0));
            return;
        }
        UIManager.CreateUI(UIType.UI_SevenLoginActivity);
    }
    /// <summary>
    /// A gift can be claimed while fewer than seven draws were made and logins exceed draws. At 5
    /// draws it is refused when record positions 1 and 6 are both '0' and skins 15 and 16 are both
    /// unlocked. At 6 draws either pairing alone refuses it. For example 6 draws, record "1111100"
    /// and skin 16 unlocked give false.
    /// </summary>
    public bool CanAcceptGift()
    {
        bool flag = Singleton<TempNetData>.Instance.userSevenDrawLoginCount < 7 && Singleton<TempNetData>.Instance.userSevenLoginCount > Singleton<TempNetData>.Instance.userSevenDrawLoginCount;
        if (flag)
        {
            // 判断是不是当前为第六天并且处于可以领奖没有领处
            if (Singleton<TempNetData>.Instance.userSevenDrawLoginCount == 5)
            {
                // 如果返回都是有解锁
                if (Singleton<TempNetData>.Instance.userSevenDrawRecord[1] == '0' && Singleton<TempNetData>.Instance.userSevenDrawRecord[6] == '0' && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(15) && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(16))
                    return false;
            }
            else if (Singleton<TempNetData>.Instance.userSevenDrawLoginCount == 6)
            {
                if (Singleton<TempNetData>.Instance.userSevenDrawRecord[1] == '0' && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(15))
                {
                    return false;
                }
                if (Singleton<TempNetData>.Instance.userSevenDrawRecord[6] == '0' && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(16))
                {
                    return false;
                }
            }
        }
        return flag;
    }
    /// <summary>
    /// Uses the same record and skin tests as CanAcceptGift: seven or more draws always count as
    /// over, and at 5 or 6 draws the same conditions that refuse a gift mark the seven days as
    /// over.
    /// </summary>
    public bool SevenDaysOver()
    {
        if (Singleton<TempNetData>.Instance.userSevenDrawLoginCount >= 7)
            return true;
        else if (Singleton<TempNetData>.Instance.userSevenDrawLoginCount == 5)
        {
            // 如果返回都是有解锁
            if (Singleton<TempNetData>.Instance.userSevenDrawRecord[1] == '0' && Singleton<TempNetData>.Instance.userSevenDrawRecord[6] == '0' && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(15) && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(16))
                return true;
        }
        else if (Singleton<TempNetData>.Instance.userSevenDrawLoginCount == 6)
        {
            if (Singleton<TempNetData>.Instance.userSevenDrawRecord[1] == '0' && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(15))
            {
                return true;
            }
            if (Singleton<TempNetData>.Instance.userSevenDrawRecord[6] == '0' && Singleton<UserDataManager>.Instance.getIsUnlockSkinId(16))
            {
                return true;
            }
        }
        return false;
    }
    #region 字符串转换方法
    /// <summary>
    /// Used to reverse the binary draw record so that index i matches bit i.
    /// </summary>
    public string ReverseStr(string text)
    {
        char[] charArray = text.ToCharArray();
        System.Array.Reverse(charArray);
        return new string(charArray);
    }
    #endregion

    /// <summary>
    /// True until setCurDayFirstInGame stores today's day string, so the check is per calendar day
    /// as GzOptimization defines it.
    /// </summary>
    public bool isCurDayFirstInGame()
    {
        if (PlayerPrefs.GetString(FOUI_FIRST_LOAD_GAME) != GzOptimization.getCurDayStrig())
        {
            return true;
        }

        return false;
    }

    public void setCurDayFirstInGame()
    {
        PlayerPrefs.SetString(FOUI_FIRST_LOAD_GAME, GzOptimization.getCurDayStrig());
    }

    /// <summary>
    /// Holds one entry per ActivityId; entries are added by PutActivityVarItem and never replaced
    /// or removed in this class.
    /// </summary>
    public List<ActivityVarItem> allActivityItem = new List<ActivityVarItem>();
    //得到所有状态信息
    public List<ActivityVarItem> GetActivityVarItems()
    {
        return allActivityItem;
    }

    /// <summary>
    /// Adds the item only if no item with the same ActivityId is already stored; a duplicate is
    /// dropped, so the first stored state wins.
    /// </summary>
    public void PutActivityVarItem(ActivityVarItem varItem)
    {
        if (HasHaveCurActivity(varItem) == false)
        {
            allActivityItem.Add(varItem);
        }
    }

    //判断是否有当前活动信息
    public bool HasHaveCurActivity(ActivityVarItem vatrItem)
    {
        // Linear search by ActivityId; only the id is compared.
        for (int i = 0; i < allActivityItem.Count; i++)
        {
            if (vatrItem.ActivityId == allActivityItem[i].ActivityId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any stored activity has its exchange active (exchangeIsActive 1).
    /// </summary>
    public bool HaveHasOpenActivity()
    {
        for (int i = 0; i < allActivityItem.Count; i++)
        {
            if (allActivityItem[i].exchangeIsActive == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Entry point of the config and sync step after registration; it delegates to
    /// loadConfigLogicNew.
    /// </summary>
    public void loadConfigLogic()
    {
        loadConfigLogicNew();
    }

    /// <summary>
    /// With CDN logic enabled only the CDN fetch starts here; without it, loadConfigOfCdnEnd sends
    /// the config and sync requests at once.
    /// </summary>
    public void loadConfigLogicNew()
    {
        if (Singleton<GzCdnManager>.Instance.canCdnLofic() == true)
        {
            //这个时机   没办法更新 cdn 要什么的
            Singleton<GzCdnManager>.Instance.GetCdnOfWWW();
        }
        else
        {
            loadConfigOfCdnEnd();
        }
    }

    /// <summary>
    /// Sends the config request and the sync back to back, without the canProtocol63OverSend40
    /// check that loadConfigOfCdnEnd applies.
    /// </summary>
    public void loadConfigLogicOld()
    {
        loadConfig();
        syncUserData();
    }

    /// <summary>
    /// When canProtocol63OverSend40 holds, loadConfig starts the sync itself, from its response or
    /// its skip branch, so returning here keeps the sync from being sent twice.
    /// </summary>
    public void loadConfigOfCdnEnd()
    {
        loadConfig();

        if (GzCdnConfig.canProtocol63OverSend40() == true)
        {
            //如果预加载43以后   只适用新包
            return;
        }

        syncUserData();
    }
}

/*
 * Runs the client side of a match. It builds the local hero and the other heroes from the room's
 * pairing JSON, sends the player's position to the server every frame, and applies cached socket
 * snapshots to spikes, saws, heroes and kill counters. When the match ends, one of two paths runs.
 * Qualifying matches poll a settlement request up to three times. Other modes upload a battle
 * result over HTTP and turn the reply into coins, activity scores and queued callbacks. Most match
 * state lives in other singletons, such as TempNetData, GameValues and UserDataManager, which this
 * class reads and writes throughout.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using System.Text;
using UnityEngine;

public class BattleManager : Singleton<BattleManager>
{
    const int COUNT_DOWN_TIME = 0;

    /// <summary>
    /// The local hero object returned by EnemyManager.createPlayer. It stays null until the own
    /// hero is alive in a snapshot, and handleSocketData treats null as "waiting to respawn".
    /// </summary>
    private GameObject _player;
    /// <summary>
    /// Seconds left on the quit-button countdown, decremented by updateTime. It is only ever set to
    /// 0 in this class: on spawn, on revive and when the countdown is removed.
    /// </summary>
    private float m_nTotalTime = 0;
    /// <summary>
    /// Makes startCountDown register the repeating updateTime call only once, until removeCountDwon
    /// clears it.
    /// </summary>
    private bool m_bCountDown = false;

    /// <summary>
    /// True only after a battle-result reply with code 0. Every failure path sets it back to false.
    /// </summary>
    private bool m_bGetReward = false;
    /// <summary>
    /// The coin gain from the last successful result, computed as server coins minus local coins
    /// and clamped at 0.
    /// </summary>
    private int m_nRewardCoin = 0;
    /// <summary>
    /// Set when the server reports that the day's reward total reached the daily limit. Nothing in
    /// this class clears it.
    /// </summary>
    private bool m_bOverLimit = false;
    private int m_nRewardMax = 0;
    private int m_nTodayTotalReward = 0;
    /// <summary>
    /// The room id sent with the battle result. resetReward sets it to -1 and initData sets it from
    /// the pairing data.
    /// </summary>
    private int m_nRoomId = 0;
    private int m_nRliveCount = 0;

    private Vector3 tempVector = new Vector3(0, 0, 0);
    
    //result upload mark
    private bool m_bUploadBattleResult = false;

    /// <summary>
    /// Set just before the third settlement request is sent. SettlementHandle accepts a matching
    /// score only once this is true.
    /// </summary>
    private bool _isQualifyingSettlementPollingOver = false;
    /// <summary>
    /// Once true, later settlement replies are ignored. StartQualifyingSettlementPolling clears it.
    /// </summary>
    private bool _isQualifyingSettlementSuccess = false;
    // *** reward data ***
    public int changeScore;
    public int scoreLimit;
    public int finalScore;
    public int activityId;
    /// <summary>
    /// When the match was offline, a watched video multiplies the uploaded coins by the video
    /// multiple on top of the activity multiple.
    /// </summary>
    public bool watchTheVideo;
    public int maxCoinNum;

    /// <summary>
    /// m_callback is stored by BattleEnd and m_EDCRealEndCallback by RealBattleEnd. invokeCallback
    /// runs the second one first and clears each after it runs.
    /// </summary>
    private BattleResultCallback m_callback;
    private BattleResultCallback m_EDCRealEndCallback;

    public delegate void BattleResultCallback();

    public bool GetReward
    {
        get
        {
            return m_bGetReward;
        }
        set
        {
            m_bGetReward = value;
        }
    }

    public int RewardCoin
    {
        get
        {
            return m_nRewardCoin;
        }
    }

    public int RoomId
    {
        get
        {
            return m_nRoomId;
        }
        set
        {
            m_nRoomId = value;
        }
    }

    public RewardType ServerRewardType
    {
        get;
        private set;
    }

    public int ServerRewardNum
    {
        get;
        private set;
    }

    public string ServerRewardSession
    {
        get;
        set;
    }

    /// <summary>
    /// Stores the server-side reward type and amount together so the two values stay paired.
    /// </summary>
    public void SetServerReward(RewardType type, int num)
    {
        ServerRewardType = type;
        ServerRewardNum = num;
    }

    public bool OverLimit
    {
        get
        {
            return m_bOverLimit;
        }
        set
        {
            m_bOverLimit = value;
        }
    }

    public GameObject getMainPlay()
    {
        return _player;
    }


    public int RewardMax
    {
        get
        {
            return m_nRewardMax;
        }
        set
        {
            m_nRewardMax = value;
        }
    }

    public int TodayTotalReward
    {
        get
        {
            return m_nTodayTotalReward;
        }
        set
        {
            m_nTodayTotalReward = value;
        }
    }




    /// <summary>
    /// Spawns the match from the hero list already stored in TempNetData. It creates the own hero
    /// if alive, then the other heroes, food and room id, then restarts the game values. A second
    /// call while already in game only clears the hazard caches and time, then returns.
    /// </summary>
    public void onCreateHeros()
    {
        // The spike and saw caches hold scene objects by index. Clearing them makes the next
        // snapshot look the objects up again with GameObject.Find in the new room.
        circularSawList.Clear();
        spikeList.Clear();
        m_nTotalTime = 0;
        if (Debugger.ifLog) Debugger.Log("onCreateHeros");
        // This is the re-entry guard. The game state is set to in-game just below, so a repeat
        // call stops here and the UI and game values are not reset twice.
        if (Singleton<TempNetData>.Instance.gameState == GameState.E_Game_In_Game)
        {
            if (Debugger.ifLog) Debugger.Log("isalready in");
            return;
        }
        UIManager.showLoading(false);
        // canSendSocketData requires this state, so position uploads in onUpdate can only begin
        // after this line.
        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_In_Game;
        Singleton<TempNetData>.Instance.closeType = CloseType.E_Type_None;

        // Qualifying matches also track their own client status, which
        // StartQualifyingSettlementPolling later moves to SETTLEMENT.
        if (GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
        {
            Singleton<QualifyingDataManager>.Instance.CurClientStatus = Qualifying.QualifyingClientStatus.GAMING;
        }

        Singleton<BattleStartNet>.Instance.isCanSendMsg = true;

        UIManager.PopAll();
        Singleton<GameValues>.Instance.reset();


        JsonData jsonObject = Singleton<TempNetData>.Instance.pairJsonData;
        if (Singleton<TempNetData>.Instance.herosList != null)
        {
            if (Debugger.ifLog) Debugger.Log("gggggggggggggggggggggg :  " + Singleton<TempNetData>.Instance.userId + "  userDataUid:  " + Singleton<UserDataManager>.Instance.UserId);

            HerosList herosList1 = Singleton<TempNetData>.Instance.herosList;
            // The room-entry timestamp is taken before any hero is created.
            Singleton<TempNetData>.Instance.enterRoomTime = NetUtil.GetTimeStamp();
            // Scans all heroes for the own user id. Its entity id is recorded even when the hero
            // is dead, so later snapshots can still find the own entry by entity id.
            foreach (KeyValuePair<long, SocketHeroData> kv in herosList1.heros)
            {
                if (Debugger.ifLog) Debugger.Log("kv.value userid:   " + kv.Value.userId + " hp "+ kv.Value.hp);
                if (Singleton<TempNetData>.Instance.userId == kv.Value.userId)
                {
                    Singleton<TempNetData>.Instance.entityId = kv.Value.entityId;
                    entityIdRecord = kv.Value.entityId;
                    // Only a hero with positive hp gets a player object. The loop breaks after
                    // that, so each call creates at most one local hero.
                    if (kv.Value.hp > 0)
                    {
                        if (Debugger.ifLog) Debugger.Log("TempNetData.Instance.userId    " + Singleton<TempNetData>.Instance.userId);//
                        QualifyingNetManager.Instance.DebugLog("onCreateHeros skinId = ", kv.Value.skinId.ToString());
                        _player = Singleton<EnemyManager>.Instance.createPlayer(kv.Value);
                        // The minimap is shown only in online room-new and battle-royale matches
                        // and follows the player's transform. All other modes hide it.
                        if (Singleton<GameValues>.Instance.OnNet && (GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew || GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale))
                        {
                            Singleton<MiniMapManager>.Instance.ShowMap();
                            Singleton<MiniMapManager>.Instance.UpdateMePositon(_player.transform);
                        }
                        else
                            Singleton<MiniMapManager>.Instance.HideMap();
                        if (Singleton<GameValues>.Instance.OnNet && GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                        {
                            // Battle royale adds the escape manager prefab under the UI root
                            // before the fog starts, since the fog logic lives under
                            // GameLogic.Escape.
                            NGUITools.AddChild(Singleton<GameValues>.Instance.UIRoot, Resources.Load("prefab/Escape/EscapeManager") as GameObject);
                            GameLogic.Escape.StartFog();
                        }
                        break;
                    }
                    else
                    {
                        // A dead own hero in 5v5 or qualifying starts the death timer instead of
                        // spawning. handleSocketData respawns once that timer's isDeadTimeEnd flag
                        // is set.
                        if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited || GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
                        {
                            GameLogic.UITimeController.start5V5DeadTime();
                        }
                    }
                }
            }
            // Runs after the loop whether or not the own hero was spawned, so other heroes and
            // food appear even while the player waits to revive.
            Singleton<EnemyManager>.Instance.createHttpEnemys(herosList1.heros);
            Singleton<FoodsManager>.Instance.createObjects(herosList1.objs);
            Singleton<BattleNet>.Instance.setRoomId(herosList1.room.roomId);
            Singleton<GameValues>.Instance.playAgain();
            // Shows the skill slot machine right away if EnemyManager reports it should be shown.
            // onUpdateHerosNew later repeats this check on a countdown.
            if (Singleton<EnemyManager>.Instance.getIsShowSlotMachine())
            {
                Singleton<SkillManager>.Instance.showSkill();
            }
        }
    }

    /// <summary>
    /// The revive path, called from handleSocketData with a fresh snapshot. It acts only when the
    /// own user's hero is present with positive hp, and it uses playAgainByRevive instead of
    /// playAgain.
    /// </summary>
    public void createPlayerByData(HerosList heroList)
    {
        if (heroList != null)
        {
            bool haveMyCreate = false;
            foreach (KeyValuePair<long, SocketHeroData> kv in heroList.heros)
            {
                SocketHeroData data = kv.Value;
                if (Singleton<TempNetData>.Instance.userId == data.userId && data.hp > 0)
                {
                    Singleton<TempNetData>.Instance.entityId = data.entityId;
                    entityIdRecord = data.entityId;
                    _player = Singleton<EnemyManager>.Instance.createPlayer(data);
                    haveMyCreate = true;
                    break;
                }
            }
            if (haveMyCreate)
            {
                m_nTotalTime = 0;
                UIManager.showLoading(false);
                // Game values are reset only when entering from outside the game. A revive during
                // the match keeps the current values.
                if (Singleton<TempNetData>.Instance.gameState != GameState.E_Game_In_Game)
                {
                    Singleton<GameValues>.Instance.reset();
                }
                Singleton<TempNetData>.Instance.gameState = GameState.E_Game_In_Game;
                Singleton<BattleStartNet>.Instance.isCanSendMsg = true;
                UIManager.PopAll();
                Singleton<GameValues>.Instance.playAgainByRevive();
                if (Singleton<EnemyManager>.Instance.getIsShowSlotMachine())
                {
                    Singleton<SkillManager>.Instance.showSkill();
                }
            }
        }
    }



    /// <summary>
    /// Parses the pairing JSON into TempNetData: hero list, room id and own entity id. It then
    /// builds the map and monsters. It returns true only when the JSON has a "data" key. Otherwise
    /// the stored hero list is set to null, which makes onCreateHeros skip hero creation.
    /// </summary>
    public bool initData()
    {
        // Clears the upload guard so the coming match can upload its result once.
        m_bUploadBattleResult = false;
        bool flag = false;
        JsonData jsonData = Singleton<TempNetData>.Instance.pairJsonData;
        // JsonData is cast to IDictionary because Contains is the key test available here. A
        // missing key would otherwise throw on indexing.
        if (jsonData != null && ((IDictionary)jsonData).Contains("data"))
        {
            JsonData json1 = jsonData["data"];
            HerosList herosList1 = NetClassData.getHerosList(json1);
            Singleton<TempNetData>.Instance.herosList = herosList1;
            Singleton<TempNetData>.Instance.roomId = herosList1.room.roomId;
            if (GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
            {
                Singleton<QualifyingDataManager>.Instance.RoomId = herosList1.room.roomId;
            }
            m_nRoomId = Singleton<TempNetData>.Instance.roomId;
            foreach (KeyValuePair<long, SocketHeroData> kv in herosList1.heros)
            {
                // The entity id is updated only for an alive own hero. If the own hero is dead in
                // the pairing data, entityId keeps its previous value.
                if (Singleton<TempNetData>.Instance.userId == kv.Value.userId && kv.Value.hp > 0)
                {
                    Singleton<TempNetData>.Instance.entityId = kv.Value.entityId;
                    entityIdRecord = kv.Value.entityId;
                    break;
                }
            }
            // Battle-royale smog settings, the random map and monsters are set up from the same
            // "data" node the hero list came from.
            EscapeConfig.toxicSmogInfos = NetClassData.getToxicSmogInfos(json1);
            Singleton<MapRandomer>.Instance.initMap(herosList1.room.roomMap);
            Singleton<MonsterManager>.Instance.MonsterInit();
            if (Singleton<GameValues>.Instance.TeamBattle)
            {
                Singleton<UserDataManager>.Instance.setIsFirstGame();
            }

            flag = true;
        }
        else
        {
            Singleton<TempNetData>.Instance.herosList = null;
        }
        // Zero marks "no server position yet". onUpdate skips its displacement check while this or
        // the player position is zero.
        m_vLastPlayerServerPos = Vector3.zero;
        if (Singleton<GameValues>.Instance.screenshadow1)
        {

            // The screen shadow is hidden only in these four limited modes and left as it is in
            // all others.
            if (GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited
               || GameLogic.ModeManager.getModeType() == EModeType.eOneLimited
               || GameLogic.ModeManager.getModeType() == EModeType.eTeamLimited
               || GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
            {
                Singleton<GameValues>.Instance.screenshadow1.gameObject.SetActive(false);
            }
        }

        return flag;
    }

    private Vector3 m_vLastPlayerServerPos = Vector3.zero;

    private List<SocketHeroData> lastHerosList = new List<SocketHeroData>();
    private List<SocketHeroData> nowHerosList = new List<SocketHeroData>();

    /// <summary>
    /// onUpdateHerosNew counts currentReduce down once per snapshot while no slot machine is
    /// showing. The first slot-machine check happens after 100 snapshots, and after that every 10.
    /// </summary>
    private int reduce = 10;
    private int currentReduce = 100;

    /// <summary>
    /// A reusable buffer filled from NetDataCache on each onEnemysMove call.
    /// updateBattleRankingList reads its count from the most recent fill.
    /// </summary>
    private List<HerosList> netCacheData = new List<HerosList>();

    /// <summary>
    /// Scene objects cached by server index. Objects not yet found are looked up again on every
    /// snapshot.
    /// </summary>
    private Dictionary<int, GameObject> circularSawList = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> spikeList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Holds the state of the last spike processed in the most recent snapshot: 1 while lowering, 2
    /// while raising.
    /// </summary>
    public int spikeState = 1;
    /// <summary>
    /// For the listed network modes, it sends whenever online, in game and connected, even with no
    /// live player object. onUpdate then sends a stored or zero position. Other modes also require
    /// a live player object and a living player. The `_player &amp;&amp;` test uses Unity's
    /// object-to-bool conversion, which is false for null or destroyed objects.
    /// </summary>
    public bool canSendSocketData()
    {
        if (GameLogic.ModeManager == null)
        {
            return false;
        }
        EModeType type = GameLogic.ModeManager.getModeType();
        
        if (type == EModeType.eOneLimited || type == EModeType.eTeamLimited || type == EModeType.eOneUnlimitedNew || type == EModeType.eOneUnlimitedRoomNew || type == EModeType.e5V5Limited || type == EModeType.eBattleRoyale || type == EModeType.eQualifying)
        {
            return Singleton<GameValues>.Instance.OnNet &&
                   Singleton<TempNetData>.Instance.gameState == GameState.E_Game_In_Game &&
                   Singleton<NetManager>.Instance.netState == NetState.E_Connent_Success;
        }
        return Singleton<GameValues>.Instance.OnNet && _player &&
               Singleton<TempNetData>.Instance.gameState == GameState.E_Game_In_Game &&
            !Singleton<EnemyManager>.Instance.getPlayerIsDead() &&
                Singleton<NetManager>.Instance.netState == NetState.E_Connent_Success;
    }

    private Vector2 m_oldPosition;
    /// <summary>
    /// Each frame, sends the own entity's position as (x, z) when sending is allowed. It then
    /// measures how far the local player is from the last server-reported position.
    /// </summary>
    public void onUpdate()
    {
        
        if (canSendSocketData())
        {
            if (_player != null)
            {

                // In the unlimited-new, room-new and battle-royale modes, the last live position
                // is kept. After the player object is gone, uploads continue from that spot
                // instead of from the origin.
                if (GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedNew || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew || GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                {
                    m_oldPosition.x = _player.transform.position.x;
                    m_oldPosition.y = _player.transform.position.z;
                }
                Singleton<BattleNet>.Instance.requestUpMove(Singleton<TempNetData>.Instance.entityId,
                 _player.transform.position.x, _player.transform.position.z);
            }
            else
            {
                // Outside those three modes a missing player sends (0, 0).
                float positionX = 0;
                float positionZ = 0;
                if (GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedNew || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew || GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
                {
                    positionX = m_oldPosition.x;
                    positionZ = m_oldPosition.y;
                }
                Singleton<BattleNet>.Instance.requestUpMove(Singleton<TempNetData>.Instance.entityId, positionX, positionZ);
            }

        }

        // The distance between the client and server positions goes to NetManager, along with
        // whether it exceeds NetManager's maximum. For example, a distance of 3 with a maximum of
        // 2 sets the over-large flag.
        if (Singleton<GameValues>.Instance.player != null)
        {
            if (Singleton<GameValues>.Instance.player.transform.position != Vector3.zero &&
                   m_vLastPlayerServerPos != Vector3.zero)
            {
                float nDistance = Vector3.Distance(Singleton<GameValues>.Instance.player.transform.position, m_vLastPlayerServerPos);
                Singleton<NetManager>.Instance.setDisplacement(nDistance);
                bool over = nDistance > Singleton<NetManager>.Instance.getMaxDisplacement();
                Singleton<NetManager>.Instance.setDisplacementOverLarge(over);
            }
        }
    }

    /// <summary>
    /// Drains every queued snapshot from NetDataCache and applies them in arrival order. It then
    /// decides the quit countdown from the rank list.
    /// </summary>
    public void onEnemysMove()
    {
        netCacheData.Clear();
        Singleton<NetDataCache>.Instance.GetNetData(netCacheData);
        for (int i = 0; i < netCacheData.Count; i++)
        {

            handleSocketData(netCacheData[i]);
            if (Singleton<GameValues>.Instance.OnNet && GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale)
            {
                // Battle royale also applies each snapshot's smog circles and kill broadcasts, per
                // snapshot, so none are skipped between frames.
                foreach (ToxicSmog item in netCacheData[i].toxicSmogs)
                {
                    GameLogic.Escape.circleController.refreshSmogByData(item);
                }
                GameLogic.Escape.killBoradController.addKillData(netCacheData[i].killBroadCasts);
            }
        }
        // In online unlimited modes other than battle royale, a rank list of exactly one entry
        // starts the countdown unless the quit button is already shown. Any other count cancels
        // it.
        if (Singleton<GameValues>.Instance.OnNet && !GameLogic.ModeManager.getModeLimited() && GameLogic.ModeManager.getModeType() != EModeType.eBattleRoyale)
        {
            List<ScoreData> rankList = Singleton<NetDataCache>.Instance.getRankList();
            if (rankList.Count == 1)
            {
                if (!Singleton<GameValues>.Instance.quitGameBtn.gameObject.activeSelf)
                {
                    startCountDown();
                }

            }
            else
            {
                removeCountDwon();
            }
        }
    }

    //规避限时模式网络延时问题
    public void checkLimitedNetOver()
    {
        if (Singleton<GameValues>.Instance.OnNet)
        {
            if (GameLogic.ModeManager.getModeLimited() || GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited || GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
            {
                if (Singleton<TempNetData>.Instance.isInGame)
                {
                    if (UIManager.GetStackTopUIType() == UIType.UI_Battle)
                    {
                        if (Singleton<NetDataCache>.Instance.getTimeTriaEnd() == 1)
                        {
                            if (GameLogic.UITimeController != null)
                            {
                            switch (GameLogic.ModeManager.getModeType())
                            {
                                case EModeType.eOneUnlimited:
                                    break;
                                case EModeType.eTeamUnlimited:
                                GameLogic.UITimeController.CancelInvoke("endTimeButServerNoFlagdeal");
                                    GameConfigs.RoomNetTimeOver(GameConfigs.GameOverType.GameOver);
                                    break;
                                case EModeType.eOneLimited:
                                    GameConfigs.showSingleLimitedResultView(GameConfigs.GameOverType.GameOver);
                                    break;
                                case EModeType.eTeamLimited:
                                    break;
                                case EModeType.e5V5Limited:
                                    // 5v5 ends after a 0.5 second delay through Invoke, so it runs
                                    // on a later frame than this check.
                                    Invoke("Team5V5Over", 0.5f);
                                    break;
                                case EModeType.eOneUnlimitedNew:
                                    break;
                                case EModeType.eOneUnlimitedRoomNew:
                                    break;
                                case EModeType.eBattleRoyale:
                                    break;
                                case EModeType.eQualifying:
                                    QualifyingNetManager.Instance.DebugLog("checkLimitedNetOver", "QualifyingSettlement");
                                    StartQualifyingSettlementPolling();
                                    break;
                                default:
                                    break;
                            }
                            // Marking the flag 2 here, inside the UITimeController check, makes
                            // the switch above run at most once per end flag.
                            Singleton<NetDataCache>.Instance.setTimeTriaEnd(2);
                        }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The SETTLEMENT status check makes a second end signal a no-op. Stopping any running
    /// coroutine by name before starting it ensures only one polling loop runs.
    /// </summary>
    private void StartQualifyingSettlementPolling()
    {
        if (Singleton<QualifyingDataManager>.Instance.CurClientStatus == Qualifying.QualifyingClientStatus.SETTLEMENT)
        {
            return;
        }
        QualifyingNetManager.Instance.DebugLog("StartQualifyingSettlementPolling", "QualifyingClientStatus.SETTLEMENT");
        Singleton<QualifyingDataManager>.Instance.CurClientStatus = Qualifying.QualifyingClientStatus.SETTLEMENT;
        _isQualifyingSettlementSuccess = false;
        StopCoroutine("QualifyingSettlementPolling");
        StartCoroutine("QualifyingSettlementPolling");
    }

    /// <summary>
    /// 游戏结束3次轮询结算接口
    /// </summary>
    private IEnumerator QualifyingSettlementPolling()
    {
        _isQualifyingSettlementPollingOver = false;
        QualifyingNetManager.Instance.SettlementHandle += SettlementHandle;

        int PollingTime = 0;
        while (PollingTime < 3)
        {
            yield return new WaitForSeconds(1);
            QualifyingNetManager.Instance.DebugLog("QualifyingPollingTime", PollingTime.ToString());
            if (PollingTime == 2)
            {
                _isQualifyingSettlementPollingOver = true;
            }
            QualifyingNetManager.Instance.C2S_Settlement();
            PollingTime += 1;
        }
        yield return null;
    }

    /// <summary>
    /// Decides when a settlement reply is shown. If this side did not out-kill the other and the
    /// local score is 1, the reply is shown at once. If the server score equals the local score,
    /// the method waits until the over flag is set. Any other score is shown at once. For example,
    /// local 10 and server 10 on the first reply returns and waits; local 10 and server 13 shows a
    /// change of +3.
    /// </summary>
    private void SettlementHandle(QualifyingNetConfig.QualifyingSettlementBase netData)
    {
        QualifyingNetConfig.QualifyingSettlement settlementData = netData.data;
        if (_isQualifyingSettlementSuccess)    //前两次已经效验成功，不做处理
        {
            return;
        }

        if (Singleton<QualifyingDataManager>.Instance.CurClientStatus != Qualifying.QualifyingClientStatus.SETTLEMENT)
        {
            return;
        }

        //成功处理
        bool isSucc = true;
        //己方击杀数是否多于对方
        bool isTheLargestKill = Singleton<TempNetData>.Instance.myAllKills > Singleton<TempNetData>.Instance.enemyAllKills;

        if (!isTheLargestKill && Singleton<UserDataManager>.Instance.QualifyingScore == 1)
        {
            isSucc = false;
        }
        else if (Singleton<UserDataManager>.Instance.QualifyingScore == settlementData.score)//保底结算（积分效验是否一致）
        {
            if (_isQualifyingSettlementPollingOver)
            {
                isSucc = true;
            }
            else
            {
                return;
            }
        }
        else
        {
            isSucc = false;
        }

        QualifyingNetManager.Instance.DebugLog("isQualifyingSettlementPollingOver = ", _isQualifyingSettlementPollingOver.ToString());
        // Stopping the loop and unsubscribing before building the UI means later replies cannot
        // re-enter. _isQualifyingSettlementSuccess also blocks any already queued reply.
        StopCoroutine("QualifyingSettlementPolling");
        QualifyingNetManager.Instance.SettlementHandle -= SettlementHandle;
        _isQualifyingSettlementSuccess = true;

        // If the settlement UI cannot be created, the method returns here before any score, coin
        // or teardown update.
        UIClass uiclass = UIManager.CreateUI(UIType.UI_QualifyingSettlement);
        if (uiclass == null)
            return;
        QualifyingNetManager.Instance.DebugLog("QualifyingSettlement score1", settlementData.score.ToString());
        QualifyingNetManager.Instance.DebugLog("QualifyingSettlement score2", Singleton<UserDataManager>.Instance.QualifyingScore.ToString());
        QualifyingOverPanelComponent ui = uiclass.obj.GetComponent<QualifyingOverPanelComponent>();
        ui.RefreshMoreGame();
        ui.RefreshSegment(settlementData.score);
        // The score and coin changes are computed from the stored values before those values are
        // overwritten below. Moving the assignments above this line would make both changes zero.
        ui.RefreshPanel(false, isTheLargestKill, Singleton<TempNetData>.Instance.myAllKills, Singleton<TempNetData>.Instance.myKill, settlementData.score - Singleton<UserDataManager>.Instance.QualifyingScore, settlementData.coin - Singleton<UserDataManager>.Instance.CoinNum);
        ui.RefreshGlodLimit();
        ui.RefreshPlayerIcon(Singleton<TempNetData>.Instance.myScoreData);
        // The server score becomes the local score only after the panel has shown the difference.
        Singleton<UserDataManager>.Instance.QualifyingScore = settlementData.score;
        GameLogic.UITimeController.EndTime();
        // Teardown order: stop the timer, clear game values, run the ad check, pause and reset,
        // then drop the cached snapshots so nothing from this match is replayed.
        Singleton<GameValues>.Instance.clear(true);
        Singleton<AdsManager>.Instance.endGameAndCheckInsert();
        Singleton<GameValues>.Instance.resetAndPause(true, true);
        Singleton<NetDataCache>.Instance.clearNetData();
        InfocUtils.ReportQualifyingScore(Singleton<QualifyingDataManager>.Instance.RoomId);
        InfocUtils.reportBattleReward(Singleton<TempNetData>.Instance.playerLevel, 2, 1, settlementData.coin, 1, 0, 0); //离线战斗刷新上报
        // The room id is reset only after it has been reported.
        Singleton<QualifyingDataManager>.Instance.RoomId = 0;
        Singleton<UserDataManager>.Instance.CoinNum = settlementData.coin;
    }

    /// <summary>
    /// Refreshes the ranking only when the last onEnemysMove drain produced at least one snapshot.
    /// </summary>
    public void updateBattleRankingList()
    {
        if (netCacheData.Count <= 0)
        {
            return;
        }
        Singleton<RankManager>.Instance.onUpdate();
    }

    /// <summary>
    /// Cancels any other pending Invoke of itself so the 5v5 time-over runs once per scheduling.
    /// </summary>
    private void Team5V5Over()
    {
        CancelInvoke("Team5V5Over");
        if (Debugger.ifLog) Debugger.Log("battleManager  Team5V5Over");
        GameConfigs.Team5V5TimeOver();
    }


    /// <summary>
    /// The first updateTime tick fires one second after this call, then repeats every second until
    /// removeCountDwon.
    /// </summary>
    private void startCountDown()
    {
        if (!m_bCountDown)
        {
            if (Debugger.ifLog) Debugger.Log("startCountDown");
            InvokeRepeating("updateTime", 1.0f, 1.0f);
            m_bCountDown = true;
        }
    }

    /// <summary>
    /// Clearing the flag lets a later startCountDown register the repeat again. Resetting the time
    /// restarts the count from 0.
    /// </summary>
    public void removeCountDwon()
    {
        if (m_bCountDown)
        {
            if (Debugger.ifLog) Debugger.Log("removeCountDwon");
            CancelInvoke("updateTime");
            m_bCountDown = false;
            m_nTotalTime = 0;
        }
    }

    /// <summary>
    /// Since m_nTotalTime is only ever set to 0 in this class, the first tick drops it to -1,
    /// cancels the repeat and shows the quit button if it is hidden.
    /// </summary>
    private void updateTime()
    {
        m_nTotalTime--;
        if (m_nTotalTime <= 0)
        {
            removeCountDwon();

            if (Singleton<GameValues>.Instance.quitGameBtn != null)
            {
                if (!Singleton<GameValues>.Instance.quitGameBtn.gameObject.activeSelf)
                {
                    Singleton<GameValues>.Instance.quitGameBtn.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Applies one snapshot while TempNetData says the game is running. Code 0 updates hazards,
    /// heroes and optionally food. Code 11 plays the own death. Any other code is logged, sent as
    /// an error event and removes the player. After that, modes that allow respawn check whether
    /// the own hero can be recreated.
    /// </summary>
    private void handleSocketData(HerosList herosList)
    {
        if (!Singleton<TempNetData>.Instance.isInGame)
        {
            return;
        }
        // A one-shot report of the first socket snapshot after the flag is raised. The flag is
        // cleared right after, so only one event is sent.
        if (Singleton<TempNetData>.Instance.isSendCheckProcess)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.ChHECKPROCESS, "收到socket数据");
            if (Debugger.ifLog) Debugger.Log("ChHECKPROCESS----------  收到socket数据");
            Singleton<TempNetData>.Instance.isSendCheckProcess = false;
        }
        int code = herosList.codeData.code;
        if (code == 0)
        {
            // Calls go through the singleton instance, which is this same manager, so the private
            // updaters below receive the snapshot's lists in this order.
            Singleton<BattleManager>.Instance.onUpdateSpikes(herosList.spikes);
            Singleton<BattleManager>.Instance.onUpdateCircularSaw(herosList.circularSaws);
            Singleton<BattleManager>.Instance.onUpdateToxicSmog(herosList.toxicSmogs);
            Singleton<BattleManager>.Instance.onUpdateKillBroadCast(herosList.killBroadCasts);
            Singleton<BattleManager>.Instance.onUpdateHerosNew(herosList.heros);
            if (Singleton<GameValues>.Instance.isUpdateNetFood)
            {
                Singleton<FoodsManager>.Instance.onUpdateObjs(herosList.objs);
            }
        }
        else if (code == 11)
        {
            Singleton<EnemyManager>.Instance.playPlayerDead();
        }
        else
        {
            StringBuilder errorBuilder = new StringBuilder();
            errorBuilder.Append("Error_Socket_");
            errorBuilder.Append(code.ToString());
            errorBuilder.Append("     content == ");
            errorBuilder.Append(herosList.codeData.content);
            UmengUtils.m_builder.SendMessageByID(GAEventType.ERROENET, errorBuilder.ToString());
            string resulterror = errorBuilder.ToString();
            if (Debugger.ifLog) Debugger.Log(resulterror);
            Singleton<TestManager>.Instance.showLog(resulterror);
            Singleton<NetManager>.Instance.outPlayer();
        }

        if (GameLogic.ModeManager.getModeType() == EModeType.eOneLimited
            || GameLogic.ModeManager.getModeType() == EModeType.eTeamLimited || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedNew || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew || GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited || GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale || GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
        {
            // Respawns only when there is no player object, the death timer has ended and the
            // snapshot has heroes. createPlayerByData succeeds only if the own hero is alive in
            // it, and isDeadTimeEnd is cleared only on success.
            if (Singleton<BattleManager>.Instance._player == null && GameLogic.UITimeController.isDeadTimeEnd)
            {
                if (herosList.heros.Count > 0)
                {
                    Singleton<BattleManager>.Instance.createPlayerByData(herosList);

                    if (Singleton<BattleManager>.Instance._player != null)
                    {
                        GameLogic.UITimeController.isDeadTimeEnd = false;
                    }
                    else
                    {
                        if (GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedNew || GameLogic.ModeManager.getModeType() == EModeType.eOneUnlimitedRoomNew)
                        {
                            Debugger.Log("等待复活");
                            //这里增加5秒复活等待判断
                            long timeNow = DateTime.Now.Ticks;
                            long timeNowSec = timeNow / TimeSpan.TicksPerSecond;
                            if (timeNowSec - Singleton<TempNetData>.Instance.OnlineReliveSecTime >= 5)
                            {
                                Debugger.Log("tester : 复活超过5秒，复活失败");
                                if (Debugger.ifLog) Debugger.Log("tester : 复活超过5秒，复活失败");
                                Singleton<NetManager>.Instance.outPlayer();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves each spike in steps of 0.2 per snapshot. State 1 lowers local z toward 0, and any
    /// other state raises it toward 0.85. For example, from 0.85 the z values are 0.65, 0.45, 0.25,
    /// 0.05 and then 0 after clamping, so five snapshots.
    /// </summary>
    private void onUpdateSpikes(List<Spike> spikes)
    {
        for (int i = 0; i < spikes.Count; ++i)
        {
            GameObject go = null;
            if (spikeList.ContainsKey(spikes[i].idx))
            {
                go = spikeList[spikes[i].idx];
            }
            if (go == null)
            {
                // Spikes are found by the path "spikes<idx>/map", and only found objects are
                // cached. A missing one is searched for again on the next snapshot.
                go = GameObject.Find("spikes" + spikes[i].idx + "/map");
                if (go != null) { spikeList.Add(spikes[i].idx, go); }
            }

            if (go != null)
            {
                if (spikes[i].state == 1)
                {
                    spikeState = 1;
                    Vector3 temp = go.transform.localPosition;
                    if (temp.z > 0)
                    {
                        temp.z -= 0.2f;
                    }
                    if (temp.z < 0)
                    {
                        temp.z = 0;
                    }
                    go.transform.localPosition = temp;
                }
                else
                {
                    spikeState = 2;
                    Vector3 temp = go.transform.localPosition;
                    if (temp.z < 0.85f)
                    {
                        temp.z += 0.2f;
                    }
                    if (temp.z > 0.85f)
                    {
                        temp.z = 0.85f;
                    }
                    go.transform.localPosition = temp;
                }
            }
        }
    }

    private void onUpdateToxicSmog(List<ToxicSmog> toxicSmogs)
    {
        foreach (ToxicSmog toxicSmog in toxicSmogs)
        {
        }
    }

    private void onUpdateKillBroadCast(List<KillBroadCast> toxicSmogs)
    {
        foreach (KillBroadCast toxicSmog in toxicSmogs)
        {
        }
    }

    /// <summary>
    /// Places each saw at the server's x and y, mapped onto world x and z so the height stays
    /// unchanged. Each saw then faces along its movement vector from Utils.getAngle. Saws with an
    /// index below 2 get an extra 180 degrees so they face the opposite way from the rest.
    /// </summary>
    private void onUpdateCircularSaw(List<CircularSaw> circularSaws)
    {
        for (int i = 0; i < circularSaws.Count; ++i)
        {
            GameObject go = null;
            if (circularSawList.ContainsKey(circularSaws[i].idx))
            {
                go = circularSawList[circularSaws[i].idx];
            }
            if (go == null)
            {
                go = GameObject.Find("circularSaw" + circularSaws[i].idx);
                if (go != null) { circularSawList.Add(circularSaws[i].idx, go); }
            }
            if (go != null)
            {
                Vector3 temp = go.transform.position;
                temp.x = circularSaws[i].x;
                temp.z = circularSaws[i].y;
                go.transform.position = temp;
                if (circularSaws[i].idx < 2)
                {
                    float nAngle = Utils.getAngle(circularSaws[i].mx, circularSaws[i].my);
                    go.transform.rotation = Quaternion.Euler(0, -nAngle + 180, 0);
                }
                else
                {
                    float nAngle = Utils.getAngle(circularSaws[i].mx, circularSaws[i].my);
                    go.transform.rotation = Quaternion.Euler(0, -nAngle, 0);
                }

            }
        }
    }

    /// <summary>
    /// Finds the own hero by entity id. It records the server position with a fixed height of 1 and
    /// forwards the hero data. Kill counters use -1 to mean "no baseline yet": the first snapshot
    /// only stores the baseline, and each later increase adds the difference to the arena stats and
    /// moves the baseline.
    /// </summary>
    private void onUpdateHerosNew(Dictionary<long, SocketHeroData> nowHerosList)
    {
        if (nowHerosList.ContainsKey(Singleton<TempNetData>.Instance.entityId))
        {
            SocketHeroData currentHero = nowHerosList[Singleton<TempNetData>.Instance.entityId];
            m_vLastPlayerServerPos = new Vector3(currentHero.point.x, 1f, currentHero.point.y);
            Singleton<EnemyManager>.Instance.onPlayerUpdate(currentHero);
            if (Singleton<TempNetData>.Instance.topFightStartNum == -1)
            {
                if (Debugger.ifLog) Debugger.Log("&&&&test%%%%   online kill top init ~~~ ");
                Singleton<TempNetData>.Instance.topFightStartNum = currentHero.topFightNum;
                Singleton<TempNetData>.Instance.topFightNum = currentHero.topFightNum;
            }
            else if (currentHero.topFightNum > Singleton<TempNetData>.Instance.topFightStartNum)
            {
                // Example: a baseline of 3 and a snapshot value of 5 add 2 to both killonlineover
                // and killonline, save, and set the baseline to 5. A decrease is ignored.
                int realAddNum = currentHero.topFightNum - Singleton<TempNetData>.Instance.topFightStartNum;
                if (Debugger.ifLog) Debugger.Log("&&&&test%%%%   online kill top add kill add ~~~ " + currentHero.topFightNum + " - " + Singleton<TempNetData>.Instance.topFightStartNum + " = " + realAddNum);

                // The arena entry is chosen by the current arena type cast to an index, so the
                // type's value must be a valid index into arenaList.
                Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].killonlineover += realAddNum;
                Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].killonline += realAddNum;

                Singleton<UserDataManager>.Instance.SaveArenaData();
                Singleton<TempNetData>.Instance.topFightStartNum = currentHero.topFightNum;

            }
            if (Singleton<TempNetData>.Instance.fightStartNum == -1)
            {
                if (Debugger.ifLog) Debugger.Log("&&&&test%%%%   online kill init ~~~ " + currentHero.fightNum);
                Singleton<TempNetData>.Instance.fightStartNum = currentHero.fightNum;
                Singleton<TempNetData>.Instance.fightNum = currentHero.fightNum;
            }
            else if (currentHero.fightNum > Singleton<TempNetData>.Instance.fightStartNum)
            {
                if (Debugger.ifLog) Debugger.Log("&&&&test%%%%   online kill add ~~~ " + currentHero.fightNum + " - " + Singleton<TempNetData>.Instance.fightStartNum + " = " + (currentHero.fightNum - Singleton<TempNetData>.Instance.fightStartNum));

                // fightNum increases add only to killonline, while topFightNum increases above add
                // to both counters.
                Singleton<UserDataManager>.Instance.arenaData.arenaList[(int)Singleton<AgeManager>.Instance.arenaType].killonline += currentHero.fightNum - Singleton<TempNetData>.Instance.fightStartNum;
                Singleton<UserDataManager>.Instance.SaveArenaData();
                Singleton<TempNetData>.Instance.fightStartNum = currentHero.fightNum;

            }
        }
        else
        {
            // If the own entity is missing from a snapshot, the death play is triggered, once for
            // each snapshot that lacks it.
            Singleton<EnemyManager>.Instance.playPlayerDead();
        }

        // The slot-machine countdown pauses while a machine is showing. When it reaches 0 it is
        // reloaded with reduce (10) before the check.
        if (!Singleton<EnemyManager>.Instance.isShowingMachine)
        {
            currentReduce--;
            if (currentReduce == 0)
            {
                currentReduce = reduce;
                if (Singleton<EnemyManager>.Instance.getIsShowSlotMachine())
                {
                    Singleton<SkillManager>.Instance.showSkill();
                }
            }
        }
        Singleton<EnemyManager>.Instance.onEnemyUpdate(nowHerosList);
    }

    /// <summary>
    /// Clears the reward state, both callbacks and the upload guard. The room id is set to -1 until
    /// initData assigns a new one.
    /// </summary>
    public void resetReward()
    {
        m_bGetReward = false;
        m_nRewardCoin = 0;
        m_callback = null;
        m_EDCRealEndCallback = null;
        m_nRoomId = -1;
        m_bUploadBattleResult = false;
    }

    /// <summary>
    /// Builds and sends one battle-result upload. Online it sends the given reward. Offline it
    /// sends 20 at guide step four, otherwise the level formula, multiplied by the activity
    /// multiple and also by the video multiple when a video was watched. For example, offline level
    /// 5 gives 12; an activity multiple of 2 and a video multiple of 2 make 48.
    /// </summary>
    private void uploadBattleResult(int finalCoinReward)
    {
        BattleResultUploadData data = new BattleResultUploadData();
        data.userId = Singleton<UserDataManager>.Instance.UserId;
        data.roomId = m_nRoomId;
        if (Singleton<GameValues>.Instance.OnNet)
        {
            data.online = 2;
            data.coinNum = finalCoinReward;
        }
        else
        {
            if (Singleton<GuideManager>.Instance.guideStep == eGuideStep.StepFourth)
            {
                data.coinNum = 20;
            }
            else
            {
                data.coinNum = getPublicLevelReward(Singleton<LevelManager>.Instance.getLevel(), EModeType.eOneUnlimited);
            }
            data.online = 2;
        }
        // The guard is checked after the coins are computed but before anything is sent or
        // cleared, so a second call leaves the pending log string untouched.
        if (m_bUploadBattleResult)
        {
            if (Debugger.ifLog) Debugger.Log("$$$$$$$$$$$$$$$$$$$$$$m_bUploadBattleResult == true");
            return;
        }
        // The accumulated log string travels with this upload and is then emptied, so the next
        // upload carries only new entries.
        data.log = Singleton<TempNetData>.Instance.loginLogStr;
        Singleton<TempNetData>.Instance.loginLogStr = string.Empty;
        // The loading indicator shown here is hidden in responseBattleResult whether the request
        // succeeds or fails.
        UIManager.showLoading(true);
        m_bUploadBattleResult = true;
        if (!Singleton<GameValues>.Instance.OnNet)
            data.coinNum = data.coinNum * (watchTheVideo ? Singleton<UserDataManager>.Instance.videoGetCoinMultiple *
                Singleton<UserDataManager>.Instance.getCoinMultipleOfActive() : (1 * Singleton<UserDataManager>.Instance.getCoinMultipleOfActive()));

        // Under this debug flag, the mode is sent as pairType, and mode values 3, 9 and 5 also
        // send the active gift-box score.
        if (GzDebug.TEST_NEW_HERO_LOGIC_1220)
        {
            data.pairType = (int)GameLogic.ModeManager.getModeType();
            if (data.pairType == 3)
            {
                data.score = GiftBoxPanelManager.getActiveScore();
            }
            else if (data.pairType == 9)
            {
                data.score = GiftBoxPanelManager.getActiveScore();
            }
            else if (data.pairType == 5)
            {
                data.score = GiftBoxPanelManager.getActiveScore();
            }
        }

        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_BattleResult, data, responseBattleResult);
        if (Debugger.ifLog) Debugger.Log(new StringBuilder("离线战斗结算url + ").Append(url).ToString());
    }

    /// <summary>
    /// Computes the coin reward for the current mode, multiplied by the activity multiple. Battle
    /// royale and modes without a case, including qualifying, give 0. For example, an online
    /// unlimited match at level 12 gives 43, which becomes 86 with a multiple of 2.
    /// </summary>
    public int GetAnyTypeCoinReward()
    {
        EModeType type = GameLogic.ModeManager.getModeType();
        int Reward = 0;
        switch (type)
        {
            case EModeType.eOneUnlimited:
                Reward = getPublicLevelReward(Singleton<LevelManager>.Instance.getLevel(), type);
                break;
            case EModeType.eOneLimited:
                Reward = getLimitReward(type);
                break;

            case EModeType.eTeamLimited:
                Reward = getPublicLevelReward(Singleton<LevelManager>.Instance.getLevel(), type);//团队
                break;
            case EModeType.e5V5Limited:
                Reward = get5v5Reward();
                break;
            case EModeType.eOneUnlimitedNew:
            case EModeType.eOneUnlimitedRoomNew:
                Reward = getPublicLevelReward(Singleton<LevelManager>.Instance.getLevel(), type);
                break;
            case EModeType.eBattleRoyale:
                Reward = 0;
                break;
            default:
                break;
        }
        Reward *= Singleton<UserDataManager>.Instance.getCoinMultipleOfActive();
        return Reward;
    }

    /// <summary>
    /// Starts at 30, or 60 when the own team's kills are at least the other team's, so a tie counts
    /// as a win for either side. It subtracts 5 for each place below first in the own team's
    /// kill-sorted list. It adds 10 when this player is the top killer with more than 0 kills. For
    /// example, a winning team and third place without top kills gives 60 - 10 = 50.
    /// </summary>
    private int get5v5Reward()
    {
        //获取排名奖励10-30
        int rewardNum = 30;

        bool isKillDataWin = false;
        if (Singleton<TempNetData>.Instance.redAllKills >= Singleton<TempNetData>.Instance.blueAllKills && Utils.isRed(Singleton<TempNetData>.Instance.entityId))
        {
            isKillDataWin = true;
        }
        else if (Singleton<TempNetData>.Instance.blueAllKills >= Singleton<TempNetData>.Instance.redAllKills && Utils.isBlue(Singleton<TempNetData>.Instance.entityId))
        {
            isKillDataWin = true;
        }
        if (isKillDataWin)
        {
            rewardNum = 60;
        }

        List<ScoreData> rankList = null;
        if (Utils.isBlue(Singleton<TempNetData>.Instance.entityId))
        {
            rankList = Singleton<NetDataCache>.Instance.getRank5V5BlueList();
        }
        else
        {
            rankList = Singleton<NetDataCache>.Instance.getRank5V5RedList();
        }
        ScoreData TopScore = new ScoreData();
        TopScore.killed = 0;
        // Sorts by kills in descending order. List.Sort is not stable, so players with equal kills
        // can come out in either order. That order decides both the rank and which player counts
        // as top.
        rankList.Sort((ScoreData x, ScoreData y) => y.killed.CompareTo(x.killed));
        int rank = 0;
        for (int i = 0; i < rankList.Count; i++)
        {
            Debugger.Log("5v5  杀人数：    --------》" + rankList[i].killed);
            // After the descending sort, TopScore becomes the first entry with more than 0 kills,
            // since no later entry has strictly more.
            if (TopScore.killed < rankList[i].killed)
            {
                TopScore = rankList[i];
            }
            if (entityIdRecord == rankList[i].eid)
            {
                rank = i + 1;
            }
        }
        rewardNum -= (rank - 1) * 5;

        if (TopScore.killed > 0 && entityIdRecord == TopScore.eid)
        {
            rewardNum += 10;
        }
        return rewardNum;
    }

    private int GetRankBattleReward()
    {
        //获取排名奖励10-30
        int rewardNum = 30;

        bool isKillDataWin = false;
        if (Singleton<TempNetData>.Instance.redAllKills >= Singleton<TempNetData>.Instance.blueAllKills && Utils.isRed(Singleton<TempNetData>.Instance.entityId))
        {
            isKillDataWin = true;
        }
        else if (Singleton<TempNetData>.Instance.blueAllKills >= Singleton<TempNetData>.Instance.redAllKills && Utils.isBlue(Singleton<TempNetData>.Instance.entityId))
        {
            isKillDataWin = true;
        }
        if (isKillDataWin)
        {
            rewardNum = 60;
        }

        List<ScoreData> rankList = null;
        if (Utils.isBlue(Singleton<TempNetData>.Instance.entityId))
        {
            rankList = Singleton<NetDataCache>.Instance.getRank5V5BlueList();
        }
        else
        {
            rankList = Singleton<NetDataCache>.Instance.getRank5V5RedList();
        }
        ScoreData TopScore = new ScoreData();
        TopScore.killed = 0;
        rankList.Sort((ScoreData x, ScoreData y) => y.killed.CompareTo(x.killed));
        int rank = 0;
        for (int i = 0; i < rankList.Count; i++)
        {
            Debugger.Log("5v5  杀人数：    --------》" + rankList[i].killed);
            if (TopScore.killed < rankList[i].killed)
            {
                TopScore = rankList[i];
            }
            if (entityIdRecord == rankList[i].eid)
            {
                rank = i + 1;
            }
        }
        rewardNum -= (rank - 1) * 5;

        if (TopScore.killed > 0 && entityIdRecord == TopScore.eid)
        {
            rewardNum += 10;
        }
        return rewardNum;
    }

    /// <summary>
    /// A level-based coin table. Team-limited uses 3·level - 3 up to level 11 and 2·level + 8 from
    /// level 12. Other modes use 4·level - 4 and 3·level + 7 online, or the team formulas offline.
    /// Negative levels give 0. For example, level 12 online gives 43, and offline or team gives 32.
    /// </summary>
    private int getPublicLevelReward(int level, EModeType type)
    {
        if (type == EModeType.eTeamLimited)
        {
            if (level >= 0 && level <= 11)
            {
                int reward = level * 3 - 3;
                return reward;
            }
            else if (level >= 12)
            {
                int reward = level * 2 + 8;
                return reward;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            if (level >= 0 && level <= 11)
            {
                int reward = Singleton<GameValues>.Instance.OnNet ? level * 4 - 4 : level * 3 - 3;
                return reward;
            }
            else if (level >= 12)
            {
                int reward = Singleton<GameValues>.Instance.OnNet ? level * 3 + 7 : level * 2 + 8;
                return reward;
            }
            else
            {
                return 0;
            }
        }
    }

    private int getBattleRoyaleReward()
    {
        int[] rewardList = { 60, 50, 40, 35, 30, 25, 20, 15, 10, 5, 0, 0 };
        int rank = Singleton<TempNetData>.Instance.EscapeRank;
        rank--;
        rank = rank < 0 ? 0 : rank;
        rank = rank > 11 ? 11 : rank;
        return rewardList[rank];
    }

    /// <summary>
    /// Coins for single limited matches are 80, 60, 40, 30 and 20 for places 1 to 5, taken from the
    /// own entry found by entity id. Other places, other modes, and a null or empty rank list give
    /// the default of 10.
    /// </summary>
    private int getLimitReward(EModeType type)
    {
        int reward = 10;

        List<ScoreData> rankList = Singleton<NetDataCache>.Instance.getRankList();
        if (type == EModeType.eOneLimited && rankList != null && rankList.Count >= 1)
        {
            ScoreData scoreData = new ScoreData();
            for (int i = 0; i < rankList.Count; i++)
            {
                if (entityIdRecord == rankList[i].eid)
                {
                    scoreData = rankList[i];
                    break;
                }
            }
            switch (scoreData.rank)
            {
                case 1:
                    reward = 80;
                    break;
                case 2:
                    reward = 60;
                    break;
                case 3:
                    reward = 40;
                    break;
                case 4:
                    reward = 30;
                    break;
                case 5:
                    reward = 20;
                    break;
            }
        }
        return reward;
    }

    /// <summary>
    /// Handles the battle-result reply. It reports the request timing, unregisters the request and
    /// hides loading. It then sets reward, coin and activity state from the reply code, saves a log
    /// line, and always ends by running the queued callbacks.
    /// </summary>
    private void responseBattleResult(NetData netData)
    {
        Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_BattleResult, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
        Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);

        ProtocolDataManage.putGetProtocol(NetConfig.HttpTaskType.HttpTaskType_BattleResult, netData._key);

        UIManager.showLoading(false);
        if (Debugger.ifLog) Debugger.Log(new StringBuilder("responseBattleResult + ").Append(netData._data));

        // A failed request still reaches invokeCallback, so callers are always called back, here
        // with GetReward false.
        if (netData == null || !netData._isSuccess)
        {
            m_bGetReward = false;
            invokeCallback();
            return;
        }

        BattleResultContent content = JsonMapper.ToObject<BattleResultContent>(netData._data);

        EModeType modeType = GameLogic.ModeManager.getModeType();
        StringBuilder sbLog = new StringBuilder("battle_log").Append(modeType).Append(" code is ").Append(content.code);
        if (content.code == 0)
        {
            Debugger.LogError("content.data.changeScore" + content.data.changeScore + "content.data.scoreLimit" + content.data.scoreLimit + "content.data.finalScore" + content.data.finalScore + "content.data.activityId" + content.data.activityId);
            sbLog.Append(", user coin is ").Append(Singleton<UserDataManager>.Instance.CoinNum);
            m_bGetReward = true;
            // The reward is the server's coin total minus the local total. For example, local 100
            // and server 130 adds 30 coins, and the reward is 30. Local 100 and server 90 gives
            // -40, which is clamped to 0, and the local total then becomes 90.
            m_nRewardCoin = content.data.coin - Singleton<UserDataManager>.Instance.CoinNum;
            if (m_nRewardCoin > 0)
            {
                Singleton<UserDataManager>.Instance.addCoin(m_nRewardCoin);
            }
            sbLog.Append(", reward coin is ").Append(m_nRewardCoin);
            m_nRewardCoin = m_nRewardCoin < 0 ? 0 : m_nRewardCoin;
            sbLog.Append(", new user coin is ").Append(content.data.coin);
            uploadToUmeng(m_nRewardCoin);
            // The server's coin total overwrites the local one regardless of the addCoin above, so
            // the server value is final.
            Singleton<UserDataManager>.Instance.CoinNum = content.data.coin;
            m_nTodayTotalReward = content.data.dayNum;
            m_nRewardMax = content.data.dayLimit;

            changeScore = 0;
            scoreLimit = 0;
            finalScore = 0;
            activityId = 0;

            // Activity values are read inside a try block, so a failure there is logged and the
            // daily-limit check and callbacks below still run.
            try
            {
                activityId = content.data.activityId;

                if (activityId != 0)
                {
                    changeScore = content.data.changeScore;
                    scoreLimit = content.data.scoreLimit;
                    finalScore = content.data.finalScore;

                    // Activity 2 reports through getValueOfChristmasEvent and sets the double-egg
                    // activity total. Activity 1 reports through getValueOfWeekendEvent and sets
                    // the weekend score. Other ids only keep the copied fields.
                    if (activityId == 2)
                    {
                        getValueOfChristmasEvent(Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame, changeScore, scoreLimit);
                        Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = finalScore;
                    }
                    else if (activityId == 1)
                    {
                        getValueOfWeekendEvent(Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame, changeScore, scoreLimit);
                        Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = finalScore;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }

            sbLog.Append(", today total reward is ").Append(m_nTodayTotalReward).Append(", daylimit is ").Append(content.data.dayLimit);
            // A daily total at or above the day limit marks the over-limit state, which BattleEnd
            // then sees through TodayTotalReward and RewardMax.
            if (content.data.dayNum >= content.data.dayLimit)
            {
                m_bOverLimit = true;
            }
        }
        else if (content.code == 203)
        {
            m_bGetReward = false;
            bool isNetReady = DeviceHelper.isNetworkReady();
            sbLog.Append(", net ready is ").Append(isNetReady);
            if (isNetReady)
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                sbLog.Append(", userSyncType is ").Append(userSyncType);
                if (userSyncType == UserSynchroizedType.UNUPLOADED)
                {
                    Singleton<UserDataManager>.Instance.UserId = -1;
                    UIManager.showLoading(true);
                    Singleton<UserDataManager>.Instance.checkAccountSync((int state) =>
                    {
                        UIManager.showLoading(false);
                    });
                }
            }
        }
        else if (content.code == 201)
        {
            m_bGetReward = false;
            bool isNetReady = DeviceHelper.isNetworkReady();
            sbLog.Append(", net ready is ").Append(isNetReady);
            if (isNetReady)
            {
                UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
                sbLog.Append(", userSyncType is ").Append(userSyncType);
                if (userSyncType == UserSynchroizedType.UNUPLOADED)
                {
                    UIManager.showLoading(true);
                    Singleton<UserDataManager>.Instance.checkAccountSync((int state) =>
                    {
                        UIManager.showLoading(false);
                    });
                }
            }
        }
        else
        {
            m_bGetReward = false;
        }
        string log = sbLog.ToString();
        Utils.saveLog(log);

        invokeCallback();
    }

    /// <summary>
    /// Sends the reward amount as an analytics event chosen by mode. Offline matches always send
    /// one. Online matches send one only in the four listed modes, and the empty event id skips
    /// sending for all others.
    /// </summary>
    private void uploadToUmeng(int nReward)
    {
        string gaEventID = string.Empty;
        if (Singleton<GameValues>.Instance.OnNet)
        {
            EModeType modeType = GameLogic.ModeManager.getModeType();
            switch (modeType)
            {
                case EModeType.eOneUnlimited:
                    gaEventID = GAEventType.BATTLE_ONE_UNLIMIT_ONNET_REWARD;
                    break;
                case EModeType.eOneLimited:
                    gaEventID = GAEventType.BATTLE_LIMIT_REWARD;
                    break;
                case EModeType.eTeamLimited:
                    gaEventID = GAEventType.BATTLE_TEAM_REWARD;
                    break;
                case EModeType.e5V5Limited:
                    gaEventID = GAEventType.BATTLE_5V5_REWARD;
                    break;
                default:
                    break;
            }
        }
        else
        {
            gaEventID = GAEventType.BATTLE_OFF_LINE_REWARD;
        }
        if (gaEventID != string.Empty)
        {
            UmengUtils.m_builder.SendMessageByID(gaEventID, nReward.ToString());
        }
    }

    /// <summary>
    /// Reports the activity score change for the given activity game type. The condition tests the
    /// _changeScore and _scoreLimit parameters, but the number reported is the changeScore field.
    /// responseBattleResult passes that same field, so the two match there. With no change and a
    /// zero limit, a fixed message is sent instead of a number. Unknown game types send nothing.
    /// </summary>
    public void getValueOfChristmasEvent(int gameActivityType, int _changeScore, int _scoreLimit)
    {
        if (_changeScore > 0 || _scoreLimit != 0)
        {
            if (gameActivityType == ((int)ActiveEnum.Batter))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_BATTEL_NEW, changeScore.ToString());
            }
            else if (gameActivityType == ((int)ActiveEnum.Limit))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_LIMTED_NEW, changeScore.ToString());
            }
            else if (gameActivityType == ((int)ActiveEnum.eTeam))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_5V5_NEW, changeScore.ToString());
            }
        }

        else
        {
            if (gameActivityType == ((int)ActiveEnum.Batter))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_BATTEL_NEW, "积分已达上限");
            }
            else if (gameActivityType == ((int)ActiveEnum.Limit))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_LIMTED_NEW, "积分已达上限");
            }
            else if (gameActivityType == ((int)ActiveEnum.eTeam))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_CRISTMAS_5V5_NEW, "积分已达上限");

            }
        }


    }

    /// <summary>
    /// Same reporting as getValueOfChristmasEvent, using the weekend event ids. Its condition
    /// likewise uses the parameters while the value reported is the changeScore field.
    /// </summary>
    public void getValueOfWeekendEvent(int gameActivityType, int _changeScore, int _scoreLimit)
    {
        if (_changeScore > 0 || _scoreLimit != 0)
        {
            if (gameActivityType == ((int)ActiveEnum.Batter))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_BATTEL_NEW, changeScore.ToString());
            }
            else if (gameActivityType == ((int)ActiveEnum.Limit))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_LIMTED_NEW, changeScore.ToString());
            }
            else if (gameActivityType == ((int)ActiveEnum.eTeam))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_5V5_NEW, changeScore.ToString());
            }
        }

        else
        {
            if (gameActivityType == ((int)ActiveEnum.Batter))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_BATTEL_NEW, "积分已达上限");
            }
            else if (gameActivityType == ((int)ActiveEnum.Limit))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_LIMTED_NEW, "积分已达上限");
            }
            else if (gameActivityType == ((int)ActiveEnum.eTeam))
            {
                FentaRel.TKEventOfValue(FentaRel.TKE_1220_SCORE_WEKKEND_5V5_NEW, "积分已达上限");

            }
        }
    }

    /// <summary>
    /// Stores the callback that invokeCallback runs first. Without network it reports no reward at
    /// once. If the account has not been uploaded, it appends a marker to the log string and
    /// uploads only from the account-sync callback. Otherwise it uploads immediately.
    /// </summary>
    public void RealBattleEnd(int finalReward, BattleResultCallback callback)
    {

        m_EDCRealEndCallback = callback;
        if (!DeviceHelper.isNetworkReady())
        {
            m_bGetReward = false;
            invokeCallback();
            return;
        }
        UserSynchroizedType userSyncType = Singleton<UserDataManager>.Instance.getUserSynchroizedType();
        if ((userSyncType == UserSynchroizedType.UNUPLOADED))
        {
            Singleton<TempNetData>.Instance.loginLogStr += "0btend";
            Singleton<UserDataManager>.Instance.checkAccountSync((int state) =>
            {
                uploadBattleResult(finalReward);
            });
        }
        else
        {
            uploadBattleResult(finalReward);
        }

    }


    /// <summary>
    /// Starts end-of-match reward handling after reporting the hero skin in use. When the daily
    /// total is non-zero and at or above the limit, it uploads a zero reward whose callback clears
    /// the video flag, hides loading and pops the UI. Without network it ends with no reward.
    /// Battle royale and qualifying upload their computed reward directly, and other modes open the
    /// gift-box UI.
    /// </summary>
    public void BattleEnd(BattleResultCallback callback)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.BATTLE_USE_HERO, Singleton<UserDataManager>.Instance.getSkinId().ToString());
        m_callback = callback;
        if (TodayTotalReward != 0 && TodayTotalReward >= RewardMax)
        {
            if (isHasActivity())
            {
                UIManager.showLoading(true);

                BattleManager.Instance.RealBattleEnd(0, delegate
                {
                    BattleManager.Instance.watchTheVideo = false;
                    UIManager.showLoading(false);
                    UIManager.PopUI();
                }
                );
                // activityId is cleared right after the upload request is made, before its reply
                // arrives, and responseBattleResult sets it again from the reply.
                activityId = 0;
                UIManager.showLoading(false);
            }
            else
            {
                invokeCallback();
            }
            return;
        }
        if (!DeviceHelper.isNetworkReady())
        {
            m_bGetReward = false;
            invokeCallback();
            return;
        }
        EModeType type = GameLogic.ModeManager.getModeType();
        if (type == EModeType.eBattleRoyale || type == EModeType.eQualifying)  //晶石领取界面暂时屏蔽
        {
            RealBattleEnd(GetAnyTypeCoinReward(), null);
        }
        else
        {
            UIClass uiclass = UIManager.CreateUI(UIType.UI_GIFT_BOX);
        }
    }

    public bool isHasActivity()
    {
        return true;
    }

    /// <summary>
    /// Runs the RealBattleEnd callback before the BattleEnd callback. Each one is cleared after it
    /// runs, so repeat calls do nothing until new callbacks are stored.
    /// </summary>
    private void invokeCallback()
    {
            if (m_EDCRealEndCallback != null)
            {
                m_EDCRealEndCallback();
                m_EDCRealEndCallback = null;
            }
        if (m_callback != null)
        {
            m_callback();
            m_callback = null;
        }
    }

    public Vector3 GetLastPlayerServerPos()
    {
        return m_vLastPlayerServerPos;
    }

    /// <summary>
    /// Builds a debug string of the two kill-count baselines kept in TempNetData.
    /// </summary>
    public string getKillMessage()
    {
        string nRs = "TempNetData.Instance.topFightStartNum" + Singleton<TempNetData>.Instance.topFightStartNum;
        nRs = nRs + "TempNetData.Instance.fightStartNum" + Singleton<TempNetData>.Instance.fightStartNum;
        return nRs;
    }

    public long getEntityIdRecord()
    {
        return entityIdRecord;
    }

    /// <summary>
    /// The own entity id captured in initData, onCreateHeros and createPlayerByData. The reward
    /// methods use it to find this player's entry in the rank lists.
    /// </summary>
    private long entityIdRecord;

    /// <summary>
    /// Sends a fixed battle result through the same HTTP call and response handler as
    /// uploadBattleResult. It does not check or set the upload guard or show loading, but it does
    /// consume and clear the pending log string.
    /// </summary>
    public void testUploadBattleResult()
    {
        BattleResultUploadData data = new BattleResultUploadData();
        data.userId = Singleton<UserDataManager>.Instance.UserId;
        data.roomId = m_nRoomId;
        if (Singleton<GameValues>.Instance.OnNet)
        {
            data.online = 2;
        }
        else
        {

            data.coinNum = 20;
            data.online = 2;
        }

        data.log = Singleton<TempNetData>.Instance.loginLogStr;
        Singleton<TempNetData>.Instance.loginLogStr = string.Empty;

        if (GzDebug.TEST_NEW_HERO_LOGIC_1220)
        {
            data.score = 20;
        }

        string url = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_BattleResult, data, responseBattleResult);


    }
}

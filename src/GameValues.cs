using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boot scene's values: it sits on the "UI Root" object and holds the scene's fixed parts, the
/// player of the current match and the match's switches; it starts, pauses and clears a match.
/// </summary>
public class GameValues : Singleton<GameValues>
{
    public GameObject UIRoot;
    public GameObject GameUI;
    public GameObject UITipsPanel;
    public GameObject skyPanel;
    public GameObject AIObjects;
    public GameObject quitGameBtn;
    // The joysticks are made in Awake; the rank boards and screen shadow are scene art this build
    // has not got.
    public GameObject moveJoy;
    public GameObject arrowJoy;
    public GameObject rankObject;
    public GameObject rank5V5Object;
    public GameObject teamkilling5V5;
    public GameObject screenshadow1;
    // The pickups ObjectPool clones.
    public GameObject ExpObj;
    public GameObject HPObj;
    public GameObject Exp2Obj;
    public GameObject HP2Obj;
    public GameObject SkillObj;
    public GameObject ChestObj;

    public GameObject player;
    public PlayerEvent m_playerEvent;
    public LevelManager m_skillController;
    public List<BeatData> m_beatList = new List<BeatData>();

    public bool OnNet;
    public bool TeamBattle;
    public bool Team5V5Battle;
    public bool isUpdateNetFood;
    public bool isTestPlayer;
    public bool isTesting;

    static readonly string[] nameHeads = { "Swift", "Brave", "Silent", "Lucky", "Iron", "Wild", "Red", "Blue", "Shadow", "Storm" };
    static readonly string[] nameTails = { "Archer", "Arrow", "Hunter", "Fox", "Wolf", "Hawk", "Tiger", "Ranger", "Knight", "Bolt" };

    void Awake()
    {
        UIRoot = gameObject;
        GameUI = NGUITools.AddChild(UIRoot, Resources.Load("UIPanels/GameUI") as GameObject);
        GameUI.SetActive(false);
        UITipsPanel = part("UITipsPanel", UIRoot, true);
        skyPanel = part("skyPanel", UIRoot, false);
        quitGameBtn = part("quitGameBtn", GameUI, false);
        moveJoy = part("moveJoy", UIRoot, false);
        moveJoy.AddComponent<EasyJoystick>();
        arrowJoy = part("arrowJoy", UIRoot, false);
        arrowJoy.AddComponent<EasyJoystick>();
        AIObjects = part("AIObjects", null, true);
        GameObject pickups = part("Pickups", null, false);
        ExpObj = part("ExpObj", pickups, true);
        HPObj = part("HPObj", pickups, true);
        Exp2Obj = part("Exp2Obj", pickups, true);
        HP2Obj = part("HP2Obj", pickups, true);
        SkillObj = part("SkillObj", pickups, true);
        ChestObj = part("ChestObj", pickups, true);
    }

    static GameObject part(string name, GameObject parent, bool active)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public string getRandomName()
    {
        return nameHeads[Random.Range(0, nameHeads.Length)] + nameTails[Random.Range(0, nameTails.Length)] + Random.Range(1, 100);
    }

    /// <summary>
    /// A point of the arena's floor (x, z), inside the poison circle's first radius.
    /// </summary>
    public Vector2 randomPosition()
    {
        return Random.insideUnitCircle * EscapeConfig.smokeStartRadius;
    }

    /// <summary>
    /// Makes the player with the chosen skin at a random point, in place of any earlier one, driven
    /// by the joysticks; after a revive it is back in the match.
    /// </summary>
    public GameObject createPlayer(bool revive)
    {
        if (player) Destroy(player);
        int skinId = Singleton<UserDataManager>.Instance.SkinId;
        GameObject obj = Singleton<ObjectPool>.Instance.GetObjectByName("player/player0");
        GameObject skinObj = Singleton<ObjectPool>.Instance.GetObjectByName(GzDebug.getSkinPath(skinId));
        skinObj.transform.parent = obj.transform;
        skinObj.transform.localPosition = new Vector3(0, -0.49f, 0);
        skinObj.transform.name = "pp";
        Vector2 pos = randomPosition();
        obj.transform.position = new Vector3(pos.x, 1, pos.y);
        obj.AddComponent<PlayerController>();
        obj.GetComponent<CheckController>().check();
        m_playerEvent = obj.GetComponent<PlayerEvent>();
        m_playerEvent.initBody();
        m_playerEvent.skinId = skinId;
        m_playerEvent.setName(Singleton<TempNetData>.Instance.nickName);
        m_skillController = Singleton<LevelManager>.Instance;
        player = obj;
        if (revive) playAgainByRevive();
        return obj;
    }

    /// <summary>
    /// Starts a match: offline it makes the player at level 1, the food and the AI (a new player's
    /// first match is the guide); then the rank board, the controls and the battle screen come up
    /// and its clock starts. Online the server's heroes are already made, and the board follows the
    /// server's frames from the next one on (the 5v5 and battle royale boards find their labels in
    /// their Start).
    /// </summary>
    public void playAgain()
    {
        if (!OnNet)
        {
            Singleton<LevelManager>.Instance.reset();
            createPlayer(false);
            Singleton<FoodsManager>.Instance.createOfflineFoods();
            if (Singleton<UserDataManager>.Instance.getIsFirstGame())
            {
                Singleton<GuideManager>.Instance.startGuide();
            }
            Singleton<AIManager>.Instance.onStart();
        }
        Singleton<RankManager>.Instance.initView();
        if (!OnNet)
        {
            Singleton<RankManager>.Instance.onUpdate();
        }
        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_In_Game;
        playAgainByRevive();
        UITimeController timer = GameUI.GetComponentInChildren<UITimeController>();
        if (OnNet && GameLogic.ModeManager.getModeLimited()) timer.startTime();
        else timer.startTimeOffline();
    }

    /// <summary>
    /// Back into the match after a revive: the controls and the battle screen come up again.
    /// </summary>
    public void playAgainByRevive()
    {
        Singleton<TempNetData>.Instance.isInGame = OnNet;
        GameUI.SetActive(true);
        skyPanel.SetActive(true);
        setControls(true);
        if (UIManager.GetStackTopUIType() != UIType.UI_Battle)
        {
            UIClass battle = new UIClass();
            battle.type = UIType.UI_Battle;
            UIManager.m_stack.Push(battle);
        }
    }

    /// <summary>
    /// Zeroes the match's running totals.
    /// </summary>
    public void reset()
    {
        TempNetData data = Singleton<TempNetData>.Instance;
        data.score = 0;
        data.myKill = 0;
        data.myAllKills = 0;
        data.enemyAllKills = 0;
        data.redAllKills = 0;
        data.blueAllKills = 0;
        data.ReviveTimesInARound = 0;
    }

    /// <summary>
    /// Clears the field of the last match: the AI, the pickups, the enemies and babies, and the
    /// player too when clearPlayer is set.
    /// </summary>
    public void clear(bool clearPlayer)
    {
        Singleton<AIManager>.Instance.clear();
        Singleton<FoodsManager>.Instance.reset();
        Singleton<EnemyManager>.Instance.Clear();
        Singleton<BabyManager>.Instance.clear();
        if (clearPlayer && player)
        {
            Destroy(player);
            player = null;
            m_playerEvent = null;
        }
    }

    /// <summary>
    /// At a match's end: reset zeroes its totals, pause leaves the match, stops the AI and puts the
    /// controls, the battle screen, the rank board and the battle royale's circle away.
    /// </summary>
    public void resetAndPause(bool reset, bool pause)
    {
        if (reset) this.reset();
        if (!pause) return;
        Singleton<TempNetData>.Instance.isInGame = false;
        Singleton<AIManager>.Instance.StopAI();
        Singleton<RankManager>.Instance.clearAllView();
        if (GameLogic.Escape)
        {
            Destroy(GameLogic.Escape.gameObject);
        }
        GameUI.SetActive(false);
        setControls(false);
    }

    /// <summary>
    /// Before the 5v5 gift box: the match pauses and keeps its totals for the result panel.
    /// </summary>
    public void goGiftBox5v5Pause()
    {
        resetAndPause(false, true);
    }

    void setControls(bool show)
    {
        if (moveJoy) moveJoy.SetActive(show);
        if (arrowJoy) arrowJoy.SetActive(show);
        if (!show) quitGameBtn.SetActive(false);
    }
}

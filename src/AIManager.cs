/*
 * Spawns and tracks offline computer-controlled players in three tiers, and builds the target
 * lists they fight over. onStart loads the attribute table and rolls the tier counts. If a player
 * exists, it starts createAIs, which calls createAI once per slot; each new object goes into its
 * tier list and into m_AIList. destoryAI keeps tier counts steady by spawning a same-tier
 * replacement, and clear, StopAI and StartAI act on the same lists. getAllObjs collects AIs, the
 * player and monsters, and filters out teammates outside the two competitive modes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AIManager : Singleton<AIManager> {

    /// <summary>
    /// Per-tier counts rolled in onStart; createAIs zeroes all three when GzDebug.NOT_AI is set.
    /// </summary>
    private int heighAINumber;   
    private int middleAINumber;  
    private int commonAINumber;  
    /// <summary>
    /// Total AI count; the common tier gets whatever remains after the high and middle rolls.
    /// </summary>
    public int AINumber = 8;
    /// <summary>
    /// Every spawned AI of any tier; StopAI and StartAI iterate it and expect each entry to carry
    /// an AIController.
    /// </summary>
    public List<GameObject> m_AIList = new List<GameObject>();

    /// <summary>
    /// Tier membership decides which type of replacement destoryAI spawns.
    /// </summary>
    public List<GameObject> m_heighList = new List<GameObject>();
    public List<GameObject> m_middleList = new List<GameObject>();
    public List<GameObject> m_commonList = new List<GameObject>();

    public Dictionary<int, AIAttributeData> m_AIAttriList = new Dictionary<int, AIAttributeData>();

    public void onStart()
    {
        // The attribute table is loaded before the online early return, so it is set in both
        // modes.
        if(NativeDataManager.Instance.getABTest() == 2)
            m_AIAttriList = LoadSkill.getAIAttributeb();
        else
            m_AIAttriList = LoadSkill.getAIAttribute();      

        if (GameValues.Instance.OnNet)
        {
            return;
        }

        // Integer Random.Range excludes its upper bound, so high is 1 or 2 and middle is 2 or 3;
        // with AINumber 8, common ends between 3 (8-2-3) and 5 (8-1-2).
        heighAINumber = UnityEngine.Random.Range(1, 3);
        middleAINumber = UnityEngine.Random.Range(2, 4);
        commonAINumber = AINumber - heighAINumber - middleAINumber;

        // Old AIs are destroyed and all lists emptied before spawning, so a rerun through reset
        // does not double the population.
        for (int i = 0; i < m_AIList.Count; i++ )
        {
            if(m_AIList[i] != null)
                Destroy(m_AIList[i]);
        }

        m_AIList.Clear();
        m_heighList.Clear();
        m_middleList.Clear();
        m_commonList.Clear();

        if (GameValues.Instance.player)
        {
            StartCoroutine(createAIs());
        }
    }

    IEnumerator createAIs()
    {
        if(GzDebug.NOT_AI)
        {// 不生成AI
            heighAINumber = 0;
            middleAINumber = 0;
            commonAINumber = 0;
        }

        for (int i = 0; i < heighAINumber; i++ )
        {
            createAI(EAIType.Heigh, m_heighList);
        }
        for (int i = 0; i < middleAINumber; i++)
        {
            createAI(EAIType.Middle, m_middleList);
        }
        for (int i = 0; i < commonAINumber; i++)
        {
            createAI(EAIType.Common, m_commonList);
        }
        // All AIs are created within the same frame; the single yield only ends the coroutine.
        yield return null;
    }

    void createAI( EAIType type ,List<GameObject> llist )
    {
        if (GzLog.TEST_BATTLE_CREATE_ROLE && GzLog.TEST_BATTLE_CREATE_ROLE_OF_OTHER)
        {
            Debug.LogError("创建角色 通过网络 createAI");
        }

        // A pooled base body gets a random skin as a child named "pp", placed 0.49 below the body
        // origin.
        GameObject obj = Singleton<ObjectPool>.Instance.GetObjectByName("player/player0");
        int skinId = getRandomSkin();

        string path = GzDebug.getSkinPath(skinId);

        GameObject skinObj = Singleton<ObjectPool>.Instance.GetObjectByName(path);
        skinObj.transform.parent = obj.transform;
        skinObj.transform.localPosition = new Vector3(0, -0.49f, 0);
        skinObj.transform.name = "pp";
        PlayerEvent e= obj.GetComponent<PlayerEvent>();
        e.initBody();
        e.playerType = EPlayerType.eAI;
        e.skinId = skinId;
        e.checkOfEmagLogic();
        // This reference is kept so the guide check at the end can disable the controller.
        AIController aic = obj.AddComponent<AIController>();
        obj.GetComponent<CheckController>().check();
        e.defence = 0;
        e.setHP(HPController.MAXHPINIT);
        e.setName(Singleton<GameValues>.Instance.getRandomName());
        obj.transform.parent = GameValues.Instance.AIObjects.transform; 
        Vector2 pos = GameValues.Instance.randomPosition();
        // Spawn height is fixed at 1; randomPosition supplies x and z.
        obj.transform.position = new Vector3(pos.x, 1, pos.y);

        // 设置AI技能等属性
        obj.GetComponent<AIController>().setType(type);

        if (GzDebug.KILL_AI_LOGIC)
        {
            if (type == EAIType.Common)
            {
                // Common gets 0 to 4 kills, high 5 to 49, middle 5 to 29, since the maximum is
                // exclusive.
                e.killCount = UnityEngine.Random.Range(0, 5);
                e.RefreshKillCount();
            }
            else if (type == EAIType.Heigh)
            {
                e.killCount = UnityEngine.Random.Range(5, 50);
                e.RefreshKillCount();
            }
            else
            {
                e.killCount = UnityEngine.Random.Range(5, 30);
                e.RefreshKillCount();
            }
        }

        // Listed in both the tier list and the full list; destoryAI removes it from both.
        llist.Add(obj);
        m_AIList.Add(obj);

        // 新手教学 暂停AI
        if (Singleton<GuideManager>.Instance.guideStep == eGuideStep.StepThird)
        {
            aic.enabled = false;
        }
    }

    public void destoryAI(GameObject obj)
    {
        // A same-tier replacement keeps per-tier and total counts constant; an object in no tier
        // list is only removed and destroyed.
        if (m_heighList.Contains(obj))
        {
            m_heighList.Remove(obj);
            createAI(EAIType.Heigh, m_heighList);
        }
        else if (m_middleList.Contains(obj))
        {
            m_middleList.Remove(obj);
            createAI(EAIType.Middle, m_middleList);
        }
        else if (m_commonList.Contains(obj))
        {
            m_commonList.Remove(obj);
            createAI(EAIType.Common, m_commonList);
        }
        m_AIList.Remove(obj);
        Destroy(obj);
    }

    public bool isInList(GameObject obj)
    {
        return m_AIList.Contains(obj);
    }

    public bool isInAllList(GameObject obj)
    {
        // The list is built relative to obj itself, so outside the competitive modes the result
        // depends on how Utils.isMyTeam compares obj with itself.
        List<GameObject> list = getAllObjs(obj.transform);
        return list.Contains(obj);
    }

    public List<GameObject> getAllObjs(Transform myObject)
    {
        // In these two modes no team filtering happens: every AI, the player and all monsters are
        // returned.
        if(GameLogic.ModeManager.getModeType() == EModeType.e5V5Limited ||
            GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
        {// 争霸赛进行判断
            List<GameObject> list = new List<GameObject>();
            PlayerEvent[] pes = GameValues.Instance.AIObjects.GetComponentsInChildren<PlayerEvent>();
            for (int i = 0; i < pes.Length; i++)
            {
                list.Add(pes[i].gameObject);
            }
            list.Add(GameValues.Instance.player);

            // 加上怪兽
            List<GameObject> list1 = Singleton<MonsterManager>.Instance.getMonsterObjects();
            for (int i = 0; i < list1.Count; i++)
            {
                list.Add(list1[i]);
            }
            return list;
        }

        List<GameObject> newList = new List<GameObject>();
        PlayerEvent[] pes1 = GameValues.Instance.AIObjects.GetComponentsInChildren<PlayerEvent>();
        for (int i = 0; i < pes1.Length; i++ )
        {
            // 如果是自己的队友，就不传入list
            if (Utils.isMyTeam(myObject, pes1[i].transform))
            {
                continue;
            }
            newList.Add(pes1[i].gameObject);
        }

        // 加上玩家
        if (GameValues.Instance.player != null && !Utils.isMyTeam(myObject, GameValues.Instance.player.transform))
        {
            newList.Add(GameValues.Instance.player);
        }

        List<GameObject> list2 = Singleton<MonsterManager>.Instance.getMonsterObjects();
        for (int i = 0; i < list2.Count; i++)
        {
            newList.Add(list2[i]);
        }
        return newList;
    }

    int getRandomSkin()
    {
        // Picks a skin id uniformly from a fixed set; NEW_AI_HERO_LOGIC swaps in a larger set.
        int[] ints = {1,2,3,4,5,6,7,8,10,13};
        if(GzDebug.NEW_AI_HERO_LOGIC)
        {
            ints = new int[] {202,141,138,152,201,151,135,148,117,137,118,1,11,13,129,136,143,150,20,125};
        }
        int r = UnityEngine.Random.Range(0,ints.Length);
        return ints[r];
    }

    public void clear()
    {
        // Destroys every child of the AI root, tracked or not, then empties the lists; unlike
        // onStart it spawns nothing.
        if (GameValues.Instance.AIObjects)
        {
            NGUITools.DestroyChildren(GameValues.Instance.AIObjects.transform);
        }

        m_AIList.Clear();
        m_heighList.Clear();
        m_middleList.Clear();
        m_commonList.Clear();
    }

    public void reset()
    {
        // Reloads attributes, rerolls tier counts and respawns everything.
        onStart();
    }

    public void StopAI()
    {
        // Only disables controllers; objects stay in the scene and in the lists for StartAI to
        // re-enable.
        for (int i = 0; i < m_AIList.Count; i++)
        {
            m_AIList[i].GetComponent<AIController>().enabled = false;
        }
    }

    public void StartAI()
    {
        for (int i = 0; i < m_AIList.Count; i++)
        {
            m_AIList[i].GetComponent<AIController>().enabled = true;
        }
    }
}

/*
 * Debug component that writes the current battle participants to the Unity error log when
 * printBattleUID is ticked. It lists the local user id, each non-null enemy as entityId:name from
 * EnemyManager, and each AI name from AIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class GzGameMessage : MonoBehaviour {

    public bool printBattleUID = false;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
        if (printBattleUID)
        {
            // Cleared before printing, so one tick of the toggle produces exactly one dump, on the
            // next Update.
            printBattleUID = false;
            printBattleUIDLogic();
        }
	}
    public void printBattleUIDLogic()
    {
        string log = string.Empty;
        log = "我的ID" + Singleton<TempNetData>.Instance.userId + "\r\n";
        log += "其他玩家\r\n";
        EnemyMove eneny;
        foreach(KeyValuePair<long,EnemyMove> kv in Singleton<EnemyManager>.Instance.enemyDic)
        {
            if (kv.Value != null)
            {
                eneny = kv.Value;
                log += eneny.entityId + ":" + eneny.name + "\r\n";
            }
        }
        log += "AI\r\n";
        for (int i = 0; i < Singleton<AIManager>.Instance.m_AIList.Count; i++)
        {
            log +=  "AI名是 " + Singleton<AIManager>.Instance.m_AIList[i].name + "\r\n";
        }
        Debug.LogError(log);
    }
}

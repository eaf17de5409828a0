using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arena's monsters, which every hero may attack.
/// </summary>
public class MonsterManager : Singleton<MonsterManager>
{
    private List<GameObject> m_monsterList = new List<GameObject>();

    /// <summary>
    /// Starts a match with no monsters left over from the last one.
    /// </summary>
    public void MonsterInit()
    {
        for (int i = 0; i < m_monsterList.Count; i++)
        {
            if (m_monsterList[i] != null)
            {
                Destroy(m_monsterList[i]);
            }
        }
        m_monsterList.Clear();
    }

    public List<GameObject> getMonsterObjects()
    {
        m_monsterList.RemoveAll(monster => monster == null);
        return m_monsterList;
    }
}

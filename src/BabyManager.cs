using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The babies that skills summon beside their hero.
/// </summary>
public class BabyManager : Singleton<BabyManager>
{
    private List<GameObject> m_babyList = new List<GameObject>();

    public void clear()
    {
        for (int i = 0; i < m_babyList.Count; i++)
        {
            if (m_babyList[i] != null)
            {
                Destroy(m_babyList[i]);
            }
        }
        m_babyList.Clear();
    }
}

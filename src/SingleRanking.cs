using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The free-for-all rank board: rows Label_1 .. Label_N under the panel, each a UILabel (the rank)
/// with children Label1 (name) and Label2 (kills); the last row is always the player's own.
/// Online it shows the server's rank list; offline, the player and the AI ranked by kills.
/// </summary>
public class SingleRanking : MonoBehaviour
{
    private List<UILabel> m_rankList = new List<UILabel>();
    private ScoreData m_me = new ScoreData();

    public ScoreData MeItem
    {
        get
        {
            return m_me;
        }
    }

    public void initView()
    {
        for (int i = 1; transform.Find("Label_" + i) != null; i++)
        {
            UILabel row = transform.Find("Label_" + i).GetComponent<UILabel>();
            row.gameObject.SetActive(false);
            m_rankList.Add(row);
        }
    }

    public void removeView()
    {
        Destroy(gameObject);
    }

    public void updateScoresOffline()
    {
        List<ScoreData> list = new List<ScoreData>();
        if (Singleton<GameValues>.Instance.m_playerEvent != null)
        {
            m_me = scoreOf(Singleton<GameValues>.Instance.m_playerEvent);
            list.Add(m_me);
        }
        foreach (GameObject ai in Singleton<AIManager>.Instance.m_AIList)
        {
            PlayerEvent player = ai != null ? ai.GetComponent<PlayerEvent>() : null;
            if (player != null)
            {
                list.Add(scoreOf(player));
            }
        }
        list.Sort((ScoreData x, ScoreData y) => y.killed.CompareTo(x.killed));
        for (int i = 0; i < list.Count; i++)
        {
            list[i].rank = i + 1;
        }
        showRows(list);
    }

    /// <summary>Shows the server's list, ordered by rank; the player's own entry (by entity id) also goes to the last row, and its score is the match's.</summary>
    public void updateScoresOnline(List<ScoreData> list)
    {
        foreach (ScoreData data in list)
        {
            if (data.eid == Singleton<TempNetData>.Instance.entityId)
            {
                m_me = data;
                Singleton<TempNetData>.Instance.score = data.score;
            }
        }
        showRows(list);
    }

    private void showRows(List<ScoreData> list)
    {
        if (m_rankList.Count == 0)
        {
            return;
        }
        int leaders = m_rankList.Count - 1;
        for (int i = 0; i < leaders; i++)
        {
            m_rankList[i].gameObject.SetActive(i < list.Count);
            if (i < list.Count)
            {
                showRow(m_rankList[i], list[i]);
            }
        }
        m_rankList[leaders].gameObject.SetActive(true);
        showRow(m_rankList[leaders], m_me);
    }

    private static ScoreData scoreOf(PlayerEvent player)
    {
        ScoreData data = new ScoreData();
        data.name = player.name;
        data.killed = player.killCount;
        return data;
    }

    private static void showRow(UILabel row, ScoreData data)
    {
        row.text = data.rank.ToString();
        row.transform.Find("Label1").GetComponent<UILabel>().text = data.name;
        row.transform.Find("Label2").GetComponent<UILabel>().text = data.killed.ToString();
    }
}

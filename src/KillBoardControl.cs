using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle royale's kill board: the last few kills the server told, one a line, each shown for
/// SHOW_TIME seconds.
/// </summary>
public class KillBoardControl : MonoBehaviour
{
    private const int MAX_LINES = 3;
    private const float SHOW_TIME = 3f;

    public UILabel label;

    private List<string> m_lines = new List<string>();
    private List<float> m_times = new List<float>();

    public void addKillData(List<KillBroadCast> kills)
    {
        foreach (KillBroadCast kill in kills)
        {
            m_lines.Add(kill.killerName + "击杀了" + kill.deadName);
            m_times.Add(Time.time + SHOW_TIME);
        }
        while (m_lines.Count > MAX_LINES)
        {
            m_lines.RemoveAt(0);
            m_times.RemoveAt(0);
        }
        refresh();
    }

    void Update()
    {
        if (m_times.Count > 0 && m_times[0] <= Time.time)
        {
            m_lines.RemoveAt(0);
            m_times.RemoveAt(0);
            refresh();
        }
    }

    private void refresh()
    {
        if (label != null)
        {
            label.text = string.Join("\n", m_lines);
        }
    }
}

using UnityEngine;

/// <summary>
/// Shows test logs in the test panel while GzDebug.SHOW_LOG_GZ_PANEL is on; otherwise only logs them.
/// </summary>
public class TestManager : Singleton<TestManager>
{
    private TestPanelManager m_panel;

    public void showLog(string log)
    {
        Debug.Log(log);
        if (!GzDebug.SHOW_LOG_GZ_PANEL)
        {
            return;
        }
        if (m_panel == null)
        {
            m_panel = NGUITools.AddChild(Singleton<GameValues>.Instance.UIRoot, Resources.Load("UIPanels/TestPanel") as GameObject).GetComponent<TestPanelManager>();
        }
        if (m_panel != null)
        {
            m_panel.Log(log);
        }
    }
}

using UnityEngine;

/// <summary>
/// Figures for the analytics reports: how long the current game has run, counted while the
/// player's hero is on the field.
/// </summary>
public class UmengDataManager : Singleton<UmengDataManager>
{
    private float m_fGameTime;

    void Update()
    {
        if (Singleton<GameValues>.Instance.player != null)
        {
            m_fGameTime += Time.deltaTime;
        }
        else
        {
            m_fGameTime = 0;
        }
    }

    /// <summary>Whole seconds.</summary>
    public int getCurrentGameTime()
    {
        return (int)m_fGameTime;
    }
}

using UnityEngine;

/// <summary>
/// The minimap of the online arena and of battle royale: the local hero's dot, the gas circle, the
/// next safe circle with its flag, and the chest markers. The map spans the arena's full circle
/// (EscapeConfig.smokeStartRadius), so a circle of that radius fills it.
/// </summary>
public class MiniMapManager : Singleton<MiniMapManager>
{
    /// <summary>
    /// Half the map view's size in UI units.
    /// </summary>
    private const float MAP_HALF_SIZE = 100f;

    public bool IsShowBox;

    private GameObject m_map;
    private Transform m_player;

    public void ShowMap()
    {
        if (m_map == null)
        {
            m_map = NGUITools.AddChild(Singleton<GameValues>.Instance.UIRoot, Resources.Load("prefab/MiniMap/MiniMap") as GameObject);
        }
        m_map.SetActive(true);
    }

    public void HideMap()
    {
        if (m_map != null)
        {
            m_map.SetActive(false);
        }
        m_player = null;
    }

    public void UpdateMePositon(Transform player)
    {
        m_player = player;
        updateMe();
    }

    void Update()
    {
        if (m_map != null && m_map.activeSelf)
        {
            updateMe();
            part("boxes").SetActive(IsShowBox);
        }
    }

    private void updateMe()
    {
        if (m_map != null && m_player != null)
        {
            float scale = MAP_HALF_SIZE / EscapeConfig.smokeStartRadius;
            part("me").transform.localPosition = new Vector3(m_player.position.x * scale, m_player.position.z * scale, 0);
        }
    }

    public void setFogRadius(float radius)
    {
        setCircle("fog", radius);
    }

    public void setSecurityRadius(float radius)
    {
        if (m_map != null)
        {
            setCircle("security", radius);
            part("flag").SetActive(true);
        }
    }

    public void hideFlag()
    {
        if (m_map != null)
        {
            part("flag").SetActive(false);
        }
    }

    public void HideBoxes()
    {
        if (m_map != null)
        {
            part("boxes").SetActive(false);
        }
    }

    private void setCircle(string name, float radius)
    {
        if (m_map != null)
        {
            part(name).transform.localScale = Vector3.one * (radius / EscapeConfig.smokeStartRadius);
        }
    }

    /// <summary>
    /// A part of the map view by name; made when the view lacks it.
    /// </summary>
    private GameObject part(string name)
    {
        Transform t = m_map.transform.Find(name);
        if (t == null)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(m_map.transform, false);
            return go;
        }
        return t.gameObject;
    }
}

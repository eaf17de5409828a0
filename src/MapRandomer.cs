using UnityEngine;

/// <summary>
/// Picks and builds the arena's map. Offline a random map is picked and, after the first game, laid
/// out at a random quarter turn; online the server names the map and it is built as it is.
/// </summary>
public class MapRandomer : Singleton<MapRandomer>
{
    private const int MAP_NUMBER = 3;

    private int m_nMapId;
    private GameObject m_map;

    public void randomMapId()
    {
        m_nMapId = Random.Range(0, MAP_NUMBER);
        loadMap();
    }

    public void randomMap()
    {
        if (m_map != null)
        {
            m_map.transform.rotation = Quaternion.Euler(0, 90 * Random.Range(0, 4), 0);
        }
    }

    public void initMap(int mapId)
    {
        m_nMapId = mapId;
        loadMap();
    }

    private void loadMap()
    {
        if (m_map != null)
        {
            Destroy(m_map);
        }
        m_map = Instantiate(Resources.Load("Map/map" + m_nMapId)) as GameObject;
        m_map.name = "map";
    }
}

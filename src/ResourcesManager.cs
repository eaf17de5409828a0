using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a prefab from Resources once and hands out that same asset; callers instantiate it.
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager>
{
    private Dictionary<string, GameObject> m_dicObjects = new Dictionary<string, GameObject>();

    public GameObject getObject(string path)
    {
        GameObject go;
        if (!m_dicObjects.TryGetValue(path, out go) || go == null)
        {
            go = Resources.Load(path) as GameObject;
            m_dicObjects[path] = go;
        }
        return go;
    }
}

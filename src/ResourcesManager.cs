/*
 * Loads prefabs from Unity's Resources folder under a folder prefix for each kind of object and
 * caches each one by its full path in one lazily created shared instance. Destroy drops that
 * instance, so the next GetInst starts over with an empty cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the prefabs of effects, missiles, explosions and other objects from Resources
/// ("Effect/<key>", "Missile/<key>", "Explosion/<key>", "Etc/<key>") once and keeps them.
/// </summary>
public class ResourcesManager
{
    private Dictionary<string, GameObject> m_dResources;

    private static ResourcesManager m_pInst;

    public ResourcesManager()
    {
        m_dResources = new Dictionary<string, GameObject>();
    }

    static public ResourcesManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new ResourcesManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    private GameObject Load(string path)
    {
        GameObject prefab;
        // A cached prefab that Unity now treats as null, such as one that has been destroyed,
        // falls through here and is loaded again.
        if (m_dResources.TryGetValue(path, out prefab) && prefab != null)
            return prefab;

        prefab = Resources.Load<GameObject>(path);
        // A missing prefab is logged but not cached, so every later call asks Resources again and
        // returns null again.
        if (prefab == null)
            Debug.LogError("ResourcesManager: no prefab " + path);
        else
            m_dResources[path] = prefab;
        return prefab;
    }

    public GameObject GetEffectResources(string key)
    {
        return Load("Effect/" + key);
    }

    public GameObject GetEtcResources(string key)
    {
        return Load("Etc/" + key);
    }

    public GameObject GetMissileResources(string key)
    {
        return Load("Missile/" + key);
    }

    public GameObject GetExplosionResources(string key)
    {
        return Load("Explosion/" + key);
    }
}

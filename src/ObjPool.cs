using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of objects made by a factory (inactive, as ObjPoolManager makes them). PopObject hands
/// out a free one (made when none is free), still inactive; AllPushObject takes them all back.
/// </summary>
public class ObjPool
{
    private Func<GameObject> m_pFactory;
    private List<GameObject> m_lAllObject;
    private Stack<GameObject> m_sFreeObject;

    // An empty pool without a factory, until one is loaded.
    public ObjPool()
    {
        m_lAllObject = new List<GameObject>();
        m_sFreeObject = new Stack<GameObject>();
    }

    public ObjPool(int count, Func<GameObject> factory) : this()
    {
        m_pFactory = factory;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = factory();
            m_lAllObject.Add(obj);
            m_sFreeObject.Push(obj);
        }
    }

    public GameObject PopObject()
    {
        while (m_sFreeObject.Count > 0)
        {
            GameObject obj = m_sFreeObject.Pop();
            if (obj != null)
                return obj;
        }

        if (m_pFactory == null)
            return null;

        GameObject made = m_pFactory();
        m_lAllObject.Add(made);
        return made;
    }

    // Every object handed out comes back, inactive.
    public void AllPushObject()
    {
        m_sFreeObject.Clear();
        for (int i = 0; i < m_lAllObject.Count; i++)
        {
            if (m_lAllObject[i] == null)
                continue;
            m_lAllObject[i].SetActive(false);
            m_sFreeObject.Push(m_lAllObject[i]);
        }
    }

    // Destroys every object of the pool.
    public void Dispose()
    {
        for (int i = 0; i < m_lAllObject.Count; i++)
        {
            if (m_lAllObject[i] != null)
                UnityEngine.Object.Destroy(m_lAllObject[i]);
        }
        m_lAllObject.Clear();
        m_sFreeObject.Clear();
    }
}

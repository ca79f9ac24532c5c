/*
 * Keeps GameObject pools in a lazily created single instance: one for the pollution liquid,
 * missiles keyed by name and explosions keyed by number. Every Load method passes ObjPool a count
 * and a factory delegate that instantiates a resource and deactivates it. Apart from LoadPool, the
 * delegates fetch the resource from ResourcesManager. A pool must be loaded before its Get method
 * can return it, and UnLoadObj disposes the pools and empties both dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjPoolManager
{
	static ObjPoolManager m_pInst = null;

	public ObjPool m_pPollutionLiquidPool = new ObjPool();
	public Dictionary<string, ObjPool> m_pMissilePool = new Dictionary<string, ObjPool>();

	public Dictionary<int, ObjPool> m_pExplosionPool = new Dictionary<int, ObjPool>();
	
	public static ObjPoolManager GetInst()
	{
		if (m_pInst == null) {
			m_pInst = new ObjPoolManager();
		}
		return m_pInst;
	}

	public void Destroy()
	{
		m_pInst = null;
	}
	/// <summary>
	/// Fills the caller's pool field with a new pool of count inactive copies of obj.
	/// </summary>
	public void LoadPool(ref ObjPool pool,int count,Object obj)
	{
		pool = new ObjPool(count, delegate { 
			GameObject instance = Object.Instantiate(obj) as GameObject;
			instance.SetActive(false);
			return instance; 
		});
	}
	
	public void LoadPollutionLiquidPool(int count)
	{
		m_pPollutionLiquidPool = new ObjPool(count, delegate { 
			GameObject instance = Object.Instantiate(ResourcesManager.GetInst().GetEtcResources("Pollution_liquid")) as GameObject;
			instance.SetActive(false);
			return instance; 
		});
	}
	/// <summary>
	/// Dictionary.Add throws when the key is already present, so loading the same missile key twice
	/// needs an UnLoadObj in between.
	/// </summary>
	public void LoadMissilePool(string key,int count)
	{
		ObjPool pool = new ObjPool(count, delegate { 
			// The resource lookup sits inside the delegate, so it runs whenever ObjPool invokes
			// the factory, not when this method runs.
			GameObject instance = Object.Instantiate(ResourcesManager.GetInst().GetMissileResources(key)) as GameObject;
			instance.SetActive(false);
			return instance; 
		});

		m_pMissilePool.Add(key, pool);
	}

	public void LoadExplosionPool(int id,int count)
	{
		ObjPool pool = new ObjPool(count, delegate { 
			// The numeric id is turned into a resource name, e.g. id 3 requests the explosion
			// resource "3".
			GameObject instance = Object.Instantiate(ResourcesManager.GetInst().GetExplosionResources(id.ToString())) as GameObject;
			instance.SetActive(false);
			return instance; 
		});
	
		m_pExplosionPool.Add(id, pool);
	}

	/// <summary>
	/// Returns null for an unknown key, while MissilePoolAllPush indexes the dictionary directly
	/// and so throws KeyNotFoundException for one.
	/// </summary>
	public ObjPool GetMissilePool(string key)
	{
		foreach(KeyValuePair<string, ObjPool> _item in m_pMissilePool)
		{
			if(_item.Key.Equals(key))
			{
				return _item.Value;
			}
		}

		return null;
	}
	
	public ObjPool GetExplosionPool(int id)
	{
		foreach(KeyValuePair<int, ObjPool> _item in m_pExplosionPool)
		{
			if(_item.Key == id)
			{
				return _item.Value;
			}
		}

		return null;
	}

	public void MissilePoolAllPush(string key)
	{
		m_pMissilePool [key].AllPushObject();
	}

	public void UnLoadObj()
	{
		m_pPollutionLiquidPool.Dispose();

		foreach(KeyValuePair<string, ObjPool> _item in m_pMissilePool)
		{
			_item.Value.Dispose();
		}
		// The dictionary is cleared only after the loop, because changing it inside the foreach
		// would invalidate the enumerator.
		m_pMissilePool.Clear();

		foreach(KeyValuePair<int, ObjPool> _item in m_pExplosionPool)
		{
			_item.Value.Dispose();
		}
		
		m_pExplosionPool.Clear();
	}
}

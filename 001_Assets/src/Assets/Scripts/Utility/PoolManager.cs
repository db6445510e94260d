using System.Collections.Generic;
using UnityEngine;

// The pools by name (a missing one is made under the Managers object), and the two pools of the UI items and
// the UI particles.
public static class PoolManager
{
	public class PoolsByName
	{
		public Pool this[string pool_name]
		{
			get { return GetPool(pool_name); }
		}
	}

	private const string ITEMS_POOL        = "ItemsUI";
	private const string PARTICLES_UI_POOL = "ParticlesUI";

	private static Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

	public static readonly PoolsByName Pools = new PoolsByName();

	public static Pool itemsPool
	{
		get { return GetPool(ITEMS_POOL); }
	}

	public static Pool particlesUIPool
	{
		get { return GetPool(PARTICLES_UI_POOL); }
	}

	public static Pool GetPool(string pool_name)
	{
		Pool pool;
		if (pools.TryGetValue(pool_name, out pool) && pool != null)
			return pool;

		Dbg.logFormat("PoolManager.GetPool( {0} ) new pool", pool_name);
		GameObject go = new GameObject(pool_name);
		if (Managers.goManager() != null)
			go.transform.SetParent(Managers.goManager().transform, false);

		pool = go.AddComponent<Pool>();
		pools[pool_name] = pool;
		return pool;
	}

	public static void addPool(Pool pool)
	{
		pools[pool.name] = pool;
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// A pool of copies of prefabs: Spawn gives a kept copy back (or makes a new one), Despawn deactivates a copy
// and keeps it under the pool for the next Spawn (where it can be shown again, as a tooltip fading out is).
public class Pool : MonoBehaviour
{
	public List<PoolOptions> _PoolOptions = new List<PoolOptions>();

	private Transform container_transform = null;

	// prefab -> its copies in use (the oldest first) and its kept (despawned) copies
	private Dictionary<GameObject, List<GameObject>> spawned_items   = new Dictionary<GameObject, List<GameObject>>();
	private Dictionary<GameObject, List<GameObject>> despawned_items = new Dictionary<GameObject, List<GameObject>>();
	// copy -> its prefab
	private Dictionary<GameObject, GameObject> prefab_by_item = new Dictionary<GameObject, GameObject>();
	// copy -> its despawn after a delay, cancelled when the copy is handed out again
	private Dictionary<GameObject, Coroutine> delayed_despawns = new Dictionary<GameObject, Coroutine>();

	void Awake()
	{
		PoolManager.addPool(this);
	}

	// where the prefabs and the new copies wait, inactive
	public Transform container
	{
		get
		{
			if (container_transform == null)
			{
				GameObject go = new GameObject("Container");
				go.SetActive(false);
				go.transform.SetParent(transform, false);
				container_transform = go.transform;
			}
			return container_transform;
		}
	}

	public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
	{
		PoolOptions options = getOptions(prefab);
		List<GameObject> in_use = getList(spawned_items, prefab);
		GameObject item = takeDespawned(prefab);

		if (item == null)
		{
			if (options.limit && in_use.Count > 0 && in_use.Count >= options.maxCount)
			{
				// the limit is reached: the oldest copy in use is taken back
				item = in_use[0];
				in_use.RemoveAt(0);
				Dbg.logWarning("Pool.Spawn() " + name + ": the limit " + options.maxCount + " of " + prefab.name + " is reached");
			}
			else
			{
				item = createItem(prefab);
			}
		}

		Coroutine delayed_despawn;
		if (delayed_despawns.TryGetValue(item, out delayed_despawn))
		{
			StopCoroutine(delayed_despawn);
			delayed_despawns.Remove(item);
		}

		in_use.Add(item);
		item.transform.SetParent(parent, false);
		item.transform.position = position;
		item.transform.rotation = rotation;
		item.transform.localScale = prefab.transform.localScale;
		item.SetActive(true);
		return item;
	}

	public GameObject Spawn(ItemsUIIds items_ui_ids, Vector3 position, Quaternion rotation, Transform parent)
	{
		GameObject prefab = getPrefab(x => x.items_ui_ids == items_ui_ids, items_ui_ids.ToString(), x => x.items_ui_ids = items_ui_ids);
		return Spawn(prefab, position, rotation, parent);
	}

	public GameObject Spawn(ParticleUIIds particle_ui_ids, Vector3 position, Quaternion rotation, Transform parent)
	{
		GameObject prefab = getPrefab(x => x.particle_ui_ids == particle_ui_ids, particle_ui_ids.ToString(), x => x.particle_ui_ids = particle_ui_ids);
		return Spawn(prefab, position, rotation, parent);
	}

	public void Despawn(GameObject item)
	{
		if (item == null)
			return;

		GameObject prefab;
		if (!prefab_by_item.TryGetValue(item, out prefab))
		{
			Dbg.logWarning("Pool.Despawn() " + name + ": " + item.name + " is not from this pool, destroyed");
			Destroy(item);
			return;
		}

		getList(spawned_items, prefab).Remove(item);
		List<GameObject> kept = getList(despawned_items, prefab);
		if (!kept.Contains(item))
			kept.Add(item);

		item.SetActive(false);
		item.transform.SetParent(transform, false);
	}

	public void Despawn(GameObject item, float delay)
	{
		delayed_despawns[item] = StartCoroutine(despawnAfter(item, delay));
	}

	IEnumerator despawnAfter(GameObject item, float delay)
	{
		yield return new WaitForSeconds(delay);
		delayed_despawns.Remove(item);
		Despawn(item);
	}

	// Destroys the kept copies: all of them, or those above the preLoad count of their prefab.
	public void DestroyUnused(bool limit_to_pre_load)
	{
		foreach (KeyValuePair<GameObject, List<GameObject>> pair in despawned_items)
		{
			int keep = 0;
			if (limit_to_pre_load)
			{
				PoolOptions options = _PoolOptions.Find(x => x.prefab == pair.Key);
				keep = options != null ? options.preLoad : 0;
			}

			List<GameObject> kept = pair.Value;
			while (kept.Count > keep)
			{
				GameObject item = kept[kept.Count - 1];
				kept.RemoveAt(kept.Count - 1);
				prefab_by_item.Remove(item);
				Destroy(item);
			}
		}
	}

	// Makes copies in advance, up to the preLoad count of every prefab.
	public void PreLoad()
	{
		foreach (PoolOptions options in _PoolOptions)
		{
			if (options.prefab == null)
				continue;

			List<GameObject> kept = getList(despawned_items, options.prefab);
			int count = kept.Count + getList(spawned_items, options.prefab).Count;
			for (; count < options.preLoad; count++)
			{
				GameObject item = createItem(options.prefab);
				item.SetActive(false);
				kept.Add(item);
			}
		}
	}

	GameObject createItem(GameObject prefab)
	{
		GameObject item = Instantiate(prefab, container);
		prefab_by_item[item] = prefab;
		return item;
	}

	GameObject takeDespawned(GameObject prefab)
	{
		List<GameObject> kept = getList(despawned_items, prefab);
		while (kept.Count > 0)
		{
			GameObject item = kept[kept.Count - 1];
			kept.RemoveAt(kept.Count - 1);
			if (item != null)
				return item;
			prefab_by_item.Remove(item);
		}
		return null;
	}

	PoolOptions getOptions(GameObject prefab)
	{
		PoolOptions options = _PoolOptions.Find(x => x.prefab == prefab);
		if (options == null)
		{
			options = new PoolOptions();
			options.prefab = prefab;
			_PoolOptions.Add(options);
		}
		return options;
	}

	// The prefab given for an id in the pool's options. One missing in the scene is stood for by a placeholder.
	GameObject getPrefab(Predicate<PoolOptions> has_id, string id_name, Action<PoolOptions> set_id)
	{
		PoolOptions options = _PoolOptions.Find(x => x.prefab != null && has_id(x));
		if (options != null)
			return options.prefab;

		Dbg.logWarning("Pool.getPrefab() " + name + ": no prefab for " + id_name + ", a placeholder is used");
		GameObject prefab = new GameObject(id_name);
		prefab.transform.SetParent(container, false);

		options = new PoolOptions();
		options.prefab = prefab;
		set_id(options);
		_PoolOptions.Add(options);
		return prefab;
	}

	static List<GameObject> getList(Dictionary<GameObject, List<GameObject>> items, GameObject prefab)
	{
		List<GameObject> list;
		if (!items.TryGetValue(prefab, out list))
		{
			list = new List<GameObject>();
			items.Add(prefab, list);
		}
		return list;
	}
}

using System;
using UnityEngine;

// One prefab of a pool: the prefab, how many copies to make in advance, the limit of copies, and the id by
// which the pool's users ask for it.
[Serializable]
public class PoolOptions
{
	public GameObject		prefab;
	public int				preLoad		= 0;
	public bool				limit		= false;
	public int				maxCount	= 0;

	public ParticleIds		particle_ids;
	public ParticleUIIds	particle_ui_ids;
	public ItemsUIIds		items_ui_ids;
}

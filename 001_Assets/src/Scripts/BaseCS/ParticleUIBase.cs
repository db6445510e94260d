/*
 * Holds at most one pooled UI particle at a time in go_particle, spawned from
 * PoolManager.particlesUIPool under a parent and moved to a sorting layer. Spawning while a
 * particle is held does nothing, so a new effect needs a despawn first. Despawning returns the
 * particle to the pool and clears the reference even when the pool is gone.
 */
using UnityEngine;

public class ParticleUIBase : MonoBehaviour
{
	private GameObject go_particle;

	public void spawnParticle(ParticleUIIds particle_ui_ids, string sorting_layer, float despawn_time)
	{
		spawnParticle(particle_ui_ids, base.transform, sorting_layer, despawn_time);
	}

	/// <summary>
	/// Schedules the despawn right after spawning and drops the reference at once. The particle
	/// then lives despawn_time seconds on its own, and this component can spawn another one
	/// immediately.
	/// </summary>
	public void spawnParticle(ParticleUIIds particle_ui_ids, Transform parent, string sorting_layer, float despawn_time)
	{
		spawnParticle(particle_ui_ids, parent, sorting_layer);
		despawnParticle(despawn_time);
	}

	public void spawnParticle(ParticleUIIds particle_ui_ids, string sorting_layer)
	{
		spawnParticle(particle_ui_ids, base.transform, sorting_layer);
	}

	public void spawnParticle(ParticleUIIds particle_ui_ids, Transform parent, string sorting_layer)
	{
		if (!(go_particle != null))
		{
			go_particle = PoolManager.particlesUIPool.Spawn(particle_ui_ids, Vector3.zero, Quaternion.identity, parent);
			go_particle.transform.localScale = Vector3.one;
			LayersManager.changeSortingLayer(go_particle, sorting_layer);
		}
	}

	public void spawnParticle(ParticleUIIds particle_ui_ids, Transform parent, string sorting_layer, out ParticleSystem ps)
	{
		spawnParticle(particle_ui_ids, parent, sorting_layer);
		// If a particle was already held, the spawn is skipped and ps comes from the existing
		// particle.
		ps = go_particle.GetComponentInChildren<ParticleSystem>();
	}

	public void despawnParticle()
	{
		if (go_particle != null)
		{
			if (PoolManager.particlesUIPool != null)
			{
				PoolManager.particlesUIPool.Despawn(go_particle);
			}
			go_particle = null;
		}
	}

	public void despawnParticle(float despawn_time)
	{
		if (go_particle != null)
		{
			if (PoolManager.particlesUIPool != null)
			{
				PoolManager.particlesUIPool.Despawn(go_particle, despawn_time);
			}
			go_particle = null;
		}
	}

	public void destroyUnused(bool limit_to_pre_load)
	{
		if (PoolManager.particlesUIPool != null)
		{
			PoolManager.particlesUIPool.DestroyUnused(limit_to_pre_load);
		}
	}

	public void setScale(Vector3 scale)
	{
		if (!(go_particle == null))
		{
			go_particle.transform.localScale = scale;
		}
	}
}

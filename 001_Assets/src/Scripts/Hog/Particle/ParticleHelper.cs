/*
 * Manages the hero particle effects and the shared "Particles" pool. Hero effects are requested
 * through the loader manager, and the callback switches each child ParticleSystem to hierarchy
 * scaling with sorting order 3. Preloading fills a list of ids and counts, adds each count to the
 * matching pool options' preLoad, then calls PreLoad. Despawning all calls DestroyUnused, clears
 * that list and zeroes every preLoad. The pool is looked up by name, the first time a method needs
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleHelper : MonoBehaviour
{
    private Pool particle_pool;

    private Transform root_particles;

    private List<PreloadParticleStruct> particle_preload = new List<PreloadParticleStruct>();

    /// <summary>
    /// Only the two listed heroes get an effect. Any other id returns before a load is requested,
    /// so NO_PARTICLE is never passed to the loader.
    /// </summary>
    public void getStaticObject(BarrackItemId hero_id, Transform cur_transform)
    {
        ParticleIds particleIds = ParticleIds.NO_PARTICLE;
        switch (hero_id)
        {
            case BarrackItemId.HERO_LINA:
                particleIds = ParticleIds.HOG_FIREBALL_LINA;
                break;

            case BarrackItemId.HERO_ZEVS:
                particleIds = ParticleIds.HOG_ZEUS_HAND_LIGHTNING;
                break;
            default: return;
        }
        // callbackStaticObject is passed as the callback that adjusts the loaded object.
        Managers.loaderManager().setParticle(particleIds, cur_transform, callbackStaticObject, null, null);
    }

    private void callbackStaticObject(GameObject go)
    {
        ParticleSystem[] componentsInChildren = go.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            componentsInChildren[i].scalingMode = ParticleSystemScalingMode.Hierarchy;
            componentsInChildren[i].GetComponent<Renderer>().sortingOrder = 3;
        }
    }

    public Transform getParticleRoot
    {
        get{

            // The root is found by name once and cached, and later reads reuse the cached
            // transform.
            if (root_particles == null)
            {
                root_particles = GameObject.Find("FlyObjRoot").transform;
            }

            return root_particles;
        }
    }

    public void despawnParticle(GameObject particle)
    {
        if (particle_pool == null)
        {
            particle_pool = PoolManager.GetPool("Particles");
        }
        particle_pool.Despawn(particle);
    }
    public void despawnAllParticles()
    {
        Dbg.log("ParticleHelper.despawnAllParticles()", true);

        if (particle_pool == null)
        {
            particle_pool = PoolManager.GetPool("Particles");
        }

        particle_pool.DestroyUnused(false);

        // preloadAllParticles appends to this list and then walks all of it, so the clear keeps
        // counts from piling up. Without it, a second call would add 10 more to HOG_BLOOD, for a
        // preLoad of 15.
        particle_preload.Clear();
        List<PoolOptions> pool_options = particle_pool._PoolOptions;

        foreach (PoolOptions options in pool_options)
        {
            // Resetting to zero lets the next preload start from a clean count.
            options.preLoad = 0;
        }
    }
    public void preloadParticles(BarrackItemId barrack_item_id)
    {
    }

    public void preloadAllParticles()
    {
        particle_preload.Add(new PreloadParticleStruct(ParticleIds.HOG_BLOOD, 5));
        particle_preload.Add(new PreloadParticleStruct(ParticleIds.HOG_BLOOD_SPLAT, 5));
        particle_preload.Add(new PreloadParticleStruct(ParticleIds.HOG_RIP_EFFECT, 5));
        particle_preload.Add(new PreloadParticleStruct(ParticleIds.HOG_BLUNT_STRIKE_0, 5));
        particle_preload.Add(new PreloadParticleStruct(ParticleIds.HOG_BLUNT_STRIKE_1, 5));

        if (particle_pool == null)
        {
            particle_pool = PoolManager.GetPool("Particles");
        }
        List<PoolOptions> pool_options = particle_pool._PoolOptions;

        // Each entry adds its count to every option with the same id. Ids with no matching option
        // are skipped.
        for (int i = 0; i < particle_preload.Count; i++)
        {
            foreach (PoolOptions options in pool_options)
            {
                if (particle_preload[i].particle_id == options.particle_ids)
                {
                    options.preLoad += particle_preload[i].preload_count;
                }
            }
        }
        particle_pool.PreLoad();
    }
}

/// <summary>
/// Pairs a particle id with how many instances to add to that pool option's preLoad.
/// </summary>
public struct PreloadParticleStruct
{
    public ParticleIds particle_id;
    public int preload_count;

    public PreloadParticleStruct(ParticleIds particle_id, int preload_count)
    {
        this.particle_id = particle_id;
        this.preload_count = preload_count;
    }
}

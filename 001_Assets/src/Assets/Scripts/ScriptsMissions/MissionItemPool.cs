/*
 * Loads mission-map item prefabs and UI particle prefabs from asset bundles into two shared pools,
 * and spawns map items from them. Each pool is fetched from PoolManager by name the first time
 * something is loaded into it. Loading must come first: getItemById looks up the prefab that
 * loadMapItemToPool registered and spawns through map_item_pool, which only the loader assigns.
 * Items spawned for the mission map are recorded so despawnAllItem can strip their UI components,
 * return their particles and give them back to the pool. Boss crusade items are not recorded, so
 * callers reset them with resetMapItem.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissionItemPool
{
	/// <summary>
	/// Assigned only by loadMapItemToPool, and getItemById spawns through it without a null check,
	/// so a map item must be loaded before any spawn.
	/// </summary>
	static Pool                                 map_item_pool         = null;
	static Pool                                 particles_ui_pool     = null;
	/// <summary>
	/// One prefab per mission type; Dictionary.Add throws if the same type is loaded a second time.
	/// </summary>
	static Dictionary<UIMissionTypes, GameObject> map_item_prefab_by_id = new Dictionary<UIMissionTypes, GameObject>();
	/// <summary>
	/// Holds only mission-map spawns, so despawnAllItem never touches crusade items.
	/// </summary>
	static List<UnityEngine.GameObject>         respawn_items         = new List<UnityEngine.GameObject>();


	public static void loadMapItemToPool(UIMissionTypes ui_mission_type, AssetBundle asset_bundle)
	{
		if( map_item_pool == null )
			map_item_pool = PoolManager.GetPool( "MapItem" );

		var element = MissionNameAndPathById.getCommonElementAssetNameById(ui_mission_type);
		var go = asset_bundle.LoadAsset(element, typeof(GameObject)) as GameObject;

		// With worldPositionStays false, the prefab keeps its local position, rotation and scale
		// under the pool container.
		go.transform.SetParent( map_item_pool.container, false);

		var config = new PoolOptions();

		config.prefab = go;
		config.limit  = false;
		config.preLoad = 0;

		map_item_pool._PoolOptions.Add(config);

		map_item_prefab_by_id.Add(ui_mission_type, go);
	}


	public static void loadMapParticlesToPool( ParticleUIIds particle_ui_id, AssetBundle asset_bundle)
	{
		if( particles_ui_pool == null )
			particles_ui_pool = PoolManager.GetPool( "ParticlesUI" );

		var element = MissionNameAndPathById.getParticlesElementAssetNameById( particle_ui_id );
		var go = asset_bundle.LoadAsset(element, typeof(GameObject)) as GameObject;

		go.transform.SetParent( particles_ui_pool.container, false );

		var config = new PoolOptions();

		config.prefab = go;
		config.limit = false;
		config.preLoad = 0;
		// Particle prefabs are not kept in a local dictionary; only this option records their
		// particle id.
		config.particle_ui_ids = particle_ui_id;

		particles_ui_pool._PoolOptions.Add( config );
	}


	public static GameObject getItemByIdForMissionMap(UIMissionTypes id, Transform root = null)
	{
		return getItemById (id, true, root);
	}


	public static GameObject getItemByIdForBossCrusade(UIMissionTypes id, Transform root = null)
	{
		return getItemById (id, false, root);
	}


	static GameObject getItemById(UIMissionTypes id, bool can_despawn, Transform root = null) {
		GameObject prefab = null;
		// An unloaded type leaves prefab null, and that null is passed to Spawn unchanged.
		map_item_prefab_by_id.TryGetValue(id, out prefab);
		GameObject go_item = map_item_pool.Spawn (prefab, Vector3.zero, Quaternion.identity, root);

		if (can_despawn) {
			respawn_items.Add (go_item);
		}

		return go_item;
	}


	public static void despawnAllItem() {
		foreach (var item in respawn_items) {
			resetMapItem (item);
		}
		respawn_items.Clear ();
	}


	/// <summary>
	/// UI components and particles are cleared before the item goes back to the pool. The despawn
	/// is skipped when no map item was ever loaded.
	/// </summary>
	public static void resetMapItem(GameObject item) {
		clearMapItem(item);

		if ( map_item_pool != null )
			map_item_pool.Despawn( item );

		item = null;
	}


	private static void clearMapItem(GameObject item) {
		// Object.Destroy on a component is deferred until the end of the current frame, so these
		// components still exist while the rest of this method runs.
		Object.Destroy (item.GetComponentInChildren<QuestUI   > ());
		Object.Destroy (item.GetComponentInChildren<StarsUI   > ());
		Object.Destroy (item.GetComponentInChildren<PathUI    > ());
		Object.Destroy (item.GetComponentInChildren<RoadUI    > ());
		Object.Destroy (item.GetComponentInChildren<MissionUI > ());

		var list = new List<ParticleUIBase>();
		// Passing true also collects particles on inactive children, so hidden effects are
		// returned too.
		item.GetComponentsInChildren<ParticleUIBase>(true, list);

		foreach (var obj in list) {
			obj.despawnParticle ();
		}
	}
}

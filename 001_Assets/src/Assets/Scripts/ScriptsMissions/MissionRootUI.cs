/*
 * Owns the single mission map shown under this transform. It loads a map's asset bundle through
 * the loader, instantiates it, attaches and initialises a MissionMap, and announces the load.
 * setMap reuses the built map when the id matches. Otherwise it despawns pooled items, destroys
 * the old map and loads the new one asynchronously, leaving isMissionMapLoaded false until the
 * callback runs. The callback ends loading progress and the loading block, then raises
 * onMissionMapLoad, which waiting tutorial requests listen for. A request to centre on the last
 * mission is kept until the next map callback.
 */
using UnityEngine;


public class MissionRootUI : MonoBehaviour
{
	private MissionMap          mission_map        = null;
	private GameObject          go_mission_map     = null;
	private bool                mission_map_loaded = false;
	private bool                is_centered_on_last = false;
	private byte                cur_map_id = 0;
	private MissionSoulUI       mission_soul = null;


	public byte curMapId{
		get{ 
			return cur_map_id;
		}	
	}


	public bool isMissionMapLoaded{
		get{
			return mission_map_loaded;
		}
	}


	public void centeredOnLastAtNextMapIn(){
		is_centered_on_last = true;
	}

	public void setLastMap() {
		setMap( cur_map_id );
	}

	public void setMap(byte map_id)
	{
		Dbg.logFormat( "MissionRootUI.setMap( map_id {0} )", map_id );

		// For the same map that is already built, it only reactivates the map and reruns the
		// GameObject callback.
		if (cur_map_id == map_id && go_mission_map != null) {
			setMapActive(true);
			callback(go_mission_map);
			return;
		}

		// Cleared before loading, so callers see "not loaded" while the bundle is fetched.
		mission_map_loaded  = false;
		cur_map_id = map_id;

		if(go_mission_map != null)
		{
			// Pooled items are handed back before the map object is destroyed.
			MissionItemPool.despawnAllItem ();
			Destroy(go_mission_map);
			go_mission_map = null;
		}

		Managers.loaderManager().loadMissionMap( (MissionMapIds)map_id, this.callback );
	}

	/// <summary>
	/// Instantiates the bundle's main asset under this transform without keeping world position,
	/// then continues in the GameObject overload.
	/// </summary>
	void callback(AssetBundle asset_bundle) {
		var prefab = asset_bundle.mainAsset as GameObject;
		prefab = Instantiate(prefab);
		prefab.transform.SetParent(transform, false);

		callback (prefab);
	}

	void callback( GameObject go )
	{
		mission_map_loaded  = true;
		go_mission_map = go;

		this.mission_map = go_mission_map.GetComponent<MissionMap>();
		// Setup runs only when the map object has no MissionMap yet. A reused map keeps its
		// component and skips mission setup, souls and fog.
		if( this.mission_map == null )
		{
			var mission_map_setting_ui = go_mission_map.GetComponent<MissionsMapSettingUI>();

			this.mission_map        = go_mission_map.AddComponent<MissionMap>();
			this.mission_map.map_id = cur_map_id;
			this.mission_map.setting= mission_map_setting_ui;
			this.mission_map.is_init= true;

			this.mission_map.fillMissionComponent();
			this.mission_map.updateMissionInfo();

			missionSoul.initMissionSoul( cur_map_id );

			var lightmap_prefub_data =	go_mission_map.GetComponentInChildren<PrefabLightmapData>();
			if( lightmap_prefub_data != null )
			{
				lightmap_prefub_data.setFogSetting();
			}
		}

		// One-shot flag: it is consumed by the first map callback after centeredOnLastAtNextMapIn.
		if (is_centered_on_last) {
			mission_map.centeredOnLastMission ();
			is_centered_on_last = false;
		}

		Managers.loaderManager().stopUpdateLoadProgress();

		Managers.blockedGUI().unblockLoading();

		SkyViewEventManager.onMissionMapLoad.Invoke(cur_map_id);
	}

	public MissionUI findMissionUIFromId(MissionId mission_id)
	{
		if( mission_map == null ) {
			return null;
		}
	
		return mission_map.findMissionUIFromId(mission_id);
	}


	public void setMapActive(bool is_active)
	{
		// Unity's bool conversion is false for null and for destroyed objects alike.
		if( (bool)go_mission_map )
			go_mission_map.SetActive( is_active );
	}

	public void clearForReconnect( )
	{
		// With the map object gone, the next setMap loads again even for the same id.
		cur_map_id = 0;
		mission_map_loaded = false;

		if (go_mission_map != null) {
			MissionItemPool.despawnAllItem ();
			Destroy (go_mission_map);
			go_mission_map = null;
		}
	}


	MissionSoulUI missionSoul{
		get{ 
			if (mission_soul == null) {
				mission_soul = base.gameObject.AddComponent<MissionSoulUI> ();
			}

			return mission_soul;
		}
	}
}

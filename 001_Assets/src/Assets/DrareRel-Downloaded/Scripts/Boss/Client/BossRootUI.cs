/*
 * Owns the single boss map instance under this transform. Each enable either reactivates the map
 * already created or asks the loader for the boss bundle. Both paths end in callback(GameObject),
 * which caches the map, adds and initializes a BossMap when the prefab lacks one, stops load
 * progress, unblocks the GUI and fires onBossMapLoad. isBossMapLoaded stays false while a fresh
 * load is pending, and the boss tutorial checks it before pointing at a marker.
 */
using UnityEngine;

public class BossRootUI : MonoBehaviour
{
	BossMap boss_map;
	GameObject go_boss_map;
	bool is_centered_on_last = false;

	public bool isBossMapLoaded { get; private set; }

	void OnEnable()
	{
		loadMap();
	}

	public void loadMap()
	{
		if (go_boss_map != null)
		{
			setMapActive(true);
			// The reuse path also ends in the load callback, so onBossMapLoad listeners such as
			// the panel relabel run on every re-enable, not only on first load.
			callback(this.go_boss_map);
			return;
		}

		isBossMapLoaded = false;
		Managers.loaderManager().loadMaps(SceneLocationId.LOC_BOSS, callback, LoadingTipS.TITLE_BOSS);
	}

	void callback(AssetBundle asset_bundle)
	{
		GameObject go = asset_bundle.mainAsset as GameObject;
		// The bundle's main asset is cloned; SetParent with false keeps the clone's local
		// position, rotation and scale.
		go = GameObject.Instantiate(go);
		go.transform.SetParent(transform, false);
		callback(go);
	}

	void callback(GameObject go)
	{
		isBossMapLoaded = true;
		this.go_boss_map = go;
		boss_map = go_boss_map.GetComponent<BossMap>();
		// When the prefab has no BossMap, the setting and is_init are assigned before
		// fillMissionComponent and updateMissionInfo, which come last.
		if (boss_map == null)
		{
			MissionsMapSettingUI msm_ui = go_boss_map.GetComponent<MissionsMapSettingUI>();
			boss_map = go_boss_map.AddComponent<BossMap>();
			boss_map.setting = msm_ui;
			boss_map.is_init = true;
			boss_map.fillMissionComponent();
			boss_map.updateMissionInfo();
		}

		if (is_centered_on_last)
		{
			boss_map.centeredOnLastMission();
			is_centered_on_last = false;
		}

		Managers.loaderManager().stopUpdateLoadProgress();
		Managers.blockedGUI().unblockLoading();

		SkyViewEventManager.onBossMapLoad();
	}
	
	public void updateMissionInfo()
	{
		if (boss_map)
		{
			boss_map.updateMissionInfo();
		}
	}

    public BossMissionUI findMissionUIFromId(byte need_mission_id)
    {
        // Returns null until a map exists, so callers check isBossMapLoaded first.
        if (boss_map == null) return null;
        return boss_map.findBossMissionUIFromId(need_mission_id);
    }


    /// <summary>
    /// Включает/отключает карту
    /// </summary>
    public void setMapActive(bool is_active)
    {
        if (go_boss_map)
        {
            go_boss_map.SetActive(is_active);
        }
    }
}

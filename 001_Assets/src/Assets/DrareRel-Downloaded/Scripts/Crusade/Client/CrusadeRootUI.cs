using UnityEngine;

public class CrusadeRootUI : MonoBehaviour
{
	CrusadeMap crusade_map;
	GameObject go_crusade_map;

	public bool isCrusadeMapLoaded { get; private set; }

	void OnEnable()
	{
		loadMap();
	}

	public void loadMap()
	{
		if (go_crusade_map != null)
		{
			setMapActive(true);
			callback(go_crusade_map);
			return;
		}

		isCrusadeMapLoaded = false;
		Managers.loaderManager().loadMaps(SceneLocationId.LOC_CRUSADE, callback, LoadingTipS.TITLE_MISSION);
	}

	void callback(AssetBundle asset_bundle)
	{
		GameObject go = asset_bundle.mainAsset as GameObject;
		go = GameObject.Instantiate(go);
		go.transform.SetParent(transform, false);
		callback(go);
	}

	void callback(GameObject go)
	{
		isCrusadeMapLoaded = true;
		go_crusade_map = go;
		crusade_map = go_crusade_map.GetComponent<CrusadeMap>();
		if (crusade_map == null)
		{
			MissionsMapSettingUI msm_ui = go_crusade_map.GetComponent<MissionsMapSettingUI>();
			crusade_map = go_crusade_map.AddComponent<CrusadeMap>();
			crusade_map.setting = msm_ui;
			crusade_map.is_init = true;
			crusade_map.fillMissionComponent();
			crusade_map.updateMissionInfo();
		}

		crusade_map.checkIsAvailable();

		Managers.loaderManager().stopUpdateLoadProgress();
		Managers.blockedGUI().unblockLoading();

		SkyViewEventManager.onCrusadeMapLoad();
	}

	public CrusadeMissionUI findMissionUIFromId(byte need_mission_id)
	{
		if (crusade_map == null) return null;
		return crusade_map.findCrusadeMissionUIFromId(need_mission_id);
	}

	/// <summary>
	/// Включает/отключает карту
	/// </summary>
	public void setMapActive(bool is_active)
	{
		if (go_crusade_map)
		{
			go_crusade_map.SetActive(is_active);
		}
	}
}

/*
 * Shows a pooled soul avatar beside each non-little fight mission that has a soul on the current
 * map, and keeps it on its mission's screen position. initMissionSoul is called by MissionRootUI
 * after a map is built and again whenever the missions scene is set. It despawns old avatars and
 * spawns new ones under a lazily created root. LateUpdate repositions each avatar every frame, and
 * disabling the component returns all avatars to the pool.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissionSoulUI : MonoBehaviour
{
	private GameObject                          ava_root = null;
	/// <summary>
	/// Keyed by mission id. Clearing it before each rebuild keeps Add from seeing a duplicate key.
	/// </summary>
	private Dictionary<MissionId, GameObject>   soul_avas = new Dictionary<MissionId, GameObject>();
	private Vector3                             AVA_SCALE = new Vector3( 0.4f, 0.4f, 0.4f );


	void Awake() {
		SkyViewEventManager.viewSceneSet += this.onViewSceneSet;
	}


	void onViewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
		if (new_location == SceneLocationId.LOC_MISSIONS) {
			initMissionSoul( Managers.missionRootUI().curMapId );
		}
	}


	public void initMissionSoul(byte map_id) {
		if( ava_root == null ) {
			ava_root = new GameObject();
			// Created once and reused for every later map.
			ava_root.transform.SetParent( base.transform );
		}

		resetMissionSoul();

		var missions_info = GlobalCache.p_viewer.getMissionsMapDoneInfo( map_id );

		for (byte i = 0; i < missions_info.getMissionsCount(); ++i) {
			MissionDoneInfo mission = missions_info.getMissionDoneInfo (i);
			if (mission is FightMissionDoneInfo) {
				setMissionPrize ((FightMissionDoneInfo)mission);
			}
		}
	}


	private void resetMissionSoul() {
		foreach (MissionId mission_id in soul_avas.Keys) {
			GameObject go;

			soul_avas.TryGetValue (mission_id, out go);
			if (go != null) {
				PoolManager.itemsPool.Despawn (go);
			}
		}

		soul_avas.Clear ();
	}


	private void setMissionPrize(FightMissionDoneInfo fm_done_info) {
		// Little missions and missions with soul_id 0 get no avatar.
		if (fm_done_info.fightMission.isLittleMission) {
			return;
		}
		if (fm_done_info.fightMission.soul_id == 0) {
			return;
		}

		var soul_ava = PoolManager.itemsPool.Spawn (ItemsUIIds.SOUL_AVA, Vector3.zero, Quaternion.identity, ava_root.transform);
		// Moved to the "BlackOut" sorting layer and scaled to 0.4 on every axis.
		LayersManager.changeSortingLayer (soul_ava, "BlackOut");

		soul_ava.transform.localScale = AVA_SCALE;
		soul_ava.GetComponent<SoulAvaUI> ().initAva (fm_done_info.fightMission.soul_id);

		soul_avas.Add (fm_done_info.getMissionId(), soul_ava);
	}
	

	/// <summary>
	/// LateUpdate runs after all Update calls, so avatars follow any camera movement from the same
	/// frame.
	/// </summary>
	void LateUpdate() {
		if (soul_avas.Count <= 0) {
			return;
		}

		foreach (MissionId mission_id in soul_avas.Keys) {
			GameObject          go;

			soul_avas.TryGetValue (mission_id, out go);
			if (go != null) {
				setPosition (go, mission_id);
			}
		}
	}


	private void setPosition(GameObject go_item, MissionId mission_id) {
		Vector3  pos = Vector3.zero; 
		MissionUI mission = Managers.missionRootUI().findMissionUIFromId (mission_id);
		if (mission != null) {
			// Screen position of the mission's transform; if the mission is not found on the
			// loaded map, the avatar goes to (0, 0) instead.
			pos = CommonFuncsView.screenPosFrom3DInvert (mission.transform, false, false, false);

		}
		// Only x and y come from the mission; z is always 10.
		go_item.transform.position = new Vector3 (pos.x, pos.y, 10);
	}


	void OnDisable() {
		resetMissionSoul ();
	}


	void OnDestroy() {
		SkyViewEventManager.viewSceneSet -= this.onViewSceneSet;
	}
}

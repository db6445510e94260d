/*
 * Builds a scrollable list of map pointers showing where a soul (by barrack item) or a rune can be
 * found. findSouls and findRunes run the same sequence: clear the grid and both mission
 * collections, fill the collections through the model lookups, then decide for each special
 * location (boss, crusade, prize chest) whether it is hidden or placed before or after the
 * missions. Pointers are spawned in that order and the grid is laid out again. The fallback text
 * is set on each call and shown only when nothing was spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPointerListUI : MonoBehaviour {

	tk2dTextMesh tm_find_title;
	tk2dTextMesh tm_find_done;

	GridLayout gl;
	tk2dUIScrollableArea scroll;

	ICollection<MissionId> availble_missions = new List<MissionId>();
	ICollection<MissionId> closed_missions = new List<MissionId>();

	/// <summary>
	/// Sets where a special-location pointer goes relative to the mission pointers.
	/// checkShowMapStatuses is only asked for IN_THE_BEGINING and IN_THE_END, so UNKNOWN and
	/// DONT_SHOW spawn nothing.
	/// </summary>
	enum ShowMapStatus : int {
		UNKNOWN = 0,
		DONT_SHOW = 1,
		IN_THE_BEGINING = 2,
		IN_THE_END = 3,
	}
	ShowMapStatus boss_sms;
	ShowMapStatus crusade_sms;
	ShowMapStatus prise_chest_sms;

	void Awake() {
		scroll = GetComponentInChildren<tk2dUIScrollableArea>();
		gl = scroll.contentContainer.GetComponent<GridLayout>();
		tm_find_title = transform.Find("TextFind").GetComponent<tk2dTextMesh>();
		tm_find_done = transform.Find("TextDone").GetComponent<tk2dTextMesh>();

		// Called once right away so the title has text before the first language change.
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
	}
	
	public void findSouls( BarrackItemId barrack_id ){
		// Must come first: old pointers would otherwise stay in the grid and skew the childCount
		// check in updateScroll. The collections must also be empty before the lookups fill them
		// by ref.
		clear();
		
		SoulModel.findSoulLocations( barrack_id, ref availble_missions, ref closed_missions);
		tm_find_done.text = DialogsS.DLG_FIND_SOUL_NOT_SOUL_MISSION_NONE;

		boss_sms = findShowMapStatus(23, GlobalCache.canGetInBosses(barrack_id));
		crusade_sms = findShowMapStatus(33, GlobalCache.canGetInCrusade(barrack_id));
		prise_chest_sms = ShowMapStatus.DONT_SHOW;

		checkShowMapStatuses(ShowMapStatus.IN_THE_BEGINING);
		drawMissionPointer();
		checkShowMapStatuses(ShowMapStatus.IN_THE_END);

		updateScroll();
	}
	
	public void findRunes( RuneItemId rune_item_id ) {
		clear();
		
		boss_sms = ShowMapStatus.DONT_SHOW;
		crusade_sms = ShowMapStatus.DONT_SHOW;
		prise_chest_sms = findShowMapStatus(6, RuneModel.canRuneBeFoundInPrizeChests(rune_item_id));
		RuneModel.findRuneLocations( rune_item_id, ref availble_missions, ref closed_missions );
		tm_find_done.text = RuneModel.isPart(rune_item_id) ? 
			DialogsS.DLG_RUNE_ITEM_FIND_MISSION_NONE_PART :
			DialogsS.DLG_RUNE_ITEM_FIND_MISSION_NONE_RUNE;
		
		checkShowMapStatuses(ShowMapStatus.IN_THE_BEGINING);
		drawMissionPointer();
		checkShowMapStatuses(ShowMapStatus.IN_THE_END);

		updateScroll();
	}

	void checkShowMapStatuses(ShowMapStatus need_status){
		if (need_status == boss_sms) {
			spawnMapPointer().adjustBossPointer();
		}
		
		if (need_status == crusade_sms) {
			spawnMapPointer().adjustCrusadePointer();
		}	

		if (need_status == prise_chest_sms) {
			spawnMapPointer().adjustChestPrizePointer();
		}
	}
	
	/// <summary>
	/// Example: show true and the viewer has need_level gives IN_THE_BEGINING. Show true with the
	/// level not reached gives IN_THE_END, so locked locations sink below the missions. Show false
	/// gives DONT_SHOW.
	/// </summary>
	ShowMapStatus findShowMapStatus(short need_level, bool show){
		if (show) {
			if (GlobalCache.p_viewer.hasNeededLevel(need_level)) {
				return ShowMapStatus.IN_THE_BEGINING;
			} else {
				return ShowMapStatus.IN_THE_END;
			}
		} else {
			return ShowMapStatus.DONT_SHOW;
		}
	}

	void drawMissionPointer() {
		foreach(MissionId id in availble_missions){
			spawnMapPointer().adjustMissionPointer(id, true);
		}
		foreach(MissionId id in closed_missions){
			spawnMapPointer().adjustMissionPointer(id, false);
		}
	}

	/// <summary>
	/// Each pointer is parented to the grid and takes the title's sorting layer.
	/// </summary>
	MapPointerUI spawnMapPointer() {
		return this.mySpawnItem(ItemsUIIds.MAP_POINTER, gl.transform, tm_find_title.SortingLayer).GetComponent<MapPointerUI>();
	}

	void updateScroll() {
		gl.updatePosAndContentLength(scroll);
		// The none-found text is visible only when the grid ended up with no pointer at all.
		tm_find_done.gameObject.SetActive(gl.childCount <= 0);
	}

	void clear() {
		this.myDespawnItems(gl);
		availble_missions.Clear();
		closed_missions.Clear();
	}


	void onChangeLanguage () {
		tm_find_title.text = DialogsS.DLG_RUNE_ITEM_FIND_WHERE_FIND;
	}
}

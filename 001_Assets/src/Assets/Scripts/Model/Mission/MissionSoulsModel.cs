/*
 * A soul can be found only in the fight mission whose soul_id matches the barrack item. A big
 * mission always allows it, and a little mission allows it only until it is passed for the first
 * time. Anything that is not a fight logs an error and gives false.
 */
using UnityEngine;

class MissionSoulsModel {
	public static bool canFindSoulInMission(MissionId mission_id, BarrackItemId barrack_item_id) {
		FightMission fm = GlobalCache.getMissionBase(mission_id.map_id, mission_id.mission_id) as FightMission;
		if ( fm == null ) {
			Dbg.logErr("MissionModel.canFindSoulInMission( map_id {0}   mission_id {1}   barrack_item_id {2} )  fm == null!", mission_id.map_id, mission_id.mission_id, barrack_item_id);
			return false;
		}
		if ( fm.soul_id != barrack_item_id ) {
			return false;
		}
		if ( fm.isBigMission ) {
			return true;
		}
		return !MissionModel.isFightMissionPassedAtLeastOnce(mission_id.map_id, mission_id.mission_id);
	}
}

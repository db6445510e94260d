/*
 * Works out which runes can still be won from a mission. canFindRuneInMission chooses the fight
 * path or the task path from the mission definition. For a fight, the most the mission can give is
 * compared with what the viewer has already got. getMissionRunesInfo builds the list of remaining
 * drops, with chance and count, from a fight's done info.
 */
using UnityEngine;
using System.Collections.Generic;

class MissionRunesModel {

	public static bool canFindRuneInMission(MissionId mission_id, RuneItemId rune_item_id) {
		RuneItem ri = GlobalCache.getRuneItem(rune_item_id);
		if ( ri == null ) {
			return false;
		}
		MissionBase mb = GlobalCache.getMissionBase(mission_id);
		if ( mb.isFight ) {
			return canFindRuneInFightMission(mission_id, ri);
		}
		if ( mb.isTask ) {
			return canFindRuneInTaskMission(mission_id, ri);
		}
		return false;
	}

	/// <summary>
	/// idx is the rune's place in the mission's rune list, and the same index is used in
	/// runes_got_counts. A cap of 5 with 3 already got returns true.
	/// </summary>
	static bool canFindRuneInFightMission(MissionId mission_id, RuneItem ri) {
		FightMission fm = GlobalCache.getMissionBase(mission_id) as FightMission;
		if ( fm == null ) {
			Dbg.logErr("MissionRunesModel.canFindRuneInFightMission( map_id {0}   mission_id {1}   rune_item_id {2} )  fm == null!", mission_id.map_id, mission_id.mission_id, ri.rune_item_id);
			return false;
		}
		int idx = System.Array.IndexOf(fm.runes_ids.rune_ids, ri.rune_item_id);
		if ( idx < 0 ) {
			return false;
		}
		ushort cnt1 = runesCountInFightMission(fm, ri, idx);
		ushort cnt2 = runesGotInFightMission(fm, ri, idx, mission_id);
		return cnt1 > cnt2;
	}

	/// <summary>
	/// A big mission is measured against its 3-star cap, the highest it can give.
	/// </summary>
	static ushort runesCountInFightMission(FightMission fm, RuneItem ri, int idx) {
		if ( fm.isLittleMission ) {
			return ri.getMaxRunesForOneTimeMission();
		} else {
			return ri.getMaxRunesForStarMission(3);
		}
	}

	static ushort runesGotInFightMission(FightMission fm, RuneItem ri, int idx, MissionId mission_id) {
		FightMissionDoneInfo fmdi = GlobalCache.p_viewer.getMissionDoneInfo(mission_id) as FightMissionDoneInfo;
		if ( fmdi == null ) {
			return 0;
		}
		if ( fm.isLittleMission ) {
			return fmdi.isPassedAtLeastOnce ? ri.getMaxRunesForOneTimeMission() : (ushort)0;
		} else {
			return fmdi.runes_got_counts.counts[idx];
		}
	}

	/// <summary>
	/// Any existing rune counts as findable in a task mission until that task's award is received.
	/// </summary>
	static bool canFindRuneInTaskMission(MissionId mission_id, RuneItem ri) {
		TaskMissionDoneInfo tmdi = GlobalCache.p_viewer.getMissionDoneInfo(mission_id) as TaskMissionDoneInfo;
		if ( tmdi == null ) {
			return false;
		}
		if ( tmdi.isAwardGot ) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns null for null input. Rune id 0 and unknown runes are skipped. For a big mission
	/// whose cap at the current stars is 4 with 1 already got, the entry has a count of 3 and the
	/// chance for those stars. A little mission lists its runes at 100% until it is passed once.
	/// </summary>
	public static List<MissionRuneInfo> getMissionRunesInfo(FightMissionDoneInfo fmdi) {
		if ( fmdi == null ) {
			return null;
		}
		FightMission fm = GlobalCache.getMissionBase(fmdi.getMissionId().map_id, fmdi.getMissionId().mission_id) as FightMission;
		RuneItemId[] ids = fm.runes_ids.rune_ids;
		ushort[] counts = fmdi.runes_got_counts.counts;
		byte stars = fmdi.stars;
		List<MissionRuneInfo> runes_info = new List<MissionRuneInfo>();
		for ( int i = 0; i < fm.runes_ids.Count; ++i ) {
			RuneItemId rune_item_id = ids[i];
			if ( (ushort)rune_item_id <= 0 ) {
				continue;
			}
			RuneItem ri = GlobalCache.getRuneItem(rune_item_id);
			if ( ri == null ) {
				continue;
			}
			ushort max_count_to_get = 0;
			if ( fm.isBigMission ) {
				max_count_to_get = ri.getMaxRunesForStarMission(stars);
			} else {
				max_count_to_get = ri.getMaxRunesForOneTimeMission();
			}
			ushort current_count = counts[i];
			// When the cap is already reached, the difference is 0 and the rune is skipped.
			ushort need_get_count = (ushort)(max_count_to_get - current_count);
			if ( need_get_count <= 0 ) {
				continue;
			}
			int chance = 100;
			if ( fm.isLittleMission ) {
				if ( fmdi.isPassedAtLeastOnce ) {
					continue;
				}
			} else {
				chance = ri.getRuneChance(stars);
				if ( chance <= 0 ) {
					continue;
				}
			}
			runes_info.Add(new MissionRuneInfo(rune_item_id, chance, need_get_count));
		}
		return runes_info;
	}
}

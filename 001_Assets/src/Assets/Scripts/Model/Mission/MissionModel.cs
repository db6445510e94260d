/*
 * Sits between the server layer, the viewer's progress data and the UI for missions and maps.
 * Server mission events come in through initListeners and go back out as client events. Open maps,
 * task states, stars and completion percentages are worked out from the viewer's done info in
 * GlobalCache.p_viewer and the mission definitions from GlobalCache.getMissionBase. Requests such
 * as starting, raiding or claiming awards go to ServerMissions, and some of them update local
 * viewer data when the server reports success. Map 5 is always treated as closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionModel {
	/// <summary>
	/// The handlers are kept in static fields so initListeners subscribes these same delegate
	/// objects each time.
	/// </summary>
	static ServerEventManagerMissions.OnOneMissionDoneInfo      on_one_mission_done_info = onOneMissionDoneInfo;
	static ServerEventManagerMissions.OnPortalMissionEntered    on_portal_mission_entered = onPortalMissionEntered;
	static ServerEventManagerMissions.OnTaskMissionOpened       on_task_mission_opened = onTaskMissionOpened;
	static ServerEventManagerMissions.OnTaskMissionAwardGot     on_task_mission_award_got = onTaskMissionAwardGot;
	static ServerEventManagerMissions.OnMissionMapPassedAwardInfo on_mission_map_passed_award_info = onMissionMapPassedAwardInfo;

	/// <summary>
	/// Nothing is forwarded until this runs; each call adds another subscription, so calling it
	/// twice sends every event twice.
	/// </summary>
	public static void initListeners() {
		ServerEventManagerMissions.onOneMissionDoneInfo += on_one_mission_done_info;
		ServerEventManagerMissions.onPortalMissionEntered += on_portal_mission_entered;
		ServerEventManagerMissions.onTaskMissionOpened += on_task_mission_opened;
		ServerEventManagerMissions.onTaskMissionAwardGot += on_task_mission_award_got;
		ServerEventManagerMissions.onMissionMapPassedAwardInfo += on_mission_map_passed_award_info;
	}

	public static void onOneMissionDoneInfo(MissionId mission_id) {
		ClientEventManagerBase.invoke(ClientEventManagerMissions.onOneMissionDoneInfo, mission_id);
	}

	public static void onPortalMissionEntered(MissionId mission_id) {
		ClientEventManagerBase.invoke(ClientEventManagerMissions.onPortalMissionEntered, mission_id);
	}

	public static void onTaskMissionOpened(MissionId mission_id) {
		ClientEventManagerBase.invoke(ClientEventManagerMissions.onTaskMissionOpened, mission_id);
	}

	public static void onTaskMissionAwardGot(MissionId mission_id) {
		ClientEventManagerBase.invoke(ClientEventManagerMissions.onTaskMissionAwardGot, mission_id);
	}

	public static void onMissionMapPassedAwardInfo() {
		ClientEventManagerBase.invoke(ClientEventManagerMissions.onMissionMapPassedAwardInfo);
	}

	public static bool canFindRuneInMission(MissionId mission_id, RuneItemId rune_item_id) {
		return MissionRunesModel.canFindRuneInMission(mission_id, rune_item_id);
	}

	public static bool canFindSoulInMission(MissionId mission_id, BarrackItemId barrack_item_id) {
		return MissionSoulsModel.canFindSoulInMission(mission_id, barrack_item_id);
	}

	public static List<MissionRuneInfo> getMissionRunesInfo(FightMissionDoneInfo fmdi) {
		return MissionRunesModel.getMissionRunesInfo(fmdi);
	}

	/// <summary>
	/// The checks run in order: units present, units have energy, map can be opened, mission is a
	/// fight. The first one that fails decides the result.
	/// </summary>
	public static bool canStartFightMission(byte map_id, byte mission_id) {
		if ( brigadeNoUnits() ) {
			return false;
		}
		if ( !UnitsModel.hasBrigadeUnitsEnergy() ) {
			return false;
		}
		if ( !canOpenMap(map_id) ) {
			return false;
		}
		MissionBase mb = GlobalCache.getMissionBase(map_id, mission_id);
		if ( !mb.isFight ) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// True when the viewer has no units in the brigade.
	/// </summary>
	public static bool brigadeNoUnits() {
		return GlobalCache.p_viewer.brigadeUnitsCount == 0;
	}

	public static bool hasEnoughLevel(byte map_id) {
		MissionsMap mm = GlobalCache.getMissionsMap(map_id);
		return GlobalCache.p_viewer.level.level >= mm.min_level;
	}

	/// <summary>
	/// An item id of 0 means the map needs no item. Otherwise the viewer must hold at least one of
	/// that rune.
	/// </summary>
	public static bool hasEnoughItem(byte map_id) {
		MissionsMap mm = GlobalCache.getMissionsMap(map_id);
		if ( (ushort)mm.item_for_map_needed == 0 ) {
			return true;
		}
		return GlobalCache.p_viewer.hasRunes(mm.item_for_map_needed, 1);
	}

	public static bool startFightMission(byte map_id, byte mis_id) {
		Dbg.log("MissionModel.startFightMission", true);
		return ServerMissions.startMissionBattle(map_id, mis_id);
	}

	/// <summary>
	/// Logs an error and returns false for missions that are not fights. Returns false when the
	/// viewer has no fight done info for the mission.
	/// </summary>
	public static bool isFightMissionPassedAtLeastOnce(byte map_id, byte mission_id) {
		MissionBase mb = GlobalCache.getMissionBase(map_id, mission_id);
		if ( !mb.isFight ) {
			Dbg.logErr("isFightMissionPassedAtLeastOnce( {0}, {1} )   mission is NOT a fight!   (type {2})", map_id, mission_id, mb.type);
			return false;
		}
		FightMissionDoneInfo fmdi = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id) as FightMissionDoneInfo;
		if ( fmdi == null ) {
			return false;
		}
		return fmdi.isPassedAtLeastOnce;
	}
	
	/// <summary>
	/// Gives every reason the map is closed, not only the first. A map that is not reached and
	/// needs a higher level gives [NeedCome, NeedLevel]. CanOpen appears only when the list would
	/// otherwise be empty.
	/// </summary>
	public static List<MapState> getMapStates(byte map_id) {
		List<MapState> map_states = new List<MapState>();
		if ( !isComeToMap(map_id) ) {
			map_states.Add(MapState.NeedCome);
		}
		if ( !hasEnoughLevel(map_id) ) {
			map_states.Add(MapState.NeedLevel);
		}
		// Map 5 always gets NeedParagon, even when the item is held, which matches canOpenMap
		// refusing it.
		if ( !hasEnoughItem(map_id) || map_id == 5 ) {
			map_states.Add(MapState.NeedParagon);
		}
		if ( map_states.Count == 0 ) {
			map_states.Add(MapState.CanOpen);
		}
		return map_states;
	}


	/// <summary>
	/// A map opens only when the viewer has reached it, has the minimum level and holds any item it
	/// requires.
	/// </summary>
	public static bool canOpenMap(byte map_id) {
		if ( map_id == 5 ) {
			Dbg.logWarning("MissionModel.canOpenMap( {0} )   force set return to false, because map is not drawn", map_id);
			return false;
		}
		return isComeToMap(map_id) && hasEnoughLevel(map_id) && hasEnoughItem(map_id);
	}

	public static int passedPercentsMap(byte map_id) {
		MissionsMapDoneInfo mmdi = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
		if ( canOpenMap(map_id) ) {
			return passedPercents(mmdi);
		} else {
			return 0;
		}
	}

	/// <summary>
	/// The exact 100 when both totals match also covers a map with 0 of 0 points, which the
	/// division would turn into NaN. Otherwise 7 of 20 points gives 35 and 2 of 3 gives 66.67,
	/// which rounds to 67.
	/// </summary>
	static int passedPercents(MissionsMapDoneInfo info) {
		int max_progress_points = info.missionsMaxProgressPoints();
		int count = info.missionsProgressPoints();
		if ( max_progress_points == count ) {
			return 100;
		} else {
			return System.Convert.ToInt32(count / (float)max_progress_points * 100);
		}
	}

	/// <summary>
	/// Finds the first of maps 0 to 9 that now has 3 stars and more stars than the stored
	/// passed-award value for that map, and returns it through the ref parameters. When it returns
	/// false the ref values are left as they were. The award holder's list must have at least 10
	/// entries.
	/// </summary>
	public static bool getMapIdAndStarsForPassedAwards(ref byte map_id, ref byte stars) {
		List<byte> vmp = GlobalCache.p_viewer.map_passed_awards_holder.getMapPassedAsList();
		List<byte> sms = getPassedStarsMapAsList();
		for ( byte i = 0; i < 10; ++i ) {
			byte L1 = vmp[i];
			byte L2 = sms[i];
			if ( L2 > L1 && L2 == 3 ) {
				map_id = i;
				stars = L2;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Always 10 entries, one for each map id from 0 to 9, and 0 for maps that cannot be opened.
	/// </summary>
	public static List<byte> getPassedStarsMapAsList() {
		List<byte> list = new List<byte>();
		for ( byte i = 0; i < 10; ++i ) {
			list.Add(passedStarsMap(i));
		}
		return list;
	}

	public static byte passedStarsMap(byte map_id) {
		MissionsMapDoneInfo info = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
		if ( canOpenMap(map_id) ) {
			return passedStars(info);
		} else {
			return 0;
		}
	}

	/// <summary>
	/// A map's stars are those of its weakest mission: missions with 3, 2 and 3 stars give 2. Any
	/// mission with no done info gives 0. A map with no missions gives 3.
	/// </summary>
	static byte passedStars(MissionsMapDoneInfo info) {
		byte stars = 3;
		for ( byte mission_id = 0; mission_id < info.getMissionsCount(); ++mission_id ) {
			byte s = passedStars(info.getMissionDoneInfo(mission_id));
			if ( s < stars ) {
				stars = s;
			}
		}
		return stars;
	}

	/// <summary>
	/// Only a big fight mission keeps a real star count. Little fights, tasks and portals give
	/// either 0 or 3, and any other mission type gives 0.
	/// </summary>
	static byte passedStars(MissionDoneInfo mission_done) {
		if ( mission_done == null ) {
			return 0;
		}
		switch ( mission_done.missionType ) {
		case MissionType.MISSION_TYPE_FIGHT: {
			FightMissionDoneInfo fmdi = mission_done as FightMissionDoneInfo;
			if ( fmdi.fightMission.isLittleMission ) {
				return (!fmdi.isPassedAtLeastOnce ? (byte)0 : (byte)3);
			} else {
				return fmdi.stars;
			}
		}
		case MissionType.MISSION_TYPE_TASK: {
			TaskMissionDoneInfo tmdi = mission_done as TaskMissionDoneInfo;
			return (!tmdi.isAwardGot ? (byte)0 : (byte)3);
		}
		case MissionType.MISSION_TYPE_PORTAL: {
			PortalMissionDoneInfo pmdi = mission_done as PortalMissionDoneInfo;
			// For a portal mission, 3 stars depend on isTodo, not on any completion flag.
			return (!pmdi.isTodo ? (byte)0 : (byte)3);
		}
		}
		return 0;
	}

	public static bool canOpenMoreThanOneMap() {
		return canOpenMap(1) || canOpenMap(2);
	}

	/// <summary>
	/// A map counts as reached when the viewer has done info for it.
	/// </summary>
	public static bool isComeToMap(byte map_id) {
		MissionsMapDoneInfo info = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
		return info != null;
	}

	/// <summary>
	/// Gives the highest map id that can be opened; dictionary order does not matter. Returns 0
	/// when none can be opened, which looks the same as map 0.
	/// </summary>
	public static byte getLastOpenMap() {
		Dictionary<byte, MissionsMapDoneInfo> all = GlobalCache.p_viewer.getAllMissionDoneInfo();
		byte id = 0;
		foreach ( KeyValuePair<byte, MissionsMapDoneInfo> kvp in all ) {
			if ( !canOpenMap(kvp.Key) ) {
				continue;
			}
			if ( id < kvp.Key ) {
				id = kvp.Key;
			}
		}
		return id;
	}

	/// <summary>
	/// Gives the highest mission index whose isTodo is set. If isTodo is set at 0, 1 and 2, the
	/// result is 2. With no map data it raises a client error event and returns 0.
	/// </summary>
	public static byte getLastOpenMission(byte map_id) {
		MissionsMapDoneInfo info = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
		byte last_open_mis = 0;
		if ( info == null ) {
			string err = string.Format("MissionModel.getLastOpenMission( {0} )   MissionsMapDoneInfo = null: No data for the map mission!", map_id);
			ClientEventManagerBase.invokeError(err);
		} else {
			for ( byte mission_id = 0; mission_id < info.getMissionsCount(); ++mission_id ) {
				MissionDoneInfo mdi = info.getMissionDoneInfo(mission_id);
				if ( mdi.isTodo ) {
					last_open_mis = mission_id;
				}
			}
		}
		return last_open_mis;
	}

	/// <summary>
	/// True only for a portal mission whose dialog has not been opened yet.
	/// </summary>
	public static bool canOpenPortalMissionDlg(byte map_id, byte mission_id) {
		PortalMissionDoneInfo pmdi = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id) as PortalMissionDoneInfo;
		if ( pmdi == null ) {
			return false;
		}
		if ( pmdi.wasPortalDlgOpened ) {
			return false;
		}
		return true;
	}

	public static bool openPortalMissionDlg(byte map_id, byte mission_id) {
		bool result = ServerMissions.openPortalMissionDlg(map_id, mission_id);
		return result;
	}

	/// <summary>
	/// True when the viewer holds needed_count of the task's needed rune.
	/// </summary>
	public static bool hasViewerTaskRequirements(byte map_id, byte mission_id) {
		TaskMission tm = GlobalCache.getMissionBase(map_id, mission_id) as TaskMission;
		return GlobalCache.p_viewer.hasRunes(tm.needed_rune_id, tm.needed_count);
	}

	public static bool canGetTaskMissionAward(MissionId mission_idx) { 
		return canGetTaskMissionAward(mission_idx.map_id, mission_idx.mission_id);
	}

	/// <summary>
	/// The task must have been taken, its award not yet received, and the runes it needs held.
	/// </summary>
	public static bool canGetTaskMissionAward(byte map_id, byte mission_id) {
		TaskMissionDoneInfo m = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id) as TaskMissionDoneInfo;
		if ( m == null ) {
			return false;
		}
		if ( !m.isTaskGot ) {
			return false;
		}
		if ( m.isAwardGot ) {
			return false;
		}
		if ( !hasViewerTaskRequirements(map_id, mission_id) ) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// When the server accepts the claim, the task's rune cost is also subtracted from the local
	/// viewer data.
	/// </summary>
	public static bool getTaskMissionAward(MissionId mission_idx) {
		bool result = ServerMissions.getTaskMissionAward(mission_idx.map_id, mission_idx.mission_id);
		if ( result ) {
			TaskMission tm = GlobalCache.getMissionBase(mission_idx.map_id, mission_idx.mission_id) as TaskMission;
			GlobalCache.p_viewer.subtractRunesCnt(tm.needed_rune_id, tm.needed_count);
		}

		return result ;
	}

	public static bool getAwardMapPassed(byte map_id, byte for_stars) {
		bool result = ServerMissions.getAwardMapPassed(map_id, for_stars);
		return result;
	}

	/// <summary>
	/// Returns the same list for every map and star count: 100 crystals, 10000 gold and 20 potions
	/// of type 2.
	/// </summary>
	public static List<TaskAwardBase> getMapPassedAwards(byte map_id, byte for_stars) {
		List<TaskAwardBase> l = new List<TaskAwardBase>();
		l.Add( AwardBaseUIFactory.getTaskAwardCrystal(100) );
		l.Add(AwardBaseUIFactory.getTaskAwardGold(10000));
		l.Add(AwardBaseUIFactory.getTaskAwardPotion(PotionType.POTION_TYPE_2, 20));

		return l;
	}

	public static bool raidMissionBattle(byte map_id, byte mission_id, byte raid_count) {
		// Raid state is cleared before the request is sent.
		CurState.clearForRaid();
		bool result = ServerMissions.raidMissionBattle(map_id, mission_id, raid_count);
		return result;
	}

	/// <summary>
	/// True only for a task mission that exists in the viewer data and has not been taken yet.
	/// </summary>
	public static bool canOpenTaskMission(byte map_id, byte mission_id) {
		TaskMissionDoneInfo tmdi = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id) as TaskMissionDoneInfo;
		if ( tmdi == null ) {
			return false;
		}
		if ( tmdi.isTaskGot ) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// The checks run in this order, so a task whose award is already received reports Complete
	/// even if the runes are held again. Closed covers missing data and missions whose isTodo is
	/// not set.
	/// </summary>
	public static MissionQuestState getTaskState(byte map_id, byte mission_id) { 
		TaskMissionDoneInfo tmdi = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id) as TaskMissionDoneInfo;
		if ( tmdi == null || !tmdi.isTodo ) {
			return MissionQuestState.Close;
		}
		if ( !tmdi.isTaskGot ) {
			return MissionQuestState.CanGetTask;
		}
		if ( tmdi.isAwardGot ) {
			return MissionQuestState.Complete;
		}
		if ( hasViewerTaskRequirements(map_id, mission_id) ) {
			return MissionQuestState.CanComplete;
		}
		return MissionQuestState.InProgress;
	}

	public static MissionQuestState getTaskState(MissionId mission_idx) {
		return getTaskState(mission_idx.map_id, mission_idx.mission_id);
	}

	public static bool openTaskMission(MissionId mission_idx) {
		bool result = ServerMissions.openTaskMission(mission_idx.map_id, mission_idx.mission_id);
		return result;
	}

	/// <summary>
	/// Gives the first mission index whose task award can be claimed. Returns 0 when there is none
	/// and when map data is missing, so the result alone cannot tell these apart from mission 0.
	/// </summary>
	public static byte getMissionIdCanGetTaskMissionAward(byte map_id) {
		MissionsMapDoneInfo mmdi = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
		if ( mmdi == null ) {
			Dbg.logWarning("MissionModel.getMissionIdCanGetTaskMissionAward( map_id {0} )", map_id);
			return 0;
		}
		for ( byte i = 0; i < mmdi.getMissionsCount(); ++i ) {
			if ( canGetTaskMissionAward(map_id, i) ) {
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Among big fight missions from index 1 up that show at least 1 star, picks the one with the
	/// lowest total unit power. With powers 500, 300 and 300, the first 300 wins because ties keep
	/// the earlier mission. If no mission qualifies, it returns 0 and found_mission_power stays at
	/// the starting value of 1000000000000.
	/// </summary>
	public static byte findEasiestMissionId(byte map_id, out ulong found_mission_power) {
		found_mission_power = 1000000000000ul;
		MissionsMapDoneInfo mmdi = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
		if (mmdi == null) {
			return 0;
		}
		
		byte easiest_mission_id = 0;
		for ( byte i = 1; i < mmdi.getMissionsCount(); ++i ) {
			MissionDoneInfo mdi = mmdi.getMissionDoneInfo(i);
			if ( !mdi.isFight ) {
				continue;
			}
			FightMissionDoneInfo fm = mdi as FightMissionDoneInfo;
			if ( !fm.fightMission.isBigMission ) {
				continue;
			}
			if ( fm.view_stars < 1 ) {
				continue;
			}
			ulong t = fm.unitsTotalPower;
			if ( t < found_mission_power ) {
				easiest_mission_id = i;
				found_mission_power = t;
			}
		}
		return easiest_mission_id;
	}

	/// <summary>
	/// Returns 0 when the mission has no done info or is not a fight.
	/// </summary>
	public static ulong fightMissionPower(MissionId mission_id) {
		MissionDoneInfo mdi = GlobalCache.p_viewer.getMissionDoneInfo(mission_id.map_id, mission_id.mission_id);
		if (mdi == null) {
			return 0;
		}
		if (mdi as FightMissionDoneInfo != null) {
			return (mdi as FightMissionDoneInfo).unitsTotalPower;
		}

		return 0;
	}

	public static bool hasMissionStars(MissionId mission_idx) {
		return hasMissionStars(mission_idx.map_id, mission_idx.mission_id);
	}

	/// <summary>
	/// Only big fight missions have stars. A mission that is not a fight logs an error and gives
	/// false.
	/// </summary>
	public static  bool hasMissionStars(byte map_id, byte mission_id) {
		FightMission fm = GlobalCache.getMissionBase(map_id, mission_id) as FightMission;
		if ( fm == null ) {
			Dbg.logErr("MissionModel.hasMissionStars not Fight mission");
			return false;
		}
		return fm.isBigMission;
	}
}

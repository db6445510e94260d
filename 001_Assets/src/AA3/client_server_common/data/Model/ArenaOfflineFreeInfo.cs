/*
 * Tracks how many free offline-arena battles remain and when the next one becomes available. The
 * constants set reset hours of 6, 12 and 18, a cap of 5 free battles, and a delay of 3000 added to
 * the stored time before another free battle is allowed. The count and the time of the last free
 * battle come from fromBytes. Every query first calls checkForReset, which zeroes the count once
 * the reset hour following the stored time has passed. It leaves the stored time unchanged.
 */
using System;

/*
 * Consts for arena offline free battle count.
 * */
public class ArenaOfflineFreeConsts {
	public const byte ARENA_OFFLINE_FREE_RESET_TIME_1 = 6;
	public const byte ARENA_OFFLINE_FREE_RESET_TIME_2 = 12;
	public const byte ARENA_OFFLINE_FREE_RESET_TIME_3 = 18;

	public const byte MAX_ARENA_OFFLINE_FREE_COUNT = 5;
	public const ulong ARENA_OFFLINE_FREE_DELAY = 3000;
	public const int ARENA_OFFLINE_PRICE = 5;

	public const byte ARENA_OFFLINE_REFLECTED_ATTACKS_CRYSTALS_REWARD = 1;
}

/*
 * Info for arena offline free battle count.
 * */
public class ArenaOfflineFreeInfo {

	public byte arena_offline_free_cnt;
	public ulong arena_offline_free_time;

	public ArenaOfflineFreeInfo() {
	}

	public void fromBytes(MyBinaryReader bytes) {
        arena_offline_free_cnt = bytes.ReadByte();
        arena_offline_free_time = bytes.ReadUInt64();
		
		Dbg.logFormat("ArenaOfflineFreeInfo.fromBytes()  arena_offline_free_cnt {0}  arena_offline_free_time {1}",
			arena_offline_free_cnt, arena_offline_free_time);
	}

	/// returns free chances count
	public byte freeChances() {
		checkForReset();

		// Remaining chances are the cap minus the used count; for example, 2 used gives 3.
		return (byte)(ArenaOfflineFreeConsts.MAX_ARENA_OFFLINE_FREE_COUNT - arena_offline_free_cnt);
	}

	public bool noFreeChances() {
		return freeChances() == 0;
	}

	public float secondsToFreeArenaOffline() {
		checkForReset();

		// The stored time plus the delay is the moment the next free battle unlocks. Once that
		// moment has passed the wait is 0; otherwise the seconds from now until then are returned.
		if(arena_offline_free_time + ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_DELAY < MyTime.curTime) {
			return 0;
		}

		return MyTime.secondsFromCurTimeToNextCurTime(arena_offline_free_time + ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_DELAY);
	}

	/// <summary>
	/// Both conditions must hold: at least one chance remains and the delay has elapsed.
	/// </summary>
	public bool isFreeAvailable() {
		if (noFreeChances()) {
			return false;
		}

		return canFreeArenaOffline();
	}

	public bool canFreeArenaOffline() {
		return secondsToFreeArenaOffline() <= 0f;
	}

	public float secondsToNextFreeHourTime() {
		return (float)MyTime.timeToNext_DateTime(nextFreeDateTime()).TotalSeconds;
	}

	public byte nextFreeHourTime() {
		DateTime next_datetime = nextFreeDateTime();
		return (byte)next_datetime.Hour;
	}

	/// <summary>
	/// Finds the first reset hour after the stored time, with minutes dropped. For example, 13:40
	/// gives cur_hours 13, which is below 18, so 5 hours are added and the result is 18:00. For
	/// 20:15 the target is hour 30, so 10 hours are added and the result is 06:00 the next day.
	/// </summary>
	private DateTime nextFreeDateTime() {
		DateTime dt = MyTime.dateTimeFromULTime(arena_offline_free_time);
		
		int cur_hours = dt.Hour;
		int next_hour = 0;
		if (cur_hours < ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_RESET_TIME_1) {
			next_hour = ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_RESET_TIME_1;
		} else if (cur_hours < ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_RESET_TIME_2) {
			next_hour =ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_RESET_TIME_2;
		} else if (cur_hours < ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_RESET_TIME_3) {
			next_hour =ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_RESET_TIME_3;
		} else {
			//reset to last time
			next_hour = 24 + ArenaOfflineFreeConsts.ARENA_OFFLINE_FREE_RESET_TIME_1;
		}

		int hours_to_next_hour_time = next_hour - cur_hours;
		DateTime dt_a = dt.AddHours(hours_to_next_hour_time);
		// AddHours keeps the minutes and seconds, so the time is rebuilt on the whole hour.
		DateTime next_time = new DateTime(dt_a.Year, dt_a.Month, dt_a.Day, dt_a.Hour, 0, 0);
		return next_time;
	}

	private void reset() {
		Dbg.log("ArenaOfflineFreeInfo.reset() ", true);
		logForReset();
		arena_offline_free_cnt = 0;
		// but here we cannot change arena_offline_free_time because we don't know when request actually has been processed.
		// arena_offline_free_time will be changed on server and corrected on client when server will answer
	}

	private void logForReset() {
		DateTime cur_time_in_reg_tz = MyTime.Now;
		DateTime arena_offline_time_in_reg_tz = MyTime.dateTimeFromULTime(arena_offline_free_time);
		DateTime time_of_next_reset = nextFreeDateTime();

		Dbg.logFormat("   cur_time_in_reg_tz {0}  arena_offline_time_in_reg_tz {1}  time_of_next_reset {2}  arena_offline_free_cnt {3}"
			, cur_time_in_reg_tz, arena_offline_time_in_reg_tz, time_of_next_reset, arena_offline_free_cnt);
	}

	private void checkForReset() {
		// A reset happens only when the boundary after the last free battle already lies in the
		// past.
		if (nextFreeDateTime() >= MyTime.Now) {
			return;
		}
		reset();
	}
}

/**
 * Keeps right info about place in arena_offline_top.
 */
public class PlaceInTop {
	
	public int place_in_arena_offline;
	public int best_place_in_arena_offline;

	/// <summary>
	/// These snapshots are set by the update methods and compared against the latest values from
	/// the server.
	/// </summary>
	private int last_best_place_in_arena_offline;
	private int last_cur_place_in_arena_offline;

	public PlaceInTop() {
	}

	public void fromBytes(MyBinaryReader bytes) {
		place_in_arena_offline = bytes.ReadInt32();
        best_place_in_arena_offline = bytes.ReadInt32();
	}

	public void updatePrevBestPlaceInArenaOffline() {
		last_best_place_in_arena_offline = best_place_in_arena_offline;
	}

	public void updatePrevCurPlaceInArenaOffline() {
		last_cur_place_in_arena_offline = place_in_arena_offline;
	}

	public bool isBestPlaceBetterThanPrev() {
		// A lower number means a better place. A snapshot of 0 means none has been taken yet, so
		// this yields false. For example, last 10 and now 7 gives true.
		return last_best_place_in_arena_offline != 0 && last_best_place_in_arena_offline > best_place_in_arena_offline;
	}

	public bool isCurPlaceWorseThanPrev() {
		return last_cur_place_in_arena_offline != 0 && last_cur_place_in_arena_offline < place_in_arena_offline;
	}
	
	public bool isCurPlaceBetterThanPrev() {
		return last_cur_place_in_arena_offline != 0 && last_cur_place_in_arena_offline > place_in_arena_offline;
	}
}

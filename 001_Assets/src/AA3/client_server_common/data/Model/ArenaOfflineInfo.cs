/// <summary>
/// Groups the offline-arena state: place in the top, defence brigade, won-you list, free-battle
/// info and the number of paid battles per day. fromBytes reads these in a fixed order that must
/// match the stream layout, and the two accessors read through place_in_top.
/// </summary>
public class ArenaOfflineInfo {
    public PlaceInTop place_in_top = new PlaceInTop();
    public BrigadeSet defence_brigade = new BrigadeSet();
    public WonYouList won_you_list = new WonYouList();
    public ArenaOfflineFreeInfo arena_offline_free_info = new ArenaOfflineFreeInfo();
    public short arena_offline_paid_battles_per_day;

    public ArenaOfflineInfo() {
    }

	public void fromBytes(MyBinaryReader bytes) {
        place_in_top.fromBytes(bytes);
        defence_brigade.fromBytes(bytes);
        won_you_list.fromBytes(bytes);
        arena_offline_free_info.fromBytes(bytes);

        arena_offline_paid_battles_per_day = bytes.ReadInt16();
	}

	public int placeInTop() {
		return place_in_top.place_in_arena_offline;
	}

	public int bestPlaceInTop() {
		return place_in_top.best_place_in_arena_offline;
	}
}

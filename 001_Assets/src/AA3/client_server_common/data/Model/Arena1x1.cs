/*
 * class with info for Arena1x1 we want to keep in cashe.
 * */
 
public class Arena1x1 {
	public static ushort cnt_rate = 0;
	
	public static ushort cnt_gold;

	public static ushort cnt_crystals;
	
	public static BattleArena1x1WagerType search_wager_type;

	public Arena1x1() {
	}
	
	/// <summary>
	/// Puts every cached value back to its default so a reconnect starts from an empty state.
	/// </summary>
	public static void clearForReconnect () {
		cnt_rate = 0;
		cnt_crystals = 0;
		cnt_gold = 0;
		search_wager_type = BattleArena1x1WagerType.A1X1_NONE;
	}
}

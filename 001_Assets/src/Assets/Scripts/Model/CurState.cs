using System.Collections.Generic;



public static class CurState
{
	// the current battle as the main server described it (BATTLE_BASE_INFO)
	public static BattleBase cur_battle_base = null;

	// the current battle's state as the battle server keeps it
	public static BattleProcessor cur_battle_processor = null;

	// the result of the last battle that is not a raid; null while the battle goes on
	public static BattleResult battle_result = null;

	public static bool autobattle_mode = false;

	// the location the client last reported to the main server
	public static SceneLocationId cur_location = SceneLocationId.LOC_DEFAULT;

	// raid results and awards: one entry for each battle of the raid
	public static List<BattleResult> last_raid_result = new List<BattleResult>();
	public static List<List<TaskAwardBase>> last_raid_awards = new List<List<TaskAwardBase>>();


	public static void clearResult()
	{
		battle_result = null;
	} // end clearResult()


	public static void clearForRaid()
	{
		Dbg.log( "CurState.clearForRaid()", true );

		last_raid_result.Clear();
		last_raid_awards.Clear();
	} // end clearForRaid()


	public static void clearForReconnect()
	{
		Dbg.log( "CurState.clearForReconnect()", true );

		cur_battle_base = null;
		cur_battle_processor = null;
		battle_result = null;
		autobattle_mode = false;
		cur_location = SceneLocationId.LOC_DEFAULT;

		last_raid_result.Clear();
		last_raid_awards.Clear();
	} // end clearForReconnect()

} // end class CurState

/*
 * Keeps the viewer's soul data in step with server events and answers how many souls can still be
 * gained. initListeners hooks the two server events. Each handler updates
 * GlobalCache.p_viewer.souls before it raises the matching client event, so listeners see the new
 * values. The other methods read the daily counter, the per-mission limits, the mission locations
 * and the stat gain per soul.
 */
using System.Collections;
using System.Collections.Generic;



public static class SoulModel
{

	public static void initListeners()
	{
		ServerEventManagerInventory.onAddedSouls += onAddedSouls;
		ServerEventManagerInventory.onGotSoulsAday += onGotSoulsAday;
	} // end initListeners()


	private static void onGotSoulsAday( byte got_souls_aday )
	{
		GlobalCache.p_viewer.souls.all_got_souls_aday = got_souls_aday;
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onGotSoulsAday, got_souls_aday );
	} // end onGotSoulsAday()


	static void onAddedSouls( BarrackItemId soul_id, ushort cnt )
	{
		GlobalCache.p_viewer.souls.addSouls( soul_id, (short)cnt );
		// Statistics are tracked after the local count changes and before the client event fires.
		MyStatistics.trackEvent( StatisticsId.soulsGot, soul_id.ToString(), cnt.ToString() );
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onChangedSouls, soul_id, cnt );
	} // end onAddedSouls()

///////////////////////// souls /////////////////////////////////////////////
///////////////////////// souls /////////////////////////////////////////////
///////////////////////// souls /////////////////////////////////////////////

	public static bool canGetSoulsInMissions()
	{
		// Missions can give souls only while fewer than 15 have been got today.
		return GlobalCache.p_viewer.souls.all_got_souls_aday < 15;
	} // end canGetSoulsInMissions()


	public static byte soulsInMission( FightMissionDoneInfo mission_state ) // сколько наград ещё можно забрать с битвы
	{
		// Up to 3 per mission each day. Example: 1 got today → 2 left.
		byte uper_limit = (byte)(3 - mission_state.souls_count_today);

		// для маленьких миссий::
		if ( mission_state.fightMission.isLittleMission && uper_limit > 0 )
		{
			// A little mission gives at most one soul, and only if it has never been passed.
			return mission_state.isPassedAtLeastOnce ? (byte)0 : (byte)1;
		}
		return uper_limit;
	} // end soulsInMission()

	
	public static void findSoulLocations( BarrackItemId barrack_item_id, ref ICollection<MissionId> available_missions, ref ICollection<MissionId> closed_missions )
	{
		List<MissionId> missionIds = GlobalCache.getSoulLocations(barrack_item_id);


		if ( missionIds == null ) { return; }

		MissionId mission_id = null;
		for ( int i = 0; i < missionIds.Count; i++ )
		{
			mission_id = missionIds[ i ];
			if ( !( MissionModel.canFindSoulInMission( mission_id, barrack_item_id ) ) ) { continue; }
			MissionDoneInfo mission_done = GlobalCache.p_viewer.getMissionDoneInfo( mission_id ) as FightMissionDoneInfo;

			bool isOpenMap = MissionModel.canOpenMap( mission_id.map_id );
			// Uses the same available/closed split as RuneModel.findRuneLocations.
			bool isTodo = isOpenMap && mission_done.isTodo && ( mission_done.isFight || mission_done.isTask ); // найдена миссия, на которой можно получить этот эл-т
			
			if ( isTodo )
			{
				available_missions.Add( mission_id );
			}
			else
			{
				closed_missions.Add( mission_id );
			}
		} // end for ( int i = 0; i < missionIds.Count; i++ )
	} // end findSoulLocations()


	/// <summary>
	/// The stat increase from one soul; any stat not listed gains 0.
	/// </summary>
	public static ushort getValueUperParamsPerOneSoul( StatsType stat_type )
	{
		switch ( stat_type )
		{
		case StatsType.HEALTH:				return 5;
		case StatsType.MANA:				return 3;
		case StatsType.DAMAGE:				return 2;
		case StatsType.ARMOR:				return 3;
		case StatsType.ACCURACY:			return 5;
		case StatsType.INITIATIVE:			return 5;
		case StatsType.MAGIC_ARMOR:			return 2;
		default:							return 0;
		}
	} // end getValueUperParamsPerOneSoul()


	public static short soulsCount( BarrackItemId barrack_item_id )
	{
		return GlobalCache.p_viewer.souls.soulsCount( barrack_item_id );
	} // end soulsCount()

} // end class SoulModel

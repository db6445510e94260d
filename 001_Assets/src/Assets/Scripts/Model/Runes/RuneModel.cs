/*
 * Checks and performs rune assembly for the current player (GlobalCache.p_viewer) and derives
 * facts about a rune from its numeric id. Assembly asks the server first and changes local state
 * only on success: it removes the required runes once per assembled rune, then adds the assembled
 * runes. The collectability check recurses between hasRuneCntOrCanBeCollectedCnt and
 * canRuneCntBeCollected. Both share one dictionary of running demand per rune id, so several
 * requirements for the same rune add up. The id helpers split an id into a stat (id % 100) and a
 * rank (id / 100, shifted), and a part's id is its complex rune's id plus 1000.
 */
using System.Collections;
using System.Collections.Generic;


public static class RuneModel
{
	/// <summary>
	/// Rune ids are spaced by this much per rank: id % 100 gives the stat and id / 100 gives the
	/// base of the rank.
	/// </summary>
	public const int RUNES_LEVEL_DISTANCE = 100;
	/// <summary>
	/// isRune treats any id below this value as a rune.
	/// </summary>
	public const int KEY_IDS = 2000;
	private const int LAST_BASE_STAT_ID = 3;
	
	
	/// <summary>
	/// Local counts change only when the server call returns true. The requirements are removed cnt
	/// times, once per assembled rune, and removeReqItems does not recheck them, so
	/// canRuneBeAssemble should pass first.
	/// </summary>
	public static bool assembleRune( RuneItemId rune_item_id, int cnt )
	{
		bool ret = ServerRunes.assembleRune( rune_item_id, cnt );
		if ( ret )
		{
			for ( int i = 0; i < cnt; i++ ) { removeReqItems( rune_item_id ); }
			GlobalCache.p_viewer.addRunesCnt( rune_item_id, cnt );
		}
		return ret;
	} // end assembleRune()


	/// <summary>
	/// Checks the needs of exactly one rune: it must be an assembly rune, the viewer must have its
	/// gold cost, and every valid requirement slot must be held.
	/// </summary>
	public static bool canRuneBeAssemble( RuneItem rune_item )
	{
		if ( rune_item == null ) { return false; }
		if ( !rune_item.isRuneAssembly() ) { return false; }
		
		if ( !GlobalCache.p_viewer.hasGoldMoney( rune_item.gold_cost, false ) ) { return false; }
		if ( !hasReqItems( rune_item ) ) { return false; }
		
		return true;
	} // end canRuneBeAssemble()


	/// <summary>
	/// Returns one entry per id in input order, with duplicates kept.
	/// </summary>
	public static List<RuneItem> getRuneItems( List<RuneItemId> rune_items_ids )
	{
		List<RuneItem> ret = new List<RuneItem>();
		foreach ( RuneItemId id in rune_items_ids )
		{
			ret.Add( GlobalCache.getRuneItem( id ) );
		}
		return ret;
	} // end getRuneItems()

////////////////////////// runes /////////////////////////////////////////////
////////////////////////// runes /////////////////////////////////////////////
////////////////////////// runes /////////////////////////////////////////////
	private static bool hasReqItems( RuneItem ri )
	{
		// All three requirement slots are checked, and an invalid slot counts as met (see
		// hasReqItem).
		if ( !hasReqItem( ri.reqs.req0 ) ) { return false; }
		if ( !hasReqItem( ri.reqs.req1 ) ) { return false; }
		if ( !hasReqItem( ri.reqs.req2 ) ) { return false; }
		return true;
	} // end hasReqItems()


	private static bool hasReqItem( ComplexRuneItemReq cir )
	{
		// A slot fails only when it is valid and the viewer holds fewer than req_item_count of its
		// rune.
		if ( cir.isValid && !GlobalCache.p_viewer.hasRunes( cir.req_item_id, (int)cir.req_item_count ) ) { return false; }
		return true;
	} // end hasReqItem()


	/// <summary>
	/// Removes the requirements for a single assembled rune, and skips invalid slots.
	/// </summary>
	private static void removeReqItems( RuneItemId rune_item_id ) // предполагается, что canBuyItem() уже был выполнен
	{
		RuneItem ri = GlobalCache.getRuneItem( rune_item_id );
		removeReqItem( ri.reqs.req0 );
		removeReqItem( ri.reqs.req1 );
		removeReqItem( ri.reqs.req2 );
	} // end removeReqItems()


	private static void removeReqItem( ComplexRuneItemReq cir )
	{
		if ( cir.isValid )
		{
			GlobalCache.p_viewer.subtractRunesCnt( cir.req_item_id, (int)cir.req_item_count );
		}
	} // end removeReqItem()


	/// <summary>
	/// The demand for this id grows by cnt before the check, so it builds up over the whole walk.
	/// Example: two slots each need 2 of rune X and the player holds 3. The first call checks 2 and
	/// passes. The second call checks 4, fails, and falls through to whether cnt more can be
	/// assembled.
	/// </summary>
	public static bool hasRuneCntOrCanBeCollectedCnt( Dictionary<RuneItemId, int> runes_cnts_to_collect, RuneItemId rune_item_id, int cnt, HumanPerson pp )
	{
		if ( runes_cnts_to_collect.ContainsKey( rune_item_id ) ) { runes_cnts_to_collect[rune_item_id] = runes_cnts_to_collect[rune_item_id] + cnt; }
		else { runes_cnts_to_collect.Add( rune_item_id, cnt ); }
		
		if ( pp.hasRunes( rune_item_id, runes_cnts_to_collect[rune_item_id] ) ) { return true; }

		return canRuneCntBeCollected( runes_cnts_to_collect, rune_item_id, cnt, pp );
	} // end hasRuneCntOrCanBeCollectedCnt()


	/// <summary>
	/// Starts with empty demand for one rune. It does not ask whether the rune is already held,
	/// only whether it can be built from held or buildable requirements.
	/// </summary>
	public static bool canRuneBeCollected( RuneItemId rune_item_id )
	{
		HumanPerson pp = GlobalCache.p_viewer;
		Dictionary<RuneItemId, int> runes_cnts_to_collect = new Dictionary<RuneItemId, int>();

		return canRuneCntBeCollected( runes_cnts_to_collect, rune_item_id, 1, pp );
	} // end canRuneBeCollected()


	/// <summary>
	/// A missing or non-assembly rune returns false, which ends the recursion when a base rune is
	/// short. Each slot's demand is req_item_count × cnt, e.g. 3 per rune × 2 runes = 6. The first
	/// failing slot stops the check, and the demand already added stays in the map.
	/// </summary>
	private static bool canRuneCntBeCollected( Dictionary<RuneItemId, int> runes_cnts_to_collect, RuneItemId rune_item_id, int cnt, HumanPerson pp )
	{
		RuneItem ri = GlobalCache.getRuneItem( rune_item_id );
		if ( ri == null || !ri.isRuneAssembly() ) { return false; }

		ComplexRuneItemReq cir = ri.reqs.req0;
		if ( cir.isValid && !hasRuneCntOrCanBeCollectedCnt( runes_cnts_to_collect, cir.req_item_id, (int)(cir.req_item_count * cnt), pp ) ) { return false; }
		
		cir = ri.reqs.req1;
		if ( cir.isValid && !hasRuneCntOrCanBeCollectedCnt( runes_cnts_to_collect, cir.req_item_id, (int)(cir.req_item_count * cnt), pp ) ) { return false; }
		
		cir = ri.reqs.req2;
		if ( cir.isValid && !hasRuneCntOrCanBeCollectedCnt( runes_cnts_to_collect, cir.req_item_id, (int)(cir.req_item_count * cnt), pp ) ) { return false; }

		return true;
	} // end canRuneCntBeCollected()


	public static bool isPart( RuneItemId rune_item_id )
	{
		RuneItem ri = GlobalCache.getRuneItem( rune_item_id );
		return ri.isRunePart();
	} // end isPart()


	/// <summary>
	/// Example: part 1104 maps to complex 104. Any id that is not a part comes back unchanged.
	/// </summary>
	public static RuneItemId getComplexByPart( RuneItemId rune_item_id )
	{
		if ( !isPart( rune_item_id ) ) { return rune_item_id; }

		return (RuneItemId)((ushort)rune_item_id - 1000); // так как у эл-та, который является частью собираемого, номер == номер собираемого + 1000
	} // end getComplexByPart()


	public static void findRuneLocations( RuneItemId rune_item_id, ref ICollection<MissionId> availble_missions, ref ICollection<MissionId> closed_missions )
	{
		List<MissionId> missionIds = GlobalCache.getRuneLocations(rune_item_id);


		if(missionIds == null) return;
		MissionId mission_id = null;
		for ( int i = 0; i < missionIds.Count; i++ )
		{
			mission_id = missionIds[ i ];
			if ( !( MissionModel.canFindRuneInMission( mission_id, rune_item_id ) ) ) { continue; }

			MissionDoneInfo mission_done = GlobalCache.p_viewer.getMissionDoneInfo( mission_id );

			bool isOpenMap = MissionModel.canOpenMap( mission_id.map_id );
			bool isTodo = isOpenMap && mission_done.isTodo && ( mission_done.isFight || mission_done.isTask );

			if ( isTodo )
			{
				availble_missions.Add( mission_id );
			}
			else
			{
				closed_missions.Add( mission_id );
			}
		}
	} // end findRuneLocations()
	
	
	/// <summary>
	/// Example: 1203 % 100 = 3.
	/// </summary>
	public static int statIdByRuneItemId( RuneItemId rune_item_id )
	{
		return ( (short)rune_item_id % RUNES_LEVEL_DISTANCE );
	} // end statIdByRuneItemId()


	public static int rankByRuneItemId( RuneItemId rune_item_id )
	{
		// Parts sit 1000 above their complex rune, so they subtract 9 instead of adding 1, which
		// gives both the same rank. Example: complex 203 → 2 + 1 = 3, and part 1203 → 12 − 9 = 3.
		return ( (short)rune_item_id / RUNES_LEVEL_DISTANCE + ( isPart(rune_item_id) ? -9 : 1 ) );
	} // end rankByRuneItemId()


	/// <summary>
	/// Stats 0 through 3 are base stats.
	/// </summary>
	public static bool isBaseRune( RuneItemId rune_item_id )
	{
		return statIdByRuneItemId( rune_item_id ) <= 3;
	} // end isBaseRune()


	public static bool isRune( RuneItemId rune_item_id )
	{
		return (short)rune_item_id < KEY_IDS;
	} // end isRune()


	public static bool isLegendary( RuneItemId rune_item_id )
	{
		RuneItem ri = GlobalCache.getRuneItem( rune_item_id );
		return ri.isLegendary();
	} // end isLegendary()


	/// <summary>
	/// Compares the id as unsigned, so only ids 0 through 17 pass.
	/// </summary>
	public static bool isAllSimple( RuneItemId rune_item_id )
	{
		return (ushort)rune_item_id <= 17;
	} // end isAllSimple()
	
	
	public static bool canRuneBeFoundInPrizeChests( RuneItemId rune_item_id )
	{
		// Both ranges are inclusive: 1–17 and 1104–1503.
		return ( ((ushort)rune_item_id >= 1) && ((ushort)rune_item_id <= 17) ) || ( ((ushort)rune_item_id >= 1104) && ((ushort)rune_item_id <= 1503) );
	}

} // end class RuneModel

/*
 * Builds a static cache that maps each rune id to the runes in its assembly tree, and uses that
 * cache to find which heroes need a given rune. init fills the cache through fillNeedRunesForRune,
 * which clears it and then reuses entries it has already built while it walks the trees.
 * getBarrackItemIdsForRunes first turns a part into its complex rune. Then, for each hero barrack
 * id in its range, it takes the runes that hero still needs: for an owned hero, from the current
 * color level to one level up minus the inserted runes; otherwise, from level 0 to level 5. It
 * then checks whether each of those rune trees contains the rune.
 */
using System;
using System.Collections.Generic;
using System.Linq;


public class RunesForHeroesInfo
{
	/// <summary>
	/// The target color level used for heroes the viewer does not own.
	/// </summary>
	private const byte COLOR_LVL_FOR_NOT_MY_HERO = 5;
	private const byte ADDED_COLOR_LVL_FOR_MY_HERO = 1;

	private static Dictionary<RuneItemId, List<RuneItemId>> need_runes_for_rune = new Dictionary<RuneItemId, List<RuneItemId>>();


	public static void init()
	{
		Dbg.log( "RunesForHeroesInfo.init() start.", true );
		SimpleTimer.startTimer( "RunesForHeroesInfo inited for {0} ms" );

		fillNeedRunesForRune();

		// Logs an error when the timer reports that the build took more than 400.
		if ( SimpleTimer.stopTimer() > 400 ) { Dbg.logErr( "RunesForHeroesInfo.init()  inited so a long time" ); }
	} // end init()


	public static List<BarrackItemId> getBarrackItemIdsForRunes( RuneItemId rune_id )
	{
		// The cached trees list complex runes only (parts are never added), so a part has to be
		// turned into its complex rune before the search.
		if ( RuneModel.isPart( rune_id ) ) { rune_id = RuneModel.getComplexByPart( rune_id ); }
		List<BarrackItemId> ret = new List<BarrackItemId>();
		List<RuneItemId> needed_runes = new List<RuneItemId>();

		// Covers every BarrackItemId value from HERO_WAR_MASTER through HERO_HUNTER, inclusive.
		for ( BarrackItemId u_id = BarrackItemId.HERO_WAR_MASTER; u_id <= BarrackItemId.HERO_HUNTER; u_id++ )
		{
			needed_runes = getNeededRunesForUnitOrBarrackItem( u_id );
			foreach ( RuneItemId uid in needed_runes )
			{
				if ( getAllReqRunesFoRune( uid ).Contains( rune_id ) ) { ret.Add( u_id ); }
			} // foreach ( RuneItemId uid in needed_runes )
		} // for ( BarrackItemId u_id ... )

		// A hero is added once for each needed rune whose tree holds the rune, so duplicates are
		// removed here.
		return ret.Distinct().ToList();
	} // end getBarrackItemIdsForRunes()


	private static List<RuneItemId> getNeededRunesForBarrackItem( BarrackItemId barrack_item_id ) // узнаем, какие руны нужны для барака без учёта возможных вставленных рун
	{
		BarrackItem bi = GlobalCache.getBarrackItem( barrack_item_id );
		return UnitsModel.getNeededRunesToLevel( 0, COLOR_LVL_FOR_NOT_MY_HERO, bi );
	} // end getNeededRunesForBarrackItem()


	private static List<RuneItemId> getNeededRunesForUnit( UnitHero unit_hero ) // узнаем, какие руны нужны для unit_hero без учёта уже вставленных
	{
		List<RuneItemId> ret = UnitsModel.getNeededRunesToLevel( unit_hero.colorLevel, (byte)(unit_hero.colorLevel + ADDED_COLOR_LVL_FOR_MY_HERO), unit_hero.barrackItem );
		List<RuneItemId> inserted = UnitsModel.getInsertedRunesId( unit_hero );
		
		// List.Remove drops only the first match, so each inserted rune cancels one needed copy.
		foreach ( RuneItemId inserted_id in inserted ) { ret.Remove( inserted_id ); }
		
		return ret;
	} // end getNeededRunesForUnit()


	private static List<RuneItemId> getNeededRunesForUnitOrBarrackItem( BarrackItemId barrack_item_id )
	{
		UnitHero unit_hero = GlobalCache.p_viewer.findUnitByBarrackId( barrack_item_id );
		if ( unit_hero == null )
		{
			return getNeededRunesForBarrackItem( barrack_item_id );
		}

		return getNeededRunesForUnit( unit_hero );
	} // end getNeededRunesForUnitOrBarrackItem()


	private static void fillNeedRunesForRune()
	{
		// Cleared first so a repeat init rebuilds everything. While filling, runes cached on
		// earlier iterations are copied whole instead of walked again.
		need_runes_for_rune.Clear();
		Dictionary<RuneItemId, RuneItem> all_runes_lib = GlobalCache.runeItems();

		foreach ( KeyValuePair<RuneItemId, RuneItem> ri in all_runes_lib )
		{
			need_runes_for_rune.Add( ri.Key, getAllReqRunesFoRune( ri.Key ).Distinct().ToList() );
		} // foreach ( KeyValuePair<RuneItemId, RuneItem> ri in all_runes_lib )
	} // end fillNeedRunesForRune()


	private static List<RuneItemId> getAllReqRunesFoRune( RuneItemId rune_item_id )
	{
		List<RuneItemId> req_runes = new List<RuneItemId>();
		getAllReqRunesFoRune( rune_item_id, req_runes );
		return req_runes;
	} // end getAllReqRunesFoRune()


	private static void getAllReqRunesFoRune( RuneItemId rune_item_id, List<RuneItemId> req_runes ) // предполагается, что из нужных рун собирается именно rune_item_id, а не его часть
	{
		// A cached list already holds the rune itself and its whole tree.
		if ( need_runes_for_rune.ContainsKey( rune_item_id ) )
		{
			req_runes.AddRange( need_runes_for_rune[rune_item_id] );
			return;
		}

		RuneItem ri = GlobalCache.getRuneItem( rune_item_id );
		// Parts end the walk and are never added, so the cached list for a part is empty.
		if ( ri.isRunePart() ) { return; }

		// The rune comes before its requirements. Shared subtrees can add duplicates, and
		// fillNeedRunesForRune removes them with Distinct.
		req_runes.Add( rune_item_id );
		
		List<RuneItemId> complex_reqs = ri.reqs.getReqsAsList();
		foreach ( RuneItemId crir_id in complex_reqs )
		{
			getAllReqRunesFoRune( crir_id, req_runes );
		}
	} // end getAllReqRunesFoRune()

} // end class RunesForHeroesInfo

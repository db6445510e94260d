/*
 * Holds three leaderboards in static lists, one per TopType. setTop replaces a list whole and
 * getTop reads it. requestTopInfo sends the leaderboard request. onTopInfo only forwards the
 * server event to client listeners and does not touch the lists.
 */
using System.Collections.Generic;



public class TopModel
{
	public enum TopType : byte
	{
		TOP_OFFLINE_ARENA = 0,
		TOP_RATE          = 1,
		TOP_LEVEL         = 2,
	}


	private static List<TopPerson> arena_top = new List<TopPerson>();
	private static List<TopPerson> rate_top = new List<TopPerson>();
	private static List<TopPerson> level_top = new List<TopPerson>();


	public static void setTop( List<TopPerson> new_top, TopType top_type )
	{
		switch ( top_type )
		{
		// Stores the given list reference as it is. An unknown type is ignored here, while getTop
		// logs it.
		case TopType.TOP_OFFLINE_ARENA:		arena_top = new_top; break;
		case TopType.TOP_RATE:				rate_top = new_top; break;
		case TopType.TOP_LEVEL:				level_top = new_top; break;
		}
	} // end setTop()


	public static List<TopPerson> getTop( TopType top_type )
	{
		switch ( top_type )
		{
		case TopType.TOP_OFFLINE_ARENA:		return arena_top;
		case TopType.TOP_RATE:				return rate_top;
		case TopType.TOP_LEVEL:				return level_top;
		// Returns a new empty list, not null, so callers can search it.
		default: Dbg.logErr( "TopModel.getTop( TopType {0} )   unknown TopType", top_type ); return new List<TopPerson>();
		}
	} // end getTop()


	public static void initListeners()
	{
		ServerEventManagerTop.onTopInfo += onTopInfo;
	} // end initListeners()


	private static void onTopInfo()
	{
		Dbg.log( "TopModel.onTopInfo()", true );
		ClientEventManagerBase.invoke( ClientEventManagerTop.onTopInfo );
	} // end onTopInfo()


	public static void requestTopInfo()
	{
		Send.call_nodata( CommandFromClient.CMD_LEADER_BOARD_POS );
	} // end requestTopInfo()


	public static int getPlaceIntop( TopType top_type, BigUid big_uid )
	{
		List<TopPerson> top = getTop( top_type );

		// Matches on uid and turns the 0-based index into a 1-based place. A person who is absent
		// stays at −1. Example: index 0 → place 1.
		int ret = top.FindIndex( delegate( TopPerson x ) { return x.uid == big_uid; } );
		if ( ret >= 0 ) { ret++; }
		return ret;
	} // end getPlaceIntop()

} // end class TopModel

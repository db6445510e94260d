/*
 * Tracks the top-season prizes held in the viewer's prize list and sends claim requests through
 * ServerPrizeForTop. When the server reports a new prize, it is added to that list before the
 * client event fires. Claiming one prize removes it by prize_time only after the send succeeds,
 * then raises onPrizeForTopPrizeGot. Claiming all prizes sends the request and leaves the local
 * list unchanged.
 */
using UnityEngine;


public class PrizeForTopModel
{

	public static void initListeners()
	{
		ServerEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo += onPrizeForTopAllPrizeInfo;
		ServerEventManagerPrizeForTop.onPrizeForTopNewPrize += onPrizeForTopNewPrize;
	} // end initListeners()


	private static void onPrizeForTopNewPrize( OnePrizeForTop one_prize_for_top )
	{
		Dbg.logFormat( "onPrizeForTopNewPrize {0}", one_prize_for_top.ToString() );
		GlobalCache.p_viewer.person_prizes_for_top.addOnePrizeForTop( one_prize_for_top );
		ClientEventManagerBase.invoke( ClientEventManagerPrizeForTop.onPrizeForTopNewPrize, one_prize_for_top );
	} // end onPrizeForTopNewPrize()
	

	private static void onPrizeForTopAllPrizeInfo()
	{
		ClientEventManagerBase.invoke( ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo );
	} // end onPrizeForTopAllPrizeInfo()


	public static bool getAllPrizeForTop()
	{
		bool ret = ServerPrizeForTop.getAllPrizeForTop();
		return ret;
	} // end getAllPrizeForTop()


	public static bool canGetOnePrizeForTop( ulong prize_time )
	{
		// True when any stored prize has exactly this prize_time.
		return GlobalCache.p_viewer.person_prizes_for_top.prizes_for_top.FindLastIndex( delegate( OnePrizeForTop x ) { return x.prize_time == prize_time; } ) > -1;
	} // end canGetOnePrizeForTop()


	public static bool canGetAllPrizeForTop()
	{
		// True whenever at least one prize is stored.
		return GlobalCache.p_viewer.person_prizes_for_top.prizes_for_top.Count > 0;
	} // end canGetAllPrizeForTop()


	public static bool getOnePrizeForTop( ulong prize_time )
	{
		bool ret = ServerPrizeForTop.getPrizeForTop( prize_time );
		if ( ret )
		{
			// Removed only after a successful send, so a failed send leaves the prize claimable.
			GlobalCache.p_viewer.person_prizes_for_top.eraseByPrizeTime( prize_time );
			ClientEventManagerPrizeForTop.onPrizeForTopPrizeGot.Invoke();
		}
		return ret;
	} // end getOnePrizeForTop()
	
} // end class PrizeForTopModel

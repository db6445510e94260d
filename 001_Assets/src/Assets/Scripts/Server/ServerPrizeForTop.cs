/*
 * Sends top-season reward claims to the server. One command with no payload claims all rewards;
 * another carries a prize time written as an unsigned long to claim one. Both return the result of
 * the send call.
 */
using UnityEngine;


public class ServerPrizeForTop
{

	public static bool getAllPrizeForTop()
	{
		Dbg.logFormat( "ServerPrizeForTop.getAllPrizeForTop()" );
		bool ret = Send.call_nodata( CommandFromClient.CMD_GET_ALL_TOP_SEASON_REWARD );
		
		return ret;
	} // end getAllPrizeForTop()


	public static bool getPrizeForTop( ulong prize_time )
	{
		Dbg.logFormat( "ServerPrizeForTop.getPrizeForTop( prize_time {0} )", prize_time );
		
		ByteArray bytes = new ByteArray();
		bytes.writeUnsignedLong( prize_time );

		bool ret = Send.call( CommandFromClient.CMD_GET_TOP_SEASON_REWARD, bytes );

		return ret;
	} // end getPrizeForTop()
	
} // end ServerPrizeForTop

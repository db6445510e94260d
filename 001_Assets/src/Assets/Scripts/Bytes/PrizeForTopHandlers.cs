/*
 * Handles top-ranking prize messages. The full prize list is parsed into GlobalCache.p_viewer and
 * announced with an argument-free event. A single new prize is returned as a OnePrizeForTop and
 * passed to its own event.
 */
using UnityEngine;

public class PrizeForTopHandlers
{
	public static void onPrizeForTopAllPrizeInfo(MyBinaryReader bytes)
	{
		ParsePrizeForTop.parsePrizeForTopAllPrizeInfo(bytes, GlobalCache.p_viewer);
		ServerEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo.Invoke();
	}

	public static void onPrizeForTopNewPrize(MyBinaryReader bytes)
	{
		OnePrizeForTop prize = ParsePrizeForTop.parsePrizeForTopNewPrize(bytes);
		ServerEventManagerPrizeForTop.onPrizeForTopNewPrize.Invoke(prize);
	}
}

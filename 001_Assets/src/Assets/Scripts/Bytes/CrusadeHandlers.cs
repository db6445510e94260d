/*
 * Handles crusade messages. Each handler reads its payload through ParseCrusade, then announces
 * the win count, prize, units state, daily start count or player brigade through
 * ServerEventManagerCrusade. Single values are passed to the event, while state updates raise an
 * argument-free event.
 */
using UnityEngine;

public class CrusadeHandlers
{
	public static void crusadeWonCount(MyBinaryReader bytes)
	{
		Dbg.log("CrusadeHandlers.crusadeWonCount()", true);
		byte count = ParseCrusade.parseCrusadeWon(bytes);
		ServerEventManagerCrusade.onCrusadeWonCount.Invoke(count);
	}

	public static void crusadePrize(MyBinaryReader bytes)
	{
		Dbg.log("CrusadeHandlers.crusadePrize()", true);
		NicePrize prize = ParseCrusade.parseCrusadePrize(bytes);
		ServerEventManagerCrusade.onCrusadePrize.Invoke(prize);
	}

	public static void crusadeUnitsState(MyBinaryReader bytes)
	{
		Dbg.log("CrusadeHandlers.crusadeUnitsState()", true);
		ParseCrusade.parseCrusadeUnitsState(bytes);
		ServerEventManagerCrusade.onCrusadeUnitsState.Invoke();
	}

	public static void onCrusadesStartedToday(MyBinaryReader bytes)
	{
		// The number of crusades started today is read as a byte and passed on unchanged.
		byte count = ParseCrusade.parseCrusadesStartedToday(bytes);
		ServerEventManagerCrusade.onCrusadesStartedToday.Invoke(count);
	}

	public static void onCrusadePlayerBrigade(MyBinaryReader bytes)
	{
		ParseCrusade.parseCrusadePlayerBrigade(bytes);
		ServerEventManagerCrusade.onCrusadePlayerBrigade.Invoke();
	}
}

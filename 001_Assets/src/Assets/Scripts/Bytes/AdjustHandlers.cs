/*
 * Forwards the incoming message reader unchanged to ParseAdjust.parseAndCallEvent, which does both
 * the parsing and the event call.
 */
using UnityEngine;

public static class AdjustHandlers
{
	public static void onAdjustEvent(MyBinaryReader bytes)
	{
		ParseAdjust.parseAndCallEvent(bytes);
	}
}

/*
 * Handles rune messages, parsing into GlobalCache.p_viewer where needed and raising
 * ServerEventManagerInventory events. The full list, added runes and a rune count update all raise
 * the same onUserRunes event, so a listener cannot tell which message changed the runes.
 */
using UnityEngine;

public class RuneHandlers
{
	public static void onUserRunes(MyBinaryReader bytes)
	{
		ParseRunes.parseUserRunes(bytes, GlobalCache.p_viewer);
		ServerEventManagerInventory.onUserRunes.Invoke();
	}

	public static void onAddedUserRunes(MyBinaryReader bytes)
	{
		ParseRunes.parseAddedUserRunes(bytes, GlobalCache.p_viewer);
		ServerEventManagerInventory.onUserRunes.Invoke();
	}

	public static void onRuneIsAssembled(MyBinaryReader bytes)
	{
		short rune_id = 0;
		int left_point_count = 0;
		// The assembled rune id and the remaining point count are read through out parameters and
		// passed to onRuneIsAssembled.
		ParseRunes.parseRuneIsAssembled(bytes, out rune_id, out left_point_count);
		ServerEventManagerInventory.onRuneIsAssembled.Invoke(rune_id, left_point_count);
	}

	internal static void onUserRuneCount(MyBinaryReader bytes)
	{
		ParseRunes.parseUserRuneCount(bytes, GlobalCache.p_viewer);
		ServerEventManagerInventory.onUserRunes.Invoke();
	}
}

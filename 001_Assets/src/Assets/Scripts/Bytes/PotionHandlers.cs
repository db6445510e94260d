/*
 * Handles potion messages. Added potions and the full potion list are parsed into
 * GlobalCache.p_viewer and announced through ServerEventManagerInventory.
 */
using UnityEngine;

public class PotionHandlers
{
	public static void onAddedPotions(MyBinaryReader bytes)
	{
		PotionType potion_type = PotionType.POTION_TYPE_0;
		short added_count = 0;
		// The parser updates the viewer and also returns the potion type and added count for the
		// event.
		ParsePotions.parseAddedPotions(bytes, GlobalCache.p_viewer, out potion_type, out added_count);
		ServerEventManagerInventory.onAddedPotions.Invoke(potion_type, added_count);
	}

	public static void onUserPotions(MyBinaryReader bytes)
	{
		ParsePotions.parseAllPotions(bytes, GlobalCache.p_viewer);
		ServerEventManagerInventory.onUserPotions.Invoke();
	}
}

/*
 * Handles inventory item messages. The full item list is parsed into GlobalCache.p_viewer, while a
 * single item's level update is read into locals and passed to onUserItemLevel.
 */
using UnityEngine;

public class ItemHandlers
{
	public static void onUserItems(MyBinaryReader bytes)
	{
		ParseItems.parseUserItems(bytes, GlobalCache.p_viewer);
		ServerEventManagerInventory.onUserItems.Invoke();
	}

	public static void onUserItemLevel(MyBinaryReader bytes)
	{
		int item_id = 0;
		byte item_level = 0;
		ParseItems.parseUserItemLevel(bytes, out item_id, out item_level);
		ServerEventManagerInventory.onUserItemLevel.Invoke(item_id, item_level);
	}
}

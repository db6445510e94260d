/*
 * Stores per-level stat bonuses read from a count-prefixed stream in a shared static list and
 * looks them up by armor part.
 */
using System.Collections.Generic;

public static class InvictusArmorStatsCalculator
{
	static readonly List<StatValuePair> parts_stats = new List<StatValuePair>();


	public static void fromBytes(MyBinaryReader bytes)
	{
		byte size = bytes.ReadByte();
		Dbg.logFormat("InvictusArmorStatsCalculator.fromBytes()  size {0}", size);
		for (int i = 0; i < size; i++)
		{
			// Entries are appended, and this method does not clear the list first.
			parts_stats.Add(new StatValuePair(bytes));
		}
	}

	public static StatValuePair getStatForLevel(InvictusArmorParts invictus_armor_item)
	{
		// Part value 1 maps to index 0. A value of 0, or one past the end of the list, yields a
		// zero EVASION pair.
		int invictus_armor_item_level = (byte)invictus_armor_item - 1;
		if (invictus_armor_item_level < 0 || invictus_armor_item_level >= parts_stats.Count)
		{
			Dbg.logFormat("InvictusArmorStatsCalculator.getStatForLevel( invictus_armor_item_level {0} )" +
						"   INCORRECT level!   (Count {1})", invictus_armor_item_level, parts_stats.Count);
			return new StatValuePair(StatsType.EVASION, 0f);
		}

		return parts_stats[invictus_armor_item_level];
	}
}

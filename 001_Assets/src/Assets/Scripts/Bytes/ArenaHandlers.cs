/*
 * Each static method handles one arena message from the server. It logs the message, lets
 * ParseArena read the payload from the MyBinaryReader when there is one, and then invokes the
 * matching ServerEventManagerArena event, either with no arguments or with the value just read.
 * Parsing comes before the event, so listeners see whatever ParseArena stored. The 1x1 handlers
 * also keep Arena1x1.search_wager_type in step with the server: a status change stores the new
 * wager type, and a found battle resets it to A1X1_NONE.
 */
using UnityEngine;

public class ArenaHandlers
{
	public static void arenaOfflineVariants(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflineVariants()", true);
		ParseArena.parseArenaOfflineVariants(bytes);
		ServerEventManagerArena.onArenaOfflineVariants.Invoke();
	}

	public static void arenaOfflineNoVariantsFound(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflineNoVariantsFound()", true);
		ServerEventManagerArena.onArenaOfflineNoVariantsFound.Invoke();
	}

	public static void arenaOfflineYouWinFast(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflineYouWinFast()", true);
		ServerEventManagerArena.onArenaOfflineYouWinFast.Invoke();
	}

	public static void arenaOfflineMyBrigade(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflineMyBrigade()", true);
		ParseArena.parseArenaOfflineMyBrigade(bytes);
		ServerEventManagerArena.onArenaOfflineMyBrigade.Invoke();
	}

	public static void arenaOfflineFreeInfo(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflineFreeInfo()", true);
		ParseArena.parseArenaOfflineFreeInfo(bytes);
		ServerEventManagerArena.onArenaOfflineFreeInfo.Invoke();
	}

	public static void arenaOfflineReflectedAttacks(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflineReflectedAttacks()", true);
		ParseArena.parseArenaOfflineReflectedAttacks(bytes);
		ServerEventManagerArena.onArenaOfflineReflectedAttacks.Invoke();
	}

	public static void arenaOfflineWonYouCount(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflineChanged()", true);
		ParseArena.parseArenaOfflineWonYouCount(bytes);
		ServerEventManagerArena.onArenaOfflineWonYouCount.Invoke();
	}

	public static void onViewerPlaceInTop(MyBinaryReader bytes)
	{
		ParseArena.parsePlaceInTop(bytes);
		ServerEventManagerArena.onViewerPlaceInTop.Invoke();
	}

	public static void arenaOfflinePaidBattlesPerDay(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arenaOfflinePaidBattlesPerDay()", true);
		// The paid battle count is read here as a 16-bit signed value and handed straight to the
		// event, without going through ParseArena.
		short count = bytes.ReadInt16();
		ServerEventManagerArena.arenaOfflinePaidBattlesPerDay.Invoke(count);
	}

	public static void arena1x1_NoBattle(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arena1x1_NoBattle()", true);
		ServerEventManagerArena.onArena1x1_NoBattle.Invoke();
	}

	public static void arena1x1_Counts(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arena1x1_Counts()", true);
		ParseArena.parseArena1x1_Counts(bytes);
		ServerEventManagerArena.onArena1x1_Counts.Invoke();
	}

	public static void arena1x1_AreYouReady(MyBinaryReader bytes)
	{
		Dbg.log("ArenaHandlers.arena1x1_AreYouReady()", true);
		ServerEventManagerArena.onArena1x1_AreYouReady.Invoke();
	}

	public static void arena1x1_StatusChanged(MyBinaryReader bytes)
	{
		// The first byte is cast to BattleArena1x1WagerType. A C# enum cast keeps values that have
		// no named member as they are.
		BattleArena1x1WagerType a1x1_type = (BattleArena1x1WagerType)bytes.ReadByte();
		Dbg.logFormat("ArenaHandlers.arena1x1_StatusChanged()   type {0}", new object[]
		{
			a1x1_type
		});
		// The type is stored before the event fires, so listeners that read
		// Arena1x1.search_wager_type already see the new value.
		Arena1x1.search_wager_type = a1x1_type;
		ServerEventManagerArena.onArena1x1_StatusChanged.Invoke(a1x1_type);
	}

	public static void arena1x1_BattleFound(MyBinaryReader bytes)
	{
		Dbg.logFormat("ArenaHandlers.arena1x1_BattleFound()", new object[0]);
		// Resets the stored search type to A1X1_NONE before listeners run, so they no longer see
		// the type set by arena1x1_StatusChanged.
		Arena1x1.search_wager_type = BattleArena1x1WagerType.A1X1_NONE;
		ServerEventManagerArena.onArena1x1_BattleFound.Invoke();
	}

	public static void arena1x1_AllWeights(MyBinaryReader bytes)
	{
		Dbg.logFormat("ArenaHandlers.arena1x1_AllLevels()", new object[0]);
		// The InSearchInfo returned by the parser is passed to the event as its only argument.
		InSearchInfo search_info = ParseArena.parseArena1x1Weights(bytes);
		ServerEventManagerArena.onArena1x1_AllWeights.Invoke(search_info);
	}
}

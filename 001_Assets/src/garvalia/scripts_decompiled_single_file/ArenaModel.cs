/*
 * Relays arena server events to client events and decides whether arena actions may start from the
 * viewer's state. initListeners attaches a private handler to each ServerEventManagerArena
 * delegate. Each handler logs and re-raises the matching ClientEventManagerArena event, passing on
 * the wager type or InSearchInfo where one is given. The public methods read GlobalCache.p_viewer
 * and the Arena1x1 counters to decide whether a 1x1 search, an offline battle or a rate purchase
 * may start, and they forward requests to ServerArena. Where they change local viewer state, they
 * do so only after the ServerArena call returns true.
 */
using System;
using UnityEngine;

public static class ArenaModel
{
	/// <summary>
	/// Delegate.Combine appends to each delegate's invocation list, so this must run once; a second
	/// call would subscribe every handler again and raise each client event twice per server event.
	/// </summary>
	public static void initListeners()
	{
		ServerEventManagerArena.onArenaOfflineVariants = (ServerEventManagerArena.OnArenaOfflineVariants)Delegate.Combine(ServerEventManagerArena.onArenaOfflineVariants, new ServerEventManagerArena.OnArenaOfflineVariants(onArenaOfflineVariants));
		ServerEventManagerArena.onArenaOfflineNoVariantsFound = (ServerEventManagerArena.OnArenaOfflineNoVariantsFound)Delegate.Combine(ServerEventManagerArena.onArenaOfflineNoVariantsFound, new ServerEventManagerArena.OnArenaOfflineNoVariantsFound(onArenaOfflineNoVariantsFound));
		ServerEventManagerArena.onArenaOfflineYouWinFast = (ServerEventManagerArena.OnArenaOfflineYouWinFast)Delegate.Combine(ServerEventManagerArena.onArenaOfflineYouWinFast, new ServerEventManagerArena.OnArenaOfflineYouWinFast(onArenaOfflineYouWinFast));
		ServerEventManagerArena.onArenaOfflineMyBrigade = (ServerEventManagerArena.OnArenaOfflineMyBrigade)Delegate.Combine(ServerEventManagerArena.onArenaOfflineMyBrigade, new ServerEventManagerArena.OnArenaOfflineMyBrigade(onArenaOfflineMyBrigade));
		ServerEventManagerArena.onArenaOfflineFreeInfo = (ServerEventManagerArena.OnArenaOfflineFreeInfo)Delegate.Combine(ServerEventManagerArena.onArenaOfflineFreeInfo, new ServerEventManagerArena.OnArenaOfflineFreeInfo(onArenaOfflineFreeInfo));
		ServerEventManagerArena.onArenaOfflineReflectedAttacks = (ServerEventManagerArena.OnArenaOfflineReflectedAttacks)Delegate.Combine(ServerEventManagerArena.onArenaOfflineReflectedAttacks, new ServerEventManagerArena.OnArenaOfflineReflectedAttacks(onArenaOfflineReflectedAttacks));
		ServerEventManagerArena.onArenaOfflineWonYouCount = (ServerEventManagerArena.OnArenaOfflineWonYouCount)Delegate.Combine(ServerEventManagerArena.onArenaOfflineWonYouCount, new ServerEventManagerArena.OnArenaOfflineWonYouCount(onArenaOfflineWonYouCount));
		ServerEventManagerArena.onViewerPlaceInTop = (ServerEventManagerArena.OnViewerPlaceInTop)Delegate.Combine(ServerEventManagerArena.onViewerPlaceInTop, new ServerEventManagerArena.OnViewerPlaceInTop(onViewerPlaceInTop));
		ServerEventManagerArena.onArena1x1_NoBattle = (ServerEventManagerArena.OnArena1x1_NoBattle)Delegate.Combine(ServerEventManagerArena.onArena1x1_NoBattle, new ServerEventManagerArena.OnArena1x1_NoBattle(onArena1x1_NoBattle));
		ServerEventManagerArena.onArena1x1_Counts = (ServerEventManagerArena.OnArena1x1_Counts)Delegate.Combine(ServerEventManagerArena.onArena1x1_Counts, new ServerEventManagerArena.OnArena1x1_Counts(onArena1x1_Counts));
		ServerEventManagerArena.onArena1x1_AreYouReady = (ServerEventManagerArena.OnArena1x1_AreYouReady)Delegate.Combine(ServerEventManagerArena.onArena1x1_AreYouReady, new ServerEventManagerArena.OnArena1x1_AreYouReady(onArena1x1_AreYouReady));
		ServerEventManagerArena.onArena1x1_StatusChanged = (ServerEventManagerArena.OnArena1x1_StatusChanged)Delegate.Combine(ServerEventManagerArena.onArena1x1_StatusChanged, new ServerEventManagerArena.OnArena1x1_StatusChanged(onArena1x1_StatusChanged));
		ServerEventManagerArena.onArena1x1_BattleFound = (ServerEventManagerArena.OnArena1x1_BattleFound)Delegate.Combine(ServerEventManagerArena.onArena1x1_BattleFound, new ServerEventManagerArena.OnArena1x1_BattleFound(onArena1x1_BattleFound));
		// This field's delegate type is OnArena1x1_AllLevels, so onArena1x1_AllWeights must keep
		// that delegate's signature, taking one InSearchInfo.
		ServerEventManagerArena.onArena1x1_AllWeights = (ServerEventManagerArena.OnArena1x1_AllLevels)Delegate.Combine(ServerEventManagerArena.onArena1x1_AllWeights, new ServerEventManagerArena.OnArena1x1_AllLevels(onArena1x1_AllWeights));
	}

	/// <summary>
	/// Every relay handler below follows the same pattern: it writes a debug log line, then raises
	/// the ClientEventManagerArena event of the same name through ClientEventManagerBase.invoke,
	/// with no local state change.
	/// </summary>
	private static void onArenaOfflineVariants()
	{
		Dbg.log("ArenaModel.onArenaOfflineVariants()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArenaOfflineVariants);
	}

	private static void onArenaOfflineNoVariantsFound()
	{
		Dbg.log("ArenaModel.onArenaOfflineNoVariantsFound()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArenaOfflineNoVariantsFound);
	}

	private static void onArenaOfflineYouWinFast()
	{
		Dbg.log("ArenaModel.onArenaOfflineYouWinFast()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArenaOfflineYouWinFast);
	}

	private static void onArenaOfflineMyBrigade()
	{
		Dbg.log("ArenaModel.onArenaOfflineMyBrigade()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArenaOfflineMyBrigade);
	}

	private static void onArenaOfflineFreeInfo()
	{
		Dbg.log("ArenaModel.onArenaOfflineFreeInfo()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArenaOfflineFreeInfo);
	}

	private static void onArenaOfflineReflectedAttacks()
	{
		Dbg.log("ArenaModel.onArenaOfflineReflectedAttacks()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArenaOfflineReflectedAttacks);
	}

	private static void onArenaOfflineWonYouCount()
	{
		Dbg.log("ArenaModel.onArenaOfflineWonYouCount()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArenaOfflineWonYouCount);
	}

	private static void onViewerPlaceInTop()
	{
		Dbg.log("ArenaModel.onViewerPlaceInTop()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onViewerPlaceInTop);
	}

	private static void onArena1x1_NoBattle()
	{
		Dbg.log("ArenaModel.onArena1x1_NoBattle()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArena1x1_NoBattle);
	}

	private static void onArena1x1_Counts()
	{
		Dbg.log("ArenaModel.onArena1x1_Counts()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArena1x1_Counts);
	}

	private static void onArena1x1_AreYouReady()
	{
		Dbg.log("ArenaModel.onArena1x1_AreYouReady()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArena1x1_AreYouReady);
	}

	/// <summary>
	/// Hands the server's wager type to client listeners unchanged.
	/// </summary>
	private static void onArena1x1_StatusChanged(BattleArena1x1WagerType type)
	{
		Dbg.log("ArenaModel.onArena1x1_StatusChanged()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArena1x1_StatusChanged, type);
	}

	private static void onArena1x1_BattleFound()
	{
		Dbg.log("ArenaModel.onArena1x1_BattleFound()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArena1x1_BattleFound);
	}

	private static void onArena1x1_AllWeights(InSearchInfo weights)
	{
		Dbg.log("ArenaModel.onArena1x1_AllWeights()", true);
		ClientEventManagerBase.invoke(ClientEventManagerArena.onArena1x1_AllWeights, weights);
	}

	/// <summary>
	/// The checks run in order and stop at the first failure: the brigade must have units, the
	/// viewer must meet the wager's level and cost, and no search may be running. Example: a gold
	/// wager passes when hasNeededLevel(30) and hasGoldMoney(400, false) are true, the brigade has
	/// units and search_wager_type is zero.
	/// </summary>
	public static bool canStartArena1x1Seach(BattleArena1x1WagerType wager_type)
	{
		if (MissionModel.brigadeNoUnits())
		{
			return false;
		}
		if (!hasLevelForArenaWager(wager_type))
		{
			return false;
		}
		if (!hasEnoughResourcesForArenaWager(wager_type))
		{
			return false;
		}
		// Any search_wager_type other than zero blocks a second search, whatever the requested
		// wager type.
		if (Arena1x1.search_wager_type != 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The cost per wager type is a fixed literal: rate must exceed min_rate, 400 gold or 25
	/// crystals. Wager types without a case always fail.
	/// </summary>
	public static bool hasEnoughResourcesForArenaWager(BattleArena1x1WagerType wager_type)
	{
		HumanPerson viewer = GlobalCache.p_viewer;
		switch (wager_type)
		{
		case BattleArena1x1WagerType.A1X1_RATE:
		{
			int rate = viewer.rate_info.rate;
			// The rate must stay at least one point above the minimum. Example: min_rate 100 needs
			// a rate of 101 or more, and a rate of exactly 100 fails.
			return rate >= 1 + viewer.rate_info.min_rate;
		}
		case BattleArena1x1WagerType.A1X1_GOLD:
			return viewer.hasGoldMoney(400, false);
		case BattleArena1x1WagerType.A1X1_CRYSTALS:
			return viewer.hasCrystalMoney(25, false);
		default:
			return false;
		}
	}

	public static bool hasLevelForArenaWager(BattleArena1x1WagerType wager_type)
	{
		return GlobalCache.p_viewer.hasNeededLevel(levelForArenaWager(wager_type));
	}

	/// <summary>
	/// Level thresholds are 12 for rate, 30 for gold and 40 for crystals, with 100 for any other
	/// type. The same three numbers are written out literally in hasEnemyAndLevelInArena1x1 and
	/// canShowEnemyInArena1x1, so a change here must be repeated there.
	/// </summary>
	public static short levelForArenaWager(BattleArena1x1WagerType wager_type)
	{
		switch (wager_type)
		{
		case BattleArena1x1WagerType.A1X1_RATE:
			return 12;
		case BattleArena1x1WagerType.A1X1_GOLD:
			return 30;
		case BattleArena1x1WagerType.A1X1_CRYSTALS:
			return 40;
		default:
			return 100;
		}
	}

	/// <summary>
	/// Sends the toggle with no checks of its own; callers use canStartArena1x1Seach first.
	/// </summary>
	public static bool toggleSearchOnlineEnemy(BattleArena1x1WagerType wager_type)
	{
		return ServerArena.toggleSearchOnlineEnemy(wager_type);
	}

	/// <summary>
	/// On success this raises the client my-brigade event at once, the same event the server relay
	/// handler raises.
	/// </summary>
	public static bool setArenaOfflineBrigade(BrigadeSet defence_brigade)
	{
		bool result = ServerArena.setArenaOfflineBrigade(defence_brigade);
		if (result)
		{
			ClientEventManagerArena.onArenaOfflineMyBrigade();
		}
		return result;
	}

	public static bool findOfflineArenaVariants()
	{
		return ServerArena.findOfflineArenaVariants();
	}

	/// <summary>
	/// The server receives the free-availability flag as it stands when the battle starts, along
	/// with the chosen variant number.
	/// </summary>
	public static bool startOfflineArenaBattle(byte variant_number)
	{
		if (!canStartOfflineArenaBattle())
		{
			return false;
		}
		return ServerArena.startOfflineArenaBattle(variant_number, GlobalCache.p_viewer.arena_offline_info.arena_offline_free_info.isFreeAvailable());
	}

	/// <summary>
	/// A free battle is allowed whatever the crystal balance. Otherwise the viewer needs 5 crystals
	/// and must be within the VIP daily purchase limit. Example: no free battle and 4 crystals
	/// gives false before the VIP limit is checked.
	/// </summary>
	public static bool canStartOfflineArenaBattle()
	{
		if (GlobalCache.p_viewer.arena_offline_info.arena_offline_free_info.isFreeAvailable())
		{
			return true;
		}
		if (!GlobalCache.p_viewer.hasCrystalMoney(5, false))
		{
			return false;
		}
		if (!VipModel.canBuyArenaOfflineBattlesByVipDayLimit())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The local won-you list is cleared only when the server call succeeds, so a failed call
	/// leaves it as it was.
	/// </summary>
	public static bool clearWonYouList()
	{
		HumanPerson viewer = GlobalCache.p_viewer;
		if (ServerArena.clearWonYouList())
		{
			viewer.arena_offline_info.won_you_list.clearWonYouList();
			return true;
		}
		return false;
	}

	/// <summary>
	/// The local reflected-attack count is reset only after the server accepts the claim.
	/// </summary>
	public static bool getAwardFromReflectedAttacks()
	{
		bool result = ServerArena.getAwardFromReflectedAttacks();
		if (result)
		{
			GlobalCache.p_viewer.arena_offline_info.won_you_list.resetReflectedAttacks();
		}
		return result;
	}

	/// <summary>
	/// Each wager type counts only when enemies wait in it and the viewer has that type's level.
	/// Example: cnt_rate 0, cnt_gold 2 and hasNeededLevel(30) true returns true from the gold
	/// check.
	/// </summary>
	public static bool hasEnemyAndLevelInArena1x1()
	{
		HumanPerson viewer = GlobalCache.p_viewer;
		if (Arena1x1.cnt_rate > 0 && viewer.hasNeededLevel(12))
		{
			return true;
		}
		if (Arena1x1.cnt_gold > 0 && viewer.hasNeededLevel(30))
		{
			return true;
		}
		if (Arena1x1.cnt_crystals > 0 && viewer.hasNeededLevel(40))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the lowest threshold, 12, is checked here. Example: a viewer who passes
	/// hasNeededLevel(12) and not hasNeededLevel(40) still gets true when only cnt_crystals is
	/// positive.
	/// </summary>
	public static bool canShowEnemyInArena1x1()
	{
		HumanPerson viewer = GlobalCache.p_viewer;
		if (!viewer.hasNeededLevel(12))
		{
			return false;
		}
		return hasEnemyInArena1x1();
	}

	/// <summary>
	/// True when any of the three wager counters is positive.
	/// </summary>
	public static bool hasEnemyInArena1x1()
	{
		if (Arena1x1.cnt_rate > 0 || Arena1x1.cnt_gold > 0)
		{
			return true;
		}
		return Arena1x1.cnt_crystals > 0;
	}

	public static bool hasFirstPlaceInArenaOffline()
	{
		// Any place of 1 or lower counts, so a place of 0 also returns true.
		return GlobalCache.p_viewer.arena_offline_info.placeInTop() <= 1;
	}

	/// <summary>
	/// A purchase is offered only when the viewer has 5 crystals and fails the rate-wager cost
	/// check. Example: a rate equal to min_rate fails that check, so with 5 crystals this returns
	/// true.
	/// </summary>
	public static bool canBayRate()
	{
		if (GlobalCache.p_viewer.hasCrystalMoney(5, false))
		{
			return !hasEnoughResourcesForArenaWager(BattleArena1x1WagerType.A1X1_RATE);
		}
		return false;
	}

	/// <summary>
	/// Forwards the purchase with no canBayRate check.
	/// </summary>
	public static bool buyRate()
	{
		return ServerArena.buyRate();
	}
}

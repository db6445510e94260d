/*
 * Relays chest-related server events to the client event bus and answers which chest purchases the
 * viewer can make right now. The two daily purchase counters are written into
 * GlobalCache.p_viewer.chest_prize before their client events fire. Opened and bought chests are
 * recorded with MyStatistics. canBuyChestPrize combines the free-chest flags on ChestPrize,
 * VipModel's daily limits and the money checks at the bottom of the class. The mapping helpers
 * turn a general chest type into the specific free, single, 10-pack or leftovers purchase type.
 * initListeners must run before any of these server events arrive.
 */
using System.Collections.Generic;

public static class ChestPrizeModel
{
    static ServerEventManagerMain.OnChestPrizes onChestPrizesListener;
    static ServerEventManagerMain.OnChestPrizeInfo onChestPrizeInfoSetListener;
    static ServerEventManagerMain.OnCrystalChestsBoughtToday onCrystalChestsBoughtTodayListener;
    static ServerEventManagerMain.OnGemChestsBoughtToday onGemChestsBoughtTodayListener;

    /// <summary>
    /// Delegate += appends, so calling this a second time would make every handler run twice for
    /// each server event.
    /// </summary>
    public static void initListeners()
    {
        ServerEventManagerMain.onChestPrizes += onChestPrizes;
        ServerEventManagerMain.onChestPrizeInfo += onChestPrizeInfo;
        ServerEventManagerMain.onCrystalChestsBoughtToday += onCrystalChestsBoughtToday;
        ServerEventManagerMain.onGemChestsBoughtToday += onGemChestsBoughtToday;
    }

    private static void onChestPrizeInfo()
    {
        // The event carries no data; listeners have to read the chest state themselves.
        ClientEventManagerBase.invoke(ClientEventManagerMain.onChestPrizeInfo, new object[0]);
    }

    private static void onChestPrizes(List<TaskAwardBase> chest_prizes, ChestGeneralType type)
    {
        Dbg.logFormat("ChestPrizeModel.onChestPrizes( chest_cnt {0}, type {1} )", chest_prizes.Count, type);
        // Stays null when type is none of the three general types, and the statistic is still
        // tracked with that null label.
        string statistic_id = null;
        switch (type)
        {
            case ChestGeneralType.CP_GOLD: statistic_id = "gold"; break;
            case ChestGeneralType.CP_CRYSTAL: statistic_id = "crystal"; break;
            case ChestGeneralType.CP_GEM: statistic_id = "gem"; break;
        }
        // For example, 10 gold chests are tracked with the label "gold" and the count "10".
        MyStatistics.trackEvent(StatisticsId.chestOpened, statistic_id, chest_prizes.Count.ToString());

        // Forwards the list and its type unchanged, in that order, to the client listeners.
        ClientEventManagerBase.invoke(ClientEventManagerMain.onChestPrizes, new object[] { chest_prizes, type });
    }

    private static void onCrystalChestsBoughtToday(byte crystal_chests_bought_today)
    {
        // The cache is written before the event fires, so listeners that read chest_prize already
        // see the new count.
        GlobalCache.p_viewer.chest_prize.crystal_chests_bought_today = crystal_chests_bought_today;
        ClientEventManagerBase.invoke(ClientEventManagerMain.onCrystalChestsBoughtToday, new object[] { crystal_chests_bought_today });
    }

    private static void onGemChestsBoughtToday(byte gem_chests_bought_today)
    {
        GlobalCache.p_viewer.chest_prize.gem_chests_bought_today = gem_chests_bought_today;
        ClientEventManagerBase.invoke(ClientEventManagerMain.onGemChestsBoughtToday, new object[] { gem_chests_bought_today });
    }

    public static bool buyChestPrize(ChestPrizeType chest_prize_type)
    {
        // The statistic is tracked only when the server call reports success, and it is labelled
        // with the enum name of the purchase type.
        bool success = ServerPerson.buyChestPrizes(chest_prize_type);
        if (success)
        {
            MyStatistics.trackEvent(StatisticsId.chestBought, chest_prize_type.ToString());
        }
        return success;
    }

    public static bool canBuyChestPrize(ChestPrizeType chest_prize_type)
    {
        // The answer is computed from cached viewer state only and makes no server call.
        ChestPrize cp = GlobalCache.p_viewer.chest_prize;
        switch (chest_prize_type)
        {
            // Free chests depend only on the ChestPrize flags, with no VIP limit and no money
            // check.
            case ChestPrizeType.CHEST_PRIZE_FREE_GOLD:
                return cp.hasFreeGoldChest();
            case ChestPrizeType.CHEST_PRIZE_FREE_CRYSTAL:
                return cp.hasFreeCrystalChest();
            case ChestPrizeType.CHEST_PRIZE_FREE_GEM:
                return cp.hasFreeGemChest();

            case ChestPrizeType.CHEST_PRIZE_ONE_GOLD:
                return hasMoneyFor1Chest(ChestGeneralType.CP_GOLD);
            case ChestPrizeType.CHEST_PRIZE_ONE_CRYSTAL:
                // The VIP daily-limit check runs first, and && skips the money check when it
                // fails; the single crystal and gem options ask VipModel about 3, the 10-packs
                // about 10.
                return VipModel.canBuyCrystalChestToday(3) && hasMoneyFor1Chest(ChestGeneralType.CP_CRYSTAL);
            case ChestPrizeType.CHEST_PRIZE_ONE_GEM:
                return VipModel.canBuyGemChestToday(3) && hasMoneyFor1Chest(ChestGeneralType.CP_GEM);

            case ChestPrizeType.CHEST_PRIZE_10_GOLD:
                return hasMoneyFor10Chest(ChestGeneralType.CP_GOLD);
            case ChestPrizeType.CHEST_PRIZE_10_CRYSTAL:
                return VipModel.canBuyCrystalChestToday(10) && hasMoneyFor10Chest(ChestGeneralType.CP_CRYSTAL);
            case ChestPrizeType.CHEST_PRIZE_10_GEM:
                return VipModel.canBuyGemChestToday(10) && hasMoneyFor10Chest(ChestGeneralType.CP_GEM);

            case ChestPrizeType.CHEST_PRIZE_LEFTOVERS_CRYSTAL:
                // Leftovers are offered only when VipModel accepts 1 but rejects 3, and a single
                // chest is affordable; if 3 is still accepted, the single option applies instead.
                return VipModel.canBuyCrystalChestToday(1) && !VipModel.canBuyCrystalChestToday(3) && hasMoneyFor1Chest(ChestGeneralType.CP_CRYSTAL);
            case ChestPrizeType.CHEST_PRIZE_LEFTOVERS_GEM:
                return VipModel.canBuyGemChestToday(1) && !VipModel.canBuyGemChestToday(3) && hasMoneyFor1Chest(ChestGeneralType.CP_GEM);
            default:
                // Any purchase type not listed, including gold leftovers, can never be bought.
                return false;
        }
    }

    public static ChestPrizeType chestFreeTypePrize(ChestGeneralType chest_type)
    {
        switch (chest_type)
        {
            case ChestGeneralType.CP_GOLD: return ChestPrizeType.CHEST_PRIZE_FREE_GOLD;
            case ChestGeneralType.CP_CRYSTAL: return ChestPrizeType.CHEST_PRIZE_FREE_CRYSTAL;
            case ChestGeneralType.CP_GEM: return ChestPrizeType.CHEST_PRIZE_FREE_GEM;
            // Unknown general types fall back to the free gold type; the next two helpers use the
            // same fallback.
            default: return ChestPrizeType.CHEST_PRIZE_FREE_GOLD;
        }
    }

    public static ChestPrizeType chest1TypePrize(ChestGeneralType chest_type)
    {
        switch (chest_type)
        {
            case ChestGeneralType.CP_GOLD: return ChestPrizeType.CHEST_PRIZE_ONE_GOLD;
            case ChestGeneralType.CP_CRYSTAL: return ChestPrizeType.CHEST_PRIZE_ONE_CRYSTAL;
            case ChestGeneralType.CP_GEM: return ChestPrizeType.CHEST_PRIZE_ONE_GEM;
            default: return ChestPrizeType.CHEST_PRIZE_FREE_GOLD;
        }
    }

    public static ChestPrizeType chest10TypePrize(ChestGeneralType chest_type)
    {
        switch (chest_type)
        {
            case ChestGeneralType.CP_GOLD: return ChestPrizeType.CHEST_PRIZE_10_GOLD;
            case ChestGeneralType.CP_CRYSTAL: return ChestPrizeType.CHEST_PRIZE_10_CRYSTAL;
            case ChestGeneralType.CP_GEM: return ChestPrizeType.CHEST_PRIZE_10_GEM;
            default: return ChestPrizeType.CHEST_PRIZE_FREE_GOLD;
        }
    }

    public static ChestPrizeType chestLeftoversTypePrize(ChestGeneralType chest_type)
    {
        switch (chest_type)
        {
            // There is no gold leftovers type, so CP_GOLD and any other type return the free gold
            // type.
            case ChestGeneralType.CP_CRYSTAL: return ChestPrizeType.CHEST_PRIZE_LEFTOVERS_CRYSTAL;
            case ChestGeneralType.CP_GEM: return ChestPrizeType.CHEST_PRIZE_LEFTOVERS_GEM;
            default: return ChestPrizeType.CHEST_PRIZE_FREE_GOLD;
        }
    }

    public static bool hasMoneyForLeftovers(ChestGeneralType chest_type)
    {
        // Leftovers are priced the same as a single chest.
        return hasMoneyFor1Chest(chest_type);
    }

    public static bool hasMoneyFor1Chest(ChestGeneralType chest_type)
    {
        // Requires GlobalCache.p_viewer and its chest_prize to be set.
        HumanPerson p_viewer = GlobalCache.p_viewer;
        ChestPrize cp = p_viewer.chest_prize;

        switch (chest_type)
        {
            case ChestGeneralType.CP_CRYSTAL:
                // Passes true to the price methods; hasMoneyFor10Chest passes false to the same
                // methods.
                return p_viewer.hasCrystalMoney(cp.priceOfCrystalChests(true));
            case ChestGeneralType.CP_GEM: 
                return p_viewer.hasCrystalMoney(cp.priceOfGemChests(true));
            case ChestGeneralType.CP_GOLD: 
                return p_viewer.hasGoldMoney(cp.priceOfGoldChests(true));
            default: 
                // Unknown types are treated as unaffordable.
                return false;
        }
    }

    public static bool hasMoneyFor10Chest(ChestGeneralType chest_type)
    {
        HumanPerson p_viewer = GlobalCache.p_viewer;
        ChestPrize cp = p_viewer.chest_prize;

        switch (chest_type)
        {
            case ChestGeneralType.CP_CRYSTAL:
                // Same structure as hasMoneyFor1Chest, with false passed to each price method.
                return p_viewer.hasCrystalMoney(cp.priceOfCrystalChests(false));
            case ChestGeneralType.CP_GEM:
                return p_viewer.hasCrystalMoney(cp.priceOfGemChests(false));
            case ChestGeneralType.CP_GOLD:
                return p_viewer.hasGoldMoney(cp.priceOfGoldChests(false));
            default:
                return false;
        }
    }
}

/*
 * Keeps the viewer's crusade progress in step with the server and answers the rules for starting a
 * new crusade. Server events are re-raised on ClientEventManagerCrusade; a prize event also
 * advances cur_crusade_mission_id, and the daily start counter is cached on the viewer. Send
 * methods go through ServerCrusade, and the brigade sent with setCrusadeBrigade is stored locally
 * only after a successful send. Alive means a unit's cached state has health above 0; this drives
 * the brigade cleanup, the comparer and the new-crusade check, which allows a restart once at most
 * 4 units are alive or mission id 20 is reached.
 */
using System.Collections.Generic;

public static class CrusadeModel
{
    static ServerEventManagerCrusade.OnCrusadePrize onCrusadePrizeListener;
    static ServerEventManagerCrusade.OnCrusadeUnitsState onCrusadeUnitsStateListener;
    static ServerEventManagerCrusade.OnCrusadeWonCount onCrusadeWonCountListener;
    static ServerEventManagerCrusade.OnCrusadesStartedToday onCrusadesStartedTodayListener;
    static ServerEventManagerCrusade.OnCrusadePlayerBrigade onCrusadePlayerBrigadeListener;

    public static void initListeners()
    {
        ServerEventManagerCrusade.onCrusadePrize += onCrusadePrize;
        ServerEventManagerCrusade.onCrusadeUnitsState += onCrusadeUnitsState;
        ServerEventManagerCrusade.onCrusadeWonCount += onCrusadeWonCount;
        ServerEventManagerCrusade.onCrusadesStartedToday += onCrusadesStartedToday;
        ServerEventManagerCrusade.onCrusadePlayerBrigade += onCrusadePlayerBrigade;
    }

    private static void onCrusadeWonCount(byte crusade_idx)
    {
        Dbg.logFormat("CrusadeModel.onCrusadeWonCount( crusade_idx {0} )", crusade_idx);
        ClientEventManagerBase.invoke(ClientEventManagerCrusade.onCrusadeWonCount, new object[] { crusade_idx });
    }

    private static void onCrusadePrize(NicePrize np)
    {
        Dbg.logFormat("CrusadeModel.onCrusadePrize( gold {0}, crystals {1}, cnt1 {2}, cnt2 {3} )", np.gold, np.crystals, np.cnt_1, np.cnt_2);
        // Each prize moves the mission id forward by one; isLastCrusadeMissionDone compares this
        // counter with 20.
        GlobalCache.p_viewer.crusade.cur_crusade_mission_id++;
        ClientEventManagerBase.invoke(ClientEventManagerCrusade.onCrusadePrize, new object[] { np });
    }

    private static void onCrusadeUnitsState()
    {
        Dbg.logFormat("CrusadeModel.onCrusadeUnitsState()");
        ClientEventManagerBase.invoke(ClientEventManagerCrusade.onCrusadeUnitsState, new object[0]);
    }

    private static void onCrusadesStartedToday(byte crusades_started_today)
    {
        // Cached before the event so listeners see the new count.
        GlobalCache.p_viewer.crusade.crusades_started_today = crusades_started_today;
        ClientEventManagerBase.invoke(ClientEventManagerCrusade.onCrusadesStartedToday, new object[] { crusades_started_today });
    }

    private static void onCrusadePlayerBrigade()
    {
        ClientEventManagerBase.invoke(ClientEventManagerCrusade.onCrusadePlayerBrigade, new object[0]);
    }

    // --- Client Send ---
    public static bool startNewCrusade()
    {
        bool success = ServerCrusade.startNewCrusade();
        return success;
    }

    public static bool crusadePrizeRequest()
    {
        return ServerCrusade.crusadePrizeRequest();
    }

    public static bool startCrusadeBattle()
    {
        return ServerCrusade.startCrusadeBattle();
    }

    /// <summary>
    /// The local brigade is replaced only when the send succeeds, so a failed send leaves the
    /// cached brigade as it was.
    /// </summary>
    public static bool setCrusadeBrigade(BrigadeSet crusade_brigade)
    {
        bool success = ServerCrusade.setCrusadeBrigade(crusade_brigade);
        if (success)
        {
            GlobalCache.p_viewer.crusade.player_brigade.setBrigade(crusade_brigade);
        }
        return success;
    }

    /// <summary>
    /// Sends the brigade already cached on the viewer without changing it; deleteDeadUhsFromBrigade
    /// relies on this.
    /// </summary>
    public static bool setCrusadeBrigade()
    {
        return ServerCrusade.setCrusadeBrigade(GlobalCache.p_viewer.crusade.player_brigade);
    }
    // --- Client Send ---


    public static bool isCrusadeMissionPrize(int id)
    {
        // Only positive even ids count: 2, 4 and 20 do, while 0, 1 and 3 do not.
        return (id > 0 && ((id % 2) == 0));
    }

    public static byte lastCrusadeMissionId()
    {
        // Computes the ceiling of (id + 1) / 2: id 0 gives 1, id 4 gives 5 - 2 = 3, and id 20
        // gives 21 - 10 = 11.
        int cmight_count = GlobalCache.p_viewer.crusade.cur_crusade_mission_id + 1;
        int cif_count = cmight_count - cmight_count / 2;
        return (byte)cif_count;
    }

    public static bool isNewCrusadeAllowed()
    {
        HumanPerson p_viewer = GlobalCache.p_viewer;

        // off for VIPs
        if (p_viewer.vip_info.hasMinVipLevel())
        {
            return false;
        }

        // reached day limit
        if (!VipModel.canRestartCrusadeByDayLimit())
        {
            return false;
        }

        // more than 4 alive units and last mission is not done
        if (!hasEnoughDeadUnitsForStartNewCrusade() && !isLastCrusadeMissionDone())
        {
            return false;
        }

        return true;
    }

    public static void getAwardCrusade(NicePrize prize)
    {
        HumanPerson p_viewer = GlobalCache.p_viewer;
        MoneyInfo mi = GlobalCache.p_viewer.money;
        // Updates the cached money in place; nothing is sent to the server here.
        mi.gold_money += prize.gold;
        mi.crystal_money += prize.crystals;

        // A rune id of 0 means that slot carries no rune.
        if (prize.rune_item_id_1 != 0)
            p_viewer.addRunesCnt(prize.rune_item_id_1, prize.cnt_1);
        if (prize.rune_item_id_2 != 0)
            p_viewer.addRunesCnt(prize.rune_item_id_2, prize.cnt_2);

        // A nonzero soul is added with a count of 1.
        if (prize.the_soul != 0)
            p_viewer.souls.addSouls(prize.the_soul, 1);

        // Passes the updated money object to the listeners.
        ClientEventManagerBase.invoke(ClientEventManagerMain.onViewerMoney, new object[] { mi });
    }

    public static void deleteDeadUhsFromBrigade()
    {
        BarrackItemId[] array = GlobalCache.p_viewer.crusade.player_brigade.asArray();
        for (int i = 0; i < array.Length; i++)
        {
            // Empty slots (0) are skipped; any filled slot whose unit is not alive is cleared to
            // NO_HERO_ID.
            if (array[i] != 0 && !isUnitStateAlive(array[i]))
            {
                array[i] = BarrackItemId.NO_HERO_ID;
            }
        }
        GlobalCache.p_viewer.crusade.player_brigade.setBrigade(array);
        // Writes the cleaned array back locally first, then sends that cached brigade to the
        // server.
        setCrusadeBrigade();
    }

    public static bool hasAnyAliveUhInBrigade()
    {
        BarrackItemId[] array = GlobalCache.p_viewer.crusade.player_brigade.asArray();
        foreach (BarrackItemId bid in array)
        {
            if(isUnitStateAlive(bid))
                return true;
        }
        return false;
    }

    private static int aliveUnits()
    {
        int alive_units = 0;
        List<UnitHero> camp_units = GlobalCache.p_viewer.units;
        foreach (UnitHero unit_hero in camp_units)
        {
            if (isUnitStateAlive(unit_hero))
                alive_units++;
        }
        return alive_units;
    }
    
    public static bool hasEnoughDeadUnitsForStartNewCrusade()
    {
        // For example, 5 alive units returns false, while 4 alive units returns true.
        if (aliveUnits() > 4)
            return false;
        return true;
    }
    
    public static bool isUnitStateAlive(UnitHero unit_hero)
    {
        OneUnitState uh_state = GlobalCache.p_viewer.crusade.getOneUnitState(unit_hero);
        return isUnitStateAlive(uh_state);
    }

    public static bool isUnitStateAlive(BarrackItemId barrackItem_id)
    {
        OneUnitState uh_state = GlobalCache.p_viewer.crusade.getOneUnitState(barrackItem_id);
        return isUnitStateAlive(uh_state);
    }

    public static bool isUnitStateAlive(OneUnitState unit_state)
    {
        // A unit with no cached state counts as dead.
        if (unit_state == null)
            return false;
        return unit_state.cur_health_percents > 0;
    }

    public static bool isLastCrusadeMissionDone()
    {
        // Exactly 20 counts as done; the counter only grows through onCrusadePrize.
        return GlobalCache.p_viewer.crusade.cur_crusade_mission_id == 20;
    }
}

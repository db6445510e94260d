/*
 * Answers daily-limit and VIP-level questions for the current viewer, read from
 * GlobalCache.p_viewer on every call. The can* methods compare a per-day counter on the viewer
 * with the cap that vip_info reports for its current level, and the *LeftToday methods turn the
 * same pair into a remaining count. The vipLevelFor_* and nextVipLevel_And_* methods pass a static
 * Vip function that takes a level into two shared loops. Those loops walk levels up to 15 until
 * that function's value exceeds a given count. No state is held here.
 */
using System;

public static class VipModel
{
    /// <summary>
    /// Strict less-than: with 3 crusades started and a cap of 3, another start is refused.
    /// </summary>
    public static bool canRestartCrusadeByDayLimit()
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return hp.crusade.crusades_started_today < hp.vip_info.maxCrusadesPerDay();
    }

    public static bool canBuySkillPointsByVipDayLimit()
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return hp.vip_info.maxSkillPointsPurchasesPerDay() > hp.skill_points_purchases_per_day;
    }

    public static bool canBuyEnergyByVipDayLimit()
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return hp.vip_info.maxEnergyPurchasesPerDay() > hp.energy_purchases_per_day;
    }

    /// <summary>
    /// Strict comparison: with a cap of 5 this accepts 0 through 4 and refuses 5.
    /// </summary>
    public static bool canOrderStonesCount(byte stones_count)
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return stones_count < hp.vip_info.maxStonesPerSlot();
    }

    /// <summary>
    /// Unlike the counter checks above, this adds the requested buy_count to today's purchases and
    /// allows reaching the cap exactly: with 2 bought and a cap of 5, buy_count 3 gives 5 &lt;= 5
    /// and passes, while buy_count 4 fails.
    /// </summary>
    public static bool canBuyCrystalChestToday(byte buy_count)
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return hp.chest_prize.crystal_chests_bought_today + buy_count <= hp.vip_info.maxCrystalChestsPerDay();
    }

    public static bool canBuyGemChestToday(byte buy_count)
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return hp.chest_prize.gem_chests_bought_today + buy_count <= hp.vip_info.maxGemChestsPerDay();
    }

    /// <summary>
    /// Only crystal and gem chests have a daily cap here; any other chest type is allowed whatever
    /// buy_count is.
    /// </summary>
    public static bool canBuyChestToday(ChestGeneralType chest_type, byte buy_count)
    {
        if (chest_type == ChestGeneralType.CP_CRYSTAL)
            return canBuyCrystalChestToday(buy_count);

        if (chest_type == ChestGeneralType.CP_GEM)
            return canBuyGemChestToday(buy_count);

        return true;
    }

    /// <summary>
    /// The used counter lives on arena_offline_info rather than on the viewer itself; the
    /// comparison is strict, as for energy and skill points.
    /// </summary>
    public static bool canBuyArenaOfflineBattlesByVipDayLimit()
    {
        int vip_value = GlobalCache.p_viewer.vip_info.maxPaidArenaOfflineBattlesPerDay();
        int used_value = GlobalCache.p_viewer.arena_offline_info.arena_offline_paid_battles_per_day;
        return vip_value > used_value;
    }

    /// <summary>
    /// Returns false once alchemies_today reaches or passes the cap.
    /// </summary>
    public static bool canAlchemyToday()
    {
        HumanPerson hp = GlobalCache.p_viewer;
        if (hp.alchemies_today >= hp.vip_info.maxAlchemiesPerDay())
            return false;
        return true;
    }

    /// <summary>
    /// Plain int subtraction, so the result is negative if the bought counter is above the cap.
    /// </summary>
    public static int gemChestsLeftToday()
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return hp.vip_info.maxGemChestsPerDay() - hp.chest_prize.gem_chests_bought_today;
    }

    public static int crystalChestsLeftToday()
    {
        HumanPerson hp = GlobalCache.p_viewer;
        return hp.vip_info.maxCrystalChestsPerDay() - hp.chest_prize.crystal_chests_bought_today;
    }

    /// <summary>
    /// Uncapped chest types report int.MaxValue, so a comparison against any wanted count does not
    /// block them.
    /// </summary>
    public static int chestsLeftToday(ChestGeneralType chest_type)
    {
        if (chest_type == ChestGeneralType.CP_CRYSTAL)
            return crystalChestsLeftToday();

        if (chest_type == ChestGeneralType.CP_GEM)
            return gemChestsLeftToday();

        return int.MaxValue;
    }

    /// <summary>
    /// Each vipLevelFor_ wrapper asks neededVipLevel for the lowest level whose cap, from the given
    /// Vip function, is greater than the given count.
    /// </summary>
    public static byte vipLevelFor_maxCrystalChestsPerDay(byte max_crystal_chests_per_day)
    {
        return neededVipLevel(max_crystal_chests_per_day, Vip.maxCrystalChestsPerDay);
    }

    public static byte vipLevelFor_maxGemChestsPerDay(byte max_gem_chests_per_day)
    {
        return neededVipLevel(max_gem_chests_per_day, Vip.maxGemChestsPerDay);
    }

    public static byte vipLevelFor_MaxStonesPerSlot(byte max_stones_per_slot)
    {
        return neededVipLevel(max_stones_per_slot, Vip.maxStonesPerSlot);
    }

    public static byte vipLevelFor_MaxSkillPointsPurchasesPerDay(byte skill_points_purchases_per_day)
    {
        return neededVipLevel(skill_points_purchases_per_day, Vip.maxSkillPointsPurchasesPerDay);
    }

    public static byte vipLevelFor_maxPaidArenaOfflineBattlesPerDay(byte max_paid_arena_offline_battles_per_day)
    {
        return neededVipLevel(max_paid_arena_offline_battles_per_day, Vip.maxPaidArenaOfflineBattlesPerDay);
    }

    /// <summary>
    /// Level 0 is never read: the first pass always runs because 0 &lt;= needed_count, then the
    /// increment step raises vip_level and reads func at the new level, and the loop goes on while
    /// that value is still &lt;= needed_count. Example: needed_count 2 with func(1)=1 and func(2)=3
    /// goes level 1, value 1, continue, level 2, value 3, stop, and returns 2. If no level up to 15
    /// exceeds needed_count, the loop ends with vip_level 16.
    /// </summary>
    private static byte neededVipLevel(byte needed_count, Func<byte, byte> func)
    {
        byte vip_level = 0;
        for (byte value = 0; value <= needed_count && vip_level <= 15; ++vip_level, value = func(vip_level)) { }
        return vip_level;
    }

    /// <summary>
    /// Each nextVipLevel_And_ wrapper reads the viewer's current cap for one feature and asks the
    /// shared helper which higher level raises it, and by how much.
    /// </summary>
    public static byte nextVipLevel_And_AddedCrystalChestsPerDay(out byte added_crystal_chests_per_day)
    {
        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte current_value = vip_info.maxCrystalChestsPerDay();
        return nextVipLevel_And_AddedValue(out added_crystal_chests_per_day, current_value, Vip.maxCrystalChestsPerDay, vip_info);
    }

    public static byte nextVipLevel_And_AddedGemChestsPerDay(out byte added_gem_chests_per_day)
    {
        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte current_value = vip_info.maxGemChestsPerDay();
        return nextVipLevel_And_AddedValue(out added_gem_chests_per_day, current_value, Vip.maxGemChestsPerDay, vip_info);
    }

    public static byte nextVipLevel_And_AddedCrusadesPerDay(out byte added_crusades_per_day)
    {
        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte current_value = vip_info.maxCrusadesPerDay();
        return nextVipLevel_And_AddedValue(out added_crusades_per_day, current_value, Vip.maxCrusadesPerDay, vip_info);
    }

    public static byte nextVipLevel_And_AddedAlchemiesPerDay(out byte added_alchemies_per_day)
    {
        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte current_value = vip_info.maxAlchemiesPerDay();
        return nextVipLevel_And_AddedValue(out added_alchemies_per_day, current_value, Vip.maxAlchemiesPerDay, vip_info);
    }

    public static byte nextVipLevel_And_AddedEnergyPurchasesPerDay(out byte added_energy_purchases_per_day)
    {
        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte current_value = vip_info.maxEnergyPurchasesPerDay();
        return nextVipLevel_And_AddedValue(out added_energy_purchases_per_day, current_value, Vip.maxEnergyPurchasesPerDay, vip_info);
    }

    public static byte nextVipLevel_And_AddedSkillPointsPurchasesPerDay(out byte added_skill_points_purchases_per_day)
    {
        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte current_value = vip_info.maxSkillPointsPurchasesPerDay();
        return nextVipLevel_And_AddedValue(out added_skill_points_purchases_per_day, current_value, Vip.maxSkillPointsPurchasesPerDay, vip_info);
    }

    public static byte nextVipLevel_And_AddedOfflineBattlesPerDay(out byte added_battles_purchases)
    {
        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte current_value = vip_info.maxPaidArenaOfflineBattlesPerDay();
        return nextVipLevel_And_AddedValue(out added_battles_purchases, current_value, Vip.maxPaidArenaOfflineBattlesPerDay, vip_info);
    }

    private static byte nextVipLevel_And_AddedValue(out byte added_count, byte current_count, Func<byte, byte> func, Vip vip_info)
    {
        byte current_vip_level = vip_info.vip_level;

        // At the top level nothing is added and the level after the current one is returned.
        if (vip_info.hasMaxVipLevel())
        {
            added_count = 0;
            return ++current_vip_level;
        }

        byte new_value = 0;
        // The first pass always runs and moves to current+1; the loop stops at the first level
        // whose cap exceeds current_count, or at level 15. Example: level 3 with current_count 2,
        // func(4)=2 and func(5)=4 goes to 4 (2, continue), then 5 (4, stop), returning 5 with
        // added_count 2.
        for (; new_value <= current_count && current_vip_level < 15; ++current_vip_level, new_value = func(current_vip_level)) { }

        added_count = (byte)(new_value - current_count); // добавленный бонус
        return current_vip_level;
    }

    /// <summary>
    /// Levels of 15 or above come back unchanged; otherwise the result comes only from the summed
    /// points through Vip.levelFromPoints, not from cur_lvl.
    /// </summary>
    public static byte nextLevelWithPoints(int added_points, int cur_points, byte cur_lvl)
    {
        if (cur_lvl >= 15)
            return cur_lvl;

        cur_points += added_points;
        cur_lvl = Vip.levelFromPoints(cur_points);
        return cur_lvl;
    }
}

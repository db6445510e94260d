/*
 * Client-side model for the viewer's units. Its handlers relay server unit notifications as client
 * events. Its query methods read GlobalCache.p_viewer to say whether a unit can be moved, upgraded
 * with runes, skills or souls, given potions, or refilled with energy. Each action method checks
 * its preconditions, calls ServerUnits, and changes the cached viewer and unit and raises client
 * events only when that call returns true. initListeners must run before server events arrive.
 * Every rune query is built on getNeededRunesForLevel, which turns a color level into six rune ids
 * whose positions are the runeset indexes 0 to 5.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public sealed class UnitsModel
{
    /// <summary>
    /// CAN and CHANGED share value 0 with CAN_SKILL_UP, so a check for any one of them matches the
    /// others. canUnitSkillUp returns either every failing reason or only this success value.
    /// </summary>
    public enum SkillUpState : byte
    {
        CAN_SKILL_UP = 0,
        NOT_ENOUGH_SKILL_POINTS,
        NOT_ENOUGH_LEVEL,
        NOT_ENOUGH_GOLD,
        CAN = CAN_SKILL_UP,
        CHANGED = CAN_SKILL_UP
    }

    /// <summary>
    /// The aliases share values with the main names, so READY equals CAN_INSERT_RUNE and
    /// UNIT_LEVEL_TOO_LOW equals NOT_ENOUGH_LEVEL. canRuneBeInsertedAndWhy fills its list with
    /// these values.
    /// </summary>
    public enum InsertRuneState : byte
    {
        CAN_INSERT_RUNE = 0,
        RUNE_IS_INSERTED,
        NOT_ENOUGH_LEVEL,
        NO_RUNE,
        CANT_SEND_COMMAND,
        READY = CAN_INSERT_RUNE,
        ALREADY_INSERTED = RUNE_IS_INSERTED,
        RUNE_IS_MISSING = NO_RUNE,
        UNIT_LEVEL_TOO_LOW = NOT_ENOUGH_LEVEL
    }

    public UnitsModel()
    {
    }

    /// <summary>
    /// Subscriptions use +=, so calling this twice attaches each handler twice and every server
    /// event is then forwarded twice.
    /// </summary>
    public static void initListeners()
    {
        ServerEventManagerUnits.onUnitBought += onUnitBought;
        ServerEventManagerUnits.onRuneIsInserted += onRuneIsInserted;
        ServerEventManagerUnits.onColorLevelWasUp += onColorLevelWasUp;
        ServerEventManagerUnits.onUnitLevel += onUnitLevel;
        ServerEventManagerUnits.onUnitColorLevel += onUnitColorLevel;
        ServerEventManagerUnits.onUnitEnergy += onUnitEnergy;
        ServerEventManagerUnits.onViewerUnits += onViewerUnits;
        ServerEventManagerUnits.onUnitAsPresent += onUnitAsPresent;
        ServerEventManagerUnits.onUnitItems += onUnitItems;
        ServerEventManagerUnits.onSkillPointsInfo += onSkillPointsInfo;
        ServerEventManagerUnits.onEnergyPurchasesPerDay += onEnergyPurchasesPerDay;
        ServerEventManagerUnits.onSkillPointsPurchasesPerDay += onSkillPointsPurchasesPerDay;
        ServerEventManagerStats.onUnitStats += onUnitStats;
    }

    /// <summary>
    /// Each handler of this kind repacks the server arguments into an object array and raises the
    /// matching client event unchanged.
    /// </summary>
    static void onUnitLevel(int unit_user_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitLevel, new object[] { unit_user_id });
    }

    static void onUnitColorLevel(int unit_user_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitColorLevel, new object[] { unit_user_id });
    }

    static void onUnitEnergy(int unit_user_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitEnergy, new object[] { unit_user_id });
    }
    
    /// <summary>
    /// Statistics are sent before the client event. sendUnitBoughtStatistics looks the unit up in
    /// p_viewer, so the bought unit must already be in the cache when this server event fires.
    /// </summary>
    static void onUnitBought(int unit_user_id)
    {
        sendUnitBoughtStatistics(unit_user_id);

        ClientEventManagerBase.invoke(ClientEventManagerBarracks.onUnitBought, new object[] { unit_user_id });
    }

    static void onSkillPointsInfo()
    {
        ClientEventManagerBase.invoke(ClientEventManagerBarracks.onSkillPointsInfo, new object[0]);
    }

    /// <summary>
    /// The statistics call resolves the rune through the unit's next color level, so the unit must
    /// be findable by unit_user_id at this point.
    /// </summary>
    static void onRuneIsInserted(int unit_user_id, byte runeset_idx)
    {
        sendRuneIsInsertedStatistics(unit_user_id, runeset_idx);

        ClientEventManagerBase.invoke(ClientEventManagerUnits.onRuneIsInserted, new object[] { unit_user_id, runeset_idx });
    }

    static void onColorLevelWasUp(int unit_user_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onColorLevelWasUp, new object[] { unit_user_id });
    }

    static void onUnitAsPresent(int unit_user_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitAsPresent, new object[] { unit_user_id });
    }

    static void onUnitItems(int unit_user_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitItems, new object[] { unit_user_id });
    }

    static void onUnitStats(int unit_user_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onUnitStats, new object[] { unit_user_id });
    }

    /// <summary>
    /// The cache is written before the event is raised, so listeners that read p_viewer see the new
    /// count.
    /// </summary>
    static void onSkillPointsPurchasesPerDay(short skill_points_purchases_per_day)
    {
        GlobalCache.p_viewer.skill_points_purchases_per_day = skill_points_purchases_per_day;


        ClientEventManagerBase.invoke(ClientEventManagerUnits.onSkillPointsPurchasesPerDay, new object[] { skill_points_purchases_per_day });
    }

    /// <summary>
    /// The cache is updated first for the same reason, and energyCost reads this value when it
    /// prices the next purchase.
    /// </summary>
    static void onEnergyPurchasesPerDay(short energy_purchases_per_day)
    {
        GlobalCache.p_viewer.energy_purchases_per_day = energy_purchases_per_day;


        ClientEventManagerBase.invoke(ClientEventManagerUnits.onEnergyPurchasesPerDay, new object[] { energy_purchases_per_day });
    }

    static void onViewerUnits()
    {
        ClientEventManagerBase.invoke(ClientEventManagerUnits.onViewerUnits, new object[0]);
    }

    /// <summary>
    /// Both bounds are clamped to 0..10 and the range is inclusive, so the byte counter cannot
    /// wrap. From 0 to 3 gives levels 1, 2 and 3, which is 18 ids, because level 0 adds none. If
    /// from is greater than to, the list is empty.
    /// </summary>
    public static List<RuneItemId> getNeededRunesToLevel(byte color_lvl_from, byte color_lvl_to, BarrackItem bi) {

        color_lvl_from = (byte)Mathf.Clamp(color_lvl_from, 0, 10);
        color_lvl_to = (byte)Mathf.Clamp(color_lvl_to, 0, 10);

        List<RuneItemId> runes_for_lvl_up = new List<RuneItemId>();
        for (byte current_color_lvl = color_lvl_from; current_color_lvl <= color_lvl_to; current_color_lvl++)
        {
            runes_for_lvl_up.AddRange(getNeededRunesForLevel(current_color_lvl, bi));
        }

        return runes_for_lvl_up;
    }

    /// <summary>
    /// Returns exactly six ids in slot order, where index i is runeset index i. It returns an empty
    /// list for level 0 and when the barrack item has no data for the level. The second case is
    /// logged as an error.
    /// </summary>
    public static List<RuneItemId> getNeededRunesForLevel(byte level, BarrackItem bi)
    {
        level = (byte)Mathf.Clamp(level, 0, 10);
        if (level == 0)
            return new List<RuneItemId>();

        NeededRunesForLevel needed_runes_for_level = bi.runes_sets_ids.neededRunesForLevel(level);

        if (needed_runes_for_level == null)
        {
            Dbg.logErr("UnitsModel.getNeededRunesForLevel( level {0}, barrack_item_id {1} )    needed_runes_for_level == null", level, bi.barrack_item_id);
            return new List<RuneItemId>();
        }

        return new List<RuneItemId>() {
            needed_runes_for_level.rune1_id, needed_runes_for_level.rune2_id, needed_runes_for_level.rune3_id,
            needed_runes_for_level.rune4_id, needed_runes_for_level.rune5_id, needed_runes_for_level.rune6_id
        };
    }

    public static RuneItemId getRuneItemIdByIdx(int unit_user_id, int runeset_idx)
    {
        return getRuneItemIdByIdx(GlobalCache.p_viewer.findUnit(unit_user_id), runeset_idx);
    }

    /// <summary>
    /// Rune slots belong to the unit's next color level. runeset_idx must be 0..5 and that level
    /// must have rune data, or the list indexer throws.
    /// </summary>
    public static RuneItemId getRuneItemIdByIdx(UnitHero unit, int runeset_idx)
    {
        return getNeededRunesForLevel(unit.nextColorLevel, unit.barrackItem)[runeset_idx];
    }

    public static int canRunesInsetCount(UnitHero unit)
    {
        return canInsetRuneIdxs(unit).Count;
    }

    /// <summary>
    /// Fills slots greedily in index order and keeps a tally of runes already promised to earlier
    /// slots. Example: slots 0 and 3 both need rune R and the viewer owns one R. Slot 0 asks for 1
    /// copy and is kept. Slot 3 then asks for 2 copies and is skipped. The result is the exact
    /// index list that insertAllAvailableRunes sends.
    /// </summary>
    public static List<byte> canInsetRuneIdxs(UnitHero unit)
    {
        HumanPerson hp = GlobalCache.p_viewer;
        List<RuneItemId> runes_for_level = getNeededRunesForLevel(unit.nextColorLevel, unit.barrackItem);
        List<byte> runes_can_insert = new List<byte>();
        List<RuneItemId> runes_will_inserted = new List<RuneItemId>();

        for (int i = 0; i < runes_for_level.Count; ++i)
        {
            if (!canRuneBeInserted(unit, runes_for_level[i], (byte)i))
                continue;
            if (!hp.hasRunes(runes_for_level[i], runes_will_inserted.FindAll(x => x == runes_for_level[i]).Count + 1))
                continue;

            runes_will_inserted.Add(runes_for_level[i]);
            runes_can_insert.Add((byte)i);
        }

        return runes_can_insert;
    }

    /// <summary>
    /// The barrack item is taken from GlobalCache by id, not from unit.barrackItem. Results follow
    /// slot order and include only the slots the unit's color level marks as filled.
    /// </summary>
    public static List<RuneItem> getInsertedRunes(UnitHero unit)
    {
        List<RuneItem> runes = new List<RuneItem>();
        BarrackItem bi = GlobalCache.getBarrackItem(unit.barrackItemId);
        List<RuneItemId> runes_for_level = getNeededRunesForLevel(unit.nextColorLevel, bi);
        for (byte i = 0; i < runes_for_level.Count; ++i)
        {
            if (unit.color_level.isRuneInserted(i))
                runes.Add(GlobalCache.getRuneItem(runes_for_level[i]));
        }
        return runes;
    }

    public static List<RuneItemId> getInsertedRunesId(UnitHero unit)
    {
        List<RuneItemId> runes_id = new List<RuneItemId>();
        List<RuneItem> runes = getInsertedRunes(unit);
        foreach (RuneItem ri in runes)
            runes_id.Add(ri.rune_item_id);
        return runes_id;
    }

    public static bool isRuneInserted(UnitHero unit, byte runeset_idx)
    {
        return unit.isRuneInserted(runeset_idx);
    }

    public static bool canUnitBeImprovedByRunesOrSouls(UnitHero unit)
    {
        return canUnitBeUpgradedByRunes(unit) || canUpAnyParamsBySoul(unit);
    }

    public static bool canUnitBeImprovedByRunesOrSoulsOrSkills(UnitHero unit)
    {
        return canUnitBeUpgradedByRunes(unit) || canUnitBeUpgradedBySkills(unit) || canUpAnyParamsBySoul(unit);
    }

    /// <summary>
    /// Inventory slot features stay off until the viewer reaches level 7. The same gate appears in
    /// hasFreeInventorySlot and canUnitBeUpgradedByItems.
    /// </summary>
    public static bool canBuyInventorySlot(UnitHero unit)
    {
        if (!GlobalCache.p_viewer.hasNeededLevel(7))
            return false;

        bool res = InventoryModel.canBuyInventorySlot(unit).Contains(InventoryModel.InventorySlotState.CAN_BUY_SLOT);
        return res;
    }

    public static bool hasFreeInventorySlot(UnitHero unit)
    {
        if (!GlobalCache.p_viewer.hasNeededLevel(7))
            return false;

        return unit.items_holder.hasFreeSlots;
    }

    /// <summary>
    /// Only reserve units whose isMelee matches the argument are checked. The method returns at the
    /// first unit that can be improved by runes, souls or skills.
    /// </summary>
    public static bool canImproveReserveUnits(bool is_melee) {
        foreach (UnitHero unit in GlobalCache.p_viewer.allReservedUnits())
        {
            if (unit.isMelee != is_melee)
                continue;

            if (!UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(unit))
                continue;

            return true;
        }
        return false;
    }
    /// <summary>
    /// Scans every unit the viewer owns and stops at the first match. The brigade variant below
    /// scans only brigade units.
    /// </summary>
    public static bool canImproveUnitsByRunesOrSouls()
    {
        foreach (UnitHero unit in GlobalCache.p_viewer.units)
        {
            if (UnitsModel.canUnitBeImprovedByRunesOrSouls(unit))
                return true;
        }
        return false;
    }

    public static bool canImproveBrigadeUnitsByRunesOrSouls()
    {
        foreach (UnitHero unit in GlobalCache.p_viewer.allBrigadeUnits())
        {
            if (UnitsModel.canUnitBeImprovedByRunesOrSouls(unit))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike canRuneBeInsertedAndWhy, which asks hasRunes for one copy, this asks
    /// RuneModel.hasRuneCntOrCanBeCollectedCnt with a fresh empty dictionary and a count of 1. The
    /// two checks can therefore disagree for the same slot.
    /// </summary>
    static bool canFillRuneSlot(UnitHero unit, RuneItemId rune_item_id, byte runeset_idx)
    {
        if (isRuneInserted(unit, runeset_idx))
            return false;

        int rune_cnt = 1;
        bool can_insert_rune = RuneModel.hasRuneCntOrCanBeCollectedCnt(
              new Dictionary<RuneItemId, int>() 
            , rune_item_id
            , rune_cnt
            , GlobalCache.p_viewer
            );

        if (!can_insert_rune)
            return false;

        if (!isEnoughUnitLevelForRune(unit.getLevel, rune_item_id))
            return false;

        return true;
    }
    /// <summary>
    /// Slot indexes 0..5 pair with rune1..rune6. The || chain stops at the first fillable slot.
    /// When no slot can be filled, a pending color level up still counts as an upgrade.
    /// </summary>
    public static bool canUnitBeUpgradedByRunes(UnitHero unit)
    {
        NeededRunesForLevel neededRunes = unit.neededRunesForlvl();
        if (neededRunes == null)
            return false;

        if (canFillRuneSlot(unit, neededRunes.rune1_id, 0)
            || canFillRuneSlot(unit, neededRunes.rune2_id, 1)
            || canFillRuneSlot(unit, neededRunes.rune3_id, 2)
            || canFillRuneSlot(unit, neededRunes.rune4_id, 3)
            || canFillRuneSlot(unit, neededRunes.rune5_id, 4)
            || canFillRuneSlot(unit, neededRunes.rune6_id, 5))
            return true;

        if (canColorLevelBeUp(unit))
            return true;

        return false;
    }

    /// <summary>
    /// True as soon as any inventory item can gain a level. The check uses the item's own max level
    /// and the unit's hero level.
    /// </summary>
    public static bool canUnitBeUpgradedByItems(UnitHero unit)
    {
        if (!GlobalCache.p_viewer.hasNeededLevel(7))
            return false;

        List<UserItem> items = unit.items_holder.getInventoryItems();

        foreach (UserItem ui in items)
        {
            byte max_item_possible_level = ui.si.maxItemLevel;
            if (InventoryModel.canUserItemIncLevel(ui.level, unit.level.level, max_item_possible_level))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Requires viewer level 5 and at least one skill point. It then returns true at the first
    /// skill for which canUnitSkillUp reports success.
    /// </summary>
    public static bool canUnitBeUpgradedBySkills(UnitHero unit)
    {
        if (!GlobalCache.p_viewer.hasNeededLevel(5))
            return false;

        if (!GlobalCache.p_viewer.hasSkillPoints())
            return false;

        SkillsContainer cont = unit.skills;
        for (int i = 0, cnt = cont.Count; i < cnt; ++i)
        {
            UnitSkill us = cont[i];
            List<SkillUpState> state = UnitsModel.canUnitSkillUp(us.improveCost, us.level, unit);
            if (state.Contains(UnitsModel.SkillUpState.CAN_SKILL_UP))
                return true;
        }

        return false;
    }

    /// <summary>
    /// POS_RESERVE goes to the reserve path. Every other position is treated as a brigade slot.
    /// </summary>
    public static bool moveUnit(UnitHero unit, UnitPos pos)
    {
        if (pos == UnitPos.POS_RESERVE)
            return moveUnitToReserve(unit);
        else
            return moveUnitToBrigade(unit, pos);
    }

    /// <summary>
    /// On server success, any unit already at the target takes the mover's old position. The
    /// occupant must be found before the mover's position changes, or findUnitByPosition could
    /// return the mover itself. Example: A at N1 moves to N2, where B stands. B goes to N1 and A to
    /// N2. If A came from the reserve, B goes to the reserve.
    /// </summary>
    static bool moveUnitToBrigade(UnitHero unit, UnitPos pos)
    {
        bool res = ServerUnits.moveUnit(unit.unitId, pos);

        if (res)
        {
            //Если юнит встает на чужое место - меняем их местами
            UnitHero uh = GlobalCache.p_viewer.findUnitByPosition(pos);
            if (uh != null)
            {
                uh.basic_data.posInBrigade = unit.basic_data.posInBrigade;
            }

            //Меняем позицию перемещаемого юнита
            unit.basic_data.posInBrigade = pos;

            ClientEventManagerBase.invoke(ClientEventManagerUnits.unitMoved, new object[] { unit });
        }
        return res;
    }

    static bool moveUnitToReserve(UnitHero unit)
    {
        bool res = ServerUnits.moveUnit(unit.unitId, UnitPos.POS_RESERVE);
        if (res)
        {
            //Меняем позицию перемещаемого юнита
            unit.basic_data.posInBrigade = UnitPos.POS_RESERVE;

            ClientEventManagerBase.invoke(ClientEventManagerUnits.unitMoved, new object[] { unit });
        }
        return res;
    }

    /// <summary>
    /// F1 or F2 input searches only F2 then F1. Any other input searches N3, then N2, then N1.
    /// POS_RESERVE means no slot in that group is empty. Example: N3 taken and N2 free returns N2.
    /// </summary>
    public static UnitPos getEmptyUnitPos(UnitPos unit_pos)
    {
        if (unit_pos == UnitPos.POS_F1 || unit_pos == UnitPos.POS_F2)
        {
            if (checkEmptyUnitPos(UnitPos.POS_F2))
                return UnitPos.POS_F2;
            if (checkEmptyUnitPos(UnitPos.POS_F1))
                return UnitPos.POS_F1;
            return UnitPos.POS_RESERVE;
        }

        if (checkEmptyUnitPos(UnitPos.POS_N3))
            return UnitPos.POS_N3;
        if (checkEmptyUnitPos(UnitPos.POS_N2))
            return UnitPos.POS_N2;
        if (checkEmptyUnitPos(UnitPos.POS_N1))
            return UnitPos.POS_N1;
        return UnitPos.POS_RESERVE;
    }

    static bool checkEmptyUnitPos(UnitPos unit_pos)
    {
        return GlobalCache.p_viewer.findUnitByPosition(unit_pos) == null;
    }

    /// <summary>
    /// Gathers every failing reason instead of stopping at the first. The new skill level may not
    /// exceed the unit's level: unit level 4 with skill level 4 wants 5 and gets NOT_ENOUGH_LEVEL.
    /// A null unit also counts as NOT_ENOUGH_LEVEL.
    /// </summary>
    public static List<SkillUpState> canUnitSkillUp(int next_skill_cost, short skill_cur_level, UnitHero unit)
    {
        List<SkillUpState> states = new List<SkillUpState> ();

        if (!GlobalCache.p_viewer.skillPointsInfo().hasSkillPoints())
            states.Add(SkillUpState.NOT_ENOUGH_SKILL_POINTS);

        short skill_level_new = (short)(skill_cur_level + 1);
        if (unit == null || unit.level.level < skill_level_new)
            states.Add(SkillUpState.NOT_ENOUGH_LEVEL);

        if (!GlobalCache.p_viewer.hasGoldMoney(next_skill_cost))
            states.Add(SkillUpState.NOT_ENOUGH_GOLD);

        if (states.Count == 0)
            states.Add(SkillUpState.CAN_SKILL_UP);

        return states;
    }

    /// <summary>
    /// After server success it mirrors the change locally: one skill point and improveCost gold are
    /// removed, the skill level goes up, and the two events fire. improveCost is read before the
    /// level rises, so the price charged matches the one that was checked.
    /// </summary>
    public static bool incUnitSkill(int unit_user_id, UnitSkill us, UnitHero unit_hero)
    {
        if (!canUnitSkillUp(us.improveCost, us.level, unit_hero).Contains(SkillUpState.CAN_SKILL_UP))
            return false;

        bool res = ServerUnits.incUnitSkill(unit_user_id, us.skill_item_id);
        if (res)
        {
            GlobalCache.p_viewer.skillPointsInfo().decSkillPoints(1);
            GlobalCache.p_viewer.money.gold_money -= us.improveCost;
            ++us.level;

            ClientEventManagerBase.invoke(ClientEventManagerUnits.onSkillLevelUp, new object[0]);
            ClientEventManagerBase.invoke(ClientEventManagerUnits.onSkillPointsChanged, new object[0]);
        }
        return res;
    }

    /// <summary>
    /// An unknown rune id counts as not enough level. Equal levels pass.
    /// </summary>
    public static bool isEnoughUnitLevelForRune(short unit_level, RuneItemId rune_item_id)
    {
        RuneItem ri = GlobalCache.getRuneItem(rune_item_id);
        if (ri == null)
            return false;

        return unit_level >= ri.req_level;
    }

    public static bool canRuneBeInserted(UnitHero unit, RuneItemId rune_item_id, byte runeset_idx)
    {
        return canRuneBeInsertedAndWhy(unit, rune_item_id, runeset_idx).Contains(InsertRuneState.CAN_INSERT_RUNE);
    }

    public static bool canRuneBeInserted(UnitHero unit, byte runeset_idx)
    {
        RuneItemId rune_item_id = getRuneItemIdByIdx(unit, runeset_idx);
        return canRuneBeInsertedAndWhy(unit, rune_item_id, runeset_idx).Contains(InsertRuneState.CAN_INSERT_RUNE);
    }

    /// <summary>
    /// Gathers every reason, such as a filled slot that also lacks the rune. CAN_INSERT_RUNE is
    /// added only when the list is otherwise empty.
    /// </summary>
    public static List<InsertRuneState> canRuneBeInsertedAndWhy(UnitHero unit, RuneItemId rune_item_id, byte runeset_idx)
    {
        List<InsertRuneState> irs = new List<InsertRuneState>();

        if (isRuneInserted(unit, runeset_idx))
            irs.Add(InsertRuneState.RUNE_IS_INSERTED);
        if (!GlobalCache.p_viewer.hasRunes(rune_item_id, 1))
            irs.Add(InsertRuneState.NO_RUNE);
        if (!isEnoughUnitLevelForRune(unit.getLevel, rune_item_id))
            irs.Add(InsertRuneState.NOT_ENOUGH_LEVEL);
        if (irs.Count == 0)
            irs.Add(InsertRuneState.CAN_INSERT_RUNE);

        return irs;
    }

    /// <summary>
    /// Resolves the rune id from the unit's next color level before the shared insert path runs.
    /// </summary>
    public static bool insertRune(UnitHero unit, byte runeset_idx)
    {
        RuneItemId rune_item_id = getRuneItemIdByIdx(unit, runeset_idx);
        return insertRune(unit, rune_item_id, runeset_idx);
    }

    /// <summary>
    /// Local state changes only after server success. One copy of the rune is removed from the
    /// viewer, then the slot is marked as filled on the unit.
    /// </summary>
    public static bool insertRune(UnitHero unit, RuneItemId rune_item_id, byte runeset_idx)
    {
        List<InsertRuneState> irs = canRuneBeInsertedAndWhy(unit, rune_item_id, runeset_idx);
        if (!irs.Contains(InsertRuneState.CAN_INSERT_RUNE))
            return false;

        bool res = ServerUnits.insertRune(unit.unitId, runeset_idx);
        if (res)
        {
            GlobalCache.p_viewer.subtractRunesCnt(rune_item_id, 1);
            unit.insertRune(runeset_idx);
        }
        return res;
    }

    /// <summary>
    /// The index list comes from canInsetRuneIdxs, so it holds only slots the viewer can pay for
    /// with runes owned now. The list is sent even when empty. On success each listed slot costs
    /// one rune and is marked filled.
    /// </summary>
    public static bool insertAllAvailableRunes(UnitHero unit)
    {
        List<byte> runesets_idxs = canInsetRuneIdxs(unit);
        bool res = ServerUnits.insertRunes(unit.unitId, runesets_idxs);
        if (res)
        {
            foreach (byte runeset_idx in runesets_idxs)
            {
                GlobalCache.p_viewer.subtractRunesCnt(getRuneItemIdByIdx(unit, runeset_idx), 1);
                unit.insertRune(runeset_idx);
            }
        }
        return res;
    }

    /// <summary>
    /// Each stat can take up to 200 souls. A stat at 200 is refused even when other stats can still
    /// grow.
    /// </summary>
    public static bool canUpParamBySoul(UnitHero unit, StatsType stats_type)
    {
        return UnitsModel.canUpAnyParamsBySoul(unit) && (unit.souls_in_stats.getSoulsInStat(stats_type) < 200);
    }

    /// <summary>
    /// Requires viewer level 8 and at least one soul of the unit's barrack item. It is true while
    /// any of the six listed stats holds fewer than 200 souls.
    /// </summary>
    public static bool canUpAnyParamsBySoul(UnitHero unit)
    {
        if (GlobalCache.p_viewer.level.level < 8)
            return false; 

        if (!UnitsModel.hasSoul(unit.barrackItemId))
            return false;

        if (unit.souls_in_stats.getSoulsInStat(StatsType.HEALTH) < 200
            || unit.souls_in_stats.getSoulsInStat(StatsType.MANA) < 200
            || unit.souls_in_stats.getSoulsInStat(StatsType.DAMAGE) < 200
            || unit.souls_in_stats.getSoulsInStat(StatsType.ARMOR) < 200
            || unit.souls_in_stats.getSoulsInStat(StatsType.ACCURACY) < 200
            || unit.souls_in_stats.getSoulsInStat(StatsType.INITIATIVE) < 200
            )
            return true;
        else
            return false;
    }

    public static bool hasSoul(BarrackItemId barrack_item_id)
    {
        return GlobalCache.p_viewer.soulsCount(barrack_item_id) > 0;
    }

    /// <summary>
    /// On success one soul of this barrack item is spent and added to the chosen stat. The event
    /// reports the item and a change of -1.
    /// </summary>
    public static bool upParamsBySoul(UnitHero unit, StatsType stats_type)
    {
        if (!canUpParamBySoul(unit, stats_type))
            return false;

        bool res = ServerUnits.upParamsBySoul(unit.unitId, (byte)stats_type);
        if (res)
        {
            GlobalCache.p_viewer.souls.subtractSoulsCnt(unit.barrackItemId, 1);
            unit.souls_in_stats.incSoulsInStat(stats_type);

            ClientEventManagerBase.invoke(ClientEventManagerInventory.onChangedSouls, new object[] { unit.barrackItemId, -1 });
        }
        return res;
    }

    /// <summary>
    /// A unit is at max experience when its level equals the viewer's level and its sublevel is at
    /// least max minus 1. With a max of 100, sublevel 99 counts as maxed. This is the state
    /// addExpToUnit leaves at the cap.
    /// </summary>
    public static bool hasMaxExp(UnitHero unit)
    {
        return unit.level.level == GlobalCache.p_viewer.level.level
            && !(unit.level.sublevel + 1 < unit.level.getMaxSubLevel());
    }

    public static bool canUsePotionToUnit(UnitHero unit, PotionType potion_type)
    {
        if (GlobalCache.p_viewer.potionsCount(potion_type) <= 0)
            return false;
        if (hasMaxExp(unit))
            return false;

        return true;
    }
    /// <summary>
    /// The potion is spent locally, then its experience is applied through addExpToUnit, which also
    /// caps the unit at the viewer's level.
    /// </summary>
    public static bool usePotionToUnit(UnitHero unit, PotionType potion_type)
    {
        if (!canUsePotionToUnit(unit, potion_type))
            return false;

        bool res = ServerUnits.usePotionToUnit(unit.unitId, (byte)potion_type);
        if (res)
        {
            GlobalCache.p_viewer.potions_holder.subtractPotionsCnt(potion_type, 1);
            addExpToUnit(unit, PotionModel.getExpByPotion(potion_type));
        }
        return res;
    }

    /// <summary>
    /// On success every unit is refilled and the daily counter rises. The counter's new value is
    /// tracked, and it also raises energyCost for the next purchase.
    /// </summary>
    public static bool buyEnergyForUnits()
    {
        bool res = ServerUnits.buyEnergyForUnits();
        if (res)
        {
            foreach (UnitHero unit in GlobalCache.p_viewer.units)
                unit.energy.setUnitFullEnergy();

            short buy_count = GlobalCache.p_viewer.incEnergyPurchasesPerDay();
            MyStatistics.trackEvent(StatisticsId.energyBought, buy_count.ToString());
        }
        return res;
    }

    /// <summary>
    /// All three must hold: the VIP daily limit allows it, the viewer has enough crystals at the
    /// current price, and at least one unit is not full.
    /// </summary>
    public static bool canBuyEnergyForUnits()
    {
        if (!VipModel.canBuyEnergyByVipDayLimit())
            return false;

        if (!GlobalCache.p_viewer.hasCrystalMoney(energyCost()))
            return false;

        if (allUnitsHaveMaxEnergy())
            return false;

        return true;
    }

    /// <summary>
    /// On success skill points are set to max and the daily counter rises. The purchases event then
    /// carries the incremented counter read back from p_viewer.
    /// </summary>
    public static bool buySkillPoints()
    {
        bool res = ServerUnits.buySkillPoints();
        if (res)
        {
            GlobalCache.p_viewer.skillPointsInfo().setSkillPointsToMax();
            GlobalCache.p_viewer.incSkillPointsPurchasesPerDay();
            ClientEventManagerBase.invoke(ClientEventManagerUnits.onSkillPointsChanged, new object[0]);
            ClientEventManagerBase.invoke(ClientEventManagerUnits.onSkillPointsPurchasesPerDay, new object[] { GlobalCache.p_viewer.skill_points_purchases_per_day });
        }
        return res;
    }

    /// <summary>
    /// All three must hold: the VIP daily limit allows it, the viewer can pay buySkillPointsCost,
    /// and skill points are not already at max.
    /// </summary>
    public static bool canBuySkillPoints()
    {
        HumanPerson hp = GlobalCache.p_viewer;
        if (!VipModel.canBuySkillPointsByVipDayLimit())
            return false;

        if (!hp.hasCrystalMoney(buySkillPointsCost()))
            return false;

        if (hp.skillPointsInfo().hasMaxSkillPoints())
            return false;

        return true;
    }

    public static bool allUnitsHaveMaxEnergy()
    {
        foreach (UnitHero unit in GlobalCache.p_viewer.units)
        {
            if (!unit.energy.hasMaxEnergy)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Sums each unit's missing energy. hasAllUhsFullEnergy treats a total of zero or less as full.
    /// </summary>
    public static int allUnitsHowManyEnergyToMax()
    {
        int howTo = 0;
        foreach (UnitHero unit in GlobalCache.p_viewer.units)
        {
            howTo += unit.energy.howEnergyToMax;
        }
        return howTo;
    }

    public static bool hasAllUhsFullEnergy()
    {
        return allUnitsHowManyEnergyToMax() <= 0;
    }

    /// <summary>
    /// Returns the smallest nonzero wait among all units. Zero means no unit reported a wait. The
    /// seed 0 acts as "unset", which is why the else branch takes the first nonzero value. Example:
    /// waits 30, 0 and 12 give 12.
    /// </summary>
    public static float secondsToRestoreOneAnyUnitEnergy()
    {
        float seconds = 0;
        foreach (UnitHero unit in GlobalCache.p_viewer.units)
        {
            float sec = unit.secondsToIncrementEnergy();
            if (sec == 0)
                continue;

            if (sec < seconds)
                seconds = sec;
            else if (seconds == 0)
                seconds = sec;
        }
        return seconds;
    }

    /// <summary>
    /// Same minimum search as above, limited to brigade units and their time to mission battle
    /// energy.
    /// </summary>
    public static float secondsToRestoreMissionBattleEnergy()
    {
        float seconds = 0;
        foreach (UnitHero unit in GlobalCache.p_viewer.units)
        {
            if (!unit.inBrigade)
                continue;

            float sec = unit.secondsToMissionBattleEnergy();
            if (sec == 0)
                continue;

            if (sec < seconds)
                seconds = sec;
            else if (seconds == 0)
                seconds = sec;
        }
        return seconds;
    }

    /// <summary>
    /// Asks the viewer whether brigade units have energy, using 10 as the amount.
    /// </summary>
    public static bool hasBrigadeUnitsEnergy()
    {
        return GlobalCache.p_viewer.hasBrigadeUnitsEnergy(10);
    }

    /// <summary>
    /// Cost is 10 + round(10 × n^1.2), where n is today's purchase count. n = 0 gives 10, n = 1
    /// gives 20, and n = 2 gives 10 + round(22.97) = 33.
    /// </summary>
    public static int energyCost()
    {
        short energy_purchased_today_count = GlobalCache.p_viewer.energy_purchases_per_day;
        int cost = 10 + (int)Mathf.Round(10f * Mathf.Pow(energy_purchased_today_count, 1.2f));
        return cost;
    }

    /// <summary>
    /// Cost grows by 20 per purchase made today: n = 0 gives 20, and n = 3 gives 80.
    /// </summary>
    public static int buySkillPointsCost()
    {
        int cost = 20 + GlobalCache.p_viewer.skill_points_purchases_per_day * 20;
        return cost;
    }

    /// <summary>
    /// Overflowing experience carries into the next level, and the max is re-read for each new
    /// level. Example with a max of 100: sublevel 80 plus 50 is 130, which becomes sublevel 30 at
    /// the next level. A unit may not pass the viewer's level. When it would, it is clamped to that
    /// level with sublevel max minus 1, which hasMaxExp then reports as maxed.
    /// </summary>
    static void addExpToUnit(UnitHero unit, int experience)
    {
        HeroLevel level = unit.level;
        level.sublevel += experience;
        int max_sublevel = level.getMaxSubLevel();
        while (level.sublevel >= max_sublevel)
        {
            level.sublevel -= max_sublevel;
            ++level.level;
            max_sublevel = level.getMaxSubLevel();
        }

        if (level.level > GlobalCache.p_viewer.level.level)
        {
            level.level = GlobalCache.p_viewer.level.level;
            level.sublevel = level.getMaxSubLevel() - 1;
        }
    }

    /// <summary>
    /// Base stats are the barrack item's main stats plus the level bonus, plus the stats of every
    /// rune for color levels 1 through color_level inclusive. Level 0 adds no runes.
    /// </summary>
    public static ItemAllStats getHeroBaseStats(BarrackItemId barrack_item_id, short hero_level, byte color_level)
    {
        ItemAllStats stats_all = new ItemAllStats();

        BarrackItem bi = GlobalCache.getBarrackItem(barrack_item_id);
        stats_all.main_stats = bi.main_stats + getAdditionalHeroStatsByLevel(bi.main_stats, hero_level);

        List<RuneItem> rune_items = RuneModel.getRuneItems(getNeededRunesToLevel(0, color_level, bi));
        foreach (RuneItem rune_item in rune_items)
            stats_all.addRuneStats(rune_item.stats);

        return stats_all;
    }

    /// <summary>
    /// Adds up only the runes in filled slots of the next color level, so it differs from the
    /// all-runes total in getHeroBaseStats.
    /// </summary>
    public static RuneAllStats getInsertedRunesStats(UnitHero unit)
    {
        List<RuneItem> runeItems = getInsertedRunes(unit);
        RuneAllStats stats_rune_total = new RuneAllStats();
        foreach (RuneItem ri in runeItems)
        {
            stats_rune_total.add(ri.stats);
        }

        return stats_rune_total;
    }

    /// <summary>
    /// Health, mana, damage and armor each grow linearly up to twice their base value. Accuracy,
    /// initiative and magic armor get no level bonus.
    /// </summary>
    static MainStats getAdditionalHeroStatsByLevel(MainStats basic_stats, short hero_level)
    {
        return new MainStats()
        {
            health = calcOneParamLinear(hero_level, basic_stats.health * 2),
            mana = calcOneParamLinear(hero_level, basic_stats.mana * 2),
            damage = calcOneParamLinear(hero_level, basic_stats.damage * 2),
            armor = calcOneParamLinear(hero_level, basic_stats.armor * 2),
            accuracy = 0,
            initiative = 0,
            magic_armor = 0
        };
    }

    //Функция линейного возростания стат с уровнем
    static int calcOneParamLinear(short level, int max_val)
    {
        short MAX_LEVEL = 100;
        // The value is max_val / 99 × (level − 1), truncated toward zero. Level 1 gives 0 and
        // level 100 gives max_val. Example: base health 50 gives max_val 100, and level 50 gives
        // 100 / 99 × 49 ≈ 49.49, so 49.
        float one_param_val = (float)max_val / (MAX_LEVEL - 1) * (level - 1);
        return (int)one_param_val;
    }
    /// <summary>
    /// Color levels 9 and above cannot be raised, since colorLevel + 1 must stay below 10. Every
    /// rune slot must also be filled.
    /// </summary>
    public static bool canColorLevelBeUp(UnitHero unit)
    {
        if (unit.colorLevel + 1 >= 10)
            return false;
        if (!unit.color_level.hasAllRunes())
            return false;

        return true;
    }

    /// <summary>
    /// No precondition is checked here. The local color level rises only when the server call
    /// succeeds.
    /// </summary>
    public static bool colorLevelUp(UnitHero unit)
    {
        bool res = ServerUnits.colorLevelUp(unit.unitId);
        if (res)
            unit.colorLevelUp();
        return res;
    }

    /// <summary>
    /// The rune is resolved from the unit's current next color level, so this must run before
    /// anything advances that level.
    /// </summary>
    static void sendRuneIsInsertedStatistics(int unit_user_id, byte runeset_idx)
    {
        RuneItemId rune_item_id = getRuneItemIdByIdx(unit_user_id, runeset_idx); 
        BarrackItemId barrack_item_id = GlobalCache.p_viewer.findUnit(unit_user_id).barrackItemId;
        MyStatistics.trackEvent(StatisticsId.runeInserted, rune_item_id.ToString(), barrack_item_id.ToString());
    }

    static void sendUnitBoughtStatistics(int unit_user_id)
    {
        BarrackItemId barrack_item_id = GlobalCache.p_viewer.findUnit(unit_user_id).barrackItemId;
        MyStatistics.trackEvent(StatisticsId.barrackItemBought, barrack_item_id.ToString());
    }
}

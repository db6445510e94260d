/*
 * Decides when each hint is due from the viewer's level, mission progress and unit state, and
 * triggers it through Managers.helpManager() where one applies. Level thresholds turn hints off
 * once the viewer has a given level. After a lost mission battle it tries, in order, a scripted
 * advice talk, a rune hint and a suggestion to replay an easier mission. The remaining helpers
 * scan units for possible rune, skill or item upgrades and return the first match or NO_HERO_ID.
 */
using System;
using System.Collections.Generic;

public class HelpManagerCommon
{
    // Cлужебные константы ========
    const short LEVEL_IN_CASTLE_HELPER = 8;
    const short LEVEL_IN_MISSION_PUTON_RUNES = 5; // Для указания runes_id миссии которые нужно надеть.
    /// <summary>
    /// Once the viewer has this level, only the scripted advice talk still follows a loss.
    /// </summary>
    const short LEVEL_IN_MISSION_AFTER_LOOSE = 10;
    const short LEVEL_IN_HERO_INFO_BUY_ENERGY = 14;

    /// <summary>
    /// Losses in a row needed before the rune or easier-mission hint is considered.
    /// </summary>
    const int HELP_AFTER_LOOSE_BATTLE_COUNT = 2;

    /// <summary>
    /// helperNextMission stops pointing once the last open mission number is above this, such as
    /// 28.
    /// </summary>
    const byte LAST_MISSION_NEED_SHOW_HELP = 27;

    // ============================


    static MissionId next_mission_id = new MissionId(0, 0);
    /// <summary>
    /// Both static ids keep map_id 0 as created here; the code below rewrites only mission_id.
    /// </summary>
    static MissionId prev_mission_id = new MissionId(0, 0);

    public static MissionId nextMissionId
    {
        // Rewrites mission_id on each read. It uses the first mission with a task award ready to
        // claim or, when that lookup gives 0, the last open mission.
        get
        {
            byte first_task_mission_id = MissionModel.getMissionIdCanGetTaskMissionAward(next_mission_id.map_id);
            if (first_task_mission_id != 0)
            {
                next_mission_id.mission_id = first_task_mission_id;
            }
            else
            {
                next_mission_id.mission_id = MissionModel.getLastOpenMission(next_mission_id.map_id);
            }

            return next_mission_id;
        }
    }
    
    public static bool helperNextMission()
    {
        // With a last open mission of 27 the hint shows; with 28 it does not.
        if (MissionModel.getLastOpenMission(next_mission_id.map_id) > LAST_MISSION_NEED_SHOW_HELP)
        {
            return false;
        }

        return true;
    }

    public static bool helperNextMissionInCastle()
    {
        // True until the viewer has level 8.
        if (GlobalCache.p_viewer.hasNeededLevel(LEVEL_IN_CASTLE_HELPER))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// An open dialog blocks every hint. The scripted talk comes next and ignores level and loss
    /// count. The count-based hints need the viewer below level 10 and at least 2 losses in a row.
    /// For example, at level 7 after a second loss, runes are tried first, then an easier mission.
    /// </summary>
    public static bool helperAfterLooseBattle(MissionId mission_id)
    {
        if (Managers.dlgManager().AnyDlgOpened)
        {
            return false;
        }

        if (helperAfterLooseBattleTalk(mission_id))
        {
            return true;
        }

        if (GlobalCache.p_viewer.hasNeededLevel(LEVEL_IN_MISSION_AFTER_LOOSE))
        {
            return false;
        }                

        if (Managers.helpManager().loose_battle_count < HELP_AFTER_LOOSE_BATTLE_COUNT)
        {
            return false;
        }

        if (helperAfterLooseBattleRune())
        {
            return true;
        }

        if (helperAfterLooseBattlePrev())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only for missions never won that have a text. It sets the advice task, so the next-mission
    /// pointer stays off until the talk ends.
    /// </summary>
    static bool helperAfterLooseBattleTalk(MissionId mission_id)
    {
        if (MissionModel.isFightMissionPassedAtLeastOnce(mission_id.map_id, mission_id.mission_id))
        {
            return false;
        }

        string talk_str = getHelpStringByMissionIdx(mission_id);
        if (String.IsNullOrEmpty(talk_str))
        {
            return false;
        }

        Managers.helpManager().setHelpTask(HelpManager.HelpTask.HELP_TASK_FIGHT_ADVICES_MISSION);
        Managers.helpManager().showHelpTalk(talk_str);
        return true;
    }

    /// <summary>
    /// Needs level 5 and some brigade unit that runes can upgrade.
    /// </summary>
    static bool helperAfterLooseBattleRune()
    {
        if (!GlobalCache.p_viewer.hasNeededLevel(LEVEL_IN_MISSION_PUTON_RUNES))
        {
            return false;
        }

        if (!canInsertAnyRune())
        {
            return false;
        }

        Managers.helpManager().helperPutOnRunes();
        return true;
    }

    /// <summary>
    /// findEasiestMissionId gives 0 when none exists. The found mission is suggested only when the
    /// lost battle's power is above its power: lost 1200 against easiest 900 suggests it, while
    /// 1200 against 1500 does not.
    /// </summary>
    static bool helperAfterLooseBattlePrev()
    {
        byte map_id = prev_mission_id.map_id;

        ulong fixed_mission_power = 0;
        byte founded_mission_id = MissionModel.findEasiestMissionId(map_id, out fixed_mission_power);
        if (founded_mission_id == 0)
        {
            return false;
        }

        if (Managers.helpManager().last_mission_power <= fixed_mission_power)
        {
            return false;
        }

        prev_mission_id.mission_id = founded_mission_id;
        Managers.helpManager().helperPrevMission(prev_mission_id);

        return true;
    }

    public static bool canInsertAnyRune()
    {
        return (unitCanInsertAnyRune() != BarrackItemId.NO_HERO_ID);
    }

    public static BarrackItemId unitCanInsertAnyRune()
    {
        // Returns the first brigade unit, in list order, that runes can upgrade.
        List<UnitHero> units_list = GlobalCache.p_viewer.allBrigadeUnits();
        foreach (UnitHero unit in units_list)
        {
            if (UnitsModel.canUnitBeUpgradedByRunes(unit))
            {
                return unit.barrackItemId;
            }
        }

        return BarrackItemId.NO_HERO_ID;
    }

    public static bool canUpAnySkill()
    {
        return (unitCanUpAnySkill() != BarrackItemId.NO_HERO_ID);
    }

    /// <summary>
    /// In the brigade any unit counts; otherwise only reserve units whose melee flag matches
    /// is_melee.
    /// </summary>
    public static bool canUpAnySkill(Boolean in_brigade, bool is_melee)
    {
        if (in_brigade)
        {
            return (unitCanUpAnySkillBrigade() != BarrackItemId.NO_HERO_ID);
        }
        else
        {
            return (unitCanUpAnySkillReserved(is_melee) != BarrackItemId.NO_HERO_ID);
        }
    }

    public static bool canUpAnySkill(BarrackItemId barrack_item_id)
    {
        UnitHero unit = GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);
        return (UnitsModel.canUnitBeUpgradedBySkills(unit));
    }

    public static BarrackItemId unitCanUpAnySkill()
    {
        return unitCanUpAnySkill(GlobalCache.p_viewer.units);
    }

    public static BarrackItemId unitCanUpAnySkillBrigade()
    {
        return unitCanUpAnySkill(GlobalCache.p_viewer.allBrigadeUnits());
    }

    public static BarrackItemId unitCanUpAnySkillReserved(bool is_melee)
    {
        List<UnitHero> units_list = GlobalCache.p_viewer.allReservedUnits();
        foreach (UnitHero unit in units_list)
        {
            if (unit.isMelee == is_melee && UnitsModel.canUnitBeUpgradedBySkills(unit))
            {
                return unit.barrackItemId;
            }
        }

        return BarrackItemId.NO_HERO_ID;
    }

    public static BarrackItemId unitCanUpAnySkill(List<UnitHero> units)
    {
        foreach (UnitHero unit in units)
        {
            if (UnitsModel.canUnitBeUpgradedBySkills(unit))
            {
                return unit.barrackItemId;
            }
        }

        return BarrackItemId.NO_HERO_ID;
    }

    /// <summary>
    /// The level comes from the complex item's req_level, and units with that level are the
    /// candidates. Gold must cover both items, so 100 plus 250 needs 350. If any candidate already
    /// holds the complex item, the result is false.
    /// </summary>
    public static bool canBuyItem(ShopItemId si_req, ShopItemId si_complex)
    {
        short cur_viewer_level = GlobalCache.getShopItem(si_complex).req_level;

        List<UnitHero> units = GlobalCache.p_viewer.allUnitsHasLevel(cur_viewer_level);
        int count = units.Count;
        if (count <= 0)
        {
            return false;
        }
        
        if (!GlobalCache.p_viewer.hasGoldMoney(GlobalCache.getShopItem(si_req).gold_cost + GlobalCache.getShopItem(si_complex).gold_cost, false))
        {
            return false;
        }

        foreach (UnitHero unit in units)
        {
            if (unit.items_holder.containsItem(si_complex))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// NO_HERO_ID means any unit may buy; otherwise only that unit is checked, with the third
    /// argument true.
    /// </summary>
    public static bool canBuyItem(BarrackItemId barrack_item_id, ShopItemId shop_item_id)
    {
        if (barrack_item_id == BarrackItemId.NO_HERO_ID)
        {
            return canBuyItem(shop_item_id);
        }
        
        UnitHero unit = GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);
        return ShopModel.canBuyItem(GlobalCache.getShopItem(shop_item_id), unit, true);
    }

    /// <summary>
    /// Tries each unit with the flag true, then false; the first success returns true.
    /// </summary>
    static bool canBuyItem(ShopItemId shop_item_id)
    {
        foreach (UnitHero unit in GlobalCache.p_viewer.units)
        {
            if (ShopModel.canBuyItem(GlobalCache.getShopItem(shop_item_id), unit, true))
            { 
                return true;
            }
            if (ShopModel.canBuyItem(GlobalCache.getShopItem(shop_item_id), unit, false))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when the unit holds the item at level 1; a missing item gives false.
    /// </summary>
    public static bool canImproveItem(BarrackItemId barrack_item_id, ShopItemId shop_item_id)
    {
        UnitHero unit = GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);
        UserItem user_item = unit.items_holder.findShopItem(shop_item_id);
        if (user_item == null)
        {
            return false;
        }

        return user_item.itemLevel == 1;
    }

    public static bool canBuyEnergy()
    {
        if (GlobalCache.p_viewer.hasNeededLevel(LEVEL_IN_HERO_INFO_BUY_ENERGY))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Null means no scripted advice, which helperAfterLooseBattleTalk treats as no hint. On map 2,
    /// missions 15 and 17 share one text.
    /// </summary>
    public static string getHelpStringByMissionIdx(MissionId mission_idx)
    {
        switch (mission_idx.map_id)
        {
            case 0:
                switch (mission_idx.mission_id)
                {
                    case 6:
                        return TutorialS.AFTER_BATTLE_LOOSE_MAP_0_MISSION_6;

                    case 8:
                        return TutorialS.AFTER_BATTLE_LOOSE_MAP_0_MISSION_8;

                    case 10:
                        return TutorialS.AFTER_BATTLE_LOOSE_MAP_0_MISSION_10;

                    case 11:
                        return TutorialS.AFTER_BATTLE_LOOSE_MAP_0_MISSION_11;

                    case 19:
                        return TutorialS.AFTER_BATTLE_LOOSE_MAP_0_MISSION_19;

                    default:
                        return null;
                }

            case 2:
                switch (mission_idx.mission_id)
                {
                    case 15:
                    case 17:
                        return TutorialS.AFTER_BATTLE_LOOSE_MAP_2_MISSION_15;

                    default:
                        return null;
                }


            default:
                return null;
        }
    }
}

/*
 * Sets the glow state shown on battle platforms and matching hero avatars while a player picks
 * attackers and targets. Each selection starts by clearing every platform and avatar glow, then
 * marks the current unit as attacker. Only when that unit is on the viewer's team does it go on to
 * mark valid targets: by unit index for a normal hit, or by team and position for a skill.
 * setGlowSelect applies one mode to both platform and avatar and replaces it with ASTRAL for units
 * in astral. selected_talking is set while a unit is in the talk selection and cleared by
 * setPlatformSelectLast.
 */
using System.Collections.Generic;
using UnityEngine;

public static class HeroesBattlePlatform
{
    public static bool selected_talking = false;

    public static void setAllPlatformSelectDisable()
    {
        foreach(BattlePlatform bp in HeroesBattleController.battle_platforms)
        {
            bp.setPlatformMode(HeroAvaGlowMode.NONE);
        }
        Managers.battlePanel().avas.disableGlowAvas();
    }

    public static void setPlatformSelectTalk(BattleUnit unit, bool prepare_atack)
    {
        AnimationControllerBase acb = HeroesBattleController.getCharacterAnimController(unit);
        // Missing or visually dead units leave the selection and selected_talking untouched.
        if(acb == null){ return; }
        if(!acb.isVisuallyAlive) { return; }

        selected_talking = true;
        // prepareAttack runs before the glow reset, so the LEVEL_UP glow below is the only one
        // left lit.
        acb.prepareAttack(prepare_atack);
        setAllPlatformSelectDisable();

        if(prepare_atack)
        {
            setGlowSelect(unit, HeroAvaGlowMode.LEVEL_UP);
        }
    }

    public static void setPlatformSelectLast()
    {
        selected_talking = false;
        // Returns to the selection that fits the screen mode: hit targets in hit mode, otherwise
        // skill targets.
        if(BattleModel.checkMode(BATTLE_SCREEN_MODE.MODE_SELECT_HIT))
        {
            ((HeroesBattleController)Managers.heroesBattleController()).prepareForHit(CurState.cur_battle_processor.curUnit);
        }
        else
        {
            setPlatformSelectTargetMagic();
        }
    }

    public static void setPlatformSelectTargetHit()
    {
        BattleUnit attacker_unit = CurState.cur_battle_processor.curUnit;
        updateSelectAttacker(attacker_unit);
        // Enemy turns show only the attacker glow.
        if(!BattleModel.isInViewerTeam(attacker_unit.teamIdx)) { return; }

        // Holds indices into units_order. With entries {1, 3}, only units[1] and units[3] can
        // glow.
        List<byte> can_attack = CurState.cur_battle_processor.canAttackAsList;
        // Healers target allies, so their valid units use the ally magic glow instead of the hit
        // glow.
        HeroAvaGlowMode mode = attacker_unit.isHealer ? HeroAvaGlowMode.TARGET_MAGIC_ALLY : HeroAvaGlowMode.TARGET_HIT;

        BattleUnitsHolder units = CurState.cur_battle_processor.units_order;
        for(byte unit_id = 0; unit_id < units.Count; ++unit_id)
        {
            for(byte can_attack_id = 0; can_attack_id < can_attack.Count; ++can_attack_id)
            {
                if(unit_id == can_attack[can_attack_id])
                {
                    BattleUnit unit = units[unit_id];

                    AnimationControllerBase acb = HeroesBattleController.getCharacterAnimController(unit);
                    // The attacker itself and visually dead units are skipped even if listed.
                    if(acb != null && unit != attacker_unit && acb.isVisuallyAlive)
                    {
                        setGlowSelect(unit, mode, unit.inAstral);
                    }
                    // Each index matches at most once, so the inner search stops at the first hit.
                    break;
                }
            }
        }
    }

    public static void setPlatformSelectTargetMagic()
    {
        BattleUnit attacker_unit = CurState.cur_battle_processor.curUnit;
        updateSelectAttacker(attacker_unit);
        if(!BattleModel.isInViewerTeam(attacker_unit.teamIdx)) { return; }

        List<TeamIdxPos> lst = HeroesBattleController.getSkillCanAttackPosList();
        BattleUnitsHolder units = CurState.cur_battle_processor.units_order;
        foreach(TeamIdxPos tidxpos in lst)
        {
            BattleUnit unit = units.findUnitByPosAndTeam(tidxpos.team_idx, tidxpos.unit_pos);
            // Glow colour depends on which side the target is on, not on the skill.
            if(BattleModel.isInViewerTeam(tidxpos.team_idx))
            {
                setGlowSelect(unit, HeroAvaGlowMode.TARGET_MAGIC_ALLY, unit.inAstral);
            }
            else
            {
                setGlowSelect(unit, HeroAvaGlowMode.TARGET_MAGIC_ENEMY, unit.inAstral);
            }
        }

        BattleSkillBase skill = Managers.battlePanel().skills.selectedSkill;
        if(skill != null)
        {
            // The skill border mirrors the selected skill's allowed sides; with no skill selected,
            // all border flags are off.
            Managers.battlePanel().skills.setSkillBorder(true, skill.canBeUsedOnEnemy, skill.canBeUsedBoth);
        }
        else
        {
            Managers.battlePanel().skills.setSkillBorder(false, false, false);
        }
    }

    private static void updateSelectAttacker(BattleUnit battle_unit)
    {
        setAllPlatformSelectDisable();
        setGlowSelect(battle_unit, HeroAvaGlowMode.ATTAKER);
    }

    private static void setGlowSelect(BattleUnit bu, HeroAvaGlowMode hagm, bool in_astral = false)
    {
        // Astral overrides any requested mode, including the attacker glow.
        if(in_astral) { hagm = HeroAvaGlowMode.ASTRAL; }
        HeroesBattleController.getUnitBattlePlatform(bu).setPlatformMode(hagm);
        Managers.battlePanel().avas.avaContentBattle(bu).setEnableGlow(true, hagm);
    }

    public static void setAllPlatformLocationColor(BattleLocationId battle_location_id)
    {
        Color col = CommonFuncsView.getLocationColor(battle_location_id);
        foreach(BattlePlatform plt in HeroesBattleController.battle_platforms)
        {
           // The same location colour, with the first argument fixed at 1, goes to every platform,
           // and the camera background is set to match the location.
           plt.setLocationColor(1f, col);
        }
        Managers.mainCamera().backgroundColor = CommonFuncsView.getLocationBackgroundColor(battle_location_id);
    }
}

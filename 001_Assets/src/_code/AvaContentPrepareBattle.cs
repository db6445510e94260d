/*
 * Prepare-battle avatar that shows either an owned hero or a mission unit and opens a hero tooltip
 * on touch or hover. Each init method stores its argument even when it is null, which empties that
 * slot and returns before drawing; setNotActive empties both slots. When both are set, the tooltip
 * uses the hero.
 */
using UnityEngine;

public class AvaContentPrepareBattle : AvaContentBase
{
    private UnitHero unit_hero;
    private MissionUnit mission_unit;
    
    public void initUnitHero(UnitHero unit_hero, bool with_energy, bool with_sign_icon)
    {
        this.unit_hero = unit_hero;
        if(unit_hero == null) {
            return;
        }
        
        init(true, true);
        
        updateStarsLevelAva(unit_hero.barrackItemId, unit_hero.getLevel, unit_hero.colorLevel);
        
        if(with_energy) {
            initEnergyInfo(unit_hero);
        }
        
        if(with_sign_icon) {
            initSignIcon(UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(unit_hero));
        }
    }
    
    public void initMissionUnit(MissionUnit mission_unit)
    {
        this.mission_unit = mission_unit;
        if(mission_unit == null) {
            return;
        }
        
        init(true, true);
        
        updateStarsLevelAva(mission_unit.barrack_item_id, mission_unit.level, mission_unit.color_level);

    }
    
    public override void setNotActive()
    {
        base.setNotActive();
        
        mission_unit = null;
        unit_hero = null;
    }
    
    private void OnMouseDown()
    {
        // If a press is already registered, this one is ignored. Otherwise the press is recorded
        // as touch-on-down before the tooltip is shown.
        if(MyInput.wasDown()) {
            return;
        }
        MyInput.setLastTouchAsTouchOnDown();
        
        showTooltip();
    }

    private void OnMouseEnter()
    {
        // During a press, entering shows the tooltip only if that press was recorded on down.
        // Without a press, MyInput must allow the hover, which then counts as the recorded touch.
        if(MyInput.wasDown()) {
            if(!MyInput.isLastTouchIsTouchOnDown()) {
                return;
            }
        }
        else {
            if(!MyInput.canMouseEnter()) {
                return;
            }
            MyInput.setLastTouchAsTouchOnDown();
        }
        
        showTooltip();
    }
    
    private void showTooltip()
    {
        if(unit_hero != null) {
            Managers.tipManager().AddTooltipHeroInfo(unit_hero, 0f);
        }
        else if(mission_unit != null) {
            Managers.tipManager().AddTooltipHeroInfo(mission_unit, 0f);
        }
    }
    
    private void OnMouseExit()
    {
        // Leaving or releasing always closes the tip.
        Managers.tipManager().closeTip();
    }

    private void OnMouseUp()
    {
        Managers.tipManager().closeTip();
    }
    
    
} // class AvaContentPrepareBattle

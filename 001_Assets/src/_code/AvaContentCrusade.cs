/*
 * Crusade avatar. It draws the hero's stars and improvement sign, then a health and mana bar taken
 * from the crusade's stored state for that unit, and marks the avatar dead when that state is not
 * alive. setNotActive hides the bar, and the next setUnitHero shows it again.
 */
using UnityEngine;


public class AvaContentCrusade : AvaContentBase
{
    private FightBar2DUI fight_bar;
    
    protected override void Awake()
    {
        base.Awake();
        
        fight_bar = GetComponentInChildren<FightBar2DUI>(true); // может быть неактивно в Editor
    }
    
    public void setUnitHero(UnitHero uh)
    {
        updateStarsLevelAva(uh.barrackItemId, uh.level.level, uh.colorLevel);
        
        initSignIcon(UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(uh));
        
        fillMpHpBar(uh);
    }
    
    public override void setNotActive()
    {
        base.setNotActive();
        
        fight_bar.gameObject.SetActive(false);
    }

    
    private void fillMpHpBar(UnitHero uh)
    {
        OneUnitState unit_state = GlobalCache.p_viewer.crusade.getOneUnitState(uh);
        MainStats ms = uh.totalStats.main_stats;
        
        // Current values are the max stats scaled by the stored fractions and truncated. For
        // example, health 1200 at 0.5 gives 600.
        int hp = (int)(ms.health * unit_state.cur_health_percents);
        int mp = (int)(ms.mana * unit_state.cur_mana_percents);
        
        fight_bar.gameObject.SetActive(true);
        
        // The bar receives the raw fractions, while the text receives the computed numbers.
        fight_bar.setBarValue(unit_state.cur_health_percents, unit_state.cur_mana_percents);
        fight_bar.setTextValue(hp, mp);
        
        if(!CrusadeModel.isUnitStateAlive(unit_state)) {
            setDie();
        }
    }
    
} // class AvaContentCrusade

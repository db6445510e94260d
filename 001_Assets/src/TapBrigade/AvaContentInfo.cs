/*
 * Fills the hero info avatar with the class name, stars, experience and energy bars, the
 * purchase-energy and use-potions buttons, and a souls count. initAva stores the hero and redraws
 * everything. updateExpAndEnergyBars and the two bar updaters can be called again later to
 * refresh, and each updater also decides whether its button is visible. Holding a finger on either
 * bar starts a coroutine that opens a tooltip and rewrites its text on a timer until the press
 * ends, so the remaining times stay current. The two buttons open dialogs through the dialog
 * manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvaContentInfo : AvaContentBase
{
    private PointsBarUI points_bar_exp;
    private PointsBarUI points_bar_energy;
    
    /// <summary>
    /// Holds the souls count text. It is hidden in Awake, but initSoulsBar still writes to it.
    /// </summary>
    tk2dTextMesh tm_couls_count;
    
    private UnitHero unit_hero;
    
    private ButtonScript purchase_energy;
    
    private ButtonScript use_potions;
    
    private CharacterClassNameUI ccnui;
    
    /// <summary>
    /// Exposes the purchase energy button, which is null until Awake has run.
    /// </summary>
    public ButtonScript btnPurchaseEnergy
    {
        get{ return purchase_energy; }
    }
    
    
    
    protected override void Awake()
    {
        // When was_awaked is already set, repeat calls such as the one from initPointBars return
        // here, so the press and click handlers below are not added a second time.
        if(was_awaked) {
            return;
        }
        base.Awake();
        
        // Children are found by name and path, so renaming SoulsCount, ExpPointsBar, EnergyCont or
        // the button objects breaks these lookups.
        tm_couls_count = transform.Find("SoulsCount").GetComponentInChildren<tk2dTextMesh>();
        
        points_bar_exp = transform.Find("ExpPointsBar").GetComponent<PointsBarUI>();
        
        points_bar_energy = transform.Find("EnergyCont/EnergyPointsBar").GetComponent<PointsBarUI>();
        
        points_bar_exp.onDowntk2dUIItem += onPointsBarExpDowntk2dUIItem;
        points_bar_energy.onDowntk2dUIItem += onPointsBarEnergyDowntk2dUIItem;
        
        purchase_energy = transform.Find("EnergyCont/ButtonPurchaseEnergy").GetComponentInChildren<ButtonScript>();
        purchase_energy.action_click += onClickPurchaseEnergy;
        
        use_potions = CommonFuncsView.getChildrenByName(this.gameObject, "ButtonUsePotions").GetComponentInChildren<ButtonScript>();
        use_potions.action_click += onClickUsePotions;
        
        tm_couls_count.gameObject.SetActive(false);
        
        ccnui = GetComponentInChildren<CharacterClassNameUI>();
        
    }
    
    /// <summary>
    /// Applies the same display options to both bars. It runs Awake first if called before Unity
    /// has woken the object.
    /// </summary>
    public void initPointBars(bool _show_text           = true, 
                              bool _tween_text          = true, 
                              bool can_change_finish_color = false,
                              bool can_anim_progress_add = true,
                              bool show_count_in_procent = false, 
                              bool can_anim_value = false)
    {
        if(!was_awaked) {
            Awake();
        }
        
        points_bar_energy.init(_show_text, _tween_text, can_change_finish_color,  can_anim_progress_add, show_count_in_procent, can_anim_value);
        points_bar_exp.init(_show_text, _tween_text, can_change_finish_color, can_anim_progress_add, show_count_in_procent, can_anim_value);
    }
    
    private void onPointsBarEnergyDowntk2dUIItem(tk2dUIItem uiitem)
    {
        StartCoroutine(pointsBarEnergyDowntCoroutine(uiitem));
    }
    
    private void onPointsBarExpDowntk2dUIItem(tk2dUIItem uiitem)
    {
        StartCoroutine(pointsBarExpDowntCoroutine(uiitem));
    }
    
    private IEnumerator pointsBarEnergyDowntCoroutine(tk2dUIItem uiitem)
    {
        // Both press coroutines create the tooltip once with the current text, then rewrite it on
        // every timer tick while the bar stays pressed. Releasing the bar ends the loop.
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        
        TooltipDynamicInfoUI tip = Managers.tipManager().AddTooltipInfo(refreshEnergyDescr(), uiitem);
        while(uiitem.IsPressed) {
            tip.setMessage(refreshEnergyDescr());
            yield return wfs;
        }
    }
    
    private IEnumerator pointsBarExpDowntCoroutine(tk2dUIItem uiitem)
    {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        
        TooltipDynamicInfoUI tip = Managers.tipManager().AddTooltipInfo(refreshExpDescr(), uiitem);
        while(uiitem.IsPressed) {
            tip.setMessage(refreshExpDescr());
            yield return wfs;
        }
    }

    private string refreshEnergyDescr() 
    {
        // Two countdowns drive the text: the time until the hero can fight a mission battle, and
        // the time until its energy is full.
        float sec_mbe = unit_hero.secondsToMissionBattleEnergy();
        float sec_tme = unit_hero.secondsToMaxEnergy();
        
        // A sum of zero or less shows only the full energy line plus the general description.
        // Example: sec_mbe 0 and sec_tme 120 skip this branch and build the ready-for-battle line
        // plus the time-to-full line for 120 seconds.
        if(sec_mbe + sec_tme <= 0) {
            return string.Format("^1{0}^0", DialogsS.TOOLTIP_FULL_ENERGY) + DialogsS.TOOLTIP_ENERGY_DESCR;
        }        
        
        
        string str_mbe = "";
        string mbe_energy = TimeStringFormatFactory.timeFromSeconds(sec_mbe);
        string tme_energy = TimeStringFormatFactory.timeFromSeconds(sec_tme);
        
        // While the hero is still waiting, the formatted wait time goes into the can-battle text.
        // Otherwise the ready-for-battle message is used.
        if(sec_mbe > 0) {
            string seconds = string.Format("^3{0}^0", mbe_energy);
            str_mbe = string.Format(DialogsS.TOOLTIP_TIME_TO_CAN_BATTLE, seconds);
        }
        else {
            str_mbe = string.Format("^3{0}^0", DialogsS.TOOLTIP_HERO_READY_FOR_BATTLE);
        }
        
        string min_sec_time_till_max_energy = string.Format("^1{0}^0", tme_energy);
        string str_tme = string.Format(DialogsS.TOOLTIP_TIME_TO_FULL_ENERGY, min_sec_time_till_max_energy);
        
        return string.Format("{0}{1}{2}", str_mbe, str_tme, DialogsS.TOOLTIP_ENERGY_DESCR);
    }
    
    private string refreshExpDescr()
    {
        HeroLevel level = unit_hero.level;
        
        string cur_level = string.Format("^1{0}^0", level.level);
        string next_level = string.Format("^1{0}^0", level.level + 1);
        // Sub-levels left until the next level. For example, a max of 50 and a sublevel of 30
        // gives 20.
        string up_to_level = string.Format("^3{0}^0", level.getMaxSubLevel() - level.sublevel);
        
        return string.Format(DialogsS.TOOLTIP_HERO_EXP, cur_level, next_level, up_to_level);
    }
    
    public void initAva(UnitHero uh)
    {
        // Redraws without bar animation.
        initAva(uh, 0);
    }
    
    public void initAva(UnitHero uh, float bar_anim_time)
    {
        Dbg.logFormat("AvaContentInfo.initAva( BarrackItemId {0} )", uh.barrackItemId);
        
        unit_hero = uh;
        
        ccnui.setCharacterClass(uh.barrackItem.character_class_id);
        
        updateStarsLevelAva(unit_hero.barrackItemId, unit_hero.getLevel, unit_hero.colorLevel);
        
        updateExpAndEnergyBars(bar_anim_time);
        
        initSoulsBar();
    }

    public void updateExpAndEnergyBars(float anim_time = 0)
    {
        // Nothing is drawn before initAva has assigned a hero.
        if(unit_hero == null) {
            return;
        }
        
        updateBarExp(unit_hero.level.sublevel, unit_hero.level.getMaxSubLevel(), anim_time);
        
        // Energy is drawn with no pending addition.
        updateBarEnergy(unit_hero.curEnergy, 
                        unit_hero.maxEnergy, 
                        0,
                        anim_time);
    }

    public void updateBarExp(int sub_level, int max_sub_level, float anim_time = 0)
    {
        points_bar_exp.setPointsBar(sub_level, max_sub_level, 0, anim_time);
        
        // An experience change can reach max experience, so the potion button is checked again
        // after every exp update.
        updateButtonUsePotions();
    }

    public void updateBarEnergy(short cur_energy, short max_energy, short add_energy = 0, float anim_time = 0)
    {
        
        points_bar_energy.setPointsBar(cur_energy, max_energy, add_energy, anim_time);
        
        // At 10 energy or more the energy animation stops; below that it runs.
        if(cur_energy >= 10) {
            stopEnergyAnimation();
        }
        else {
            startEnergyAnimation();
        }
        
        updateButtonPurchaseEnergy();
    }

    /// <summary>
    /// The purchase button is hidden only when energy is at max.
    /// </summary>
    private void updateButtonPurchaseEnergy()
    {
        purchase_energy.gameObject.SetActive(!unit_hero.energy.hasMaxEnergy);
    }
    
    private void updateButtonUsePotions()
    {
        // The potion button appears only if the viewer owns a potion and the hero has not reached
        // max experience.
        use_potions.gameObject.SetActive(GlobalCache.p_viewer.hasPotion() &&
                                         !UnitsModel.hasMaxExp(unit_hero));
    }
    
    private void initSoulsBar()
    {
        // Writes x followed by the number, for example x12 for 12 souls.
        tm_couls_count.text = string.Format("x{0}", GlobalCache.p_viewer.soulsCount(unit_hero.barrackItemId));
    }
    
    private void onClickPurchaseEnergy()
    {
        Managers.dlgManager().addDlgBuyEnergy();
    }
    
    private void onClickUsePotions()
    {
        Managers.dlgManager().addDlgRunesChest(DlgTrophies.TrophiesTab.TT_POTIONS);
    }
    
    /// <summary>
    /// Both star helpers pass the given star index to info_stars from the base class.
    /// </summary>
    public Vector3 getStartInfoPos(byte idx)
    {
        return info_stars.getStarPos(idx);
    }
    
    public void tuneStartInfo(byte idx)
    {
        info_stars.tuneStar(idx);
    }

    
} // class AvaContentInfo

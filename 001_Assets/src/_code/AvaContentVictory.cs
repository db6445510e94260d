/*
 * Victory screen avatar. initAva shows the hero's stars, energy and improvement sign, counts the
 * experience label up from zero to the gained amount, and animates the experience bar from the old
 * to the new sub-level. When the gain passed a level boundary, it also plays a level-up particle,
 * fades and raises a level-up icon, and tweens the level number. The skill point subscription is
 * made in Awake and removed in OnDestroy, so it stays live while the object is disabled. OnDisable
 * instead stops the level-up tweens, removes the particle and hides the icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AvaContentVictory : AvaContentBase
{
    private PointsBarUI points_bar;
    private tk2dTextMesh txt_exp;
    
    
    UnitHero unit_hero;
    
    /// <summary>
    /// Assigned in the editor. Awake reads its color, so it must be set before the object wakes.
    /// </summary>
    public tk2dTextMesh level_up_icon;
    Color finish_levelup_color = Color.white;
    Color start_levelup_color = Color.white;
    
    /// <summary>
    /// The icon rises 100 units in local space, from y -20 to y 80, while it fades.
    /// </summary>
    Vector3 finish_levelup_pos = new Vector3(0, 80, 0);
    Vector3 start_levelup_pos = new Vector3(0, -20, 0);
    
    /// <summary>
    /// Kept so that OnDisable can stop the level-up tweens while they are running.
    /// </summary>
    IEnumerator level_up_tween_color = null;
    IEnumerator level_up_tween_pos = null;
    
    private ParticleUIBase particle_ui;
    
    protected override void Awake()
    {
        base.Awake();
        
        // Both colors keep the icon's own RGB, so the tween only fades alpha from 1 to 0.25.
        finish_levelup_color = new Color(level_up_icon.color.r, level_up_icon.color.g, level_up_icon.color.b, 0.25f);
        start_levelup_color = new Color(level_up_icon.color.r, level_up_icon.color.g, level_up_icon.color.b, 1f);
        
        points_bar = GetComponentInChildren<PointsBarUI>(true);
        txt_exp = transform.Find("ExpText").GetComponent<tk2dTextMesh>();
        
        level_up_icon.gameObject.SetActive(false);
        
        SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
    }
    
    public void initAva(BattleUnit battle_unit, UnitResult unit_result, UnitHero unit_hero, float anim_time_seconds = 1, float delay_start = 0)
    {
        Dbg.logFormat("AvaContentVictory.initAva( BarrackItemId {0} )", battle_unit.barrackItemId);
        
        this.unit_hero = unit_hero;
        
        setActiveExp(true);
        
        updateStarsLevelAva(unit_hero.barrackItemId, unit_hero.getLevel, unit_hero.colorLevel);
        
        initEnergyInfo(unit_hero);
        
        checkSignIcon();
        
        StartCoroutine(TweenUI.tweenNumber(txt_exp, 0, unit_result.received_exp, "Exp +{0}", anim_time_seconds, delay_start));
        
        setProgress(unit_result, unit_hero, anim_time_seconds, delay_start);
    }
    
    private void setProgress(UnitResult unit_result, UnitHero unit_hero, float anim_time_seconds = 1, float delay_start = 0)
    {
        // The old value is the current sub-level minus the gain, and it can be negative. For
        // example, sub-level 3 after gaining 10 gives -7.
        int old_exp = unit_hero.level.sublevel - unit_result.received_exp;
        int new_exp = unit_hero.level.sublevel;
        int max_exp = unit_hero.level.getMaxSubLevel();      
        
        points_bar.setPointsBar(old_exp, max_exp, new_exp, anim_time_seconds, delay_start);
        
        // A current sub-level below the gain means the count passed the end of a level. In the
        // example above, 3 < 10 counts as a level up, while 25 after gaining 10 does not.
        if(new_exp < unit_result.received_exp) { // level_up
            
            particleUI.spawnParticle(ParticleUIIds.VICTORY_LEVEL_UP, "DLGLayer0");
            
            level_up_icon.gameObject.SetActive(true);
            
            // The color tween hides the icon again when it ends; the position tween has no
            // callback.
            level_up_tween_color = TweenUI.tweenColorText(
                                   level_up_icon, 
                                   start_levelup_color,
                                   finish_levelup_color,
                                   1.5f,
                                   0f,
                                   () => level_up_icon.gameObject.SetActive(false)
                                   );
            
            level_up_tween_pos = TweenUI.tweenGameObjInLocalPos(level_up_icon.gameObject, 
                                                                start_levelup_pos,
                                                                finish_levelup_pos,
                                                                1.5f,
                                                                0f,
                                                                null);
            
            StartCoroutine(level_up_tween_color);
            StartCoroutine(level_up_tween_pos);
            
            // Passes the current level first and that level minus one second.
            setLevelTween((short)unit_hero.getLevel, (short)(unit_hero.getLevel-1));
        }
        
        
    }

    private void setActiveExp(bool enable)
    {
        points_bar.gameObject.SetActive(enable);
        txt_exp.gameObject.SetActive(enable);
    }
    


    private void checkSignIcon()
    {
        // Guards against skill point events that arrive before initAva has assigned a hero.
        if(unit_hero == null) {
            return;
        }
        
        initSignIcon(UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(unit_hero));
    }
    
    // client events
    private void onChangeSkillPointsFromZero()
    {
        checkSignIcon();
    }
    
    private void OnDisable()
    {
        // Each running tween is stopped and forgotten, so a later enable starts without leftovers.
        if(level_up_tween_color != null) {
            StopCoroutine(level_up_tween_color);
            level_up_tween_color = null;
        }
        
        if(level_up_tween_pos != null) {
            StopCoroutine(level_up_tween_pos);
            level_up_tween_pos = null;
        }
        
        particleUI.despawnParticle();
        
        level_up_icon.gameObject.SetActive(false);
    }
    
    private void OnDestroy()
    {
        SkyViewEventManager.onChangeSkillPointsFromZero -= onChangeSkillPointsFromZero;
    }
    
    private ParticleUIBase particleUI
    {
        get {
            // The ParticleRoot child is found on first use and cached.
            if(particle_ui == null) {
                particle_ui = transform.Find("ParticleRoot").GetComponent<ParticleUIBase>();
            }
            
            return particle_ui;
        }
    }
    
    
} // class AvaContentVictory

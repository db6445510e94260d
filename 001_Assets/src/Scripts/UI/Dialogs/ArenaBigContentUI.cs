/*
 * Hero avatar slots that show one portrait with optional level, stars, energy and sign indicators:
 * a base class plus two subclasses, one for the live battle panel and one for the post-battle
 * results screen. The base class caches its child widgets once. init, updateStarsLevelAva and
 * rotateFromTeamIdx each run Awake themselves if it has not run yet, so they work before Unity
 * awakens the object. The battle variant binds a BattleUnit and its team aura and opens hero
 * tooltips on touch or hover. The result variant picks one of two statistics panels by team and
 * fills it with damage figures. setNotActive clears a slot for reuse.
 */
using UnityEngine;

public class AvaContentBase : MonoBehaviour
{
    protected HeroAvaUI                 hero_ava_ui;
    protected LevelInfoUI               info_level;
    protected StarsInfoUI               info_stars;
    /// <summary>
    /// Optional widgets. setNotActive checks them for null, but the energy and sign methods below
    /// expect them to have been found.
    /// </summary>
    EnergyInfoUI                        info_energy;
    SignIconUI                          icon_sign;
    /// <summary>
    /// Set at the end of Awake. It makes a second call, from Unity or from a lazy call in a public
    /// method, return early without searching children again.
    /// </summary>
    protected bool                      was_awaked;

    /// <summary>
    /// Local rotations applied by rotateFromTeamIdx: the first for TEAM_IDX_FIRST, the second for
    /// any other team.
    /// </summary>
    Quaternion                          vector_ava_0 = new Quaternion(0, 0, 0, 0);
    Quaternion                          vector_ava_1 = new Quaternion(0, 180, 0, 0);

    /// <summary>
    /// Caches the first matching indicator below this object. Later methods use these fields
    /// without searching again.
    /// </summary>
    protected virtual void Awake()
    {
        if (this.was_awaked)
            return;

        this.hero_ava_ui = this.GetComponentInChildren<HeroAvaUI>();
        this.info_level = this.GetComponentInChildren<LevelInfoUI>();
        this.info_stars = this.GetComponentInChildren<StarsInfoUI>();
        this.info_energy = this.GetComponentInChildren<EnergyInfoUI>();
        this.icon_sign = this.GetComponentInChildren<SignIconUI>();

        this.was_awaked = true;
    }

    /// <summary>
    /// Returns whatever id the portrait widget currently holds, normally the one passed to its
    /// initAva in updateStarsLevelAva.
    /// </summary>
    public BarrackItemId getAvaBarrackItemId()
    {
        return this.hero_ava_ui.barrack_item_id;
    }

    /// <summary>
    /// Sets which indicators are visible. updateStarsLevelAva refreshes only the ones left active,
    /// so call this first: after init(true, false) an update sets the level and leaves the stars
    /// untouched.
    /// </summary>
    public void init(bool is_info_level, bool is_info_stars)
    {
        if (!this.was_awaked)
            this.Awake();

        this.info_level.gameObject.SetActive(is_info_level);
        this.info_stars.gameObject.SetActive(is_info_stars);
    }

    /// <summary>
    /// Always reassigns the portrait. Level and stars change only when their widgets are active,
    /// which is decided by the last init call.
    /// </summary>
    public void updateStarsLevelAva(BarrackItemId barrack_item_id, short level, byte color_level)
    {
        if (!this.was_awaked)
            this.Awake();

        this.hero_ava_ui.initAva(barrack_item_id);

        if (this.info_level.gameObject.activeSelf)
            this.info_level.setLevel(level);

        if (this.info_stars.gameObject.activeSelf)
            this.info_stars.setStars(color_level);
    }

    /// <summary>
    /// Sets the tween's target and start values, then switches the tween on. last_level defaults to
    /// 0.
    /// </summary>
    public void setLevelTween(short level, short last_level = 0)
    {
        this.info_level.setLevelTween(level, last_level);
        this.info_level.enableTween(true);
    }

    public void setEnableGlow(bool enable = false, HeroAvaGlowMode cur_mode = HeroAvaGlowMode.NONE)
    {
        this.hero_ava_ui.setEnableGlow(enable, cur_mode);
    }

    public void setDie()
    {
        this.hero_ava_ui.setDie();
    }

    /// <summary>
    /// Blanks the slot: init(false, false) hides level and stars, the portrait is cleared, energy
    /// is reset and the sign hidden when those widgets exist. Subclasses extend this and call base
    /// first.
    /// </summary>
    public virtual void setNotActive()
    {
        this.init(false, false);

        this.hero_ava_ui.setNoAva();

        if (this.info_energy != null)
            this.info_energy.noEnergy(false);

        if (this.icon_sign != null)
            this.icon_sign.initSignIcon(false);
    }

    /// <summary>
    /// Gives the slot and its level widget the same local rotation, so both are set together on
    /// every call.
    /// </summary>
    public void rotateFromTeamIdx(TeamIdx team_idx)
    {
        if (!this.was_awaked)
            this.Awake();

        if (team_idx == TeamIdx.TEAM_IDX_FIRST)
        {
            this.transform.localRotation = this.vector_ava_0;
            this.info_level.transform.localRotation = this.vector_ava_0;
        }
        else
        {
            this.transform.localRotation = this.vector_ava_1;
            this.info_level.transform.localRotation = this.vector_ava_1;
        }
    }

    public void setAvaColor(bool use_base_color)
    {
        this.hero_ava_ui.setAvaColor(use_base_color);
    }

    /// <summary>
    /// These energy and sign wrappers forward directly, so they throw if the prefab has no such
    /// widget under this slot.
    /// </summary>
    public void initEnergyInfo(UnitHero uh)
    {
        this.info_energy.initEnergyInfo(uh);
    }

    public void tuneEnergyInfo()
    {
        this.info_energy.tuneEnergy();
    }

    public void stopEnergyAnimation()
    {
        this.info_energy.stopAnimation();
    }

    public void startEnergyAnimation()
    {
        this.info_energy.startAnimation();
    }

    public void initSignIcon(bool show_icon)
    {
        this.icon_sign.initSignIcon(show_icon);
    }
}

/// <summary>
/// Battle-panel slot. It keeps the BattleUnit and its team aura so touches can open tooltips for
/// that unit.
/// </summary>
public class AvaContentBattle : AvaContentBase
{
    BattleUnit                          battle_unit;
    Auras                               auras;
    BoxCollider                         ava_collider;

    /// <summary>
    /// Scale applied once to the level indicator in this variant.
    /// </summary>
    Vector3                             big_scale = new Vector3(1.3f, 1.3f, 1.3f);

    /// <summary>
    /// Needs its own guard: without it, a second Awake would pass the base guard and still add
    /// onDown to OnDown again, doubling the handler.
    /// </summary>
    protected override void Awake()
    {
        if (this.was_awaked)
            return;

        base.Awake();

        this.ava_collider = this.GetComponent<BoxCollider>();
        this.GetComponent<tk2dUIItem>().OnDown += this.onDown;
        this.info_level.transform.localScale = this.big_scale;
    }

    /// <summary>
    /// Binds the unit, takes the aura for the unit's team, shows level and stars, and enables the
    /// collider so taps and hovers reach this slot.
    /// </summary>
    public void initAva(BattleUnit bu, TeamAuras team_auras)
    {
        Dbg.logFormat("AvaContentBattle.initAva( BarrackItemId {0} )", bu.barrackItemId);

        this.battle_unit = bu;
        this.auras = team_auras.getAuraForTeam(bu.teamIdx);
        this.init(true, true);
        this.ava_collider.enabled = true;
        this.updateStarsLevelAva(this.battle_unit.barrackItemId, this.battle_unit.level, this.battle_unit.color_level);
    }

    /// <summary>
    /// Drops the unit and disables the collider so an empty slot gets no input.
    /// </summary>
    public override void setNotActive()
    {
        base.setNotActive();
        this.battle_unit = null;
        this.ava_collider.enabled = false;
    }

    /// <summary>
    /// Ignored while a buff tooltip is open (tooltipHeroBufParams non-null). Otherwise it resets
    /// the touch state, marks this touch as a press-down and opens the hero info tooltip.
    /// </summary>
    void onDown()
    {
        if (Managers.battlePanel().tooltipHeroBufParams != null)
            return;

        MyInput.resetTouch();
        MyInput.setLastTouchAsTouchOnDown();
        this.addTooltipHeroInfo();
    }

    void addTooltipHeroInfo()
    {
        Managers.battlePanel().tooltipHeroInfo = Managers.tipManager().AddTooltipHeroInfo(this.battle_unit, this.auras);
    }

    /// <summary>
    /// In buff mode, hovering shows the buff tooltip for this unit. Otherwise, if the last touch
    /// was recorded as a press-down, it re-marks the touch and opens this unit's info tooltip.
    /// </summary>
    void OnMouseEnter()
    {
        if (Managers.battlePanel().tooltipHeroBufParams != null)
        {
            Managers.tipManager().AddTooltipHeroBuf(this.battle_unit);

            return;
        }
        else if (MyInput.isLastTouchIsTouchOnDown())
        {
            MyInput.resetTouch();
            MyInput.setLastTouchAsTouchOnDown();
            this.addTooltipHeroInfo();
        }
    }

    /// <summary>
    /// Only in buff mode: removes the outline from this unit when the pointer leaves.
    /// </summary>
    void OnMouseExit()
    {
        if (Managers.battlePanel().tooltipHeroBufParams != null)
            Managers.heroesBattleController().setOutlineHero(this.battle_unit, false);
    }
}

/// <summary>
/// Results-screen slot that shows the unit's damage dealt and taken next to its portrait.
/// </summary>
public class AvaContentBattleResult : AvaContentBase
{
    BattleStatsUI               battle_statistics0;
    BattleStatsUI               battle_statistics1;
    BattleStatsUI               battle_statistics;

    /// <summary>
    /// Looks up both panels by child name with includeInactive true, because initTeam keeps one of
    /// them hidden.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        this.battle_statistics0 = this.transform.Find("BattleStats0").GetComponentInChildren<BattleStatsUI>(true);
        this.battle_statistics1 = this.transform.Find("BattleStats1").GetComponentInChildren<BattleStatsUI>(true);
    }

    /// <summary>
    /// Requires initTeam first, since battle_statistics is only assigned there. Dead units get the
    /// death look, and the team maxima go to showStats with the unit's own numbers.
    /// </summary>
    public void initAva(BattleUnit battle_unit, UnitResult unit_result, int max_damage, int max_damage_received)
    {
        Dbg.logFormat("AvaContentBattleResult.initAva( BarrackItemId {0} UnitResult {1} )", battle_unit.barrackItemId, unit_result);
        this.updateStarsLevelAva(battle_unit.barrackItemId, battle_unit.level, battle_unit.color_level);

        if (!battle_unit.isAlive)
            this.setDie();

        this.battle_statistics.showStats(unit_result.statistics.damage_made, unit_result.statistics.damage_received, max_damage, max_damage_received);
    }

    /// <summary>
    /// Also relies on initTeam having chosen battle_statistics.
    /// </summary>
    public override void setNotActive()
    {
        base.setNotActive();
        this.battle_statistics.setNotActive();
    }

    /// <summary>
    /// Rotates the slot for its side, then uses panel 0 for the first team and panel 1 otherwise,
    /// showing only the chosen one.
    /// </summary>
    public void initTeam(TeamIdx team_idx)
    {
        if (!this.was_awaked)
            this.Awake();

        this.rotateFromTeamIdx(team_idx);

        if (team_idx == TeamIdx.TEAM_IDX_FIRST)
        {
            this.battle_statistics = this.battle_statistics0;
            this.battle_statistics0.gameObject.SetActive(true);
            this.battle_statistics1.gameObject.SetActive(false);
        }
        else
        {
            this.battle_statistics = this.battle_statistics1;
            this.battle_statistics0.gameObject.SetActive(false);
            this.battle_statistics1.gameObject.SetActive(true);
        }
    }
}

/*
 * Drives the 3D side of a turn-based battle by linking each model unit to its loaded hero object,
 * animation controller and platform in one static registry. initCharacter asks the loader for a
 * hero, and the processing3DChar callback registers it. The make*Hit methods then start attack
 * animations on registered controllers. Animation events coming back from AnimationControllerBase
 * drive updateHeroesState, which refreshes bars, flying text, sounds, deaths and chests, and also
 * report the pending animation index to BattleModel. Platform raising and lowering, outlines and
 * target lists read the same registry, and deInit empties it between battles.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroesBattleController : MonoBehaviour 
{
    /// <summary>
    /// Boss slot under the child named "F5", which sits outside the five right-hand slots that
    /// Awake caches.
    /// </summary>
    public Transform bossBattlePos
    {
        get
        {
            return transform.Find("F5");
        }
    }

    /// <summary>
    /// Searches below the boss slot on each access; nothing is cached.
    /// </summary>
    public BossPlatform bossPlatform
    {
        get
        {
            return bossBattlePos.GetComponentInChildren<BossPlatform>();
        }
    }

    /// <summary>
    /// Slot roots for the viewer's team (children "M0".."M4") and the other team ("F0".."F4"). They
    /// are static, so the most recent Awake overwrites them for every caller.
    /// </summary>
    static Transform[] pos_left = new Transform[5];
    static Transform[] pos_right = new Transform[5];
    
    /// <summary>
    /// Highest slot index; Awake loops to MAX_LEN_ARRAY + 1, filling indices 0 to 4 of the
    /// five-element arrays.
    /// </summary>
    private const int MAX_LEN_ARRAY = 4;

    /// <summary>
    /// Registry shared by all static lookups. An entry exists only after processing3DChar has run
    /// for that unit, and deInit clears it.
    /// </summary>
    static List<UnitsIdxGameObj> units_struct = new List<UnitsIdxGameObj>();

    static public List<BattlePlatform> battle_platforms = new List<BattlePlatform>();

    /// <summary>
    /// Controller that most recently started an attack. stopAttackAttacker ends it early, and
    /// isAttackNow and the damage sounds read it.
    /// </summary>
    AnimationControllerBase attacker_current;

    /// <summary>
    /// Index of the pending hit or magic animation, where 0 means none pending. The animation-ended
    /// handlers pass it to BattleModel and reset it to 0.
    /// </summary>
    ushort cur_hit_animation_idx;
    ushort cur_mag_animation_idx;

    HeroesBattleChests heroes_battle_chests;
    HeroesBattleAppearences heroes_battle_appearences;
    HeroesBattleTutorial heroes_battle_tutorial;
    HeroesBattleFatality heroes_battle_fatality;
    #region ======== Unit, GameObject and AnimationController ========
    
    /// <summary>
    /// Returns null when the unit is not registered, because the default struct from the lookup has
    /// no controller.
    /// </summary>
    static public AnimationControllerBase getCharacterAnimController(BattleUnit bu)
    {
        return getIdxGameObjByBattleUnit(bu).animation_cb;
    }
    
    static public AnimationControllerBase getCharacterAnimController(UnitPos unit_pos, TeamIdx team_idx)
    {
        return getIdxGameObjByBattleUnit(unit_pos, team_idx).animation_cb;
    }
    
    static public BattlePlatform getUnitBattlePlatform(BattleUnit bu)
    {
        return getIdxGameObjByBattleUnit(bu).battle_platform;
    }

    /// <summary>
    /// Resets and destroys every registered controller and hands each hero object back to the
    /// loader. Only after that is the registry cleared, since the loop still needs its entries.
    /// Chests and the current attacker are dropped next, and unused pooled characters are destroyed
    /// last.
    /// </summary>
    public void deInit()
    {
        for (int i = 0; i < units_struct.Count; i++)
        {
            resetACHero(units_struct[i].animation_cb);
            Managers.loaderManager().resetHero(units_struct[i].game_object);
        }

        units_struct.Clear();

        heroesBattleChests().clearBattleChests();
        attacker_current = null;

        PoolManager.GetPool("Characters").DestroyUnused(false);
    }

    /// <summary>
    /// Removes the animation controller component from the hero object; the object itself is left
    /// for the loader to reset.
    /// </summary>
    void resetACHero(AnimationControllerBase acb)
    {
        Dbg.logFormat("HeroesBattleController.resetHero()   go {0}", acb.name);
        acb.resetHero();
        Destroy(acb);
    }

    /// <summary>
    /// List.Find on a struct list returns default(UnitsIdxGameObj) when nothing matches, so callers
    /// see null fields rather than an exception.
    /// </summary>
    static UnitsIdxGameObj getIdxGameObjByBattleUnit(BattleUnit bu)
    {
        return units_struct.Find((UnitsIdxGameObj x) => x.battle_unit == bu);
    }

    /// <summary>
    /// Matches by brigade slot and team. For example, slot 2 on the enemy team finds the unit
    /// standing at "F2".
    /// </summary>
    static UnitsIdxGameObj getIdxGameObjByBattleUnit(UnitPos unit_pos, TeamIdx team_idx)
    {
        return units_struct.Find((UnitsIdxGameObj x) => x.battle_unit.posInBrigade == unit_pos && x.battle_unit.teamIdx == team_idx);
    }

    /// <summary>
    /// Viewer-team units always stand on the left "M" slots and the others on the right "F" slots,
    /// whatever team index each side has.
    /// </summary>
    public static Transform getRootByTeamPos(UnitPos pos_id, TeamIdx team_idx)
    {
        if (BattleModel.isInViewerTeam(team_idx))
        {
            return pos_left[(sbyte)pos_id];
        }

        return pos_right[(sbyte)pos_id];
    }

    /// <summary>
    /// Caches slot transforms and every BattlePlatform below this object before any hero is placed.
    /// </summary>
    void Awake()
    {
        for (sbyte i = 0; i < MAX_LEN_ARRAY + 1; ++i)
        {
            pos_left[i] = transform.Find(string.Concat("M", i));
            pos_right[i] = transform.Find(string.Concat("F", i));
        }

        GetComponentsInChildren(battle_platforms);
    }

    /// <summary>
    /// Subscribes to the static animation events only while enabled, so a disabled controller does
    /// not react to hits.
    /// </summary>
    void OnEnable()
    {
        addListeners();
    }

    void OnDisable()
    {
        removeListeners();
    }

    #endregion

    #region ======== LISTENERS  and OnHandle ========

    void addListeners()
    {
        AnimationControllerBase.onHitUnit += onHitUnit;
        AnimationControllerBase.onHitMagic += onHitMagic;
        AnimationControllerBase.onHitAnimationEnded += onHitAnimationEnded;
        AnimationControllerBase.onMagAnimationEnded += onMagAnimationEnded;
    }

    void removeListeners()
    {
        AnimationControllerBase.onHitUnit -= onHitUnit;
        AnimationControllerBase.onHitMagic -= onHitMagic;
        AnimationControllerBase.onHitAnimationEnded -= onHitAnimationEnded;
        AnimationControllerBase.onMagAnimationEnded -= onMagAnimationEnded;
    }

    #endregion

    #region ======== public function ========

    /// <summary>
    /// Loading is asynchronous: the unit and its slot root are packed into an options list that
    /// comes back to processing3DChar. Until then the unit has no registry entry, and lookups for
    /// it return null.
    /// </summary>
    public void initCharacter(BattleUnit unit)
    {
        if (unit == null)
        {
            Dbg.logErr("HeroesBattleController, initCharacter unit is null");
            return;
        }

        Transform tr_root_pos = getRootByTeamPos(unit.posInBrigade, unit.teamIdx);
        List<object> options = new List<object> { unit, tr_root_pos };

        Managers.loaderManager().setHero(unit.barrackItemId, tr_root_pos, null, processing3DChar, options);
    }

    /// <summary>
    /// Expects the options list with the unit at index 0, the slot root at index 1 and the loaded
    /// hero object at index 2. The controller is prepared, particles preloaded and audio set up
    /// before the entry is added. meshIsLoaded is called only after registration, so anything it
    /// triggers can already find the hero.
    /// </summary>
    void processing3DChar(List<object> options)
    {
        BattleUnit unit = options[0] as BattleUnit;
        Transform tr_root_pos = options[1] as Transform;
        GameObject hero_go = options[2] as GameObject;
        
        LayersManager.changeLayer(hero_go, "Default");
        
        AnimationControllerBase animation_cb = AnimControllerFactory.addStateBehaviour(hero_go, unit.barrackItemId);
        BattlePlatform battle_platform = tr_root_pos.GetComponentInChildren<BattlePlatform>();
        
        animation_cb.prepareBattle(unit, battle_platform);
        
        Managers.particleHelper().preloadParticles(unit.barrackItemId);
        
        Managers.heroesBattleSounds().initAudioSourceHero(animation_cb);
        
        units_struct.Add(new UnitsIdxGameObj(unit, hero_go, animation_cb, battle_platform));

        Managers.battleController().meshIsLoaded(hero_go.name);
    }

    /// <summary>
    /// Clearing attacker_current makes isAttackNow false, and a later stopAttackAttacker will not
    /// call hardAttackEnd on this unit.
    /// </summary>
    public void skipHit(BattleUnit cur_unit)
    {
        if (cur_unit == null)
        {
            Dbg.logErr("HeroesBattleController.skipHit( cur_unit null )");
            return;
        }

        var attacker_ac = getCharacterAnimController(cur_unit);
        if (attacker_ac == null)
        {
            Dbg.logErr("HeroesBattleController.skipHit( cur_unit.barrackItemId {0} )  attacker_ac = null", cur_unit.barrackItemId);
            return;
        }

        Dbg.logFormat("HeroesBattleController.skipHit()  teamIdx {0}   attacker_ac.name {1}  cur_health {2}", cur_unit.teamIdx, attacker_ac.name, cur_unit.curHealth);
        attacker_ac.skipHit();

        attacker_current = null;
    }

    /// <summary>
    /// Any attack still playing is cut off first, so only one attacker animates at a time. Both
    /// units must already be registered. If the model already counts the target as dead, a fatality
    /// is set up alongside the hit.
    /// </summary>
    public void makeHit(BattleUnit cur_unit, BattleUnit attacked_unit, bool was_crit)
    {
        stopAttackAttacker();

        var attacker = getCharacterAnimController(cur_unit);
        var damaged = getCharacterAnimController(attacked_unit);

        Dbg.logFormat("makeHit()     teamIdx {0}   attacker {1}  (Health {2})  ->   damaged {3} (Health {4})", cur_unit.teamIdx, attacker.name, cur_unit.curHealth, damaged.name, attacked_unit.curHealth);
        
        attacker_current = attacker;
        attacker_current.hitEnemy(damaged, was_crit);

        if (!attacked_unit.isAlive)
        {
            heroesBattleFatality().initFatality(attacker, damaged);
        }
    }

    public void makeMultipleHit(BattleUnit cur_unit, List<BattleUnit> battle_units, bool was_crit)
    {
        stopAttackAttacker();

        var attacker = getCharacterAnimController(cur_unit);

        Dbg.logFormat("makeMultipleHit()   teamIdx {0}    attacker {1}  (Health {2})  ->   damaged isMassTarget", cur_unit.teamIdx, attacker.name, cur_unit.curHealth);
        
        // Keeps the last dead target in list order. For example, with targets A alive, B dead and
        // C dead, C gets the fatality.
        AnimationControllerBase ac_for_fatality = null;

        List<AnimationControllerBase> d_heroes_ac = new List<AnimationControllerBase>();
        // Targets that are unregistered or already shown dead are left out, so they receive no hit
        // animation.
        for (int i = 0; i < battle_units.Count; i++)
        {
            var damaged = getCharacterAnimController(battle_units[i]);
            if (damaged != null && damaged.isVisuallyAlive)
            {
                d_heroes_ac.Add(damaged);

                if (!battle_units[i].isAlive)
                {
                    ac_for_fatality = damaged;
                }
            }
        }

        attacker_current = attacker;
        attacker_current.hitMultipleEnemies(d_heroes_ac, was_crit);

        if (ac_for_fatality != null)
        {
            heroesBattleFatality().initFatality(attacker, ac_for_fatality, d_heroes_ac);
        }
    }

    /// <summary>
    /// Same flow as makeHit, except the skill id selects the magic animation and crit does not
    /// apply.
    /// </summary>
    public void makeMagicHit(BattleUnit cur_unit, BattleUnit attacked_unit, SkillItemId skill_anim_id)
    {
        stopAttackAttacker();

        var attacker = getCharacterAnimController(cur_unit);
        var damaged = getCharacterAnimController(attacked_unit);

        Dbg.logFormat("makeMagicHit()      teamIdx {0}     attacker {1}  (Health {2})  ->   damaged {3}  (Health {4})", cur_unit.teamIdx, attacker.name, cur_unit.curHealth, damaged.name, attacked_unit.curHealth);

        attacker_current = attacker;
        attacker_current.hitMagicEnemy(damaged, skill_anim_id);

        if (!attacked_unit.isAlive)
        {
            heroesBattleFatality().initFatality(attacker, damaged);
        }
    }

    /// <summary>
    /// Magic version of makeMultipleHit, with the same target filtering and the same
    /// last-dead-target choice for the fatality.
    /// </summary>
    public void makeMultipleMagicHit(BattleUnit cur_unit, List<BattleUnit> battle_units, SkillItemId skill_anim_id)
    {
        stopAttackAttacker();
        var attacker = getCharacterAnimController(cur_unit);

        Dbg.logFormat("makeMultipleMagicHit()    teamIdx {0}    attacker {1}  (Health {2})  ->   damaged isMassTarget", cur_unit.teamIdx, attacker.name, cur_unit.curHealth);

        AnimationControllerBase ac_for_fatality = null;
        List<AnimationControllerBase> d_heroes_ac = new List<AnimationControllerBase>();
        for (int i = 0; i < battle_units.Count; i++)
        {
            var damaged = getCharacterAnimController(battle_units[i]);
            if (damaged != null && damaged.isVisuallyAlive)
            {
                d_heroes_ac.Add(damaged);
                if (!battle_units[i].isAlive)
                {
                    ac_for_fatality = damaged;
                }
            }
        }

        attacker_current = attacker;
        attacker_current.hitMultipleMagicEnemies(d_heroes_ac, skill_anim_id);

        if (ac_for_fatality != null)
        {
            heroesBattleFatality().initFatality(attacker, ac_for_fatality, d_heroes_ac);
        }
    }

    /// <summary>
    /// Setting the same value again does nothing. Replacing a non-zero index logs a warning but
    /// still overwrites: pending 3 followed by a call with 5 warns, and 5 is stored.
    /// </summary>
    public void setHitAnimationIdx(ushort animation_idx)
    {
        if (cur_hit_animation_idx == animation_idx)
        {
            return;
        }

        if (cur_hit_animation_idx != 0)
        {
            Dbg.logWarning("setHitAnimationIdx( animation_idx {0} )     cur_hit_animation_idx != 0   ({1})", animation_idx, cur_hit_animation_idx);
        }

        cur_hit_animation_idx = animation_idx;
    }

    public void setMagAnimationIdx(ushort animation_idx)
    {
        if (cur_mag_animation_idx == animation_idx)
        {
            return;
        }

        if (cur_mag_animation_idx != 0)
        {
            Dbg.logWarning("setMagAnimationIdx( animation_idx {0} )     cur_mag_animation_idx != 0   ({1})", animation_idx, cur_mag_animation_idx);
        }

        cur_mag_animation_idx = animation_idx;
    }

    /// <summary>
    /// Skipped for a missing controller or a hero already shown dead.
    /// </summary>
    public void makeCelebrateAnimation(AnimationControllerBase d_hero)
    {
        if (d_hero != null && d_hero.isVisuallyAlive)
        {
            d_hero.showCelebrateAnimation();
        }
    }

    /// <summary>
    /// Ends the previous attacker's animation abruptly, but only if it is still attacking.
    /// </summary>
    void stopAttackAttacker()
    {
        if (attacker_current != null && attacker_current.isAttacking)
        {
            attacker_current.hardAttackEnd();
        }
    }

    #region ======== Fatality ========

    /// <summary>
    /// Looks up an existing component on this object rather than adding one, and repeats the lookup
    /// on each call while none is found.
    /// </summary>
    public HeroesBattleFatality heroesBattleFatality()
    {
        if (heroes_battle_fatality == null)
        {
            heroes_battle_fatality = gameObject.GetComponent<HeroesBattleFatality>();
        }

        return heroes_battle_fatality;
    }

    #endregion

    #endregion

    #region ======== EVENT's HANDLER's ========

    #region ======== make hits (common, multiple, magic) ========

    /// <summary>
    /// False when no attacker is recorded, for example after skipHit or deInit.
    /// </summary>
    public bool isAttackNow
    {
        get
        {
            if (attacker_current == null)
            {
                return false;
            }

            return attacker_current.isAttacking;
        }
    }

    /// <summary>
    /// A hard hit reads the battle processor's previous move instead of its last one. The crit flag
    /// comes from that move, and the hit is treated as non-magic.
    /// </summary>
    void onHitUnit(bool is_hard)
    {
        Dbg.logFormat("HeroesBattleController.onHitUnit( is_hard {0} )", is_hard);

        BattleMove last_move = is_hard ? CurState.cur_battle_processor.prev_move : CurState.cur_battle_processor.last_move;

        updateHeroesState(last_move.attacker_unit_idx, last_move, last_move.wasCrit, false);
    }

    /// <summary>
    /// The attacker is whichever unit the processor currently has. Crit is always false for magic
    /// here, so a magic hit never shakes the camera.
    /// </summary>
    void onHitMagic()
    {
        byte attacker_unit_idx = CurState.cur_battle_processor.curUnit.idxInUnitsOrder;

        Dbg.logFormat("HeroesBattleController.onHitMagic()   attacker_unit_idx {0}", attacker_unit_idx);

        HeroesBattlePlatform.setPlatformSelectTargetHit();

        updateHeroesState(attacker_unit_idx, CurState.cur_battle_processor.last_move, false, true);
    }
    
    /// <summary>
    /// Always prepares the current unit's next attack and refreshes the order panel. A hard end
    /// skips reporting, so the pending hit index stays set.
    /// </summary>
    void onHitAnimationEnded(bool is_hard)
    {
        Dbg.logFormat("HeroesBattleController.onHitAnimationEnded( is_hard {0} )", is_hard);

        prepareForHit(CurState.cur_battle_processor.curUnit);

        if (!is_hard)
        {
            BattleModel.hitAnimationEnded(cur_hit_animation_idx);
            cur_hit_animation_idx = 0;
        }

        Managers.battlePanel().order.setUpdateUnitsOrder();
    }

    void onMagAnimationEnded()
    {
        Dbg.log("HeroesBattleController.onMagAnimationEnded()", true);
        
        BattleModel.hitAnimationEnded(cur_mag_animation_idx);
        cur_mag_animation_idx = 0;
    }

    /// <summary>
    /// The camera shakes once per event, before any unit is updated. If any unit died during this
    /// pass, the unit at attacker_unit_idx in the units list plays its celebrate animation.
    /// </summary>
    void updateHeroesState(byte attacker_unit_idx, BattleMove last_move, bool crit_flags, bool is_magic_hit)
    {
        BattleUnitsHolder battle_units = CurState.cur_battle_processor.units_order;

        bool was_deaths = false;

        if (crit_flags)
            Managers.mainCameraManager().initShake();

        for (byte i = 0; i < battle_units.Count; ++i)
        {
            BattleUnit bu = battle_units[i];
            if (updateOneHeroState(bu, attacker_unit_idx, last_move, crit_flags, is_magic_hit))
                was_deaths = true;
        }

        if (was_deaths)
            makeCelebrateAnimation(getCharacterAnimController(battle_units.units[attacker_unit_idx]));
    }

    /// <summary>
    /// Returns true only when this call starts the death animation: the model says dead while the
    /// hero is still shown alive. A hero already shown dead is never counted twice. Unregistered
    /// heroes and heroes without a fight bar are skipped and return false.
    /// </summary>
    bool updateOneHeroState(BattleUnit bu, byte attacker_unit_idx, BattleMove last_move, bool crit_flags, bool is_magic_hit)
    {
        var d_hero = getCharacterAnimController(bu);

        if (d_hero == null)
            return false;

        if (d_hero.fight_bar_UI == null)
        {
            Dbg.logWarning("HeroesBattleController.updateHeroesState() d_hero.fight_bar_UI is NULL  {0}", d_hero.ToString());
            return false;
        }

        bool was_dead = false;
        // Astral state is applied and the bar stats are refreshed first, because updateStats
        // reports whether damage happened. The flying text, sound and animation choices below all
        // depend on that result.
        d_hero.heroInAstral(bu.inAstral);
        
        var was_damaged = d_hero.fight_bar_UI.updateStats();

        showFlyingText(bu, d_hero, attacker_unit_idx, last_move, crit_flags, was_damaged, is_magic_hit);

        if (was_damaged)
        {
            // Damage sound is chosen by the current attacker's barrack id, or empty if none is
            // recorded, and by whether the hit was a crit.
            BarrackItemId attacker_id = attacker_current == null ? BarrackItemId.empty : attacker_current.barrackItemId;
            AudioClip clip = SoundHeroesFactory.getAudioClip(attacker_id, crit_flags ? HeroesSoundStates.CRIT_DAMAGED : HeroesSoundStates.UNIT_DAMAGED);
            d_hero.changeSoundState(clip);
        }

        if (!bu.isAlive && d_hero.isVisuallyAlive)
        {
            was_dead = true;
            d_hero.showDeathAnimation();

            heroesBattleFatality().impactFatality();

            // Only non-viewer units that carry mission awards drop a chest, placed at the dead
            // hero's platform root.
            if (!BattleModel.isInViewerTeam(bu.teamIdx) && bu.hasMissionAwards)
            {
                heroesBattleChests().addBattleChest(d_hero.getPlatformRootTarget, bu.battle_awards, BattleModel.hasEliteAward(bu.battle_awards));
            }
        }
        else if (was_damaged)
        {
            d_hero.showDamageAnimation(crit_flags);
        }
        
        return was_dead;
    }

    #endregion

    #region ======== States ========

    /// <summary>
    /// Shows the crit value on the attacker's own bar. The attacker is found by idxInUnitsOrder,
    /// not by list position.
    /// </summary>
    public void OnBattleState(BattleMove last_move)
    {
        if (last_move.wasCrit)
        {
            List<BattleUnit> battle_units = CurState.cur_battle_processor.units_order.units;
            BattleUnit bu = battle_units.Find((BattleUnit x) => x.idxInUnitsOrder == last_move.attacker_unit_idx);

            AnimationControllerBase d_hero = getCharacterAnimController(bu);
            d_hero.fight_bar_UI.showCrit(BattleModel.getRealCritSize(last_move.crit_size));
        }
    }

    /// <summary>
    /// Poison text is independent of the other texts, while a miss takes priority over an immune
    /// hit. The orb falls back to the last orb when none is currently set.
    /// </summary>
    void showFlyingText(BattleUnit bu, AnimationControllerBase d_hero, byte attacker_unit_idx, BattleMove last_move, bool crit_flags, bool has_been_damaged, bool is_magic_hit)
    {
        if (bu.wasPoison)
        {
            d_hero.fight_bar_UI.wasPoisonHit(bu.poisonValue, bu.poisonTimeRemains);
        }

        if (bu.wasMiss)
        {
            d_hero.fight_bar_UI.wasMiss();
            d_hero.changeSoundState(SoundHeroesFactory.getAudioClip(SoundHeroId.MISS));
        }
        else if (bu.wasImmuneHit)
        {
            d_hero.fight_bar_UI.wasImmuneHit(bu.immuneMultiplier);
        }

        //orb effects
        ORB_EFFECTS go = bu.getOrb != ORB_EFFECTS.NONE ? bu.getOrb : bu.getLastOrb;

        // Attack orbs show only on the attacking unit and only for non-magic hits.
        if (EffectController.isAttackOrb(go) && bu.idxInUnitsOrder == attacker_unit_idx && !is_magic_hit)
        {
            d_hero.fight_bar_UI.showOrbEffect(EffectController.getOrbEffect(go));
        }

        // Armor orbs show only on a unit that took non-magic, non-poison damage this update.
        if (EffectController.isArmorOrb(go) && has_been_damaged && !is_magic_hit && !bu.wasPoison)
        {
            d_hero.fight_bar_UI.showOrbEffect(EffectController.getOrbEffect(go));
        }

        //move effects
        if (bu.idxInUnitsOrder == attacker_unit_idx && attacker_unit_idx == last_move.attacker_unit_idx)
        {
            if (last_move.moveSkipped)
                d_hero.fight_bar_UI.showMoveEffect(BattleS.MOVE_SKIPPED);

            if (last_move.isStunned)
                d_hero.fight_bar_UI.showMoveEffect(BattleS.MOVE_STUN);

            if (last_move.attackDisabled)
                d_hero.fight_bar_UI.showMoveEffect(BattleS.MOVE_ATTACK_DISABLED);

            if (last_move.magicDisabled)
                d_hero.fight_bar_UI.showMoveEffect(BattleS.MOVE_MAGIC_DISABLED);
        }
    }

    /// <summary>
    /// Re-enables tapping units only when the unit whose turn it is belongs to the viewer.
    /// </summary>
    public void animationHitEnd()
    {
        Dbg.logFormat("animationHitEnd()   curUnit.teamIdx {0}", CurState.cur_battle_processor.curUnit.teamIdx);

        if (BattleModel.isInViewerTeam(CurState.cur_battle_processor.curUnit.teamIdx))
            SkyViewEventManager.setBlockTapUnit(false);
    }

    /// <summary>
    /// Does nothing once the battle has ended or while HeroesBattlePlatform.selected_talking is
    /// set. Otherwise the current unit's attack is readied first, then the platform mode, the
    /// battle panel and the UI event are updated.
    /// </summary>
    public void prepareForHit(BattleUnit cur_unit)
    {
        if (cur_unit == null)
        {
            Dbg.logErr("HeroesBattleController.prepareForHit( cur_unit null )");
            return;
        }

        if (BattleController.battle_end || HeroesBattlePlatform.selected_talking)
            return;

        var attacker_ac = getCharacterAnimController(cur_unit);

        if (attacker_ac == null)
        {
            Dbg.logErr("HeroesBattleController.prepareForHit( cur_unit.barrackItemId {0} )   attacker_ac is NULL", cur_unit.barrackItemId);
            return;
        }

        attacker_ac.prepareAttack(true);

        HeroesBattlePlatform.setPlatformSelectTargetHit();

        Managers.battlePanel().initCurUnit();

        UIEventManager.battleUnitPrepare(cur_unit.barrackItemId, cur_unit.teamIdx);
    }

    #endregion

    #endregion

    /// <summary>
    /// Builds team and slot pairs for units that are alive in both model and view and that the
    /// model says can be targeted.
    /// </summary>
    public static List<TeamIdxPos> getCanAttackPosList()
    {
        List<TeamIdxPos> list = new List<TeamIdxPos>();

        var battle_units = getAllAliveUnits();

        foreach (BattleUnit bu in battle_units)
        {
            if (BattleUnitModel.canBeTarget(bu))
            {
                list.Add(new TeamIdxPos(bu.teamIdx, bu.basic_data.pos));
            }
        }

        return list;
    }

    /// <summary>
    /// Returns an empty list when no skill is selected in the battle panel.
    /// </summary>
    public static List<TeamIdxPos> getSkillCanAttackPosList()
    {
        List<TeamIdxPos> list = new List<TeamIdxPos>();

        BattleSkillBase skill = Managers.battlePanel().skills.selectedSkill;
        if (skill == null) return list;

        var battle_units = getAllAliveUnits();

        foreach (BattleUnit bu in battle_units)
        {
            if (BattleUnitModel.canBeMagicTarget(bu, skill))
            {
                list.Add(new TeamIdxPos(bu.teamIdx, bu.basic_data.pos));
            }
        }

        return list;
    }

    /// <summary>
    /// A unit counts only if it is registered, shown alive and alive in the model; a unit still
    /// playing its death fall is excluded.
    /// </summary>
    public static List<BattleUnit> getAllAliveUnits()
    {
        List<BattleUnit> battle_units_list = new List<BattleUnit>();
        BattleUnitsHolder battle_units = CurState.cur_battle_processor.units_order;

        for (byte i = 0; i < battle_units.Count; ++i)
        {
            BattleUnit bu = battle_units[i];
            AnimationControllerBase d_hero = getCharacterAnimController(bu);
            if (d_hero != null && d_hero.isVisuallyAlive && bu.isAlive)
                battle_units_list.Add(bu);
        }

        return battle_units_list;
    }

    /// <summary>
    /// Applies the outline flag to every unit in turn order; unregistered and visually dead heroes
    /// are skipped inside setOutlineHero.
    /// </summary>
    public void setOutlineHeroes(bool enable_outline = true)
    {
        BattleUnitsHolder battle_units = CurState.cur_battle_processor.units_order;

        for (byte i = 0; i < battle_units.Count; ++i)
        {
            BattleUnit bu = battle_units[i];
            setOutlineHero(bu, enable_outline);
        }
    }

    public void setOutlineHero(BattleUnit unit, bool enable_outline = true)
    {
        AnimationControllerBase d_hero = getCharacterAnimController(unit);
        if (d_hero != null && d_hero.isVisuallyAlive)
            d_hero.setOutlineMat(enable_outline);
    }

    /// <summary>
    /// Ignored unless it is the viewer's turn. In hit-selection mode the attack rules apply, and in
    /// any other mode the selected skill's rules apply.
    /// </summary>
    public void onHeroDown(BattleUnit unit)
    {
        BattleUnit cur_unit = CurState.cur_battle_processor.curUnit;

        if (!BattleModel.isInViewerTeam(cur_unit.teamIdx))
            return;

        if (BattleModel.checkMode(BATTLE_SCREEN_MODE.MODE_SELECT_HIT))
        {
            onHeroHit(unit);
        }
        else
        {
            onHeroMagic(unit);
        }
    }

    /// <summary>
    /// Raises every platform whose hero is shown alive, undoing the lowering done by onHeroDown.
    /// </summary>
    public void onHeroUp()
    {
        BattleUnitsHolder battle_units = CurState.cur_battle_processor.units_order;

        for (byte i = 0; i < battle_units.Count; ++i)
        {
            AnimationControllerBase d_hero = getCharacterAnimController(battle_units[i]);
            if (d_hero != null && d_hero.isVisuallyAlive)
                d_hero.battle_platform.setPlatformUp();
        }
    }

    /// <summary>
    /// A single-target attacker lowers only the touched unit's platform. A multiple attacker
    /// ignores which unit was touched and lowers every attackable unit's platform.
    /// </summary>
    void onHeroHit(BattleUnit unit)
    {
        BattleUnit cur_unit = CurState.cur_battle_processor.curUnit;

        if (!cur_unit.isMultiple)
        {
            AnimationControllerBase d_hero = getCharacterAnimController(unit);
            if (d_hero != null && d_hero.isVisuallyAlive)
                d_hero.battle_platform.setPlatformDown();

            return;
        }

        if (BattleModel.isInViewerTeam(cur_unit.teamIdx))
        {
            List<byte> units_order_as_list = CurState.cur_battle_processor.canAttackAsList;
            BattleUnitsHolder battle_units = CurState.cur_battle_processor.units_order;
            //выделяем только тех по кому можно стрелять
            for (byte i = 0; i < battle_units.Count; ++i)
            {
                // Checks whether turn index i is in canAttackAsList; break stops the scan after
                // the first match. The attacker itself is never lowered.
                for (byte j = 0; j < units_order_as_list.Count; ++j)
                {
                    if (i == units_order_as_list[j])
                    {
                        BattleUnit bu = battle_units[i];
                        AnimationControllerBase d_hero = getCharacterAnimController(bu);
                        
                        if (cur_unit != bu)
                        {
                            if (d_hero != null && d_hero.isVisuallyAlive)
                                d_hero.battle_platform.setPlatformDown();
                        }
                        
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects a selected skill. A single-target skill lowers only the touched unit's platform,
    /// while a multiple skill lowers platforms by team rather than by the touched unit.
    /// </summary>
    void onHeroMagic(BattleUnit unit)
    {
        BattleSkillBase skill = Managers.battlePanel().skills.selectedSkill;

        if (!skill.isMultiple)
        {
            AnimationControllerBase d_hero = getCharacterAnimController(unit);
            if (d_hero != null && d_hero.isVisuallyAlive)
                d_hero.battle_platform.setPlatformDown();

            return;
        }

        bool both_targets = skill.canBeUsedBoth;
        // Used only when the skill is not usable on both sides. For example, a skill usable on
        // enemies picks the enemy team, and any other skill picks the viewer's team.
        TeamIdx skill_category_team_idx = skill.canBeUsedOnEnemy ? CurState.cur_battle_base.enemyTeamIdx : CurState.cur_battle_base.viewerTeamIdx;

        BattleUnitsHolder battle_units = CurState.cur_battle_processor.units_order;

        for (byte i = 0; i < battle_units.Count; ++i)
        {
            BattleUnit bu = battle_units[i];
            AnimationControllerBase d_hero = getCharacterAnimController(bu);
            if (d_hero != null && d_hero.isVisuallyAlive)
            {
                if (both_targets)
                {
                    d_hero.battle_platform.setPlatformDown();
                }
                else
                {
                    if (skill_category_team_idx == bu.teamIdx)
                        d_hero.battle_platform.setPlatformDown();
                }
            }
        }
    }

    #region ======== DeInit ========

    /// <summary>
    /// Adds the chest component on first use and reuses it while the field still holds it.
    /// </summary>
    public HeroesBattleChests heroesBattleChests()
    {
        if (heroes_battle_chests == null)
        {
            heroes_battle_chests = gameObject.AddComponent<HeroesBattleChests>();
        }

        return heroes_battle_chests;
    }

    /// <summary>
    /// Created lazily in the same way as the chest component.
    /// </summary>
    public HeroesBattleAppearences heroesBattleAppearences()
    {
        if (heroes_battle_appearences == null)
        {
            heroes_battle_appearences = gameObject.AddComponent<HeroesBattleAppearences>();
        }

        return heroes_battle_appearences;
    }

    
    #endregion

    #region ======== tutorial ========

    /// <summary>
    /// Tutorial helper, added to this object on first request.
    /// </summary>
    public HeroesBattleTutorial tutorial()
    {
        if (heroes_battle_tutorial == null)
        {
            heroes_battle_tutorial = gameObject.AddComponent<HeroesBattleTutorial>();
        }
        
        return heroes_battle_tutorial;
    }
    #endregion
}

/// <summary>
/// Registry entry tying a model unit to its loaded hero object, animation controller and slot
/// platform. As a struct, a failed List.Find yields a copy with every field null.
/// </summary>
public struct UnitsIdxGameObj
{
    public UnitsIdxGameObj(BattleUnit battle_unit, GameObject game_object, AnimationControllerBase animation_cb, BattlePlatform battle_platform)
    {
        this.battle_unit = battle_unit;
        this.game_object = game_object;
        this.animation_cb = animation_cb;
        this.battle_platform = battle_platform;
    }
    public BattleUnit battle_unit;
    public GameObject game_object;
    public AnimationControllerBase animation_cb;
    public BattlePlatform battle_platform;
}

/// <summary>
/// Team and slot pair returned by the target list methods to identify a position on the field.
/// </summary>
public struct TeamIdxPos
{
    public TeamIdxPos(TeamIdx team_idx, UnitPos unit_pos)
    {
        this.team_idx = team_idx;
        this.unit_pos = unit_pos;
    }

    // -------- fields --------
    public TeamIdx team_idx;
    public UnitPos unit_pos;
    // ------ ^^^ fields ^^^ ------
}

/*
 * Drives a battle hero's Animator, facing, particles, shadow and sounds through attack, skill
 * cast, damage, celebration and death, and reports the progress of a hit through four static
 * delegates shared by every instance. Outside code calls prepareBattle first, which adds the click
 * and particle behaviours and sets up the fight bar, then triggers actions such as hitEnemy,
 * hitMagicEnemy, showDamageAnimation, showCelebrateAnimation or showDeathAnimation, each ending in
 * changeAnimationState, which sets Animator parameters. The OnStateEnter and OnStateExit methods
 * are not called inside this class; when they run they clear is_attacking, replay a damage or
 * celebration held back during the attack, and notify the battle controller. A magic attack counts
 * as finished only once both its cast animation has ended and its particle has reached the target,
 * in either order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AnimationControllerBase : MonoBehaviour
{
  #region events
  public delegate void OnHitUnit(bool is_hard = false);
  /// <summary>
  /// Static, so a subscriber hears hits from every hero; starting from an empty delegate means
  /// invoking it with no subscribers does not throw a NullReferenceException.
  /// </summary>
  public static OnHitUnit onHitUnit = delegate (bool a) { };// когда процесс удара начинается

  public delegate void OnHitMagic();
  public static OnHitMagic onHitMagic = delegate { };// когда ударная частича достигает цели

  public delegate void OnHitAnimationEnded(bool is_hard = false);
  public static OnHitAnimationEnded onHitAnimationEnded = delegate (bool a) { };// когда процесс удара завершен

  public delegate void OnMagAnimationEnded();
  public static OnMagAnimationEnded onMagAnimationEnded = delegate { };// когда анимация и частица завершены
  #endregion

  protected Animator animator;

  /// <summary>
  /// Set by changeAnimationState for Attack and the cast states, and cleared by hitAttackEnd and
  /// hitMagicEnd; while it is true, damage and celebration requests are only recorded in
  /// need_show_damage and need_show_celebrate.
  /// </summary>
  private bool is_attacking;                              // когда начинается атака - true, когда заканчивается - false. Нужно для запрета комбинации down->forward
  /// <summary>
  /// Stays -1 until prepareBattle computes it from brigade position and team.
  /// </summary>
  private int layer_id = -1;

  protected CharacterAnimCoef anim_cont;
  protected Transform cur_transform;
  private BattleUnit battle_unit;
  private BarrackItemId barrack_item_id;
  public FightBarMainUI fight_bar_UI;
  public BattlePlatform battle_platform;
  protected ParticleUnitBehaviour particle_ub;
  private BattleUnitBehaviour battle_ub;
  private HeroMaterials hero_materials;

  private bool was_crit_attack;
  protected AnimationControllerBase hit_ac;
  /// <summary>
  /// Rebuilt by createHitTargetStruct for every attack and handed to the particle behaviour for
  /// impact and skill particles.
  /// </summary>
  protected List<AnimationControllerBase> hit_acs = new List<AnimationControllerBase>();

  protected SkillItemId skill_anim_id;

  /// <summary>
  /// This flag and magic_animation_finished are both cleared by magicStarted and tested together by
  /// checkMagicFinished.
  /// </summary>
  private bool magic_particle_reached;
  private bool magic_animation_finished;

  /// <summary>
  /// Copied to animator.speed by initBattleSpeed and also passed to the death material animation.
  /// </summary>
  protected float anim_speed = 1f;

  #region idle anim

  protected Coroutine rand_idle_coroutine;
  /// <summary>
  /// The random idle waits a delay drawn between this and DELAY_RANDOM_IDLE_MAX, for example
  /// anywhere from 3 to 14 seconds.
  /// </summary>
  private const float DELAY_RANDOM_IDLE_MIN = 3f;
  private const float DELAY_RANDOM_IDLE_MAX = 14f;
  #endregion

  #region celebrate
  protected Coroutine celebrate_coroutine;
  /// <summary>
  /// After the battle ends, celebrateAnim re-requests Celebrate every this many seconds.
  /// </summary>
  private const float TIME_CELEBRATE_ANIM = 2f;

  private bool need_show_celebrate;
  #endregion

  #region damage
  private bool need_show_damage;
  #endregion

  public bool shake_battle_camera;

  /// <summary>
  /// Turned false by showDeathAnimation and back to true by prepareBattle.
  /// </summary>
  private bool is_visually_alive = true;

  /// <summary>
  /// When true, showDeathAnimation returns at once with no death effects.
  /// </summary>
  public bool wait_for_dead;

  #region teleport
  /// <summary>
  /// Counts teleport particle events since the last idle entry; showTeleportParticles picks sound
  /// and shadow from it.
  /// </summary>
  private int teleport_event_count;
  #endregion

  #region movement
  /// <summary>
  /// Facing used whenever the hero is not turned toward a target; initCoef sets it from the
  /// parent's yaw.
  /// </summary>
  private Vector3 base_dir = Vector3.right;
  private Vector3 target_dir = Vector3.right;
  /// <summary>
  /// Seconds for a smooth turn; replaced by the CharacterAnimCoef value when that component is
  /// present.
  /// </summary>
  private float time_rotate = 0.2f;
  protected Coroutine rotation_coroutine;
  #endregion

  public AudioSource audio_source;

  /// <summary>
  /// Needs an Animator on this object or a child, because resetAnimationState uses it straight
  /// away. Idle starts at a random normalized time between 0 and 1, so heroes standing side by side
  /// do not animate in step.
  /// </summary>
  protected virtual void Awake()
  {
    animator = GetComponentInChildren<Animator>();
    hero_materials = GetComponent<HeroMaterials>();
    if (hero_materials == null)
      hero_materials = gameObject.AddComponent<HeroMaterials>();

    resetAnimationState();
    animator.Play(AnimationConts.anim_idle, -1, UnityEngine.Random.Range(0f, 1f));
    initCoef();
  }

  /// <summary>
  /// Without CharacterAnimCoef it returns early, leaving cur_transform null and time_rotate and
  /// base_dir at their defaults. Example: parent yaw 90 gives Vector3.right, yaw 270 gives
  /// Vector3.left.
  /// </summary>
  protected virtual void initCoef()
  {
    anim_cont = GetComponent<CharacterAnimCoef>();

    if (anim_cont == null)
    {
      Dbg.logWarning("CharacterAnimCoef is null! Use default coef");
      return;
    }

    cur_transform = anim_cont.cur_transform;
    time_rotate = anim_cont.time_rotate;

    if (cur_transform == null)
      cur_transform = transform;

    if (cur_transform.parent != null)
      base_dir = cur_transform.parent.rotation.eulerAngles.y < 180f ? Vector3.right : Vector3.left;
  }

  #region external calls

  /// <summary>
  /// Must run before any attack, damage or death call, since those use battle_ub, particle_ub,
  /// battle_platform and fight_bar_UI assigned here.
  /// </summary>
  public void prepareBattle(BattleUnit battle_unit, BattlePlatform battlePlatform)
  {
    this.battle_unit = battle_unit;

    is_visually_alive = true;
    battle_platform = battlePlatform;
    // An exception from initFightBar is only logged, so the rest of the setup still runs and
    // fight_bar_UI keeps its previous value.
    try
    {
      fight_bar_UI = battle_platform.initFightBar(battle_unit, characterAnimCoef.hero_height, characterAnimCoef.cur_transform);
    }
    catch (Exception ex)
    {
      Dbg.logWarning("AnimationControllerBase.prepareBattle fight_bar_UI erorr: " + ex.Message);
    }
    // Each call adds a new BattleUnitBehaviour and ParticleUnitBehaviour; resetHero destroys them.
    battle_ub = characterAnimCoef.collider_click.gameObject.AddComponent<BattleUnitBehaviour>();
    particle_ub = gameObject.AddComponent<ParticleUnitBehaviour>();
    // Applied to the hit collider's layer and exposed through getLayerIdTarget.
    layer_id = CommonFuncsView.getBattleUnitLayer(battle_unit.posInBrigade, battle_unit.teamIdx);
    characterAnimCoef.collider_hit.gameObject.layer = layer_id;

    battle_ub.init(this);
    particle_ub.init(this);
    hero_materials.init(this);

    initWeaponTrail();
    battle_platform.initRootShadow(characterAnimCoef.collider_click);
    battle_platform.setHeroCenterPos(characterAnimCoef.hero_height);

    setColliderState(true);

    // barrack_item_id selects the hero's sound clips and whether it counts as a teleport hero.
    barrackItemId = battle_unit.barrackItemId;
  }

  public void initBattleSpeed(float battle_speed)
  {
    anim_speed = battle_speed;
    animator.speed = anim_speed;
  }

  public BattleUnit curBattleUnit
  {
    get
    {
      return battle_unit;
    }
  }

  public bool isVisuallyAlive
  {
    get { return is_visually_alive; }
  }

  public bool isAttacking
  {
    get { return is_attacking; }
  }

  public float getDistBeforeHero
  {
    get { return characterAnimCoef.dist_before_hero; }
  }

  public Transform getParticleFlyPoint
  {
    get { return characterAnimCoef.particle_root_fly_object; }
  }

  public Transform getParticleRootTarget
  {
    get { return characterAnimCoef.particle_root_target; }
  }

  public Transform getPlatformRootTarget
  {
    get { return battle_platform.transform; }
  }

  public Vector3 getBaseDirection
  {
    get { return base_dir; }
  }

  /// <summary>
  /// Looks the component up lazily, so it works before initCoef runs; it can still return null when
  /// the component is absent.
  /// </summary>
  public CharacterAnimCoef characterAnimCoef
  {
    get
    {
      if (anim_cont == null)
        anim_cont = GetComponent<CharacterAnimCoef>();
      return anim_cont;
    }
  }

  public int getLayerIdTarget
  {
    get { return layer_id; }
  }

  public bool setBlockTap
  {
    set { battle_ub.setBlockTap(value); }
  }

  public BarrackItemId barrackItemId
  {
    get
    {
      return barrack_item_id;
    }
    set
    {
      barrack_item_id = value;
    }
  }

  #endregion

  #region animation control
  /// <summary>
  /// Every request first stops a pending random idle. Idle and Death clear all Animator flags
  /// before setting their own, while the other states only add a flag on top.
  /// </summary>
  void changeAnimationState(AnimationStates animation_states)
  {
    stopRandomIdleAnim();

    switch (animation_states)
    {
      case AnimationStates.Idle:
        resetAnimationState();
        animator.SetBool(AnimationConts.is_idle, true);
        break;
      case AnimationStates.Prepare:
        animator.SetBool(AnimationConts.is_prepare_attack, true);
        break;
      case AnimationStates.Cast_Skill_0:
        is_attacking = true;
        animator.SetBool(AnimationConts.is_cast_skill0, true);
        break;
      case AnimationStates.Cast_Skill_1:
        is_attacking = true;
        animator.SetBool(AnimationConts.is_cast_skill1, true);
        break;
      case AnimationStates.Cast_Skill_2:
        is_attacking = true;
        animator.SetBool(AnimationConts.is_cast_skill2, true);
        break;
      // With is_prepare_attack already on, only the attack variant is chosen; otherwise the hard
      // path clears the flags and snaps the facing.
      case AnimationStates.Attack:
        if (is_attacking)
          Dbg.log("changeAnimationState: Attack!   animation restarted (was attacking too)");

        is_attacking = true;
        if (animator.GetBool(AnimationConts.is_prepare_attack))
          switchAttackAnimation();
        else
          hardAttackStart();
        break;
      // During an attack, Celebrate is only remembered and replayed by OnStateExitAttack. The
      // celebrate sound plays only on a pass where need_show_celebrate is set, so the repeats from
      // celebrateAnim stay silent.
      case AnimationStates.Celebrate:
        if (is_attacking)
        {
          need_show_celebrate = true;
          return;
        }
        if (need_show_celebrate)
        {
          changeSoundState(HeroesSoundStates.celebrate);
          need_show_celebrate = false;
        }

        animator.SetBool(AnimationConts.is_celebrate, true);
        Managers.battlePanel().avas.avaContentBattle(battle_unit).setEnableGlow(true, HeroAvaGlowMode.LEVEL_UP);
        break;
      // Damage during an attack ends that attack at once with a hard hit-ended event before the
      // damage animation starts.
      case AnimationStates.ReceiveDamage:
        if (is_attacking)
        {
          Dbg.log("changeAnimationState: ReceiveDamage!   animation changed (was attacking)");
          hitAttackEnd(true);
        }
        need_show_damage = false;
        hardDamage();
        break;
      case AnimationStates.Death:
        resetAnimationState();
        animator.SetBool(AnimationConts.is_death, true);
        changeSoundState(HeroesSoundStates.death);
        break;
    }
  }

  void switchAttackAnimation()
  {
    // A crit always uses variant 3; otherwise the integer Range excludes its upper bound, so 1 or
    // 2 are picked with equal chance.
    int random_attack = was_crit_attack ? 3 : UnityEngine.Random.Range(1, 3);
    Dbg.logFormat("AnimationControllerBase.switchAttackAnimation()   random_attack {0}", random_attack);

    switch (random_attack)
    {
      case 1:
        animator.SetBool(AnimationConts.is_start_attack_1, true);
        break;
      case 2:
        animator.SetBool(AnimationConts.is_start_attack_2, true);
        break;
      case 3:
        animator.SetBool(AnimationConts.is_start_attack_crit, true);
        break;
    }

    // для персонажа телепорта в конце спауна частиц к началу удара произойдет смена частиц, для картинки нужно подавать звук атаки иначе будет звук телепорта.
    if (!AnimControllerFactory.isTeleportHero(barrack_item_id))
      changeSoundState(HeroesSoundStates.attack_start);
  }

  /// <summary>
  /// "жесткое" начало атаки - без промежуточной анимации ожидания.
  /// так же "жестко" переключает конечную анимацию - критическую и обычную
  /// </summary>
  void hardAttackStart()
  {
    // Clears every attack variant before switchAttackAnimation sets one, so a flag left from an
    // earlier attack cannot stay on, and faces the target immediately rather than over
    // time_rotate.
    skipTransition();
    startRotate(true, true);
    Dbg.logFormat("AnimationControllerBase.hardAttackStart()");

    animator.SetBool(AnimationConts.is_prepare_attack, false);
    animator.SetBool(AnimationConts.is_start_attack_1, false);
    animator.SetBool(AnimationConts.is_start_attack_2, false);
    animator.SetBool(AnimationConts.is_start_attack_crit, false);

    animator.SetBool(AnimationConts.is_start_attack_hard, true);

    switchAttackAnimation();
  }

  /// <summary>
  /// Abrupt finish: snaps back to base direction, clears all attack flags including the hard one,
  /// and fires both onHitUnit and onHitAnimationEnded with is_hard true in the same call.
  /// </summary>
  public void hardAttackEnd()
  {
    Dbg.logFormat("AnimationControllerBase.hardAttackEnd()   {0}", cur_transform.name);

    skipTransition();
    startRotate(false, true);
    animator.SetBool(AnimationConts.is_prepare_attack, false);
    animator.SetBool(AnimationConts.is_start_attack_1, false);
    animator.SetBool(AnimationConts.is_start_attack_2, false);
    animator.SetBool(AnimationConts.is_start_attack_crit, false);

    animator.SetBool(AnimationConts.is_start_attack_hard, false);
    dispatchHitEvent(true);
    hitAttackEnd(true);
  }

  void hardDamage()
  {
    animator.SetBool(AnimationConts.is_damage_hard, true);
    changeSoundState(HeroesSoundStates.damage);
  }
  #endregion

  /// <summary>
  /// Empty hook that subclasses override to react to animation event ids.
  /// </summary>
  protected virtual void OnAnimEvent(int event_id)
  {
  }

  /// <summary>
  /// The prepare sound plays only when the flag goes from false to true, so repeated calls with
  /// true stay silent.
  /// </summary>
  public void prepareAttack(bool to_prepare)
  {
    if (to_prepare && !animator.GetBool(AnimationConts.is_prepare_attack))
      changeSoundState(HeroesSoundStates.prepare);

    animator.SetBool(AnimationConts.is_prepare_attack, to_prepare);
  }

  public void heroInAstral(bool in_astral)
  {
    hero_materials.heroInAstral(in_astral);
  }

  public void setOutlineMat(bool enable_outline)
  {
    hero_materials.setOutlineMat(enable_outline);
  }

  /// <summary>
  /// Reports an attack without playing one: listeners get onHitUnit and onHitAnimationEnded with
  /// is_hard false, and the battle controller is told the hit animation ended, as OnStateExitAttack
  /// would do.
  /// </summary>
  public void skipHit()
  {
    Dbg.logFormat("AnimationControllerBase.skipHit()   ({0})", cur_transform.name);
    prepareAttack(false);

    dispatchHitEvent(false);

    hitAttackEnd(false);

    Managers.heroesBattleController().animationHitEnd(); 
  }

  /// <summary>
  /// hit_ac must be set before createHitTargetStruct and startRotate, because both read it.
  /// </summary>
  public virtual void hitEnemy(AnimationControllerBase enemy, bool was_crit)
  {
    Dbg.logFormat("AnimationControllerBase.hitEnemy( enemy {0}, was_crit {1} )   ({2})", enemy.name, was_crit, cur_transform.name);
    hit_ac = enemy;
    was_crit_attack = was_crit;

    createHitTargetStruct();
    startRotate(true, false);
    changeAnimationState(AnimationStates.Attack);
  }

  /// <summary>
  /// With hit_ac null the hero keeps its facing and hit_acs holds only the extra objects.
  /// </summary>
  public virtual void hitMultipleEnemies(List<AnimationControllerBase> extra_objects, bool was_crit)
  {
    Dbg.logFormat("AnimationControllerBase.hitMultipleEnemies( was_crit {0} )   ({1})", was_crit, cur_transform.name);
    hit_ac = null;
    was_crit_attack = was_crit;

    createHitTargetStruct(extra_objects);
    changeAnimationState(AnimationStates.Attack);
  }

  /// <summary>
  /// magicStarted clears both completion flags before the cast begins; the cast state is chosen
  /// from the skill id by AnimControllerFactory.
  /// </summary>
  public virtual void hitMagicEnemy(AnimationControllerBase enemy, SkillItemId skill_id)
  {
    Dbg.logFormat("AnimationControllerBase.hitMagicEnemy( enemy {0} skill_id {1} )   ({2})", enemy.name, skill_id, cur_transform.name);
    hit_ac = enemy;
    skill_anim_id = skill_id;

    magicStarted();

    createHitTargetStruct();
    startRotate(true, false);
    changeAnimationState(AnimControllerFactory.getHeroSkillAnimState(skill_anim_id));
  }

  public virtual void hitMultipleMagicEnemies(List<AnimationControllerBase> extra_objects, SkillItemId skill_id)
  {
    Dbg.logFormat("AnimationControllerBase.hitMultipleMagicEnemies( skill_id {0} )   {1}", skill_id, cur_transform.name);
    hit_ac = null;
    skill_anim_id = skill_id;

    magicStarted();

    createHitTargetStruct(extra_objects);
    changeAnimationState(AnimControllerFactory.getHeroSkillAnimState(skill_anim_id));
  }

  /// <summary>
  /// Assigns a fresh list each time. Example: hit_ac A with extras [B, C] gives [A, B, C]; the
  /// multi-target calls null hit_ac first, giving [B, C]. Duplicates are kept.
  /// </summary>
  private void createHitTargetStruct(List<AnimationControllerBase> extra_objects = null)
  {
    hit_acs = new List<AnimationControllerBase>();

    if (hit_ac != null)
      hit_acs.Add(hit_ac);

    if (extra_objects == null)
      return;

    for (int i = 0; i < extra_objects.Count; i++)
      hit_acs.Add(extra_objects[i]);
  }

  /// <summary>
  /// The Unity bool check on particle_ub is false before prepareBattle adds it, so only an error is
  /// logged and no impact particle spawns.
  /// </summary>
  protected void dispatchHitEvent(bool is_hard)
  {
    Dbg.logFormat("AnimationControllerBase.dispatchHitEvent( is_hard {0} )   ({1})", is_hard, cur_transform.name);
    onHitUnit(is_hard);

    if (particle_ub)
      particle_ub.setImpactParticle(hit_acs);
    else
      Dbg.logErr("dispatchHitEvent()   particle_ub is NULL");
  }

  protected void dispatchHitMagicEvent()
  {
    Dbg.logFormat("AnimationControllerBase.dispatchHitMagicEvent()   ({0})", cur_transform.name);
    onHitMagic();
    magic_particle_reached = true;
    checkMagicFinished();
  }

  protected void hitAttackEnd(bool is_hard)
  {
    Dbg.logFormat("AnimationControllerBase.hitAttackEnd( is_hard {0} )   ({1})", is_hard, cur_transform.name);
    is_attacking = false;
    onHitAnimationEnded(is_hard);
  }

  /// <summary>
  /// Whichever half arrives second fires onMagAnimationEnded. Example: particle hits first, flags
  /// are finished false and reached true, nothing fires; the cast then ends, both are true and the
  /// event fires.
  /// </summary>
  protected void hitMagicEnd()
  {
    Dbg.logFormat("hitMagicEnd()   skill_anim_id {0}   is_attacking {1}", skill_anim_id, is_attacking);

    is_attacking = false;
    magic_animation_finished = true;
    checkMagicFinished();
  }

  void magicStarted()
  {
    Dbg.log("magicStarted()");
    magic_animation_finished = false;
    magic_particle_reached = false;
  }

  void checkMagicFinished()
  {
    Dbg.logFormat("checkMagicFinished()   magic_animation_finished {0}   magic_particle_reached {1}", magic_animation_finished, magic_particle_reached);
    if (magic_animation_finished && magic_particle_reached)
      onMagAnimationEnded();
  }

  void OnStateEnterIdle()
  {
    startRandomIdleAnim();
  }

  /// <summary>
  /// Damage takes priority over celebration, so only one held-back animation plays; hitAttackEnd
  /// has already cleared is_attacking, so neither is held back again.
  /// </summary>
  void OnStateExitAttack()
  {
    Dbg.logFormat("AnimationControllerBase.OnStateExitAttack()   {0}", cur_transform.name);
    hitAttackEnd(false);
    if (need_show_damage)
      showDamageAnimation(false);
    else if (need_show_celebrate)
      showCelebrateAnimation();

    Managers.heroesBattleController().animationHitEnd();
  }

  /// <summary>
  /// skill_id is only logged; the running skill is taken from skill_anim_id.
  /// </summary>
  void OnStateExitCastSkill(int skill_id)
  {
    Dbg.logFormat("AnimationControllerBase.OnStateExitCastSkill( skill_id {0} )   {1}", skill_id, cur_transform.name);
    hitMagicEnd();
    Managers.heroesBattleController().animationHitEnd();

    UIEventManager.battleSkillUsed();
  }

  /// <summary>
  /// Spawns the skill particle for every target in hit_acs, using the skill set by the last magic
  /// call.
  /// </summary>
  protected void spawnSkillParticles()
  {
    particle_ub.setSkillParticle(hit_acs, skill_anim_id);
  }

  /// <summary>
  /// Optionally shakes the camera, records that the magic particle arrived, then turns smoothly
  /// back to base direction.
  /// </summary>
  public void onCollisionParticles()
  {
    if (shake_battle_camera)
      Managers.mainCameraManager().initShake(true);
    dispatchHitMagicEvent();
    startRotate(false, false);
  }

  public virtual void onStopProjectileHit()
  {
    startRotate(false, false);
  }

  #region random idle
  /// <summary>
  /// Only one idle timer runs at a time; a later idle entry leaves a running timer alone but still
  /// resets the teleport count.
  /// </summary>
  void startRandomIdleAnim()
  {
    teleport_event_count = 0;
    if (rand_idle_coroutine != null)
      return;

    rand_idle_coroutine = StartCoroutine(randomIdleAnim());
  }

  void stopRandomIdleAnim()
  {
    MonoBehaviourExpands.myStopCoroutine(this, ref rand_idle_coroutine);
  }

  /// <summary>
  /// Picks long idle 1 or 2 after the delay; resetAnimationState sets the integer back to 0.
  /// </summary>
  IEnumerator randomIdleAnim()
  {
    yield return new WaitForSeconds(UnityEngine.Random.Range(DELAY_RANDOM_IDLE_MIN, DELAY_RANDOM_IDLE_MAX));
    int random_idle = UnityEngine.Random.Range(1, 3);
    animator.SetInteger(AnimationConts.is_long_idle, random_idle);

    stopRandomIdleAnim();
  }
  #endregion

  #region celebrate
  /// <summary>
  /// At battle end it disables colliders, sets need_show_celebrate so the first request plays the
  /// sound, and starts the loop that keeps requesting Celebrate.
  /// </summary>
  public void showCelebrateAnimation()
  {
    if (BattleController.battle_end)
    {
      prepareAttack(false);
      setColliderState(false);
      need_show_celebrate = true;
      startCelebrateAnim();
      battle_platform.setPlatformMode(HeroAvaGlowMode.LEVEL_UP);
    }
    changeAnimationState(AnimationStates.Celebrate);
  }

  void startCelebrateAnim()
  {
    MonoBehaviourExpands.myStopCoroutine(this, ref celebrate_coroutine);
    celebrate_coroutine = StartCoroutine(celebrateAnim());
  }

  /// <summary>
  /// Runs until restarted by startCelebrateAnim or stopped by StopAllCoroutines in resetHero.
  /// </summary>
  IEnumerator celebrateAnim()
  {
    while (true)
    {
      yield return new WaitForSeconds(TIME_CELEBRATE_ANIM);
      changeAnimationState(AnimationStates.Celebrate);
    }
  }
  #endregion

  #region damage
  /// <summary>
  /// During an attack only the flag is set; blood and damage then come when the attack state exits,
  /// always as non-crit.
  /// </summary>
  public void showDamageAnimation(bool was_crit)
  {
    if (isAttacking)
    {
      need_show_damage = true;
      return;
    }

    spawnBloodParticles(was_crit);
    changeAnimationState(AnimationStates.ReceiveDamage);
  }

  void spawnBloodParticles(bool was_crit)
  {
    particle_ub.spawnBloodParticles(was_crit);
  }
  #endregion

  #region death
  /// <summary>
  /// Marks the hero dead, updates avatar and fight bar, disables colliders, spawns crit blood,
  /// starts the material death animation at anim_speed, and clears the platform glow before the
  /// Death state clears all Animator flags.
  /// </summary>
  public void showDeathAnimation()
  {
    if (wait_for_dead)
      return;

    Dbg.logFormat("showDeathAnimation()   BarrackItemId {0}   is_visually_alive {1}", barrackItemId, is_visually_alive);
    is_visually_alive = false;
    Managers.battlePanel().avas.avaContentBattle(battle_unit).setDie();
    fight_bar_UI.makeDead();
    setColliderState(false);
    spawnBloodParticles(true);
    hero_materials.startDeathAnim(anim_speed, battle_platform.getShadowMat);
    battle_ub.stopCoroutineBufParams();
    battle_platform.setPlatformMode(HeroAvaGlowMode.NONE);
    changeAnimationState(AnimationStates.Death);
  }

  protected virtual void showDeathParticles()
  {
  }

  /// <summary>
  /// Counts 0 and 2 play attack_start and hide the shadow, 1 and 3 play attack_start_fly and show
  /// it; from 4 on only the particle spawns until an idle entry resets the count.
  /// </summary>
  protected virtual void showTeleportParticles()
  {
    particle_ub.setTeleportParticle();

    switch (teleport_event_count)
    {
      case 0:
        changeSoundState(HeroesSoundStates.attack_start);
        showHeroShadow(false);
        break;
      case 1:
        changeSoundState(HeroesSoundStates.attack_start_fly);
        showHeroShadow(true);
        break;
      case 2:
        changeSoundState(HeroesSoundStates.attack_start);
        showHeroShadow(false);
        break;
      case 3:
        changeSoundState(HeroesSoundStates.attack_start_fly);
        showHeroShadow(true);
        break;
    }

    teleport_event_count++;
  }

  #endregion

  /// <summary>
  /// Creates one trail object per weapon trail under the shared particle root.
  /// </summary>
  private void initWeaponTrail()
  {
    foreach (WeaponTrail trail in characterAnimCoef.weapon_trails)
      trail.createTrailObject(name, Managers.particleHelper().getParticleRoot);
  }

  protected virtual void showWeaponTrail(bool emit)
  {
    foreach (WeaponTrail trail in characterAnimCoef.weapon_trails)
      trail.Emit = emit;
  }

  /// <summary>
  /// Only logs here; subclasses override it.
  /// </summary>
  protected virtual void skipTransition()
  {
    Dbg.logFormat("AnimationControllerBase.skipTransition()   {0}", cur_transform.name);
  }

  #region rotation

  /// <summary>
  /// Stops any running turn first so two coroutines never drive the rotation at once; hard turns
  /// snap, others run over time_rotate.
  /// </summary>
  protected void startRotate(bool rotate_to_target, bool hard_rotate)
  {
    Dbg.logFormat("AnimationControllerBase.startRotate( rotate_to_target {0}  hard_rotate {1} )   {2}", rotate_to_target, hard_rotate, cur_transform.name);
    MonoBehaviourExpands.myStopCoroutine(this, ref rotation_coroutine);
    target_dir = getTargetDirection(rotate_to_target);

    if (hard_rotate)
      cur_transform.rotation = Quaternion.LookRotation(target_dir);
    else
      rotation_coroutine = StartCoroutine(rotationCoroutine());
  }

  /// <summary>
  /// The step limit elapsed / time_rotate grows from 0 toward 1 radian per frame; with time_rotate
  /// 0.2, after 0.1 s a frame may turn up to 0.5 rad. The final assignment lands exactly on
  /// target_dir.
  /// </summary>
  IEnumerator rotationCoroutine()
  {
    float time_elapsed = 0f;

    while (time_elapsed < time_rotate)
    {
      Vector3 new_dir = Vector3.RotateTowards(cur_transform.forward, target_dir, time_elapsed / time_rotate, 0f);
      cur_transform.rotation = Quaternion.LookRotation(new_dir);

      time_elapsed += Time.deltaTime;
      yield return null;
    }

    cur_transform.rotation = Quaternion.LookRotation(target_dir);
  }

  /// <summary>
  /// Returns base_dir unless turning to a target other than this object; then it is the full
  /// position difference to that target.
  /// </summary>
  Vector3 getTargetDirection(bool rotate_to_target)
  {
    Vector3 new_dir = base_dir;

    if (rotate_to_target && hit_ac != null)
    {
      if (hit_ac != this)
        new_dir = hit_ac.cur_transform.position - cur_transform.position;
      else
        new_dir = base_dir;
    }

    return new_dir;
  }
  #endregion
  #region reset & collider
  /// <summary>
  /// Clears every flag this class sets from changeAnimationState, so the next state starts from
  /// nothing.
  /// </summary>
  void resetAnimationState()
  {
    animator.SetInteger(AnimationConts.is_long_idle, 0);

    animator.SetBool(AnimationConts.is_prepare_attack, false);

    animator.SetBool(AnimationConts.is_start_attack_1, false);
    animator.SetBool(AnimationConts.is_start_attack_2, false);
    animator.SetBool(AnimationConts.is_start_attack_crit, false);

    animator.SetBool(AnimationConts.is_cast_skill0, false);
    animator.SetBool(AnimationConts.is_cast_skill1, false);
    animator.SetBool(AnimationConts.is_cast_skill2, false);

    animator.SetBool(AnimationConts.is_celebrate, false);

    animator.SetBool(AnimationConts.is_damage_hard, false);
    animator.SetBool(AnimationConts.is_death, false);
    animator.SetBool(AnimationConts.is_idle, false);
  }

  /// <summary>
  /// Returns without change when CharacterAnimCoef is absent.
  /// </summary>
  public void setColliderState(bool enabled)
  {
    if (characterAnimCoef == null)
      return;
    characterAnimCoef.collider_click.gameObject.SetActive(enabled);
    characterAnimCoef.collider_hit.gameObject.SetActive(enabled);
  }
  #endregion

  /// <summary>
  /// Particles are despawned while particle_ub still exists; Unity's Destroy then removes both
  /// behaviours later in the frame.
  /// </summary>
  public void resetHero()
  {
    particle_ub.despawnAllParticles();
    hero_materials.resetHero();
    battle_ub.resetHero();
    StopAllCoroutines();
    gameObject.SetActive(true);
    Destroy(particle_ub);
    Destroy(battle_ub);
  }

  public void showFightBar(bool enable)
  {
    fight_bar_UI.gameObject.SetActive(enable);
    fight_bar_UI.FightBar2D.gameObject.SetActive(enable);
  }

  public void showHeroShadow(bool enable)
  {
    battle_platform.setActiveShadow(enable);
  }

  #region sounds

  /// <summary>
  /// The clip comes from barrack_item_id and the state; a null clip gives silence.
  /// </summary>
  public void changeSoundState(HeroesSoundStates heroes_sound_states)
  {
    changeSoundState(SoundHeroesFactory.getAudioClip(barrack_item_id, heroes_sound_states));
  }

  public void changeSoundState(AudioClip audio_clip)
  {
    playSoundHeroes(audio_clip);
  }

  /// <summary>
  /// Nothing plays without an audio_source or clip.
  /// </summary>
  void playSoundHeroes(AudioClip source)
  {
    if (audio_source == null || source == null)
      return;

    // Each shot gets a random pitch of 0.93 to 1.07 and volume of 0.7 to 1.0 so repeats differ,
    // scaled by the audio manager's effects value.
    audio_source.pitch = UnityEngine.Random.Range(0.93f, 1.07f);
    audio_source.volume = UnityEngine.Random.Range(0.7f, 1.0f);
    audio_source.PlayOneShot(source, Managers.audioManager().valueFx);
  }
  #endregion
}

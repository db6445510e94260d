/*
 * Animation controller for melee units that lunge at their target. Animation events drive the
 * lunge: 3 moves forward toward the hit target, 5 moves back by the same distance, and 6 snaps
 * back to the start and rotates. Other events report the hit, spawn skill, death or teleport
 * particles, or hide the weapon trail. Distances come from the character's coefficients in
 * initCoef and from the enemy's own stand-off distance recorded in hitEnemy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Anim controller for hero running to attack meelee, like 'Barbarian', 'Samurai'
/// </summary>
public class NearCharacterAnimController : AnimationControllerBase {

    private float  dist_before_target = 0.5f;
    private float  length_forward = 1f;
    private float  distance_move;
    private float  time_forward = 1f;
    private float  time_back = 1f;
    private Coroutine  move_coroutine;

    protected override void Awake() {
        base.Awake();
    }

    protected override void initCoef() {
        base.initCoef();
        // Reach is the body lunge plus the weapon length, for example 1 + 0.5 = 1.5.
        length_forward = anim_cont.length_forward + anim_cont.length_weapon;
        time_forward = anim_cont.time_forward;
        time_back = anim_cont.time_back;
    }

    public override void hitEnemy(AnimationControllerBase enemy, bool was_crit) {
        base.hitEnemy(enemy, was_crit);
        // Keeps the target's stand-off distance for the next moveForward.
        dist_before_target = enemy.getDistBeforeHero;
    }

    public override void hitMagicEnemy(AnimationControllerBase enemy, SkillItemId skill_anim_id) {
        base.hitMagicEnemy(enemy, skill_anim_id);
    }

    public override void hitMultipleMagicEnemies(List<AnimationControllerBase> extra_objects, SkillItemId skill_anim_id) {
        base.hitMultipleMagicEnemies(extra_objects, skill_anim_id);
    }

    protected override void OnAnimEvent(int event_id) {
        switch(event_id) {
            case 1:     // animAttackHit
                dispatchHitEvent(false);
                break;
            case 2:     // spawnSkillParticles
                spawnSkillParticles();
                break;
            case 3:     // moveForward
                moveForward();
                break;
            case 5:     // moveBack
                moveBack();
                break;
            case 6:     // stopBack
                stopBack();
                break;
            case 7:     // showDeathParticles
                showDeathParticles();
                break;
            case 8:     // showTeleportParticles
                showTeleportParticles();
                break;
            case 9:     // showWeaponTrail(false);
                showWeaponTrail(false);
                break;
        }//end switch
    }

    private void moveForward() {
        Vector3 start_pos = cur_transform.position;
        Vector3 end_pos = hit_ac.transform.position;
        // Stops short by the stand-off distance plus reach. For example, units 5 apart with 0.3
        // and 1.5 move 3.2. The value is kept in distance_move so moveBack returns by the same
        // amount.
        distance_move = Vector3.Distance(start_pos, end_pos) - (dist_before_target + length_forward);

        // Cancels any running move first so two tweens never write the position at once.
        stopMoveCoroutine();
        move_coroutine = StartCoroutine(moveCoroutine(distance_move, time_forward));
        showWeaponTrail(true);
    }

    private void moveBack() {
        stopMoveCoroutine();
        move_coroutine = StartCoroutine(moveCoroutine(-distance_move, time_back));
    }

    private void stopBack() {
        skipTransition();
        startRotate(false, false);
    }

    private void stopMoveCoroutine() {
        this.myStopCoroutine(ref move_coroutine);
    }

    private IEnumerator moveCoroutine(float transition, float time_seconds) {
        Vector3 start = cur_transform.position;
        float time_elapsed = 0f;
        // A higher anim_speed shortens the move, so 0.5 s at speed 2 takes 0.25 s. Lerp clamps the
        // last, overshooting step to the end point.
        float tween_duration = time_seconds / anim_speed;
        while(time_elapsed <= tween_duration) {
            time_elapsed += Time.deltaTime;
            // Moves along the transform's forward axis each frame, so a forward move goes toward
            // the target only if the unit already faces it.
            cur_transform.position = Vector3.Lerp(start, start + cur_transform.forward * transition, time_elapsed / tween_duration);
            yield return null;
        }//end unable
    }

    override protected void  skipTransition() {
        base.skipTransition();
        stopMoveCoroutine();
        // Snaps the model back to its parent's origin, wherever a cancelled move left it.
        cur_transform.localPosition = Vector3.zero;
    }

}//end NearCharacterAnimController

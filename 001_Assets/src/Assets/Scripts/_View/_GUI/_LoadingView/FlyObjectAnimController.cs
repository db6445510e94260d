/*
 * Animation controller for units that attack at range. Its hit overrides only pass through to the
 * base class. Animation events 1, 2 and 7 launch the projectile particle toward the current
 * targets, spawn skill particles, or show death particles. A hit is reported when the projectile
 * stops, not when the attack animation plays.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Anim controller for hero/boss attacking with flying projectiles.
/// </summary>
public class FlyObjectAnimController : AnimationControllerBase {
    const string  START_FLY_NAME = "StartFlyPoint";

    /// <summary>
    /// Set when this controller launches a projectile and cleared when the projectile stops. A stop
    /// without a launch therefore reports no hit, and one launch reports at most once.
    /// </summary>
    bool  is_fly_particles;

    protected override void Awake() {
        base.Awake();
    }

    protected override void initCoef() {
        base.initCoef();
    }

    public override void hitEnemy(AnimationControllerBase enemy, bool was_crit) {
        base.hitEnemy(enemy, was_crit);
    }

    public override void hitMultipleEnemies(List<AnimationControllerBase> extra_objects, bool was_crit) {
        base.hitMultipleEnemies(extra_objects, was_crit);
    }

    public override void hitMagicEnemy(AnimationControllerBase enemy, SkillItemId skill_anim_id) {
        base.hitMagicEnemy(enemy, skill_anim_id);
    }

    public override void hitMultipleMagicEnemies(List<AnimationControllerBase> extra_objects, SkillItemId skill_anim_id) {
        base.hitMultipleMagicEnemies(extra_objects, skill_anim_id);
    }

    protected override void OnAnimEvent(int event_id) {
        // Unknown event ids are ignored.
        switch(event_id) {
            case 1:     // startFlyObj
                startFlyObj();
                break;
            case 2:     // spawnSkillParticles
                spawnSkillParticles();
                break;
            case 7:     // showDeathParticles
                showDeathParticles();
                break;
        }//end switch
    }

    private void startFlyObj() {
        Dbg.logFormat("FlyObjectAnimController.onStartFlyObj()   {0}", cur_transform.name);
        is_fly_particles = true;
        particle_ub.setProjectileParticle(hit_acs);
    }

    //------- Projectile Hit ---------------------------------------------------
    public override void onStopProjectileHit() {
        base.onStopProjectileHit();
        Dbg.logFormat("FlyObjectAnimController.OnStopProjectileHit()   {0}", cur_transform.name);

        if(is_fly_particles)
            dispatchHitEvent(false);
        is_fly_particles = false;
    }

    private void onStopProjectileHard() {
        Dbg.logFormat("FlyObjectAnimController.onStopProjectileHard()   {0}", cur_transform.name);
    }

}//end FlyObjectAnimController

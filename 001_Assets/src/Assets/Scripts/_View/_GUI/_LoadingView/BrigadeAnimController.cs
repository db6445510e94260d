/*
 * Plays animations and sounds for a unit shown in a brigade, driving animator layer 1 through
 * integer and bool parameters. Callers either ask for a specific reaction or call
 * playRandomAnimation, and can poll animationInProcess to wait for the layer to become free.
 * changeAnimation sets the parameters and sound state and refuses once death has started. For
 * skill casts it remembers the chosen skill, so the animation event that spawns skill particles
 * can play that skill's sound.
 */
using UnityEngine;

/// <summary>
/// Anim controller for brigade.
/// </summary>
public class BrigadeAnimController : AnimationControllerBase {

    SkillItemId  skill_sound;

    protected override void Awake() {
        base.Awake();
        // Gives layer 1 full weight and starts its idle at a random normalized time, so several
        // units side by side do not idle in step.
        animator.SetLayerWeight(1, 1f);
        animator.Play(AnimationConts.anim_idle, 1, UnityEngine.Random.Range(0f, 1f));
    }

    protected override void initCoef() {
        base.initCoef();
    }

    public void playRandomAnimation() {
        // The cumulative thresholds give attack 60%, skill cast 10%, celebrate 10%, receive damage
        // 19% and death 1%.
        float r = UnityEngine.Random.value;
        if(r < 0.60f)
            changeAnimation(AnimationStates.Attack);
        else if(r < 0.70f)
            changeAnimation(AnimationStates.Cast_Skill_0);
        else if(r < 0.80f)
            changeAnimation(AnimationStates.Celebrate);
        else if(r < 0.99f)
            changeAnimation(AnimationStates.ReceiveDamage);
        else
            changeAnimation(AnimationStates.Death);
    }

    public bool animationInProcess() {
        AnimatorStateInfo anim_state = animator.GetCurrentAnimatorStateInfo(1);
        // Idle and receive damage count as free. The attack, cast, celebrate, death and prepare
        // states count as busy, and any other state is also reported free.
        if(anim_state.IsName(AnimationConts.anim_idle) || anim_state.IsName(AnimationConts.anim_receive_damage))
            return  false;
        if(anim_state.IsName(AnimationConts.anim_attack_1) || anim_state.IsName(AnimationConts.anim_attack_2) ||
           anim_state.IsName(AnimationConts.anim_attack_crit) || anim_state.IsName(AnimationConts.anim_cast_skill_0) ||
           anim_state.IsName(AnimationConts.anim_cast_skill_1) || anim_state.IsName(AnimationConts.anim_cast_skill_2) ||
           anim_state.IsName(AnimationConts.anim_celebrate) || anim_state.IsName(AnimationConts.anim_death) ||
           anim_state.IsName(AnimationConts.anim_prepare) || anim_state.IsName(AnimationConts.anim_prepare_idle))
            return  true;
        return  false;
    }

    public bool isDeathInProcess() {
        // Checks whether the death state is already playing on layer 1 or the is_death flag is
        // set, so death is detected even before the state is entered.
        return  animator.GetCurrentAnimatorStateInfo(1).IsName(AnimationConts.anim_death) ||
            animator.GetBool(AnimationConts.is_death);
    }

    #region Public Animations

    public void playCelebrateAnimation() {
        changeAnimation(AnimationStates.Celebrate);
    }

    public void playReceiveDamageAnimation() {
        changeAnimation(AnimationStates.ReceiveDamage);
    }

    public void playDeathAnimation() {
        changeAnimation(AnimationStates.Death);
    }

    #endregion

    #region Private Animations

    private void changeAnimation(AnimationStates _curMode) {
        // Nothing else plays once death is under way.
        if(isDeathInProcess())
            return;

        switch (_curMode) {
            case AnimationStates.Attack:
                // The int overload of Random.Range excludes the upper bound, so this picks attack
                // 1, 2 or 3.
                int rand_attack = UnityEngine.Random.Range(1, 4);
                animator.SetInteger(AnimationConts.is_show_attacks, rand_attack);
                changeSoundState(HeroesSoundStates.attack_start);
                break;
            case AnimationStates.Cast_Skill_0:
                BarrackItem barrack_item = GlobalCache.getBarrackItem(barrackItemId);
                skill_sound = SkillItemId.SKI_NO_SKILL;
                SkillItemId skill_item1_id = barrack_item.skill_item1_id,
                           skill_item2_id = barrack_item.skill_item2_id,
                           skill_item3_id = barrack_item.skill_item3_id;
                // Starts at 4 and drops by one for each empty skill slot. Random.Range then picks
                // from 1 to num_of_skillanim - 1, so three set skills give 1 to 3.
                int num_of_skillanim = 4;
                if(skill_item3_id == SkillItemId.SKI_NO_SKILL)  num_of_skillanim--;
                if(skill_item2_id == SkillItemId.SKI_NO_SKILL)  num_of_skillanim--;
                if(skill_item1_id == SkillItemId.SKI_NO_SKILL)  num_of_skillanim--;
                int rand_skill = UnityEngine.Random.Range(1, num_of_skillanim);
                switch(rand_skill) {
                    case 1:
                        skill_sound = skill_item1_id;
                        break;
                    case 2:
                        skill_sound = skill_item2_id;
                        break;
                    case 3:
                        skill_sound = skill_item3_id;
                        break;
                }
                SkillItem skill_item = GlobalCache.getSkillItem(skill_sound);
                // Passive skills are not cast: the sound is cleared and an attack plays instead.
                if(skill_item.usingType != MAGIC_USING_TYPE.MUT_ACTIVE) {
                    skill_sound = SkillItemId.SKI_NO_SKILL;
                    changeAnimation(AnimationStates.Attack);
                    return;
                }
                // No sound is set here. It plays later from animation event 2, using skill_sound.
                animator.SetInteger(AnimationConts.is_show_cast_skills, rand_skill);
                break;
            case AnimationStates.Celebrate:
                animator.SetBool(AnimationConts.is_show_celebrate, true);
                changeSoundState(HeroesSoundStates.celebrate);
                break;
            case AnimationStates.ReceiveDamage:
                animator.SetBool(AnimationConts.is_show_damage, true);
                changeSoundState(HeroesSoundStates.damage);
                break;
            case AnimationStates.Death:
                animator.SetBool(AnimationConts.is_show_death, true);
                changeSoundState(HeroesSoundStates.death);
                break;
            default:
                break;
        }
    }
    #endregion

    protected override void OnAnimEvent(int event_id) {
        switch(event_id) {
            // Event 1 plays this unit's projectile-launch sound, and event 2 plays the spawn sound
            // of the skill chosen in changeAnimation. Other ids are ignored.
            case 1:     // startFlyObj
                changeSoundState(SoundHeroesFactory.getAudioClip(barrackItemId, HeroesSoundStates.attack_start_fly));
                break;
            case 2:     // spawnSkillParticles
                changeSoundState(SoundHeroesFactory.getAudioClip(skill_sound, SkillSoundStates.spawn));
                break;
        }//end switch
    }

}

/*
 * Defines the Animator state and parameter names as shared strings, plus StateMachineBehaviour
 * classes that Unity calls as animator states are entered and left. Each behaviour clears the
 * parameters that started its state, so that state is not entered again once it ends. Several of
 * them also broadcast a message down the animator's GameObject hierarchy, so scripts can react to
 * a state's start or end. The parameter names must match the Animator Controller exactly, because
 * SetBool and SetInteger look them up by string.
 */
using UnityEngine;

/// <summary>
/// These are static fields, not constants, so any code could reassign them at run time. Every
/// behaviour below reads the current value.
/// </summary>
public static class AnimationConts
{
	/// <summary>
	/// These are state names. The behaviours in this file use only the parameter names further
	/// down.
	/// </summary>
	public static string anim_idle = "Idle";
	public static string anim_prepare = "Prepare";
	public static string anim_prepare_idle = "PrepareIdle";
	public static string anim_cast_skill_0 = "CastSkill0";
	public static string anim_cast_skill_1 = "CastSkill1";
	public static string anim_cast_skill_2 = "CastSkill2";
	public static string anim_attack_1 = "Attack1";
	public static string anim_attack_2 = "Attack2";
	public static string anim_attack_crit = "AttackCrit";
	public static string anim_celebrate = "Celebrate";
	public static string anim_receive_damage = "ReceiveDamage";
	public static string anim_death = "Death";

	/// <summary>
	/// Most of these are bool parameters. is_long_idle is set as an integer, and the state machine
	/// behaviours write each name with one type.
	/// </summary>
	public static string is_idle = "IsIdle";
	public static string is_long_idle = "IsLongIdle";
	public static string is_prepare_attack = "IsPrepareAttack";
	public static string is_start_attack_1 = "IsStartAttack1";
	public static string is_start_attack_2 = "IsStartAttack2";
	public static string is_start_attack_crit = "IsStartAttackCrit";
	public static string is_cast_skill0 = "IsCastSkill0";
	public static string is_cast_skill1 = "IsCastSkill1";
	public static string is_cast_skill2 = "IsCastSkill2";
	public static string is_celebrate = "IsCelebrate";
	public static string is_damage = "IsDamage";
	public static string is_death = "IsDeath";
	public static string is_start_attack_hard = "IsStartAttackHard";
	public static string is_damage_hard = "IsDamageHard";

	/// <summary>
	/// is_show_attacks and is_show_cast_skills are integer parameters. The other is_show names are
	/// bools.
	/// </summary>
	public static string is_show_attacks = "IsShowAttacks";
	public static string is_show_cast_skills = "IsShowCastSkills";
	public static string is_show_celebrate = "IsShowCelebrate";
	public static string is_show_damage = "IsShowDamage";
	public static string is_show_death = "IsShowDeath";
}

/// <summary>
/// A single class serves all three cast-skill states. The inspector value skill_number decides
/// which parameter it clears.
/// </summary>
public class SMBCastSkill : StateMachineBehaviour
{
	/// <summary>
	/// Only 0, 1 and 2 are mapped. Any other value leaves cast_skill unchanged.
	/// </summary>
	public int skill_number;
	/// <summary>
	/// Starts as the skill 0 parameter, so an unmapped skill_number clears that one.
	/// </summary>
	private string cast_skill = AnimationConts.is_cast_skill0;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Clears the hard-attack flag when the cast starts, matching SMBStartAttack's enter.
		animator.SetBool(AnimationConts.is_start_attack_hard, false);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		switch (skill_number)
		{
			case 0: cast_skill = AnimationConts.is_cast_skill0; break;
			case 1: cast_skill = AnimationConts.is_cast_skill1; break;
			case 2: cast_skill = AnimationConts.is_cast_skill2; break;
		}

		animator.SetBool(cast_skill, false);
		// Sends skill_number to every OnStateExitCastSkill receiver in the hierarchy. Because of
		// DontRequireReceiver, having no receiver is not an error.
		animator.BroadcastMessage("OnStateExitCastSkill", skill_number, SendMessageOptions.DontRequireReceiver);
	}
}

public class SMBCelebrate : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Clears the celebrate bool when leaving the state, so the state does not start again
		// right away.
		animator.SetBool(AnimationConts.is_celebrate, false);
	}
}

/// <summary>
/// The hard-damage flag is cleared on entering, and the normal damage flag is cleared on leaving.
/// </summary>
public class SMBDamage : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool(AnimationConts.is_damage_hard, false);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool(AnimationConts.is_damage, false);
	}
}

public class SMBDeath : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool(AnimationConts.is_death, false);
	}
}

public class SMBIdle : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Tells scripts in the hierarchy that idle has started. Idle is the only state here that
		// broadcasts on enter.
		animator.BroadcastMessage("OnStateEnterIdle", SendMessageOptions.DontRequireReceiver);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool(AnimationConts.is_idle, false);
	}
}

public class SMBLongIdle : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Long idle is an integer parameter, and 0 is the value this code treats as off.
		animator.SetInteger(AnimationConts.is_long_idle, 0);
	}
}

public class SMBShow : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Entering a show state clears all five show parameters, so whichever one started the
		// state cannot start it again.
		animator.SetInteger(AnimationConts.is_show_attacks, 0);
		animator.SetInteger(AnimationConts.is_show_cast_skills, 0);
		animator.SetBool(AnimationConts.is_show_celebrate, false);
		animator.SetBool(AnimationConts.is_show_damage, false);
		animator.SetBool(AnimationConts.is_show_death, false);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Leaving a show state clears the death bool, the same as SMBDeath does.
		animator.SetBool(AnimationConts.is_death, false);
	}
}

public class SMBStartAttack : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool(AnimationConts.is_start_attack_hard, false);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Clears the prepare flag and all three attack-start flags on exit, whichever of them led
		// into this state.
		animator.SetBool(AnimationConts.is_prepare_attack, false);
		animator.SetBool(AnimationConts.is_start_attack_1, false);
		animator.SetBool(AnimationConts.is_start_attack_2, false);
		animator.SetBool(AnimationConts.is_start_attack_crit, false);
		// Broadcast after the flags are cleared, so receivers see the attack flags already off.
		animator.BroadcastMessage("OnStateExitAttack", SendMessageOptions.DontRequireReceiver);
	}
}

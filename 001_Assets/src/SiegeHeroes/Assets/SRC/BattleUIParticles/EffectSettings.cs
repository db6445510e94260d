using System;
using UnityEngine;

// What a collision of a battle particle tells.
public class CollisionInfo : EventArgs
{
}

// The settings of a battle particle (a spell or a projectile): it flies to its target at MoveSpeed, sounds on
// its start and on its collision, and on the collision tells the hero that cast it.
public class EffectSettings : MonoBehaviour
{
	private const float HIT_DISTANCE = 0.1f;

	public float       MoveSpeed = 1f;
	public LayerMask   LayerMask = -1;
	public AudioSource audio_source;

	private GameObject              target = null;
	private AnimationControllerBase owner = null;
	private SkillItemId             skill_id;
	private SkillSoundStates        sound_on_start     = SkillSoundStates.spawn;
	private SkillSoundStates        sound_on_collision = SkillSoundStates.collision;
	private bool                    is_moving = false;
	private bool                    was_collision = false;

	public void setSkillSounds(SkillSoundStates on_start, SkillSoundStates on_collision)
	{
		sound_on_start = on_start;
		sound_on_collision = on_collision;
	}

	// between_target: the distance to fly to the target (0: the particle stays where it is)
	public void setTarget(GameObject target, float between_target, float move_speed, AnimationControllerBase owner, SkillItemId skill_id)
	{
		this.target   = target;
		this.owner    = owner;
		this.skill_id = skill_id;
		MoveSpeed     = move_speed;
		was_collision = false;
		is_moving     = between_target > 0f && target != null;

		playSound(sound_on_start);
	}

	void Update()
	{
		if (!is_moving)
			return;

		if (target == null)
		{
			is_moving = false;
			return;
		}

		Vector3 to_target = target.transform.position - transform.position;
		float step = MoveSpeed * Time.deltaTime;
		if (to_target.magnitude <= Mathf.Max(step, HIT_DISTANCE))
		{
			transform.position = target.transform.position;
			OnCollisionHandler(new CollisionInfo());
			return;
		}
		transform.position += to_target.normalized * step;
	}

	public void OnCollisionHandler(CollisionInfo collision_info)
	{
		if (was_collision)
			return;

		was_collision = true;
		is_moving = false;

		playSound(sound_on_collision);

		if (owner != null)
			owner.onCollisionParticles();
	}

	private void playSound(SkillSoundStates sound_state)
	{
		if (audio_source == null)
			return;

		AudioClip clip = SoundHeroesFactory.getAudioClip(skill_id, sound_state);
		if (clip != null)
			audio_source.PlayOneShot(clip, Managers.audioManager().valueFx);
	}
}

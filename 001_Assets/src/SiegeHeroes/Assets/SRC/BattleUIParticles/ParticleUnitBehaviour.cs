/*
 * Spawns and places pooled particle effects for one battle unit, then tracks them so they can be
 * cleared later. init must run first, because every other method reads the stored controller. Each
 * public set method asks ParticleHeroesFactory for a list of particle entries, keyed by the unit's
 * barrack item id or by a skill id. spawnParticle then filters those entries against the hit
 * targets and asks the loader manager to create each particle, packing its settings into an
 * options list. The loader later hands that list to the setParticle callback. The callback
 * positions the particle, sets its layer, configures its EffectSettings and adds it to the tracked
 * list that despawnAllParticles empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleUnitBehaviour : MonoBehaviour
{
	/// <summary>
	/// This is the owning unit's animation controller. It supplies the barrack item id, the team
	/// index, the particle anchor points and the camera-shake flag.
	/// </summary>
	private AnimationControllerBase acb;
	/// <summary>
	/// Holds every particle that setParticle has placed since the last despawnAllParticles call.
	/// </summary>
	private List<GameObject> particles = new List<GameObject>();

	/// <summary>
	/// Must be called before any other method. Each of them dereferences acb without checking it.
	/// </summary>
	public void init(AnimationControllerBase animation_controller_base)
	{
		acb = animation_controller_base;
	}

	/// <summary>
	/// A null target list makes the call do nothing. An empty list reaches spawnParticle but spawns
	/// nothing, because the inner loop never runs.
	/// </summary>
	public void setImpactParticle(List<AnimationControllerBase> hit_targets)
	{
		if (hit_targets == null) { return; }

		spawnImpactParticle(acb.barrackItemId, hit_targets);
	}

	public void setProjectileParticle(List<AnimationControllerBase> hit_targets)
	{
		if (hit_targets == null) { return; }

		spawnProjectileParticle(acb.barrackItemId, hit_targets);
	}

	/// <summary>
	/// The skill id, not the unit's barrack id, selects the particle list. The skill id is also
	/// carried into every spawned particle's options.
	/// </summary>
	public void setSkillParticle(List<AnimationControllerBase> hit_targets, SkillItemId skill_id)
	{
		if (hit_targets == null) { return; }

		spawnSkillParticle(skill_id, hit_targets);
	}

	/// <summary>
	/// Builds a one-element target list holding this unit, so the teleport effect is spawned on the
	/// caster itself.
	/// </summary>
	public void setTeleportParticle()
	{
		List<AnimationControllerBase> x = new List<AnimationControllerBase>(); x.Add(acb);
		spawnTeleportParticle(acb.barrackItemId, x);
	}

	/// <summary>
	/// A critical hit picks the splat blood effect, and a normal hit picks the plain blood effect.
	/// This effect goes through its own callback and is not added to the tracked particles list.
	/// </summary>
	public void spawnBloodParticles(bool is_crit)
	{
		Managers.loaderManager().setParticle(is_crit ? ParticleIds.HOG_BLOOD_SPLAT : ParticleIds.HOG_BLOOD, Managers.particleHelper().getParticleRoot, setParticleBlood);
	}

	/// <summary>
	/// Places the blood effect at the unit's blood anchor. During a fatality it moves the effect to
	/// the Upper3D layer, and otherwise to Default.
	/// </summary>
	private void setParticleBlood(GameObject go_blood)
	{
		go_blood.transform.position = acb.characterAnimCoef.particle_root_blood.position;
		LayersManager.changeLayer(go_blood, HeroesBattleFatality.is_fatality ? "Upper3D" : "Default");
	}

	/// <summary>
	/// Only particles that are still active are returned to the particle helper. The list is then
	/// cleared whatever each particle's state was, so inactive particles are dropped without a
	/// despawn call.
	/// </summary>
	public void despawnAllParticles()
	{
		for (int i = 0; i < particles.Count; i++)
		{
			if (particles[i].activeSelf)
			{
				Managers.particleHelper().despawnParticle(particles[i]);
			}
		}

		particles.Clear();
	}

	/// <summary>
	/// Writes the caller-supplied name and both ids as one warning, followed by one warning line
	/// for each target. A null target list would throw at the Count read.
	/// </summary>
	private void logger(string name, BarrackItemId barrack_item_id, SkillItemId skill_id, List<AnimationControllerBase> hit_targets)
	{
		Dbg.logWarning("{0} | BarrackItemId {1} SkillId {2}", name, barrack_item_id, skill_id);
		for (int i = 0; i < hit_targets.Count; i++)
		{
			Dbg.logWarning("---{0}", hit_targets[i]);
		}
	}

	/// <summary>
	/// A null list from the factory is logged and nothing is spawned. Impact particles are not tied
	/// to a skill, so SKI_NO_SKILL is passed along.
	/// </summary>
	private void spawnImpactParticle(BarrackItemId barrack_item_id, List<AnimationControllerBase> hit_targets)
	{
		List<ParticleStruct> particle_structs = ParticleHeroesFactory.getImpactParticles(barrack_item_id);

		if (particle_structs == null)
		{
			Dbg.logErr("BarrackItemId {0} return null!", barrack_item_id);
			return;
		}

		spawnParticle(SkillItemId.SKI_NO_SKILL, particle_structs, hit_targets);
	}

	private void spawnProjectileParticle(BarrackItemId barrack_item_id, List<AnimationControllerBase> hit_targets)
	{
		List<ParticleStruct> particle_structs = ParticleHeroesFactory.getProjectileParticles(barrack_item_id);

		if (particle_structs == null)
		{
			Dbg.logErr("BarrackItemId {0} return null!", barrack_item_id);
			return;
		}

		spawnParticle(SkillItemId.SKI_NO_SKILL, particle_structs, hit_targets);
	}

	/// <summary>
	/// When a skill has no particle list, the SKI_NO_SKILL list is used in its place. The original
	/// skill_id is still passed on, so skill-specific sound and behaviour in setParticle still
	/// apply.
	/// </summary>
	private void spawnSkillParticle(SkillItemId skill_id, List<AnimationControllerBase> hit_targets)
	{
		List<ParticleStruct> particle_structs = ParticleHeroesFactory.getSkillParticles(skill_id);

		if (particle_structs == null)
		{
			Dbg.logErr("SkillId {0} return null!", skill_id);
			particle_structs = ParticleHeroesFactory.getSkillParticles(SkillItemId.SKI_NO_SKILL);
		}

		spawnParticle(skill_id, particle_structs, hit_targets);
	}

	private void spawnTeleportParticle(BarrackItemId barrack_item_id, List<AnimationControllerBase> hit_targets)
	{
		List<ParticleStruct> particle_structs = ParticleHeroesFactory.getTeleportParticles(barrack_item_id);

		if (particle_structs == null)
		{
			Dbg.logErr("BarrackItemId {0} return null!", barrack_item_id);
			return;
		}

		spawnParticle(SkillItemId.SKI_NO_SKILL, particle_structs, hit_targets);
	}

	/// <summary>
	/// Spawns one particle for each pair of particle entry and target that passes the use-mode
	/// filter. Example: two entries, where one is ON_ANYONE and one is ON_ENEMY, with three targets
	/// of which one is an ally. That gives 3 + 2 = 5 spawn requests.
	/// </summary>
	private void spawnParticle(SkillItemId skill_id, List<ParticleStruct> particle_structs, List<AnimationControllerBase> hit_targets)
	{
		for (int j = 0; j < particle_structs.Count; j++)
		{
			ParticleStruct particle_struct = particle_structs[j];
			// An entry with id 0 spawns nothing and is skipped.
			if (particle_struct.id == 0)
			{
				continue;
			}

			for (int i = 0; i < hit_targets.Count; i++)
			{
				AnimationControllerBase hit_target = hit_targets[i];

				// ON_ANYONE and ON_PROJECTILE skip the filter and spawn on every target. ON_ALLY
				// keeps only targets on this unit's team. ON_ME spawns only on the first pass,
				// giving one particle however many targets there are. Every other mode keeps only
				// targets on a different team.
				if (particle_struct.use_mode != PUseMode.ON_ANYONE &&
					particle_struct.use_mode != PUseMode.ON_PROJECTILE)
				{
					if (particle_struct.use_mode == PUseMode.ON_ALLY)
					{
						if (hit_target.curBattleUnit.teamIdx != acb.curBattleUnit.teamIdx)
						{
							continue;
						}
					}
					else if (particle_struct.use_mode == PUseMode.ON_ME)
					{
						if (i > 0)
						{
							continue;
						}
					}
					else
					{
						if (hit_target.curBattleUnit.teamIdx == acb.curBattleUnit.teamIdx)
						{
							continue;
						}
					}
				}

				// The order of items here is the contract with setParticle, which reads them back
				// by index 0 to 5. The loader must append the spawned GameObject as item 6.
				// Reordering this list breaks those casts.
				List<object> options = new List<object>();
				options.Add(skill_id);
				options.Add(particle_struct.position);
				options.Add(particle_struct.use_mode);
				options.Add(particle_struct.activation);
				options.Add(particle_struct.shake_camera);
				options.Add(hit_target);
				Managers.loaderManager().setParticle(particle_struct.id, Managers.particleHelper().getParticleRoot, null, setParticle, options);
			}
		}
	}

	private void setParticle(List<object> options)
	{
		SkillItemId skill_id = (SkillItemId)options[0];
		PPosition Pos = (PPosition)options[1];
		PUseMode use_mode = (PUseMode)options[2];
		PActivation activation = (PActivation)options[3];
		// The shake flag is written onto the controller for each particle as it arrives. When
		// several particles are spawned, the one set up last decides the value.
		acb.shake_battle_camera = (bool)options[4];
		AnimationControllerBase target = (AnimationControllerBase)options[5];
		GameObject go_particle = (GameObject)options[6];

		bool projectile = false;
		AnimationControllerBase start_target = null;
		Transform end_target = null;
		Vector3 particle_position = Vector3.zero;
		float between_target = 0f;

		// This mask is the default collision mask for the effect. Only projectiles replace it.
		var water_layer = LayerMask.GetMask(new string[] { "Water" });

		// ON_ME anchors the particle to this unit and ignores the given target. The target modes
		// anchor it to the target. The projectile mode sets only the end point and leaves
		// start_target null, so the position switch below is skipped for it.
		switch (use_mode)
		{
			case PUseMode.ON_ME:
				start_target = acb;
				end_target = start_target.transform;
				break;

			case PUseMode.ON_ENEMY:
			case PUseMode.ON_ALLY:
			case PUseMode.ON_ANYONE:
				start_target = target;
				end_target = start_target.transform;
				break;

			case PUseMode.ON_PROJECTILE:
				projectile = true;
				end_target = target.getParticleRootTarget;
				// A projectile's collision mask becomes the single layer that the target reports.
				// This lets the effect collide with that target's layer instead of Water.
				water_layer = LayerMask.GetMask(new string[] { LayerMask.LayerToName(target.getLayerIdTarget) });
				// Points the projectile along the line from this unit's fly point to the target's
				// particle root.
				go_particle.transform.rotation = Quaternion.LookRotation(end_target.position - acb.getParticleFlyPoint.position);
				break;
		}

		if (projectile)
		{
			// Pugna's first skill launches from particle_root entry 2 instead of the fly point.
			// That array must therefore have at least three entries for this hero.
			if (acb.barrackItemId == BarrackItemId.HERO_PUGNA && skill_id == SkillItemId.SKI_PUGNA_SKILL_1)
			{
				particle_position = acb.characterAnimCoef.particle_root[2].position;
			}
			else
			{
				particle_position = acb.getParticleFlyPoint.position;
			}
			// The straight-line distance from launch point to target is passed to EffectSettings
			// as the travel distance.
			between_target = Vector3.Distance(particle_position, end_target.transform.position);
		}
		else
		{
			// If the position is none of the cases below, particle_position stays Vector3.zero and
			// the particle is placed at the world origin.
			switch (Pos)
			{
				case PPosition.HERO_PLATFORM:
					// Uses the platform root with a 0.05 lift on the y axis, so the effect sits
					// just above the platform.
					particle_position = new Vector3(start_target.getPlatformRootTarget.position.x, start_target.getPlatformRootTarget.position.y + 0.05f, start_target.getPlatformRootTarget.position.z);
					break;

				case PPosition.HERO_HEIGHT:
					// The y value is the hero_height value itself, not an offset from the
					// platform. Only x and z follow the platform root.
					particle_position = new Vector3(start_target.getPlatformRootTarget.position.x, start_target.characterAnimCoef.hero_height, start_target.getPlatformRootTarget.position.z);
					break;

				case PPosition.HERO_TARGET:
					particle_position = start_target.getParticleRootTarget.position;
					break;

				case PPosition.HERO_ROTATE:
					particle_position = start_target.getParticleRootTarget.position;
					// The y rotation is 90 times the base direction's x. An x of 1 gives a
					// rotation of 90 degrees and an x of -1 gives -90 degrees.
					Vector3 direction = new Vector3(0.0f, 90.0f * start_target.getBaseDirection.x, 0.0f);
					go_particle.transform.rotation = Quaternion.Euler(direction);
					break;

				case PPosition.FALLING:
					// The effect starts at a fixed height of 7 above the platform's x and z. A
					// travel distance of 7 is passed on, matching the drop.
					particle_position = new Vector3(start_target.getPlatformRootTarget.position.x, 7.0f, start_target.getPlatformRootTarget.position.z);
					between_target = 7.0f;
					break;
			}
		}

		go_particle.transform.position = particle_position;
		// During a fatality the particle goes to the Upper3D layer, otherwise to Default, matching
		// the blood effect.
		LayersManager.changeLayer(go_particle, HeroesBattleFatality.is_fatality ? "Upper3D" : "Default");
		EffectSettings effect_settings = go_particle.GetComponent<EffectSettings>();
		if (effect_settings != null)
		{
			if (skill_id == SkillItemId.SKI_RING_OF_LUCK)
			{
				// For the Ring of Luck skill, the ON_ALLY mode uses the cast sound and every other
				// mode uses the transfer sound. Both choices use the collision sound on impact.
				effect_settings.setSkillSounds((use_mode == PUseMode.ON_ALLY) ? SkillSoundStates.on_cast: SkillSoundStates.on_transfer, SkillSoundStates.collision);
			}

			effect_settings.LayerMask = water_layer;
			// The NOTHING activation passes null instead of this controller, so the effect gets no
			// owner to report back to.
			effect_settings.setTarget(end_target.gameObject, between_target, effect_settings.MoveSpeed, (activation == PActivation.NOTHING) ? null : acb, skill_id);
			if (activation == PActivation.ON_SPAWN)
			{
				// The ON_SPAWN activation fires the collision handler itself, 0.1 seconds after
				// setup, with an empty CollisionInfo. The coroutine runs on this component, so it
				// stops if this component is disabled or destroyed first.
				StartCoroutine(TweenUI.waitAndDo(0.1f, delegate { effect_settings.OnCollisionHandler(new CollisionInfo()); }));
			}
		}

		// The particle is tracked whether or not it has an EffectSettings component.
		particles.Add(go_particle);

		// Medusa's first skill switches the unit's sound state to the skill's collision clip as
		// soon as each particle is placed.
		if (skill_id == SkillItemId.SKI_MEDUSA_SKILL_1)
		{
			acb.changeSoundState(SoundHeroesFactory.getAudioClip(skill_id, SkillSoundStates.collision));
		}
	}
}

/*
 * Holds per-character settings as public fields: anchor transforms for projectile start, target,
 * blood, death and other particles, weapon trails, click and hit colliders, and numbers for
 * height, stopping distance, lunge and weapon length, and rotate, forward and back timings.
 */
using UnityEngine;

public class CharacterAnimCoef : MonoBehaviour {

    public Transform cur_transform;

    [Tooltip("Far point start particle ( fireBall, electricBall )")]
    public Transform particle_root_fly_object;
    [Tooltip("Point finish particle")]
    public Transform particle_root_target;
    [Tooltip("Point blood particle")]
    public Transform particle_root_blood;
    [Tooltip("Point death particle")]
    public Transform particle_root_death;
    [Tooltip("Point others particle")]
    public Transform[] particle_root;

    [Tooltip("Weapon trails list")]
    public WeaponTrail[] weapon_trails;

    public Transform collider_click;
    public Transform collider_hit;

    public float hero_height = 1.5f;
    public float dist_before_hero = 0.3f;
    public float length_forward = 1f;
    public float length_weapon = 0.5f;
    public float time_rotate = 0.3f;
    public float time_forward = 0.5f;
    public float time_back = 0.5f;
}

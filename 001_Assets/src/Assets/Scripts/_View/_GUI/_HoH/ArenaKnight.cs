/*
 * Carries the animator controller and bar prefab that ArenaRoot3d gives the arena hero.
 */
using System;
using UnityEngine;
using unityengine_Random = UnityEngine.Random;

public class ArenaKnight : MonoBehaviour {
    public RuntimeAnimatorController animator;
    public GameObject go_bar;
}

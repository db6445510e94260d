/*
 * Inspector settings for a mission item: its UI mission type and up to two pointers with their
 * angles.
 */
using UnityEngine;


public class MissionSettingUI : MonoBehaviour 
{
	public UIMissionTypes          type = UIMissionTypes.None;
	[Range(0, 2)] public int       pointer_count = 1;
	public float                   pointer_angle_0 = 0.0f;
	public float                   pointer_angle_1 = 0.0f;
}

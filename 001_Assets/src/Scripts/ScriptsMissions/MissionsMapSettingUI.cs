/*
 * Per-map setting component that MissionRootUI passes to a new MissionMap as its setting.
 */
using UnityEngine;

public class MissionsMapSettingUI : MonoBehaviour
{
    public float Y = 0.19f;
}

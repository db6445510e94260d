/*
 * Draws the border of a skill icon: an active or passive frame, two tint sprites and a blackout
 * overlay. All of them are found by child name in Awake.
 */
using UnityEngine;

public class SkillBorderUI : MonoBehaviour {
    private tk2dSlicedSprite spr_magic_01;
    private tk2dSlicedSprite spr_magic_02;
    private GameObject go_blackout;
    private GameObject active_frame, passive_frame;
    private bool was_awaked;

    private void Awake() {
        spr_magic_01 = transform.Find("MagicClr01").GetComponent<tk2dSlicedSprite>();
        spr_magic_02 = transform.Find("MagicClr02").GetComponent<tk2dSlicedSprite>();
        go_blackout = transform.Find("Blackout").gameObject;
        active_frame = transform.Find("ActiveFrame").gameObject;
        passive_frame = transform.Find("PassiveFrame").gameObject;
        was_awaked = true;
    }

    public void init(MAGIC_USING_TYPE magic_using_type, Color clr_type_use_1, Color clr_type_use_2) {
        // Another script may call this before Unity has run Awake, so the child references are
        // filled on demand.
        if (!was_awaked) Awake();
        if (magic_using_type == MAGIC_USING_TYPE.MUT_ACTIVE) {
            active_frame.SetActive(true);
            passive_frame.SetActive(false);
        }
        else {
            active_frame.SetActive(false);
            passive_frame.SetActive(true);
        }
        spr_magic_01.color = clr_type_use_1;
        spr_magic_02.color = clr_type_use_2;
    }

    public void setActiveBlackout(bool enable) {
        if (!was_awaked) Awake();
        // The overlay is only toggled when its state differs, which avoids redundant SetActive
        // calls.
        if (go_blackout.activeSelf != enable) go_blackout.SetActive(enable);
    } 
}

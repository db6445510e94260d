/*
 * Skill icon for the hero skill screen, with an upgrade sign and a background added.
 * refreshSignIcon marks the skill as upgradable when the units model's result contains CHANGED,
 * and picks "FonS02" or "FonS01" as the background. A click plays a sound and asks the parent
 * animator to raise the active skills.
 */
using UnityEngine;

public class SkillItemInfoUI : SkillItemBaseUI {
    private SignIconUI sign_icon;
    private tk2dSlicedSprite spr_fon;
    private SkillsAnimatorUI animator;
    private bool has_awaked;

    protected override void Awake() {
        // Uses its own flag because base Awake sets was_awaked; the flag keeps OnClick from being
        // subscribed twice.
        if (has_awaked) return;
        base.Awake();
        spr_fon = transform.Find("Fon").GetComponent<tk2dSlicedSprite>();
        sign_icon = GetComponentInChildren<SignIconUI>();
        GetComponent<tk2dUIItem>().OnClick += onClick;
        has_awaked = true;
    }

    public void refreshSignIcon(UnitHero unit, UnitSkill skill) {
        bool can_be_upgraded = UnitsModel.canUnitSkillUp(skill.improveCost, skill.level, unit).Contains(UnitsModel.SkillUpState.CHANGED);
        sign_icon.initSignIcon(can_be_upgraded);
        Managers.spriteHelper().setSpriteMainLit(spr_fon, (can_be_upgraded ? "FonS02" : "FonS01"));
    }

    public void activateFon(bool is_active) {
        // spr_fon is only set in Awake, so calls made before it do nothing.
        if (spr_fon != null) {
            spr_fon.gameObject.SetActive(is_active);
        }
    }

    private void onClick() {
        if (animator == null) {
            animator = GetComponentInParent<SkillsAnimatorUI>();
        }
        Managers.audioManager().playUI(SoundUIId.CLICK_02);
        animator.animateActiveSkillsUp();
    }
}

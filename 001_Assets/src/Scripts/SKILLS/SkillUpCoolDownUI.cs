/*
 * Detail panel for a skill on the upgrade screen. Active skills show the mana cost at the given
 * level plus two cooldown badges; passive skills show a single passive label. Awake finds every
 * text mesh by child path, subscribes to language changes and fills the labels at once, and
 * OnDestroy removes the subscription. init runs Awake itself when it comes first, and the guard
 * stops a second run from subscribing again.
 */
using UnityEngine;

public class SkillUpCoolDownUI : MonoBehaviour {
    private tk2dTextMesh cd_lebel_tm, mana_lebel_tm,
                         cd_original_tm, cd_common_tm,
                         mana_need_tm, mana_need_value_tm, tm_passive_skill;
    private CoolDownItemUI cd_common_ui, cd_original_ui;   
    private GameObject active_cont, passive_cont;
    private bool was_awaked;

    private void Awake() {
        if (was_awaked) return;
        active_cont = transform.Find("ActiveData").gameObject;
        passive_cont = transform.Find("PassiveData").gameObject;
        tm_passive_skill = passive_cont.GetComponentInChildren<tk2dTextMesh>();
        cd_lebel_tm = active_cont.transform.Find("CooldownLabel").GetComponent<tk2dTextMesh>();
        mana_lebel_tm = active_cont.transform.Find("ManaLabel").GetComponent<tk2dTextMesh>();
        cd_original_tm = active_cont.transform.Find("CooldownOriginal/TextMesh").GetComponent<tk2dTextMesh>();
        cd_common_tm = active_cont.transform.Find("CooldownCommon/TextMesh").GetComponent<tk2dTextMesh>();
        mana_need_tm = active_cont.transform.Find("Mana/NeedMana").GetComponent<tk2dTextMesh>();
        mana_need_value_tm = active_cont.transform.Find("Mana/NeedManaValue").GetComponent<tk2dTextMesh>();
        cd_common_ui = active_cont.transform.Find("CooldownOriginal").GetComponentInChildren<CoolDownItemUI>();
        cd_original_ui = active_cont.transform.Find("CooldownCommon").GetComponentInChildren<CoolDownItemUI>();
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
        was_awaked = true;
    }

    public void init(SkillItemId skill_item_id, short skill_level) {
        if (!was_awaked) Awake();
        SkillItem skill_item = GlobalCache.getSkillItem(skill_item_id);
        if (skill_item.usingType == MAGIC_USING_TYPE.MUT_ACTIVE) {
            active_cont.SetActive(true);
            passive_cont.SetActive(false);
            // Mana cost depends on skill_level, while both cooldowns come from the item alone.
            mana_need_value_tm.text = string.Format("{0}", skill_item.manaToUse(skill_level));
            // The one-argument init shows the value with an empty bar.
            cd_common_ui.init(skill_item.initial_cooldown);
            cd_original_ui.init(skill_item.cooldown);
        }
        else {
            active_cont.SetActive(false);
            passive_cont.SetActive(true);
        }
    }

    private void OnDestroy() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    /// <summary>
    /// Re-reads every label from the current language strings. It is called from Awake and on every
    /// language change.
    /// </summary>
    private void onChangeLanguage() {
        tm_passive_skill.text = string.Format(CharEditS.PASSIVE_SKILL);
        cd_lebel_tm.text = string.Format(CharEditS.COOLDOWN_LABEL);
        cd_original_tm.text = string.Format(CharEditS.COOLDOWN_ORIGINAL);
        cd_common_tm.text = string.Format(CharEditS.COOLDOWN_COMMON);
        mana_lebel_tm.text = string.Format(CharEditS.MANA_LABEL);
        mana_need_tm.text = string.Format(CharEditS.NEED_MANA);
    }
}

/*
 * Shows a skill's icon and localized name from the cached skill data, using the skill's initial
 * value and duration to build the text. onShowTip opens a description tooltip on the "Upper3D"
 * layer and subscribes tipClose. tipClose moves the tooltip back to "UI" and unsubscribes itself,
 * so each opening pairs with one close.
 */
using UnityEngine;

public class SkillItemImgAndNameUI : MonoBehaviour {
    private SkillItemBaseUI skill_item_base_ui;
    private tk2dTextMesh skill_name;
    private TooltipDynamicInfoUI tooltip_ui;
    private InfoStrings info_s;

    private void Awake() {
        skill_item_base_ui = GetComponentInChildren<SkillItemBaseUI>();
        skill_name = transform.Find("SkillItemBase/SkillName").GetComponent<tk2dTextMesh>();
    }

    public void init(SkillItemId skill_item_id) {
        SkillItem skill_item = GlobalCache.getSkillItem(skill_item_id);
        skill_item_base_ui.initSkillItem(skill_item);
        info_s = SkillStrings.getBattleSkillInfo(skill_item_id, skill_item.initial_value, skill_item.duration);
        skill_name.text = info_s.name;
    }

    private void onShowTip() {
        tooltip_ui = Managers.tipManager().AddTooltipInfo(info_s.descr, GetComponent<tk2dUIItem>());
        LayersManager.changeLayer(tooltip_ui.gameObject, "Upper3D");
        UIEventManager.tipClose += tipClose;
    }

    private void tipClose() {
        if (tooltip_ui != null) {
            LayersManager.changeLayer(tooltip_ui.gameObject, "UI");
        }
        UIEventManager.tipClose -= tipClose;
        tooltip_ui = null;
    }
}

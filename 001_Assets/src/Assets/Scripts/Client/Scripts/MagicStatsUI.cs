/*
 * Fills a magic-stats panel for a skill: it finds the labels and cooldown widgets by child path,
 * localizes the cooldown and mana labels, and for active skills shows the mana cost at a given
 * level, both cooldowns and the property icons. Awake is guarded by is_awaked and is called by
 * init when needed, so init works before Unity awakens the object. Labels are localized again
 * whenever the language-change event fires.
 */
using UnityEngine;

public class MagicStatsUI : MonoBehaviour 
{

    tk2dTextMesh cd_lebel_tm;
    tk2dTextMesh mana_lebel_tm;
    tk2dTextMesh cd_original_tm;
    tk2dTextMesh mana_need_value_tm;

    CoolDownItemUI cd_common_ui;
    CoolDownItemUI cd_original_ui;
    MagicStatsIconsUI magic_stats_icons;
    bool is_awaked = false;



    void Awake()
    {
        if (is_awaked)
            return;

        this.cd_lebel_tm = this.transform.Find("CooldownLabel").GetComponent<tk2dTextMesh>();
        this.mana_lebel_tm = this.transform.Find("ManaLabel").GetComponent<tk2dTextMesh>();
        this.cd_original_tm = this.transform.Find("CooldownOriginalLabel").GetComponent<tk2dTextMesh>();
        this.mana_need_value_tm = this.transform.Find("ManaLabel/NeedManaValue").GetComponent<tk2dTextMesh>();
        // initial_cooldown ends up in the widget under CooldownOriginalLabel, and cooldown in the
        // one under CooldownLabel.
        this.cd_common_ui = this.transform.Find("CooldownOriginalLabel/CooldownOriginal").GetComponentInChildren<CoolDownItemUI>();
        this.cd_original_ui = this.transform.Find("CooldownLabel/CooldownCommon").GetComponentInChildren<CoolDownItemUI>();
        // Passing true also finds the icons component on inactive children.
        this.magic_stats_icons = this.GetComponentInChildren<MagicStatsIconsUI>(true);
        
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        // Called once here so the labels are filled before any language change happens.
        onChangeLanguage();

        is_awaked = true;
    }

    void onChangeLanguage()
    {
        tk2dTextMeshExpands.scaledOneLineText(cd_lebel_tm, CharEditS.COOLDOWN_LABEL);
        tk2dTextMeshExpands.scaledOneLineText(cd_original_tm, CharEditS.COOLDOWN_ORIGINAL);

        this.mana_lebel_tm.text = string.Format(CharEditS.MAGIC_STATS_NEED_MANA);
        return;
    }



    public void init(SkillItemId skill_item_id, short skill_level)
    {
        if (!is_awaked) Awake();

        SkillItem skill_item = GlobalCache.getSkillItem(skill_item_id);
        // An unknown skill id is logged, and every field keeps its previous contents.
        if (skill_item == null)
        {
            Dbg.logErr("MagicStatsUI.init( skill_item_id {0}  skill_level {1} )  skill_item is null!", 
                       skill_item_id, skill_level);
            return;
        }

        // For skills that are not active, the mana value, cooldowns and icons are left as the last
        // init set them.
        if (skill_item.usingType == MAGIC_USING_TYPE.MUT_ACTIVE)
        {
            this.mana_need_value_tm.text = string.Format("{0}", skill_item.manaToUse(skill_level));
            this.cd_common_ui.init(skill_item.initial_cooldown);
            this.cd_original_ui.init(skill_item.cooldown);
            this.magic_stats_icons.init(skill_item);
        }

        return;
    }

}

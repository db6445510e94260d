/*
 * Tooltip with a shop item's details, shown while the pointer is held. Awake finds the display
 * parts, caches half the background size and applies localized text. init fills the icon, stats or
 * magic stats, the level warning, name and description, then positions the tooltip. Each frame it
 * follows the pointer while pressed and closes through the tip manager on release.
 */
using UnityEngine;
using Core.Shop.Data;

public class TooltipShopInfo : TooltipBase
{
    #region For_Inspector

    [SerializeField]
    const float DESCR_HEIGHT = 140f;

    #endregion /For_Inspector

    tk2dSlicedSprite spr_main;

    tk2dTextMesh tm_name;
    tk2dTextMesh tm_need_level;
    tk2dTextMesh tm_descr_title;
    tk2dTextMesh tm_descr_value;

    ShopItemUI shop_item_ui;
    StatItemContent stats_cont;
    MagicStatsUI magic_stats;

    /// <summary>
    /// Half the background's dimensions, passed to setPosition with the pointer position.
    /// </summary>
    Vector2 half_size = Vector2.zero;

    void Awake() {
        spr_main = transform.Find("ContentTip").GetComponent<tk2dSlicedSprite>();

        Transform tr_main = spr_main.transform.Find("Container");

        tm_name = tr_main.transform.Find("Title03/Name").GetComponent<tk2dTextMesh>();
        tm_need_level = tr_main.transform.Find("TextNeedLevel").GetComponent<tk2dTextMesh>();
        tm_descr_title = tr_main.transform.Find("ContentDescr/TitleDescr").GetComponent<tk2dTextMesh>();
        tm_descr_value = tr_main.transform.Find("ContentDescr/Descr").GetComponent<tk2dTextMesh>();

        shop_item_ui = tr_main.transform.Find("ShopItemUI").GetComponentInChildren<ShopItemUI>();
        stats_cont = tr_main.transform.Find("ContentStats").GetComponent<StatItemContent>();
        magic_stats = tr_main.transform.Find("ContentMagicStatsParent/ContentMagicStats").GetComponent<MagicStatsUI>();

        half_size = spr_main.dimensions / 2f;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    public void init(ShopItem si) {
        shop_item_ui.init(si.shop_item_id, si.shop_idx, si.isCollecting);
        stats_cont.initStats(StatsController.getStatsExpanded(si.all_stats));

        // The warning shows only when the hero being edited is below the item's required level.
        if(Managers.charEditPanel().getUnit.level.level < si.req_level) {
            tm_need_level.text = string.Format(BaseS.AVAILABLE_FROM_LVL_HERO, si.req_level);
            tm_need_level.gameObject.SetActive(true);
        } else {
            tm_need_level.gameObject.SetActive(false);
        }
        // Magic items show the magic stats panel and hide the regular stats; other items the
        // reverse.
        stats_cont.gameObject.SetActive(!si.isMagicItem);
        magic_stats.gameObject.SetActive(si.isMagicItem);

        if(si.isMagicItem) {
            magic_stats.init(si.skill_item_id, 1);
        } else {
            stats_cont.initStats(StatsController.getStatsExpanded(si.all_stats));
        }

        InfoStrings is_skill = SkillStrings.getBattleSkillInfo(si.shop_item_id, si.magicValue(1), si.magicDuration);
        tk2dTextMeshExpands.scaledOneLineText(tm_name, is_skill.name);
        // The description is scaled to fit within DESCR_HEIGHT.
        tk2dTextMeshExpands.scaledManyLineText(tm_descr_value, is_skill.descr, DESCR_HEIGHT);

        setPosition(MyInput.getPosition(), half_size, spr_main.transform);
    }

    void Update() {
        if (MyInput.isDown()) {
            setPosition(MyInput.getPosition(), half_size, spr_main.transform);
        } else {
            Managers.tipManager().closeTip();
        }
    }

    public override void closeTip() {
        MyInput.resetTouch();
        base.closeTip();
    }

    void onChangeLanguage() {
        tm_descr_title.text = DialogsS.TOOLTIP_RUNE_DESCR;
    }
}

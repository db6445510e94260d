/*
 * Dialog for buying an extra inventory slot for one hero. setUnitHero stores the hero, and
 * setStates asks the inventory model which conditions hold. OK is enabled only when money for a
 * new slot is reported; otherwise it records whether crystals or level are lacking. The next
 * slot's cost and required level are tweened in and colored by those flags. Money changes while
 * enabled rerun setStates, and pressing a disabled OK explains the shortfall and pulses the
 * figure.
 */
using UnityEngine;

public class DlgBuySlot : DlgBase {
    UnitHero cur_unit;
    InventoryModel.SlotInfo slot_info = new InventoryModel.SlotInfo();

    tk2dTextMesh price_tm;
    tk2dTextMesh need_level_tm;

    LevelInfoUI level_info_ui;

    GameObject content_level;

    /// <summary>
    /// Resting scales taken in Awake; resetTextScale restores them and scaleFigures pulses from
    /// their x value.
    /// </summary>
    Vector3 price_scale = Vector3.zero;
    Vector3 level_scale = Vector3.zero;

    bool not_enough_crystal;
    bool not_enough_level;

    protected override void Awake() {
        price_tm = transform.Find("ContentDlg/PosMoney").GetComponentInChildren<tk2dTextMesh>();

        content_level = transform.Find("ContentDlg/ContentLevel").gameObject;
        need_level_tm = content_level.transform.Find("TextNeedLevel").GetComponentInChildren<tk2dTextMesh>();
        level_info_ui = content_level.GetComponentInChildren<LevelInfoUI>();

        price_scale = price_tm.transform.localScale;
        level_scale = level_info_ui.transform.localScale;

        btn_ok.action_click += onClickBtnOk;
        btn_ok.onDownUIItem += onDownBtnOk;
        btn_cancel.action_click += closeDlg;

        base.Awake();
    }

    /// <summary>
    /// A null hero is ignored and the display stays as it was. setStates reads cur_unit, so this
    /// must run before onViewerMoney refreshes.
    /// </summary>
    public void setUnitHero(UnitHero unit) {
        if (unit == null) {
            return;
        }

        cur_unit = unit;

        setStates();
    }

    void setStates(){
        // Only EnoughMoneyForNewSlot decides the button; in that case both shortfall flags are
        // cleared.
        System.Collections.Generic.List<InventoryModel.InventorySlotState> slot_state = InventoryModel.canBuyInventorySlot(cur_unit);
        if (slot_state.Contains(InventoryModel.InventorySlotState.EnoughMoneyForNewSlot)) {
            btn_ok.setInteractive(true);
            not_enough_crystal = false;
            not_enough_level = false;
        } else {
            btn_ok.setInteractive(false);
            not_enough_crystal = slot_state.Contains(InventoryModel.InventorySlotState.NotEnoughCrystals);
            not_enough_level = slot_state.Contains(InventoryModel.InventorySlotState.NotEnoughUnitLevel);
        }

        // Looked up by the hero's current unlocked slot count, giving the next slot's cost and
        // level.
        slot_info = InventoryModel.getSlotInfo(cur_unit.items_holder.unlockedSlots);

        setCrystalCost(slot_info.crystals_cost);
        setLevelCost(slot_info.needed_level);
    }

    void setCrystalCost(int crystal_cost){
        // Counts the price up from 0 to the cost over 0.25 seconds.
        StartCoroutine(TweenUI.tweenNumber(price_tm, 0f, (float)crystal_cost, 0.25f));
        price_tm.textureGradient = not_enough_crystal ? (int)TextGradient.RED : (int)TextGradient.BLUE;
    }

    void setLevelCost(short needed_level){
        // A needed level of 0 or less hides the level block; SetActive runs only when the state
        // changes.
        bool is_active = needed_level > 0;
        if(content_level.activeSelf != is_active)
            content_level.SetActive(is_active);

        if (is_active) {
            level_info_ui.setLevelTween(needed_level);
            level_info_ui.enableTween();

            level_info_ui.setNewColorText(not_enough_level ? TextGradient.RED : TextGradient.BLUE);
        }
    }

    void onClickBtnOk(){
        if (InventoryModel.buyInventorySlot(cur_unit)){
            SkyViewEventManager.onRefreshChest();
            closeDlg();
        }
    }

    /// <summary>
    /// Skipped while any tooltip is open. Crystals take precedence: if both crystals and level are
    /// lacking, only the need-money dialog opens. The matching figure is pulsed.
    /// </summary>
    void onDownBtnOk(tk2dUIItem ui_item){
        if (Managers.tipManager().AnyTipOpened) {
            return;
        }

        if (not_enough_crystal) {
            Managers.dlgManager().AddDlgNeedMoney(0, slot_info.crystals_cost, true);
            scaleFigures(price_tm.gameObject, price_scale);
        } else if (not_enough_level) {
            Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_HERO_LEVEL, ui_item);
            scaleFigures(level_info_ui.gameObject, level_scale);
        }
    }

    void scaleFigures(GameObject go, Vector3 scale){
        // Scales to 1.2 times the stored x and back, 0.2 seconds each way; 1.0 goes to 1.2 and
        // returns to 1.0.
        float new_scale = scale.x * 1.2f;
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(go, scale.x, new_scale, 0.2f, 0.2f));
    }

    void OnEnable() {
        resetTextScale();

        ClientEventManagerMain.onViewerMoney += onViewerMoney;
    }

    void OnDisable() {
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
    }

    void onViewerMoney(MoneyInfo money) {
        // Logs and skips when the object is no longer active in the hierarchy.
        if (!gameObject.activeInHierarchy) {
            Dbg.logWarning("DlgBuySlot.onViewerMoney call after gameObject has been Disable!");
            return;
        }

        setStates();
    }

    void resetTextScale(){
        price_tm.transform.localScale = price_scale;
        level_info_ui.transform.localScale = level_scale;
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_BUY_SLOT_TITLE);
        setSubtitle(DialogsS.DLG_BUY_SLOT_SUB_TITLE);

        btn_ok.setName(BaseS.BUY);
        btn_cancel.setName(BaseS.CANCEL);

        need_level_tm.text = DialogsS.DLG_BUY_SLOT_NEED_LEVEL;
    }
}

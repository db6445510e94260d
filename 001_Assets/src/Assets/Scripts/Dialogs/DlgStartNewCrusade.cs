/*
 * Offers to restart the crusade. show draws today's starts against the VIP daily maximum, the
 * extra starts the next VIP level would add, and whether the OK button is enabled. Start draws the
 * first time and OnEnable redraws on later enables, guarded by is_started. Pressing OK explains
 * why a start is blocked. Clicking it sends the start request and waits for the crusades-started
 * event to close the dialog.
 */
using UnityEngine;

public class DlgStartNewCrusade : DlgBase {
tk2dTextMesh tm_restart;
tk2dTextMesh tm_times;
tk2dTextMesh tm_added_times;

VipLevelUI vip_level_ui;

 HumanPerson hp;

 byte need_vip_level;

 /// <summary>
 /// Start runs after the first OnEnable, so this flag stops OnEnable from drawing before Start and
 /// lets later enables redraw.
 /// </summary>
 bool is_started;

#region MONO BEHAVIOUR
    protected override void Awake() {
        tm_restart      = transform.Find("ContentDlg/TextRestartCrusade").GetComponent<tk2dTextMesh>();
        tm_times        = transform.Find("ContentDlg/TextTimes").GetComponent<tk2dTextMesh>();
        tm_added_times  = transform.Find("ContentDlg/TextTimes/TextAdded").GetComponent<tk2dTextMesh>();

        vip_level_ui    = GetComponentInChildren<VipLevelUI>();

        btn_ok.onDownUIItem         += onDownBtnOk;
        btn_ok.action_click         += onClickStartNewCrusade;
        btn_cancel.action_click     += onBtnCancel;

        base.Awake();
    }

    void OnEnable() {
        if (is_started) show();
    }

    void Start() {
        is_started = true;
        show();
    }
#endregion

    void show() {
        hp = GlobalCache.p_viewer;

        // The count turns red once the daily restart limit is reached.
        TextGradient color = VipModel.canRestartCrusadeByDayLimit() ? TextGradient.YELLOW : TextGradient.RED;

        tk2dTextMeshExpands.textWith2Colors(tm_times, DialogsS.DLG_STAR_NEW_CRUSADE_TIMES, color, hp.crusade.crusades_started_today, hp.vip_info.maxCrusadesPerDay());

        byte add_vip_new_crusade_per_day;
        // Returns the VIP level needed and, through the out value, how many extra daily crusades
        // it grants. The level is kept for the need-VIP dialog in onDownBtnOk.
        need_vip_level = VipModel.nextVipLevel_And_AddedCrusadesPerDay(out add_vip_new_crusade_per_day);

        // The "added" line and the VIP badge are shown only when a higher level would add starts.
        if (add_vip_new_crusade_per_day > 0) {
            tm_added_times.gameObject.SetActive(true);
            tk2dTextMeshExpands.textWith2Colors(tm_added_times, DialogsS.DLG_BUY_ENERGY_ADDED , TextGradient.GREEN, add_vip_new_crusade_per_day);
            vip_level_ui.drawLevel(need_vip_level);
        }
        else tm_added_times.gameObject.SetActive(false);

        btn_ok.setInteractive(CrusadeModel.isNewCrusadeAllowed());
    }

    void onBtnCancel() {
        closeDlg();
    }

    void onClickStartNewCrusade() {
        // The handler is attached only when the start request is accepted, and it detaches itself
        // on the first notification before closing.
        if (CrusadeModel.startNewCrusade()) {
            ClientEventManagerCrusade.onCrusadesStartedToday += onCrusadesStartedToday;
        }
    }

    void onCrusadesStartedToday(byte crusades_started_today) {
        ClientEventManagerCrusade.onCrusadesStartedToday -= onCrusadesStartedToday;
        closeDlg();
    }

    void onDownBtnOk(tk2dUIItem uiitem) {
        // Reasons are checked in order: first the VIP daily limit, which opens the need-VIP
        // dialog, then too few dead units, which shows a tooltip formatted with the constant 4 at
        // the pressed button.
        if (!VipModel.canRestartCrusadeByDayLimit()) {
            Managers.dlgManager().AddDlgNeedVip(need_vip_level, DialogsS.DLG_NEED_VIP_FOR_CRUSADE, DlgNeedMoney.VipDlgId.DEFAULT);
        } else
        if (!CrusadeModel.hasEnoughDeadUnitsForStartNewCrusade()) {
            Managers.tipManager().AddTooltipInfo(string.Format(DialogsS.DLG_STAR_NEW_CRUSADE_TOOLTIP, 4), uiitem);
        }
    }

    #region ON_CHANGE_LANGUAGE
    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_STAR_NEW_CRUSADE_TITLE);
        tm_restart.text = DialogsS.DLG_STAR_NEW_CRUSADE_SURE;
        btn_ok.setName(DialogsS.PANEL_CRUSADE_RESTART);
        btn_cancel.setName(BaseS.REFUSE);
    }
    #endregion
}

/*
 * Dialog for buying skill points with crystals, laid out like the energy purchase dialog. show
 * writes today's purchases against the VIP limit, the next VIP level's extra purchases, the price
 * and the OK state. It then starts a coroutine that tracks how many points are missing to the
 * maximum. Pressing OK explains a blocked purchase, and a successful click raises the skill-points
 * UI event and closes the dialog.
 */
using UnityEngine;
using System.Collections;

public class DlgBuySkillPoints : DlgBase {

    tk2dTextMesh tm_price;
    tk2dTextMesh tm_skills_ponts;

    tk2dTextMesh tm_times;
    tk2dTextMesh tm_added_times;
    Transform tr_vip_spaces_pos;
    VipLevelUI vip_level_ui;

    /// <summary>
    /// OnDisable stops the routine this handle refers to.
    /// </summary>
    Coroutine skillpoints_routine = null;

    HumanPerson hp;

    byte need_vip_level;

    /// <summary>
    /// Leaves the first show to Start, because OnEnable runs before Start on first activation.
    /// </summary>
    bool is_started = false;

    protected override void Awake() {
        tm_price = transform.Find("ContentDlg/SkillPriceCont/PriceCont/Text").GetComponent<tk2dTextMesh>();
        tm_skills_ponts = transform.Find("ContentDlg/SkillPriceCont/SkillCont/Text").GetComponent<tk2dTextMesh>();

        tm_times = transform.Find("ContentDlg/TextTimes").GetComponent<tk2dTextMesh>();
        tm_added_times = transform.Find("ContentDlg/TextTimes/TextAdded").GetComponent<tk2dTextMesh>();
        tr_vip_spaces_pos = transform.Find("ContentDlg/TextTimes/TextAdded/TextEmptyForVip").transform;

        vip_level_ui = GetComponentInChildren<VipLevelUI>();

        btn_ok.action_click += onOk;
        btn_ok.onDownUIItem += onDownBtnOk;
        btn_cancel.action_click += onCancel;

        base.Awake();
    }

    void OnEnable() {
        if(is_started)
            show();
    }

    void Start() {
        is_started = true;

        show();
    }

    void OnDisable() {
        MonoBehaviourExpands.myStopCoroutine(this, ref skillpoints_routine);
    }

    void show() {
        hp = GlobalCache.p_viewer;

        // Blue while the VIP daily limit allows another purchase, red otherwise; shows purchases
        // made today against the VIP maximum.
        TextGradient tg_times = VipModel.canBuySkillPointsByVipDayLimit() ? TextGradient.BLUE : TextGradient.RED;
        tk2dTextMeshExpands.textWith2Colors(tm_times, DialogsS.DLG_BUY_SKILL_POINTS_ADDED, tg_times,
            hp.skill_points_purchases_per_day, hp.vip_info.maxSkillPointsPurchasesPerDay());

        byte added_times;
        // Gets the VIP level that adds daily purchases and how many it adds; none added hides the
        // hint line.
        need_vip_level = VipModel.nextVipLevel_And_AddedSkillPointsPurchasesPerDay(out added_times);
        if (added_times > 0) {
            tm_added_times.gameObject.SetActive(true);
            tk2dTextMeshExpands.textWith2Colors(tm_added_times, DialogsS.DLG_BUY_ENERGY_ADDED, TextGradient.GREEN,
                added_times);

            vip_level_ui.drawLevel(need_vip_level);
            // Moves the TextEmptyForVip child to the end of the measured hint text.
            float len = tm_added_times.GetEstimatedMeshBoundsForString(tm_added_times.text).size.x;
            tr_vip_spaces_pos.localPosition = new Vector3(len, 0f);
        } else {
            tm_added_times.gameObject.SetActive(false);
        }

        int price = UnitsModel.buySkillPointsCost();
        // The price is red when the viewer lacks the crystals.
        TextGradient tg = hp.hasCrystalMoney(price, false) ? TextGradient.BLUE : TextGradient.RED;
        tk2dTextMeshExpands.textWith2Colors(tm_price, DialogsS.DLG_BUY_ENERGY_PRICE, tg, price);

        btn_ok.setInteractive(UnitsModel.canBuySkillPoints());

        skillpoints_routine = StartCoroutine(skillPointsRoutine());
    }

    /// <summary>
    /// Shows the missing points in green and waits until the next point restores, then re-reads
    /// them. At zero the text turns red, the button is refreshed and the loop exits.
    /// </summary>
    IEnumerator skillPointsRoutine() {
        bool enough_energy_to_buy = true;
        while (enough_energy_to_buy) {
            byte skill_points_to_max = hp.skillPointsInfo().howManySkillPointsToMax();

            enough_energy_to_buy = (skill_points_to_max > 0);
            if (enough_energy_to_buy) {
                tk2dTextMeshExpands.textWith2Colors(tm_skills_ponts, DialogsS.DLG_BUY_SKILL_POINTS_COUNT,
                    TextGradient.GREEN, skill_points_to_max);
                yield return new WaitForSeconds(hp.skillPointsInfo().secondsToNextPoint());

            } else {
                tk2dTextMeshExpands.textWith2Colors(tm_skills_ponts, DialogsS.DLG_BUY_SKILL_POINTS_COUNT,
                    TextGradient.RED, skill_points_to_max);
                btn_ok.setInteractive(UnitsModel.canBuySkillPoints());
            }
        }
    }

    void onCancel() {
        closeDlg();
    }

    /// <summary>
    /// Rules are rechecked at click. On success the UI event fires before closing; otherwise the
    /// button is disabled if buying is no longer allowed.
    /// </summary>
    void onOk() {
        if (UnitsModel.canBuySkillPoints()) {
            if (UnitsModel.buySkillPoints()) {
                UIEventManager.buySkillPoints();
                closeDlg();
            }
        } else {
            btn_ok.setInteractive(UnitsModel.canBuySkillPoints());
        }
    }

    /// <summary>
    /// On press, shows only the first blocking reason: a tooltip at the button for full points, the
    /// need-money dialog for the current price, or the need-VIP dialog.
    /// </summary>
    void onDownBtnOk(tk2dUIItem uiitem) {
        if(hp.skillPointsInfo().hasMaxSkillPoints()) {
            Managers.tipManager().AddTooltipInfo(DialogsS.DLG_BUY_SKILL_POINTS_ENOUGH, uiitem);
        }else if(!hp.hasCrystalMoney(UnitsModel.buySkillPointsCost(), false)){
            Managers.dlgManager().AddDlgNeedMoney(0, UnitsModel.buySkillPointsCost(), true);
        }else if (VipModel.canBuySkillPointsByVipDayLimit() == false) {
            Managers.dlgManager().AddDlgNeedVip(
                need_vip_level,
                DialogsS.DLG_NEED_VIP_FOR_POINTS_SUB_TITLE,
                DlgNeedMoney.VipDlgId.DEFAULT
            );
        }
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_BUY_SKILL_POINTS_TITLE);
        btn_ok.setName(BaseS.BUY);
        btn_cancel.setName(BaseS.REFUSE);
    }
}

/*
 * Dialog for buying an energy restore for units with crystals. show draws today's purchases
 * against the VIP limit, the extra purchases the next VIP level adds, the price and the OK state.
 * It then starts a coroutine that keeps the energy-to-restore amount current. Pressing OK explains
 * a blocked purchase, and clicking buys and closes on success. VIP or money events close the
 * dialog once every unit has full energy; show subscribes them and closeDlg removes them.
 */
using UnityEngine;
using System.Collections;

public class DlgBuyEnergy : DlgBase {

    tk2dTextMesh tm_price;
    tk2dTextMesh tm_buy_energy;

    tk2dTextMesh tm_times;
    tk2dTextMesh tm_added_times;
    Transform tr_vip_spaces_pos;
    VipLevelUI vip_level_ui;

    Coroutine energy_coroutine = null;

    HumanPerson hp;

    int crystal_price;
    byte need_vip_level;

    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so this flag leaves the first show to
    /// Start; later re-enables run show from OnEnable.
    /// </summary>
    bool is_started = false;

    protected override void Awake() {
        tm_price = transform.Find("ContentDlg/PriceEnergyCont/PriceCont/CrystalText").GetComponent<tk2dTextMesh>();
        tm_buy_energy = transform.Find("ContentDlg/PriceEnergyCont/EnergyCont/EnergyText").GetComponent<tk2dTextMesh>();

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
        MonoBehaviourExpands.myStopCoroutine(this, ref energy_coroutine);
    }

    void show() {
        ClientEventManagerMain.onVip += onVip;
        ClientEventManagerMain.onViewerMoney += onViewerMoney;

        hp = GlobalCache.p_viewer;

        // Blue while the VIP daily limit still allows a purchase, red otherwise.
        TextGradient tg_times = VipModel.canBuyEnergyByVipDayLimit() ? TextGradient.BLUE : TextGradient.RED;
        tk2dTextMeshExpands.scaledTextWith2Colors(tm_times, DialogsS.DLG_BUY_ENERGY_TIMES, tg_times,
            hp.energy_purchases_per_day, hp.vip_info.maxEnergyPurchasesPerDay());

        byte added_times;
        // Returns the VIP level that raises the daily limit and, through added_times, how many
        // purchases it adds; zero hides the hint.
        need_vip_level = VipModel.nextVipLevel_And_AddedEnergyPurchasesPerDay(out added_times);
        if (added_times > 0) {
            tm_added_times.gameObject.SetActive(true);
            tk2dTextMeshExpands.textWith2Colors(tm_added_times, DialogsS.DLG_BUY_ENERGY_ADDED, TextGradient.GREEN,
                added_times);

            vip_level_ui.drawLevel(need_vip_level);
            // Moves the TextEmptyForVip child to the measured width of the hint text, so it sits
            // at the text's end.
            float len = tm_added_times.GetEstimatedMeshBoundsForString(tm_added_times.text).size.x;
            tr_vip_spaces_pos.localPosition = new Vector3(len, 0f);
        } else {
            tm_added_times.gameObject.SetActive(false);
        }

        // Cached so onDownBtnOk can check affordability against the same price.
        crystal_price = UnitsModel.energyCost();
        TextGradient tg = hp.hasCrystalMoney(crystal_price, false) ? TextGradient.BLUE : TextGradient.RED;
        tk2dTextMeshExpands.textWith2Colors(tm_price, DialogsS.DLG_BUY_ENERGY_PRICE, tg, crystal_price);

        btn_ok.setInteractive(UnitsModel.canBuyEnergyForUnits());

        // Any earlier countdown is stopped first, since show runs again on each re-enable.
        MonoBehaviourExpands.myStopCoroutine(this, ref energy_coroutine);
        energy_coroutine = StartCoroutine(energyRoutine());
    }

    /// <summary>
    /// While energy is missing, shows the amount in green and waits for one energy to restore, then
    /// re-reads it. At zero the text turns red, the button is re-evaluated and the loop ends.
    /// </summary>
    IEnumerator energyRoutine() {
        bool enough_energy_to_buy = true;
        while (enough_energy_to_buy) {
            int energy = UnitsModel.allUnitsHowManyEnergyToMax();
            enough_energy_to_buy = (energy > 0);
            if (enough_energy_to_buy) {
                tk2dTextMeshExpands.textWith2Colors(tm_buy_energy, DialogsS.DLG_BUY_ENERGY_ENERGY,
                    TextGradient.GREEN, energy);
                yield return new WaitForSeconds(UnitsModel.secondsToRestoreOneAnyUnitEnergy());

            } else {
                tk2dTextMeshExpands.textWith2Colors(tm_buy_energy, DialogsS.DLG_BUY_ENERGY_ENERGY,
                    TextGradient.RED, energy);
                btn_ok.setInteractive(UnitsModel.canBuyEnergyForUnits());
            }
        }
    }

    /// <summary>
    /// Rechecks at click time and closes only if the buy reports success; if buying is no longer
    /// allowed, the button is disabled.
    /// </summary>
    void onOk() {
        if(UnitsModel.canBuyEnergyForUnits()) {
            if(UnitsModel.buyEnergyForUnits())
                closeDlg();
        } else {
            btn_ok.setInteractive(UnitsModel.canBuyEnergyForUnits());
        }
    }

    /// <summary>
    /// Runs on press, before click. Only the first matching reason is shown, checked in order: full
    /// energy, too few crystals, then the VIP daily limit.
    /// </summary>
    void onDownBtnOk(tk2dUIItem uiitem) {
        if(UnitsModel.allUnitsHaveMaxEnergy())
            Managers.tipManager().AddTooltipMessage(DialogsS.DLG_BUY_ENERGY_ENOUGH);
        else if(!hp.hasCrystalMoney(crystal_price, false)) {
            Managers.dlgManager().AddDlgNeedMoney(0, crystal_price, true);
        } else if(!VipModel.canBuyEnergyByVipDayLimit())
            Managers.dlgManager().AddDlgNeedVip(need_vip_level, DialogsS.DLG_NEED_VIP_FOR_RESTORE_ENERGY, DlgNeedMoney.VipDlgId.DEFAULT);
    }

    void onVip() {
        if(UnitsModel.hasAllUhsFullEnergy()) {
            closeDlg();
        }
    }

    /// <summary>
    /// Uses the same full-energy check as onVip, here after money changes.
    /// </summary>
    void onViewerMoney(MoneyInfo money) {
        if (UnitsModel.hasAllUhsFullEnergy()) {
            closeDlg();
        }
    }

    void onCancel() {
        closeDlg();
    }

    public override void closeDlg() {
        ClientEventManagerMain.onVip -= onVip;
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
        base.closeDlg();
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_BUY_ENERGY_TITLE);
        btn_ok.setName(BaseS.RESTORE);
        btn_cancel.setName(BaseS.REFUSE);
    }
}

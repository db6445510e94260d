/*
 * One opponent card of the offline arena. setHumanPerson fills it with the opponent's nickname,
 * place, level, the power of their arena-brigade heroes and their five defence heroes, each turned
 * in with a rotation tween. setNoVariant(false) shows a placeholder message instead. The fight
 * button costs 5 crystals after setButtonFight(true). It is interactive only when the viewer has
 * heroes in their brigade and, if priced, enough crystals; this is rechecked on each money event
 * while enabled. Pressing the button shows why a fight can't start; clicking starts it directly,
 * or after a confirm dialog when priced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VariantOfflineArenaUI : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from the TeamContent children. setHumanPerson indexes it up to 4, so at
    /// least five slots are needed.
    /// </summary>
    List<AvaContentPrepareBattle>       avas = new List<AvaContentPrepareBattle>();

    tk2dTextMesh                        tm_place;
    tk2dTextMesh                        tm_nick;
    tk2dTextMesh                        tm_no_variant;
    GameObject                          price_content;
    tk2dTextMesh                        tm_cost_value;
    ButtonScript                        bs_fight;
    GameObject                          go_info_content;
    HumanPerson                         human_person;
    LevelInfoUI                         level_info;
    PowerStatsUI                        power_ui;
    /// <summary>
    /// Passed to startOfflineArenaBattle to choose which opponent to fight.
    /// </summary>
    byte                                variant_number;
    bool                                show_price;
    bool                                has_battle;

    void Awake()
    {
        this.tm_place = this.transform.Find("InfoContent/Title/VariantPlace").GetComponent<tk2dTextMesh>();
        this.tm_nick = this.transform.Find("InfoContent/Title/NickName").GetComponent<tk2dTextMesh>();
        this.tm_no_variant = this.transform.Find("NoVariantTitle").GetComponent<tk2dTextMesh>();
        this.price_content = this.transform.Find("InfoContent/PriceContent").gameObject;
        this.tm_cost_value = this.price_content.GetComponentInChildren<tk2dTextMesh>(true);
        this.go_info_content = this.transform.Find("InfoContent").gameObject;
        this.level_info = this.go_info_content.transform.Find("Title").GetComponentInChildren<LevelInfoUI>();
        this.bs_fight = this.go_info_content.GetComponentInChildren<ButtonScript>();
        this.power_ui = this.go_info_content.transform.Find("TeamContent").GetComponentInChildren<PowerStatsUI>();
        this.go_info_content.transform.Find("TeamContent").GetComponentsInChildren<AvaContentPrepareBattle>(this.avas);

        this.bs_fight.action_click += this.onClickGoTobattle;
        this.bs_fight.onDownUIItem += this.onDownBtn;
        this.transform.Find("InfoContent/Title/BtnPersonInfo").GetComponent<tk2dUIItem>().OnClick += this.viewPersonInfo;

        SkyViewEventManager.onChangeLanguage += this.onChangeLanguage;
        this.onChangeLanguage();
    }

    void Start()
    {
        // Starts the card with all slots blank.
        Array.ForEach(this.avas.ToArray(), x => x.setNotActive());
    }

    void OnEnable()
    {
        ClientEventManagerMain.onViewerMoney += this.onMoney;
    }

    void OnDisable()
    {
        ClientEventManagerMain.onViewerMoney -= this.onMoney;
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= this.onChangeLanguage;
    }

    /// <summary>
    /// The default false shows only the placeholder. true shows the info content and is reported
    /// through hasBattle.
    /// </summary>
    public void setNoVariant(bool has_battle = false)
    {
        this.has_battle = has_battle;

        this.go_info_content.SetActive(has_battle);
        this.tm_no_variant.gameObject.SetActive(!has_battle);
    }

    /// <summary>
    /// The price is fixed at 5 crystals and repeated in onDownBtn and onMoney, so all three must
    /// change together.
    /// </summary>
    public void setButtonFight(bool show_price)
    {
        this.show_price = show_price;

        if (show_price)
        {
            this.tm_cost_value.text = string.Format("{0}", 5);
            this.price_content.SetActive(true);
            this.bs_fight.setInteractive(GlobalCache.p_viewer.hasCrystalMoney(5, false) && !MissionModel.brigadeNoUnits());
        }
        else
        {
            this.price_content.SetActive(false);
            this.bs_fight.setInteractive(!MissionModel.brigadeNoUnits());
        }
    }

    /// <summary>
    /// Switches to the info content first. Power sums totalPower of the person's units that are in
    /// their arena brigade; for example, 900 and 1100 show "2000".
    /// </summary>
    public void setHumanPerson(HumanPerson human_person, byte variant_number)
    {
        this.setNoVariant(true);

        this.human_person = human_person;
        this.tm_nick.text = human_person.humanName();
        // The place number is colored yellow inside the VARIANT_PLACE text.
        tk2dTextMeshExpands.textWith2Colors(this.tm_place, ArenaS.VARIANT_PLACE, TextGradient.YELLOW, human_person.arena_offline_info.placeInTop());
        this.variant_number = variant_number;

        UInt64      upt = 0;

        foreach (UnitHero uh in human_person.units)
        {
            if (!human_person.hasArenaBrigadeUnitById(uh.barrackItemId))
                continue;

            upt += uh.totalPower;
        }

        this.level_info.setLevel(human_person.getLevel);
        this.power_ui.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, upt.ToString());

        // Clears all slots, then fills the five defence positions. Empty or unknown positions stay
        // cleared.
        this.avas.ForEach(x => x.setNotActive());
        BrigadeSet      bs = human_person.arena_offline_info.defence_brigade;

        this.tweenAva(human_person, this.avas[0], bs.n1);
        this.tweenAva(human_person, this.avas[1], bs.n2);
        this.tweenAva(human_person, this.avas[2], bs.n3);
        this.tweenAva(human_person, this.avas[3], bs.f1);
        this.tweenAva(human_person, this.avas[4], bs.f2);

        // Every slot, filled or not, gets the second-team rotation.
        this.avas.ForEach(x => x.rotateFromTeamIdx(TeamIdx.TEAM_IDX_SECOND));
    }

    /// <summary>
    /// Skips BARRACK_ID_NONE and heroes the person doesn't have, leaving the slot blank. Otherwise
    /// it fills the slot and tweens its local rotation from -90 to -180 degrees about Y over 0.5
    /// seconds.
    /// </summary>
    void tweenAva(HumanPerson human_person, AvaContentPrepareBattle acpb, BarrackItemId barrack_item_id)
    {
        if (barrack_item_id == BarrackItemId.BARRACK_ID_NONE)
            return;

        UnitHero        uh = human_person.findUnitByBarrackId(barrack_item_id);

        if (uh == null)
            return;

        Quaternion      qua_1 = Quaternion.Euler(0, -90, 0);
        Quaternion      qua_2 = Quaternion.Euler(0, -180, 0);
        
        acpb.initUnitHero(uh, false, false);

        this.StartCoroutine(TweenUI.tweenLocalRotate(acpb.transform, qua_1, qua_2, 0.5f));
    }

    /// <summary>
    /// Runs on press to explain a blocked fight. A lack of heroes is checked before a lack of
    /// crystals, so only the hero tooltip appears when both are missing.
    /// </summary>
    void onDownBtn(tk2dUIItem ui_item)
    {
        if (MissionModel.brigadeNoUnits())
            Managers.tipManager().AddTooltipInfo(ArenaS.NEED_HEROES_IN_ATTACKING_SQUAD, ui_item);
        else if (this.show_price && !GlobalCache.p_viewer.hasCrystalMoney(5, false))
            Managers.dlgManager().AddDlgNeedMoney(LoginPanelMsg.LOGIN_MSG_NONE, 5, true);
    }

    /// <summary>
    /// A paid fight asks for confirmation and passes startFight as the callback.
    /// </summary>
    void onClickGoTobattle()
    {
        if (!this.show_price)
            this.startFight();
        else
            Managers.dlgManager().AddDlgArenaBattleConfirm(this.startFight);
    }

    /// <summary>
    /// On success it closes all dialogs and blocks the GUI with a battle loading screen. On failure
    /// only a tooltip appears.
    /// </summary>
    void startFight()
    {
        if (ArenaModel.startOfflineArenaBattle(this.variant_number))
        {
            Managers.dlgManager().CloseAllDlg();
            Managers.blockedGUI().blockLoading(LoadingTipS.TITLE_BATTLE);

            return;
        }

        Managers.tipManager().AddTooltipMessage(ArenaS.CANT_START_BATTLE);
    }

    /// <summary>
    /// Does nothing before setHumanPerson has been called.
    /// </summary>
    void viewPersonInfo()
    {
        if (this.human_person == null)
            return;

        MainModel.getAnotherPersonInfo(this.human_person.uid.uid);
    }

    /// <summary>
    /// Same interactivity rule as setButtonFight, using the stored show_price.
    /// </summary>
    void onMoney(MoneyInfo money)
    {
        if (this.show_price)
            this.bs_fight.setInteractive(GlobalCache.p_viewer.hasCrystalMoney(5, false) && !MissionModel.brigadeNoUnits());
        else
            this.bs_fight.setInteractive(!MissionModel.brigadeNoUnits());
    }

    public bool hasBattle
    {
        get { return this.has_battle; }
    }

    public ButtonScript btnFight
    {
        get { return this.bs_fight; }
    }

    void onChangeLanguage()
    {
        this.tm_no_variant.text = ArenaS.AVA_VARIANT_MASSAGE;
    }
}

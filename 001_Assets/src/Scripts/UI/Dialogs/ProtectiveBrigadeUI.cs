/*
 * Defence-squad panel of the offline arena. It shows the heroes of the viewer's defence brigade
 * set in the first five avatar slots, in the order n1, n2, n3, f1, f2, and totals their power. It
 * redraws on Start, on each later enable, and on the my-brigade arena event, which is subscribed
 * only between OnEnable and OnDisable. The change button opens the change-defence-team dialog.
 */
using System;

using UnityEngine;

public class ProtectiveBrigadeUI : MonoBehaviour
{
    tk2dTextMesh                        tm_title;
    PowerStatsUI                        power_ui;
    ButtonScript                        bs_change_brigade;
    AvaContentPrepareBattle[]           avas;
    /// <summary>
    /// Unity runs OnEnable before Start on first activation. This flag keeps OnEnable from drawing
    /// then, so Start draws once and later enables redraw.
    /// </summary>
    bool                                is_started;

    void Awake()
    {
        this.tm_title = this.transform.Find("AttackingBrigade/ArenaTitle/Text").GetComponent<tk2dTextMesh>();
        this.power_ui = this.transform.Find("AttackingBrigade/TeamContent").GetComponentInChildren<PowerStatsUI>();
        this.bs_change_brigade = this.transform.Find("AttackingBrigade").GetComponentInChildren<ButtonScript>();
        this.avas = this.GetComponentsInChildren<AvaContentPrepareBattle>();

        this.bs_change_brigade.action_click += this.onClickChangeBrigade;

        SkyViewEventManager.onChangeLanguage += this.onChangeLanguage;
        this.onChangeLanguage();
    }

    void Start()
    {
        this.setBrigade();
        this.is_started = true;
    }

    void OnEnable()
    {
        ClientEventManagerArena.onArenaOfflineMyBrigade += this.onArenaOfflineMyBrigade;

        if (this.is_started)
            this.setBrigade();
    }

    void OnDisable()
    {
        ClientEventManagerArena.onArenaOfflineMyBrigade -= this.onArenaOfflineMyBrigade;
    }

    void setBrigade()
    {
        BrigadeSet  bs = GlobalCache.p_viewer.arena_offline_info.defence_brigade;

        UInt64      upt = 0;

        // Clears all slots before filling, so positions without a hero stay blank.
        Array.ForEach(this.avas, x => x.setNotActive());
        // Slot order must match n1..f2, and at least five slots are needed.
        this.initAvaContentBase(this.avas[0], bs.n1, UnitPos.POS_N1, ref upt);
        this.initAvaContentBase(this.avas[1], bs.n2, UnitPos.POS_N2, ref upt);
        this.initAvaContentBase(this.avas[2], bs.n3, UnitPos.POS_N3, ref upt);
        this.initAvaContentBase(this.avas[3], bs.f1, UnitPos.POS_F1, ref upt);
        this.initAvaContentBase(this.avas[4], bs.f2, UnitPos.POS_F2, ref upt);

        this.power_ui.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, upt.ToString());
    }

    /// <summary>
    /// Finds the hero by barrack id. When none is found, the slot still gets initUnitHero with null
    /// and the power total is unchanged. Otherwise the hero's totalPower is added through the ref
    /// sum.
    /// </summary>
    void initAvaContentBase(AvaContentPrepareBattle acd, BarrackItemId barrack_item_id, UnitPos cur_def_pos, ref UInt64 team_power)
    {
        UnitHero    uh = GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);

        if (uh == null)
        {
            acd.initUnitHero(uh, false, true);

            return;
        }

        acd.initUnitHero(uh, false, true);
        team_power += uh.totalPower;
    }

    void onClickChangeBrigade()
    {
        Managers.dlgManager().AddDlgChangeDefTeam();
    }

    void onChangeLanguage()
    {
        this.tm_title.text = ArenaS.PROTECTIVE_TEAM;
        this.power_ui.updateTitle(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE);
    }

    /// <summary>
    /// Redraws from the latest defence set whenever the event fires while enabled.
    /// </summary>
    void onArenaOfflineMyBrigade()
    {
        this.setBrigade();
    }
}

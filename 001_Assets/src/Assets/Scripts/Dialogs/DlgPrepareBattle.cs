using UnityEngine;
using System;
using System.Collections.Generic;

// The dialog before the battle of a mission: the player's squad against the mission's one, each with its power;
// btn_ok starts the battle, btn_cancel goes to the brigade to change the squad.
public class DlgPrepareBattle : DlgBase {
    tk2dTextMesh txt_team_name_0;
    tk2dTextMesh txt_team_name_1;

    PowerStatsUI power_stats_0;
    PowerStatsUI power_stats_1;

    BattleMissionEntrance mission_entrance;

    AvaContentPrepareBattle[] ava_content_team_0;
    AvaContentPrepareBattle[] ava_content_team_1;

    FightMissionDoneInfo m_state;
    MissionId mission_idx;

    bool initialize_dlg = false;

    #region MONO BEHAVIOUR
    protected override void Awake() {
        txt_team_name_0 = transform.Find("ContentDlg/ContentTeams/ContentTeam0/TextTeamName").GetComponent<tk2dTextMesh>();
        txt_team_name_1 = transform.Find("ContentDlg/ContentTeams/ContentTeam1/TextTeamName").GetComponent<tk2dTextMesh>();

        power_stats_0 = transform.Find("ContentDlg/ContentTeams/ContentTeam0").GetComponentInChildren<PowerStatsUI>();
        power_stats_1 = transform.Find("ContentDlg/ContentTeams/ContentTeam1").GetComponentInChildren<PowerStatsUI>();

        ava_content_team_0 = transform.Find("ContentDlg/ContentTeams/ContentTeam0").GetComponentsInChildren<AvaContentPrepareBattle>();
        ava_content_team_1 = transform.Find("ContentDlg/ContentTeams/ContentTeam1").GetComponentsInChildren<AvaContentPrepareBattle>();

        mission_entrance = GetComponent<BattleMissionEntrance>();

        Array.ForEach(ava_content_team_0, x => x.rotateFromTeamIdx(TeamIdx.TEAM_IDX_FIRST));
        Array.ForEach(ava_content_team_1, x => x.rotateFromTeamIdx(TeamIdx.TEAM_IDX_SECOND));

        btn_ok.action_click             += onClickBtnBattle;
        btn_cancel.action_click         += onClickBtnBrigade;
        btn_ok.onDownUIItem             += onDownBtnBattle;

        sound_dlg_close = SoundUIId.NO_SOUND_ID;

        base.Awake();
    }

    void OnEnable() {
        if (initialize_dlg) reInit();
    }
    #endregion

    public void initPrepareBattle(FightMissionDoneInfo m_state) {
        this.m_state = m_state;
        mission_idx = m_state.getMissionId();
        Dbg.logFormat("DlgPrepareBattle.initPrepareBattle( map_id {0}, mission_id {1} )", mission_idx.map_id, mission_idx.mission_id);

        setTitle(MissionNames.getMissionName(mission_idx, true));
        reInit();
        initialize_dlg = true;
    }

    void reInit() {
        iniTeam0();
        iniTeam1();
        btn_ok.setInteractive(MissionModel.canStartFightMission(mission_idx.map_id, mission_idx.mission_id));
    }

    void iniTeam0() {
        List<UnitHero> units = GlobalCache.p_viewer.units;
        ulong power = 0;

        Array.ForEach(ava_content_team_0, x => x.setNotActive());

        foreach (UnitHero unit in units) {
            if (unit != null && unit.inBrigade) {
                ava_content_team_0[(sbyte)unit.basic_data.posInBrigade].initUnitHero(unit, true, true);
                power += unit.totalPower;
            }
        }

        power_stats_0.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, string.Format("{0}", power));
    }

    void iniTeam1() {
        Array.ForEach(ava_content_team_1, x => x.setNotActive());

        foreach (MissionUnit mission_unit in m_state.fightMission.units) {
            ava_content_team_1[(sbyte)mission_unit.unitPos].initMissionUnit(mission_unit);
        }

        power_stats_1.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, string.Format("{0}", m_state.unitsTotalPower));
    }

    void onClickBtnBrigade() {
        Managers.dlgManager().hideAllDlg(false);
        Managers.brigadePanel().setFromMission();
        Managers.scnManager().setViewScene(SceneLocationId.LOC_BRIGADE, SceneLocationId.LOC_MISSIONS);
    }

    void onDownBtnBattle(tk2dUIItem uiitem) {
        mission_entrance.showWhyCantStartBattle(mission_idx.map_id, uiitem, false);
    }

    void onClickBtnBattle() {
        mission_entrance.startFightMission(mission_idx.map_id, mission_idx.mission_id);
    }

    override public void closeDlg() {
        base.closeDlg();
        initialize_dlg = false;
    }

    #region ON_CHANGE_LANGUAGE
    override protected void onChangeLanguage() {
        btn_ok.setName(BaseS.TO_BATTLE);
        btn_cancel.setName(DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE);
        txt_team_name_0.text = BaseS.YOURSQUAD;
        txt_team_name_1.text = BaseS.OPPONENT;
    }
    #endregion
}

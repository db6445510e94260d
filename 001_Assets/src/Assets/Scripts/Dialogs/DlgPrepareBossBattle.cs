/*
 * Prepares a boss battle. initPrepareBattle stores the mission id, fills the player's team avatars
 * and total power, and decides whether the battle button is interactive. While enabled, the dialog
 * listens for boss events and skill-point changes and re-checks the button on each. When the
 * button is locked and the prize-received delay is active, a coroutine waits out that delay and
 * checks again. initialize_dlg lets OnEnable refresh only after initPrepareBattle has run, and
 * closeDlg clears it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DlgPrepareBossBattle : DlgBase {
    tk2dTextMesh txt_team_name_0;
    tk2dTextMesh txt_team_name_1;

    PowerStatsUI power_stats_0;

    BossBattleMissionEntrance boss_mission_entrance;

    AvaContentPrepareBattle[] ava_content_team_0;

    Coroutine prize_got_delay_coroutine;

    /// <summary>
    /// Kept so the brigade button can hand it to the brigade panel for the return trip.
    /// </summary>
    byte mission_id;

    /// <summary>
    /// Set after the first initPrepareBattle and cleared by closeDlg, so re-enabling an unset
    /// dialog does not rebuild it.
    /// </summary>
    bool initialize_dlg = false;

    static System.Action<AvaContentPrepareBattle> alr;
    static System.Action<AvaContentPrepareBattle> als;

    #region MONO BEHAVIOUR
    protected override void Awake() {
        txt_team_name_0 = transform.Find("ContentDlg/ContentTeams/ContentTeam0/TextTeamName").GetComponent<tk2dTextMesh>();
        txt_team_name_1 = transform.Find("ContentDlg/ContentTeams/ContentTeam1/TextTeamName").GetComponent<tk2dTextMesh>();

        power_stats_0 = transform.Find("ContentDlg/ContentTeams/ContentTeam0").GetComponentInChildren<PowerStatsUI>();

        ava_content_team_0 = transform.Find("ContentDlg/ContentTeams/ContentTeam0").GetComponentsInChildren<AvaContentPrepareBattle>();

        boss_mission_entrance = GetComponent<BossBattleMissionEntrance>();

        rotateAvas();

        btn_ok.action_click             += onClickBtnBattle;
        btn_cancel.action_click         += onClickBtnBrigade;
        btn_ok.onDownUIItem             += onDownBtnBattle;

        // The close sound is switched off for this dialog.
        sound_dlg_close = SoundUIId.NO_SOUND_ID;

        base.Awake();
    }
    #endregion

    public void initPrepareBattle(byte mission_id) {
        Dbg.logFormat("DlgPrepareBossBattle.initPrepareBattle( mission_id {0} )", mission_id);
        this.mission_id = mission_id;
        // Team avatars and power are built before the flag is set; OnEnable relies on the flag for
        // later refreshes.
        reInit();
        initialize_dlg = true;
    }

    void reInit() {
        iniTeam0();
        iniTeam1();
        initBtnFight();
    }

    void initBtnFight() {
        bool can_start_boss_battle = BossesModel.canStartBossBattle();
        btn_ok.setInteractive(can_start_boss_battle);
        // The delay coroutine is used only when the lock comes from the prize delay. Any earlier
        // one is stopped first, so only one wait runs.
        if (!can_start_boss_battle && GlobalCache.p_viewer.bosses.isPrizeGotDelay())  {
            this.myStopCoroutine(ref prize_got_delay_coroutine);
            prize_got_delay_coroutine = StartCoroutine(prizeGotDelayCoroutine());
        }
    }

    IEnumerator prizeGotDelayCoroutine() {
        // Waits the full remaining time to the next boss fight, then re-runs initBtnFight. If the
        // button is still locked and the delay still applies, this starts a fresh wait.
        yield return new WaitForSeconds((float)GlobalCache.p_viewer.bosses.timeSpanToNextBossFight().TotalSeconds);
        initBtnFight();
    }

    void iniTeam0() {
        List<UnitHero> units = GlobalCache.p_viewer.units;
        ulong power = 0;

        // Every slot is cleared first, so slots without a brigade unit stay inactive.
        Array.ForEach(ava_content_team_0, x => x.setNotActive());

        for (int i = 0; i < units.Count; i++) {
            UnitHero unit = units[i];
            if (unit != null && unit.inBrigade) {
                // The unit's brigade position is used directly as the slot index in
                // ava_content_team_0, so positions must fall inside that array.
                sbyte pos_in_brigade = (sbyte)unit.basic_data.posInBrigade;
                AvaContentPrepareBattle new_ava = ava_content_team_0[pos_in_brigade];
                new_ava.init(true, true);
                new_ava.updateStarsLevelAva(unit.barrackItemId, unit.getLevel, unit.colorLevel);
                new_ava.initSignIcon(UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(unit));
                // Sums totalPower over brigade units only; for example, units of 1200 and 800 show
                // "2000".
                power += unit.totalPower;
            }
        }

        power_stats_0.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, string.Format("{0}",power));
    }

    void iniTeam1() {

    }

    void onClickBtnBrigade() {
        // Hides every dialog, tells the brigade panel which boss mission to return to, then
        // switches the scene from the boss location to the brigade.
        Managers.dlgManager().hideAllDlg(false);
        Managers.brigadePanel().setFromBossBattle(mission_id);
        Managers.scnManager().setViewScene(SceneLocationId.LOC_BRIGADE, SceneLocationId.LOC_BOSS);
    }

    void onDownBtnBattle(tk2dUIItem uiitem) {
        // The press handler shows the reason the battle cannot start; the click itself goes to
        // onClickBtnBattle.
        boss_mission_entrance.showWhyCantStartBattle(uiitem);
    }

    void onClickBtnBattle () {
        boss_mission_entrance.startBossBattle();
    }

    void OnEnable() {
        // Rebuilds the content on re-enable so it reflects changes made while hidden, for example
        // after visiting the brigade.
        if (initialize_dlg) reInit();
        SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
        ClientEventManagerBosses.onBossesWonCount += onBossesWonCount;
        ClientEventManagerBosses.onBossesTimeLimit += onBossesTimeLimit;
        ClientEventManagerBosses.onBossesPrizeLimit += onBossesPrizeLimit;
        ClientEventManagerBosses.onBossesPrize += onBossesPrize;
        ClientEventManagerBosses.onBossesInfo += onBossesInfo;
    }

    void OnDisable() {
        this.myStopCoroutine(ref prize_got_delay_coroutine);
        SkyViewEventManager.onChangeSkillPointsFromZero -= onChangeSkillPointsFromZero;
        ClientEventManagerBosses.onBossesWonCount -= onBossesWonCount;
        ClientEventManagerBosses.onBossesTimeLimit -= onBossesTimeLimit;
        ClientEventManagerBosses.onBossesPrizeLimit -= onBossesPrizeLimit;
        ClientEventManagerBosses.onBossesPrize -= onBossesPrize;
        ClientEventManagerBosses.onBossesInfo -= onBossesInfo;
    }

    override public void closeDlg() {
        base.closeDlg();
        // Cleared after the base close so the next OnEnable skips reInit until initPrepareBattle
        // is called again.
        initialize_dlg = false;
    }

    #region EVENTS
        void onChangeSkillPointsFromZero() {
            // Only the player's team is rebuilt, because the improvement sign on each avatar
            // depends on the unit's upgrade options.
            iniTeam0();
        }
    #endregion

    void rotateAvas() {
        Array.ForEach(ava_content_team_0, x => x.rotateFromTeamIdx(TeamIdx.TEAM_IDX_FIRST));
    }

    #region ON_CHANGE_LANGUAGE
    override protected void onChangeLanguage() {
        setTitle(DialogsS.DLG_PREPARE_BOSS_BATTLE);
        btn_ok.setName(BaseS.TO_BATTLE);
        btn_cancel.setName(DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE);
        txt_team_name_0.text = BaseS.YOURSQUAD;
        txt_team_name_1.text = BaseS.OPPONENT;
    }
#endregion

 #region OLD_MONO_BEHAVIOUR

#region EVENTS
    /// <summary>
    /// Every boss event, whatever its data, simply re-evaluates whether the battle can start.
    /// </summary>
    void onBossesWonCount(byte bosses_won_count, int time_from_prize_got) {
        initBtnFight();
    }
    void onBossesTimeLimit(int time_from_prize_got) {
        initBtnFight();
    }
    void onBossesPrizeLimit(int total_bosses_prize_today) {
        initBtnFight();
    }
    void onBossesPrize(int crystals, int gold) {
        initBtnFight();
    }
    void onBossesInfo() {
        initBtnFight();
    }

#endregion

#endregion
}

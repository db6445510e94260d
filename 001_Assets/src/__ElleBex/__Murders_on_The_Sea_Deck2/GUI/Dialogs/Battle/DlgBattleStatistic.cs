/*
 * Shows per-unit battle statistics in two columns, with the viewer's units on the left and the
 * opponent's on the right. initBattleStatistic first takes the highest damage dealt and the
 * highest damage received across all results. It then clears every slot and fills only the slots
 * of units in the current battle order, passing both maxima to each slot. Slots are matched to
 * units by brigade position, and results are matched to units by their index in the battle order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgBattleStatistic : DlgBase {

    private tk2dTextMesh txt_team_name_0;
    private tk2dTextMesh txt_team_name_1;

    /// <summary>
    /// Both arrays are filled in Awake from the children of each team container. The loops index
    /// them together, so the two columns are expected to hold the same number of slots.
    /// </summary>
    private AvaContentBattleResult[] ava_content_team_0;
    private AvaContentBattleResult[] ava_content_team_1;

    private tk2dTextMesh txt_stat_desc_0;
    private tk2dTextMesh txt_stat_desc_2;

    private int max_damage;
    private int max_damage_received;

    protected override void Awake()
    {       
        txt_title.textureGradient = 3;

        txt_team_name_0 = this.transform.Find("ContentDlg/ContentTeams/ContentTeam0/TextTeamName").GetComponent<tk2dTextMesh>();
        txt_team_name_1 = this.transform.Find("ContentDlg/ContentTeams/ContentTeam1/TextTeamName").GetComponent<tk2dTextMesh>();

        ava_content_team_0 = this.transform.Find("ContentDlg/ContentTeams/ContentTeam0").GetComponentsInChildren<AvaContentBattleResult>();
        ava_content_team_1 = this.transform.Find("ContentDlg/ContentTeams/ContentTeam1").GetComponentsInChildren<AvaContentBattleResult>();

        // Each slot is told its column's team index once here; initBattleStatistic later only
        // refreshes the slot's content.
        for (sbyte i = 0; i < ava_content_team_0.Length; i++)
        {
            ava_content_team_0[i].initTeam(TeamIdx.TEAM_IDX_FIRST);
            ava_content_team_1[i].initTeam(TeamIdx.TEAM_IDX_SECOND);
        }

        txt_stat_desc_0 = this.transform.Find("ContentDlg/ContentStatsDesc/StatsDesc0").GetComponentInChildren<tk2dTextMesh>();
        txt_stat_desc_2 = this.transform.Find("ContentDlg/ContentStatsDesc/StatsDesc2").GetComponentInChildren<tk2dTextMesh>();

        btn_ok.action_click += closeDlg;

        base.Awake();
    }

    public void initBattleStatistic(List<UnitResult> units_results)
    {
        // The maxima are computed before any slot is filled because every initAva call receives
        // them.
        max_damage = getMaxDamage(units_results);
        max_damage_received = getMaxDamageReceived(units_results);

        for (int i = 0; i < ava_content_team_0.Length; i++)
        {
            // Every slot is cleared first, so positions with no unit in this battle stay inactive
            // instead of showing an earlier battle.
            ava_content_team_0[i].setNotActive();
            ava_content_team_1[i].setNotActive();
        }
        
        initAllAvatars(units_results);
    }

    private void initAllAvatars(List<UnitResult> units_results)
    {
        BattleUnitsHolder units_order = CurState.cur_battle_processor.units_order;
        int cur_unit_index = 0;

        for (byte i = 0; i < units_order.Count; i++)
        {
            BattleUnit battle_unit = units_order[i];
            // Results are read by position in the battle order. cur_unit_index always equals i, so
            // units_results must hold at least as many entries as units_order.
            UnitResult unit_result = units_results[cur_unit_index];

            if (BattleModel.isInViewerTeam(battle_unit.teamIdx))
            {
                // posInBrigade picks the slot within the column; for example, a viewer unit at
                // position 2 goes to ava_content_team_0[2].
                showStats(ava_content_team_0[(int)battle_unit.posInBrigade], battle_unit, unit_result);
            }
            else
            {
                showStats(ava_content_team_1[(int)battle_unit.posInBrigade], battle_unit, unit_result);
            }
            cur_unit_index++;
        }
    }

    private void showStats(AvaContentBattleResult ava_statistic, BattleUnit battle_unit, UnitResult unit_result)
    {
        ava_statistic.initAva(battle_unit, unit_result, this.max_damage, this.max_damage_received);
    }

    private int getMaxDamage(List<UnitResult> units_results)
    {
        // The scan starts from the first entry, so the list needs at least one result; indexing an
        // empty list throws.
        int max_damage = units_results[0].statistics.damage_made;

        foreach (UnitResult unit_result in units_results)
        {
            if (unit_result.statistics.damage_made > max_damage)
            {
                max_damage = unit_result.statistics.damage_made;
            }
        }
        return max_damage;
    }

    private int getMaxManaSpend(List<UnitResult> units_results)
    {
        int max_mana_spent = units_results[0].statistics.mana_spent;

        foreach (UnitResult unit_result in units_results)
        {
            if (unit_result.statistics.mana_spent > max_mana_spent)
            {
                max_mana_spent = unit_result.statistics.mana_spent;
            }
        }
        return max_mana_spent;
    }

    /// <summary>
    /// The same scan as getMaxDamage, run over damage_received.
    /// </summary>
    private int getMaxDamageReceived(List<UnitResult> units_results)
    {
        int max_damage_received = units_results[0].statistics.damage_received;

        foreach (UnitResult unit_result in units_results)
        {
            if (unit_result.statistics.damage_received > max_damage_received)
            {
                max_damage_received = unit_result.statistics.damage_received;
            }
        }
        return max_damage_received;
    }

    protected override void onChangeLanguage()
    {
        // Runs on every language change and sets each fixed label of the dialog, including the two
        // statistic descriptions.
        setTitle(DialogsS.DLG_BATTLE_STATISTIC_TITLE);
        btn_ok.setName(BaseS.CLOSE);

        txt_team_name_0.text = BaseS.YOURSQUAD;
        txt_team_name_1.text = BaseS.OPPONENT;
        tk2dTextMeshExpands.scaledOneLineText(txt_stat_desc_0, DialogsS.DLG_BATTLE_STATISTIC_DESC_0);
        tk2dTextMeshExpands.scaledOneLineText(txt_stat_desc_2, DialogsS.DLG_BATTLE_STATISTIC_DESC_2);
    }

}

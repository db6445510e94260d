/*
 * Holds two lists of five avatar widgets, left for the viewer's team and right for the other, and
 * maps a unit's team and brigade position to its widget. initAvas deactivates and orients all ten
 * avatars, sets one up per unit and marks dead ones. It then records the left column's world
 * positions, which BattlePanelUIOrder reuses, mirrored for the right column, to send avatars home.
 * hasAvasPosition stays false until initAvas has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePanelUIAvas : MonoBehaviour {
    public List<AvaContentBattle> ava_content_left_list;
    public List<AvaContentBattle> ava_content_right_list;

    //инициализация аватарок
    public void initAvas(BattleUnitsHolder battle_units_holder, TeamAuras team_auras) {
        resetAvas();
        
        BattleUnit bu = null;
        AvaContentBattle ava_cont = null;
        // Slots without a unit stay inactive from resetAvas.
        for (byte i = 0; i < battle_units_holder.Count; i++) {
            bu = battle_units_holder[i];
            ava_cont = avaContentBattle(bu);
            ava_cont.initAva(bu, team_auras);
            if (!bu.isAlive) {
                ava_cont.setDie();
            }

        }

        // Clearing first keeps exactly five entries after repeated inits; only left column
        // positions are stored.
        ava_pos_list.Clear();
        for (sbyte i = 0; i < 5; i++) {
            ava_pos_list.Add(ava_content_left_list[i].transform.position);
        }
    }

    //сброс аватарок
    private void resetAvas() {
        for (sbyte i = 0; i < 5; i++) {
            ava_content_left_list[i].setNotActive();
            ava_content_right_list[i].setNotActive();
            ava_content_left_list[i].rotateFromTeamIdx(TeamIdx.TEAM_IDX_FIRST);
            ava_content_right_list[i].rotateFromTeamIdx(TeamIdx.TEAM_IDX_SECOND);
        }
    }

    //выключить все подсветки аваторкам и скилам
    public void disableGlowAvas() {
        for (sbyte i = 0; i < 5; i++) {
            ava_content_left_list[i].setEnableGlow(false, HeroAvaGlowMode.NONE);
            ava_content_right_list[i].setEnableGlow(false, HeroAvaGlowMode.NONE);
        }
        // Turning the skill borders off also resets the sub status text through setSkillBorder.
        Managers.battlePanel().skills.setSkillBorder(false, false, false);  //выключить скилы
    }

    //получить аватарку персонажа
    public AvaContentBattle avaContentBattle(BattleUnit bu) {
        return avaContentBattle(bu.teamIdx, bu.posInBrigade);
    }
    public AvaContentBattle avaContentBattle(TeamIdx team_idx, UnitPos unit_pos) {
        return avaContentBattle(BattleModel.isInViewerTeam(team_idx), unit_pos);
    }
    public AvaContentBattle avaContentBattle(bool left_list, UnitPos unit_pos) {
        // unit_pos is the list index 0 to 4, so each list needs five entries.
        return left_list ? ava_content_left_list[(sbyte)unit_pos] : ava_content_right_list[(sbyte)unit_pos];
    }

    public Vector3 avaPosition(int idx) {
        return ava_pos_list[idx];
    }
    public bool hasAvasPosition {
        get { return ava_pos_list.Count > 0; }
    }

    private List<Vector3> ava_pos_list = new List<Vector3>();
}

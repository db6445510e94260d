/*
 * Cycles the battle speed through 1.0, 1.5 and 2.0 on each click. It shows the speed as a label
 * such as x1.5, applies it to the battle controller and saves it to `LocalSave`.
 */
using UnityEngine;
using System;

public class BtnSpeedBattle : MonoBehaviour
{

#region FIELDS

    private tk2dTextMesh txt_btn_label;

    private float battle_speed_cur = 1.5f;

#endregion

#region SYSTEM_METHODS

    void Awake()
    {
        txt_btn_label = gameObject.GetComponentInChildren<tk2dTextMesh>();

        // The saved speed is only displayed here. It is range-checked and applied when all players
        // are ready (outside tutorials) or on a click.
        battle_speed_cur = LocalSave.battle_speed;

        txt_btn_label.text = String.Format("x{0:0.0}", battle_speed_cur);

        GetComponent<ButtonScript>().setDesc(true, DialogsS.TOOLTIP_SPEED_BATTLE);

        ClientEventManagerBattle.onAllPlayersReady += onAllPlayersReady;
    }

    void OnDestroy()
    {
        ClientEventManagerBattle.onAllPlayersReady -= onAllPlayersReady;
    }

    void onAllPlayersReady(byte cur_unit_idx)
    {
        if (!Managers.tutorialManager().playTutorial)
        {
            setBtnSpeedBattle();
        }
    }

#endregion

#region BUTTON_CALLBACKS

    public void onBtnClick()
    {
        battle_speed_cur += 0.5f;

        setBtnSpeedBattle();
    }

    void setBtnSpeedBattle()
    {
        // Out-of-range values wrap to 1: 2.0 + 0.5 = 2.5 fails the check, so the cycle restarts at
        // 1.0.
        if (battle_speed_cur < 1f
                || battle_speed_cur > 2f)
        {
            battle_speed_cur = 1f;
        }

        txt_btn_label.text = String.Format("x{0:0.0}", battle_speed_cur);

        Managers.battleController().initBattleSpeed(battle_speed_cur);

        LocalSave.battle_speed = battle_speed_cur;
    }

#endregion

}

/*
 * Opens the battle pause menu dialog on a button click or when the application is paused. It also
 * keeps the button's tooltip text in step with the current language.
 */
using UnityEngine;

public class BtnMenuBattle : MonoBehaviour
{

#region FIELDS

    private ButtonScript btn_base;

#endregion

#region SYSTEM_METHODS

    void Awake()
    {
        btnBase.action_click += onBtnClick;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        // Called once directly so the tooltip is set before any language change arrives.
        onChangeLanguage();
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

#endregion

#region BUTTON_CALLBACKS

    void onBtnClick()
    {
        showPauseMenuDlg();
    }

#endregion

#region PAUSE_MENU

    void OnApplicationPause(bool pause_status)
    {
        // Opens the menu only on pause, not on resume, and not while loading blocks the GUI or
        // once a battle result exists.
        if (pause_status && !Managers.blockedGUI().isBlockedLoading && (CurState.battle_result == null))
        {
            showPauseMenuDlg();
        }
    }

    void showPauseMenuDlg()
    {
        // Ставим игру на паузу.
        Managers.dlgManager().AddDlgBattleMenu();
    }

#endregion

#region DELEGATES

    void onChangeLanguage()
    {
        btnBase.setDesc(true, DialogsS.TOOLTIP_MENU_BATTLE);
    }

#endregion

#region PROPERTIES

    public ButtonScript btnBase
    {
        get
        {
            // (!) Такой вызов дергает GetComponent, так что в Awake прежде всего инициализируем кнопку.
            if (btn_base == null)
            {
                btn_base = GetComponent<ButtonScript>();
            }

            return btn_base;
        }
    }

#endregion

}

/*
 * Confirms quitting the game: OK quits through Starter.applicationQuit(false), while the cancel
 * button and the ResumeZone item both just close the dialog.
 */
using UnityEngine;

public class DlgExitFromGame : DlgBase
{
    protected override void Awake()
    {
        //  возобновление игры
        tk2dUIItem btn_close_dlg      = transform.Find("ResumeZone").GetComponent<tk2dUIItem>();
        btn_close_dlg.OnClick += closeDlg;

        //  выход
        btn_ok.action_click       +=  onClickBtnOk;

        //  назад
        btn_cancel.action_click   +=  onClickBtncancel;

        base.Awake();
    }

    void onClickBtnOk()
    {
        Starter.applicationQuit(false);
    }

    void onClickBtncancel()
    {
        closeDlg();
    }

    protected override void onChangeLanguage()
    {
        // When the language changes, the title, subtitle and both button labels are reloaded from
        // DialogsS.
        setTitle(DialogsS.DLG_EXIT_FROM_GAME_TITLE);
        setSubtitle(DialogsS.DLG_EXIT_FROM_GAME_SUBTITLE);
        btn_ok.setName(DialogsS.DLG_EXIT_FROM_GAME_BTN_OK);
        btn_cancel.setName(DialogsS.DLG_EXIT_FROM_GAME_BTN_CANCEL);
    }
}

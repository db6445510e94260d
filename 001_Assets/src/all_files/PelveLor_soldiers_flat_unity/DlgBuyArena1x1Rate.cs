/*
 * A dialog for buying the 1x1 arena rate for 5 crystals. The subtitle colour and the OK button
 * state follow the viewer's crystal balance, refreshed on each enable and on money events. OK
 * calls ArenaModel.buyRate. The dialog closes when the viewer-rate event arrives, not on the click
 * itself.
 */
using System;
using UnityEngine;

public class DlgBuyArena1x1Rate : DlgBase
{
    protected override void Awake()
    {
        btn_ok.action_click += onBtnOkClick;
        btn_ok.onDownUIItem += onDownUIItem;

        base.Awake();
    }

    void OnEnable()
    {
        ClientEventManagerMain.onViewerRate += onViewerRate;
        ClientEventManagerMain.onViewerMoney += onViewerMoney;

        // Drawn on every enable, so a reopened dialog shows the current balance.
        drawDlg();
    }

    void OnDisable()
    {
        ClientEventManagerMain.onViewerRate -= onViewerRate;
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
    }

    void drawDlg()
    {
        Boolean has = GlobalCache.p_viewer.hasCrystalMoney(5, false);
        // Red when fewer than 5 crystals are available, yellow otherwise.
        TextGradient gradient = has ? TextGradient.YELLOW : TextGradient.RED;

        tk2dTextMeshExpands.textWith2Colors(
            txt_subtitle,
            DialogsS.DLG_BUY_ARENA_1X1_RATE_SUBTITLE,
            gradient,
            5
        );

        // OK is interactive only when the viewer has at least 5 crystals.
        btn_ok.setInteractive(has);
    }

    void onViewerMoney(MoneyInfo money)
    {
        drawDlg();
    }

    void onViewerRate()
    {
        // Closes only once the rate event confirms the purchase.
        closeDlg();
    }

    void onBtnOkClick()
    {
        ArenaModel.buyRate();
    }

    void onDownUIItem(tk2dUIItem uiitem)
    {
        Managers.dlgManager().AddDlgNeedMoney(0, 5, true);
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_BUY_ARENA_1X1_RATE_TITLE);

        btn_ok.setName(BaseS.BUY);
        btn_cancel.setName(BaseS.CANCEL);
    }
}

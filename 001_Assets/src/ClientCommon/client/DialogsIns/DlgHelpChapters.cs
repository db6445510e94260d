/*
 * Sets up the help chapter list: Awake finds six BtnHelpChapterUI buttons, and Start gives each
 * one a chapter and an icon.
 */
using UnityEngine;

public class DlgHelpChapters : DlgBase
{
    BtnHelpChapterUI[] btns_help_detail;

    protected override void Awake()
    {
        btns_help_detail = GetComponentsInChildren<BtnHelpChapterUI>();
        base.Awake();
    }

    private void Start()
    {
        // Buttons are matched by their order among the children, so the hierarchy needs at least
        // six, and that order fixes which chapter each button shows.
        btns_help_detail[0].init(HelpChapterId.BATTLE, IconBtnsName.SWARDS);
        btns_help_detail[1].init(HelpChapterId.HEROES, IconBtnsName.HELMET);
        btns_help_detail[2].init(HelpChapterId.RESOURCES, IconBtnsName.ALMAZ);
        btns_help_detail[3].init(HelpChapterId.RUNES, IconBtnsName.CUT_RECT);
        btns_help_detail[4].init(HelpChapterId.LOCATION, IconBtnsName.LEAF2);
        btns_help_detail[5].init(HelpChapterId.SHOPITEMS, IconBtnsName.HATCHET);
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_HELP_MAIN_TITLE);
    }
}

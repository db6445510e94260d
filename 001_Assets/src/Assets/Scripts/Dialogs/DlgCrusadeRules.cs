/*
 * Crusade rules dialog that only fills in its title, help-text subtitle and close-button label
 * when the language changes.
 */
using UnityEngine;

public class DlgCrusadeRules : DlgBase {

    #region ON_CHANGE_LANGUAGE
    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_CRUSADE_RULES_TITLE);
        setSubtitle(HelpS.ITEM_5_3_0_DESCR);
        btn_close.setName(BaseS.CLOSE);
    }
    #endregion
}

/*
 * Tabbed settings dialog. It remembers the language when it opens and, on close, reapplies the
 * saved language only if it changed meanwhile, so a language picked in a tab takes effect when the
 * dialog closes. Tab captions are refreshed on language change, and changeTabs switches the tab
 * group by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgSetting : DlgBase
{
    tk2dUIToggleButtonGroup toggle_button_group;
    SubTitle sub_title;

    LanguageCode language_code_on_opened;

    protected override void Awake()
    {
        toggle_button_group = GetComponentInChildren<tk2dUIToggleButtonGroup>();

        sub_title = GetComponentInChildren<SubTitle>();
        // SubTitle delivers its messages to this dialog's object, which is where onChange is
        // received.
        sub_title.sendMessageTarget = gameObject;

        base.Awake();
    }

    protected override void onChangeLanguage()
    {
        setTitle(SettingsS.DLG_SETTING_TITLE);

        // Five captions in tab order; renameTabs matches them to tabs by position.
        List<string> new_names = new List<string>();
        new_names.Add(SettingsS.DLG_SETTING_TAB_0);
        new_names.Add(SettingsS.DLG_SETTING_TAB_1);
        new_names.Add(SettingsS.DLG_SETTING_TAB_2);
        new_names.Add(SettingsS.DLG_SETTING_TAB_3);
        new_names.Add(SettingsS.DLG_SETTING_TAB_4);
        sub_title.renameTabs(new_names);
    }


    /// <summary>
    /// Tab-change callback; it only logs the selected index.
    /// </summary>
    public void onChange(int selected_id)
    {
        Dbg.logFormat("SettingDlg.onChange( selected_id {0} )", selected_id);
    }

    public void changeTabs(int select_tab)
    {
        toggle_button_group.SelectedIndex = select_tab;
    }

    /// <summary>
    /// Snapshot taken each time the dialog opens, compared in closeDlg.
    /// </summary>
    void OnEnable()
    {
        language_code_on_opened = LocalSave.language;
    }

    public override void closeDlg()
    {
        if (language_code_on_opened != LocalSave.language)
        {
            Localization.getInstance().setLang(LocalSave.language);
        }

        base.closeDlg();
    }
}

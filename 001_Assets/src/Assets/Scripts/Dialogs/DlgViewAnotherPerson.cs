/*
 * Profile dialog for any person, the viewer included, with tabs for main info, brigade and awards.
 * init stores the person, selects tab 0 and fills it, and sets the title from the person's name;
 * the title then follows onNameChanged events while the dialog is enabled. The change-nickname
 * button and a live clock are shown only on the viewer's own profile. onChange fills the part that
 * matches a tab index.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientDataStructures;
using ClientDataStructures.UI;
using Controls;
using ClientServices;

public class DlgViewAnotherPerson : DlgBase
{
    tk2dUIToggleButtonGroup toggle_button_group;
    SubTitle sub_title;

    HumanPerson another_person;

    ViewAnotherPersonMainPart main_part;
    ViewAnotherPersonBrigadePart brigade_part;
    ViewAnotherPersonAwardPart award_part;

    tk2dTextMesh tm_game_time;
    bool is_my_uid;

    protected override void Awake()
    {
        toggle_button_group = GetComponentInChildren<tk2dUIToggleButtonGroup>();
        sub_title = GetComponentInChildren<SubTitle>();
        // Messages from the subtitle tabs are sent to this dialog's object.
        sub_title.sendMessageTarget = this.gameObject;
        // The true argument includes inactive children, so parts hidden behind other tabs are
        // still found.
        main_part = GetComponentInChildren<ViewAnotherPersonMainPart>(true);
        brigade_part = GetComponentInChildren<ViewAnotherPersonBrigadePart>(true);
        award_part = GetComponentInChildren<ViewAnotherPersonAwardPart>(true);
        tm_game_time = transform.Find("ContentDlg/tmGameTime").GetComponent<tk2dTextMesh>();

        btn_ok.action_click += clickChangeNickname;

        base.Awake();
    }

    void OnEnable()
    {
        ClientEventManagerMain.onNameChanged += onNameChanged;
    }

    void OnDisable()
    {
        ClientEventManagerMain.onNameChanged -= onNameChanged;
    }

    public void init(HumanPerson another_person)
    {
        this.another_person = another_person;
        // The person is assigned first because onChange returns early while another_person is
        // null.
        changeTabs(0);
        onChange(0);
        onNameChanged();
        // A matching uid means the viewer is looking at their own profile.
        is_my_uid = GlobalCache.p_viewer.uid.uid == another_person.uid.uid;
        btn_ok.gameObject.SetActive(is_my_uid);
        // не будем пытатьс€ отображать игровое время у чужих
        tm_game_time.gameObject.SetActive(is_my_uid);
    }

    void onNameChanged()
    {
        setTitle(MainModel.getPersonName(another_person));
    }

    void clickChangeNickname()
    {
        Managers.dlgManager().addDlgEnterNickname();
    }

    /// <summary>
    /// Index 2 has no part to fill. Any index outside 0..3 resets the tabs to 0 and fills the main
    /// part.
    /// </summary>
    public void onChange(int selected_id)
    {
        if (another_person == null)
            return;

        switch (selected_id)
        {
            case 0:
                main_part.init(another_person);
                break;
            case 1:
                brigade_part.init(another_person);
                break;
            case 2:
                break;
            case 3:
                award_part.init(another_person);
                break;
            default: changeTabs(0); onChange(0); break;
        }
    }

    public void changeTabs(int select_tab)
    {
        toggle_button_group.SelectedIndex = select_tab;
    }

    protected override void onChangeLanguage()
    {
        List<string> titles = new List<string>();

        titles.Add(DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_TAB_0); // нформаци€
        titles.Add(DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_TAB_1); // јрмейска€ группа
        titles.Add(DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_TAB_2); // тал€нты
        titles.Add(DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_TAB_3); // награды

        sub_title.renameTabs(titles);
        btn_ok.setDesc(true, DialogsS.DLG_PERSON_INFO_CHANGE_NICKNAME);
    }

    /// <summary>
    /// Clock for the viewer's own profile only, rewritten every frame from MyTime.Now as HH:mm:ss.
    /// </summary>
    void Update()
    {
        if (tm_game_time == null) return;
        if (!is_my_uid) return;

        tm_game_time.text = string.Format("{0:HH:mm:ss}", MyTime.Now);
    }
}

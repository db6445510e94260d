/*
 * Dialog for choosing or changing the viewer's nickname. Awake wires the buttons and seeds the
 * input. init then picks one of two modes. In first-time naming mode (set_viwer_name true) there
 * is no cancel button and no price. In paid rename mode the cancel button and crystal price are
 * shown and OK is shifted. Every frame Update normalizes what is typed and revalidates it through
 * checkInputName, which drives the error text and the OK button. OK submits through MainModel, and
 * the dialog closes when onPlayerName arrives or shows the server's error through
 * onErrorPlayerName. In naming mode a coroutine toggles a tutorial finger over the input while it
 * is empty and unfocused.
 */
using UnityEngine;
using System;
using System.Collections;
using Controls;
using ClientServices;
using AssemblyCSharp;
using Assets.Scripts.UI.Tutorial;

public class DlgEnterNickname : DlgBase
{
    tk2dUITextInput ti_name;
    tk2dTextMesh tm_error;
    tk2dTextMesh tm_price_title;
    tk2dTextMesh tm_price_value;
    /// <summary>
    /// Taken from MainModel.canSetViewerNickName in init; chooses the validator, the submit call
    /// and which widgets are shown.
    /// </summary>
    bool set_viwer_name;
    /// <summary>
    /// Name sent with the last OK press; onErrorPlayerName formats its message with this value
    /// rather than with the current input.
    /// </summary>
    string str_nick_name = string.Empty;
    /// <summary>
    /// Normalized form of the last text processed; Update compares the raw input against it to skip
    /// work when nothing changed.
    /// </summary>
    string str_last_name = string.Empty;

    protected override void Awake()
    {
        ti_name = transform.Find("ContentDlg/TextInput").GetComponent<tk2dUITextInput>();
        tm_error = transform.Find("ContentDlg/TextError").GetComponent<tk2dTextMesh>();
        tm_price_title = transform.Find("ContentDlg/Value/Title").GetComponent<tk2dTextMesh>();
        tm_price_value = transform.Find("ContentDlg/Value").GetComponent<tk2dTextMesh>();

        btn_ok.action_click += onBtnOkClick;
        btn_ok.onDownUIItem += onDownUIItem;
        btn_cancel.action_click += onBtnCancelClick;

        // set_viwer_name is still false here, so this first check uses the rename validator until
        // init recomputes the mode.
        updateTextField(GlobalCache.viewerName());

        base.Awake();
    }

    /// <summary>
    /// Normalizes a candidate, stores it as the last processed name, shows it as the placeholder of
    /// the empty input and validates it. It returns the normalized text so Update can write it back
    /// into the field.
    /// </summary>
    string updateTextField(string new_name)
    {
        str_last_name = MainModel.normalizePlayerName(new_name);

        ti_name.emptyDisplayText = str_last_name;

        checkInputName(str_last_name);

        return str_last_name;
    }

    public void init()
    {
        // The field is cleared so the current name appears only as placeholder text; Update treats
        // an empty field as a request to validate the viewer's current name.
        ti_name.Text = string.Empty;

        set_viwer_name = MainModel.canSetViewerNickName();

        setTitle(set_viwer_name ? DialogsS.DLG_ENTER_NICKNAME_TITLE : DialogsS.DLG_ENTER_NICKNAME_TITLE2);

        tm_error.gameObject.SetActive(false);
        // Provisional OK state; the updateTextField call below reaches checkInputName, which sets
        // it again from the validation result.
        btn_ok.setInteractive(set_viwer_name);
        btn_cancel.gameObject.SetActive(!set_viwer_name);
        tm_price_title.gameObject.SetActive(!set_viwer_name);
        tm_price_value.gameObject.SetActive(!set_viwer_name);
        // In rename mode OK is moved -120 along X inside its anchor, where the cancel button is
        // visible; in naming mode it stays at 0.
        btn_ok.moveInsideAnchorX(!set_viwer_name ? -120 : 0);

        updateTextField(GlobalCache.viewerName());

        // The finger hint runs only in naming mode; OnDisable removes the finger under the same
        // condition.
        if (set_viwer_name)
        {
            StartCoroutine(showFingerCoroutine());
        }
    }

    void OnEnable()
    {
        ClientEventManagerMain.onViewerMoney += onMoney;
        ClientEventManagerMain.onPlayerName += onPlayerName;
        ClientEventManagerErrors.onErrorPlayerName += onErrorPlayerName;
        // The price text is refreshed on every enable, so a changed rename cost shows the next
        // time the dialog opens.
        tm_price_value.text = MainModel.getReNameCrystalCost().ToString();
    }

    void OnDisable()
    {
        ClientEventManagerMain.onViewerMoney -= onMoney;
        ClientEventManagerMain.onPlayerName -= onPlayerName;
        ClientEventManagerErrors.onErrorPlayerName -= onErrorPlayerName;
        if (set_viwer_name)
        {
            Managers.tutorialPanel().deleteHelperFinger(FingerId.NICKNAME, true);
            StopCoroutine(showFingerCoroutine());
        }
    }

    /// <summary>
    /// Runs every frame. If the raw input differs from the last processed name, it is normalized
    /// and validated. If normalization changes the text, the normalized version is written back
    /// into the field, so the next frame sees equal strings and returns early. An empty field falls
    /// back to the viewer's current name.
    /// </summary>
    void Update()
    {
        string cur_input = ti_name.Text;

        if (str_last_name.Equals(cur_input))
            return;

        if (cur_input.Equals(string.Empty))
        {
            // Skips the fallback when that name is already the last processed one, so an empty
            // field does not revalidate every frame.
            if (str_last_name.Equals(MainModel.normalizePlayerName(GlobalCache.viewerName())))
                return;
            updateTextField(GlobalCache.viewerName());
        }
        else
            ti_name.Text = updateTextField(cur_input);
    }

    /// <summary>
    /// Polls once per frame and calls the tutorial panel only when the wanted state flips, so the
    /// finger is added or deleted once per change rather than every frame.
    /// </summary>
    IEnumerator showFingerCoroutine()
    {
        bool finger_shown = false;
        while (true)
        {
            yield return null;

            bool show_finger = !ti_name.IsFocus && string.IsNullOrEmpty(ti_name.Text);
            if (show_finger != finger_shown)
            {
                finger_shown = show_finger;
                if (show_finger)
                {
                    Managers.tutorialPanel().addHelperFinger(ti_name.transform, null, TutorialPanel.SIZE_BATTLE_SKILL, false, FingerId.NICKNAME, sorting_layer_name);
                }
                else
                {
                    Managers.tutorialPanel().deleteHelperFinger(FingerId.NICKNAME, true);
                }
            }
        }
    }

    /// <summary>
    /// Chooses the first-naming or the rename validator by mode and fills the error text on
    /// failure. In every case it shows the error only when there is one and enables OK only when
    /// there is none.
    /// </summary>
    void checkInputName(string name_candidate)
    {
        MainModel.SetNameErrorCode error_code = set_viwer_name ? MainModel.canSetPlayerNameAndWhy(name_candidate) : MainModel.canSetPlayerRenameAndWhy(name_candidate);
        bool ok = error_code == MainModel.SetNameErrorCode.NO_ERROR;
        if (!ok)
            displayError(error_code, name_candidate);

        tm_error.gameObject.SetActive(!ok);
        btn_ok.setInteractive(ok);
    }


    /// <summary>
    /// The server accepted a name; the dialog closes whatever the arguments are.
    /// </summary>
    void onPlayerName(string player_name, ushort name_change_count)
    {
        closeDlg();
    }

    /// <summary>
    /// The server rejected the submitted name, so the message refers to str_nick_name, the name
    /// that was sent. OK stays disabled until the input changes and checkInputName runs again.
    /// </summary>
    void onErrorPlayerName(MainModel.SetNameErrorCode error_code)
    {
        displayError(error_code, str_nick_name);

        btn_ok.setInteractive(false);
        tm_error.gameObject.SetActive(true);

        Managers.tipManager().AddTooltipMessage(DialogsS.DLG_ENTER_NICKNAME_WRONG_NAME);
    }

    void displayError(MainModel.SetNameErrorCode error_code, string name_candidate)
    {
        tm_error.text = displayErrorMsg(error_code, name_candidate);
    }

    /// <summary>
    /// Maps each error code to a localized message. The numbers 4 and 15 go into the too-short and
    /// too-long messages, and any unlisted code gives an empty string.
    /// </summary>
    string displayErrorMsg(MainModel.SetNameErrorCode error_code, string name_candidate)
    {
        switch (error_code)
        {
            case MainModel.SetNameErrorCode.TOO_SHORT: return string.Format(DialogsS.DLG_ENTER_NICKNAME_ERROR_TOO_SHORT, 4);
            case MainModel.SetNameErrorCode.TOO_LONG: return string.Format(DialogsS.DLG_ENTER_NICKNAME_ERROR_TOO_LONG, 15);
            case MainModel.SetNameErrorCode.HAS_INCORRECT_CHAR: return string.Format(DialogsS.DLG_ENTER_NICKNAME_ERROR_HAS_INCORRECT_CHAR, (MainModel.incorrectCharInName(name_candidate)));
            case MainModel.SetNameErrorCode.IS_ALREADY_TAKEN: return string.Format(DialogsS.DLG_ENTER_NICKNAME_ERROR_IS_ALREADY_TAKEN, name_candidate);
            case MainModel.SetNameErrorCode.IS_NO_HAVE_MONEY: return string.Format(DialogsS.DLG_ENTER_NICKNAME_ERROR_IS_NO_HAVE_MONEY, MainModel.getReNameCrystalCost());
            case MainModel.SetNameErrorCode.IS_DEFAULT_NAME: return string.Format(DialogsS.DLG_ENTER_NICKNAME_ERROR_IS_DEFAULT_NICK);
            case MainModel.SetNameErrorCode.PLAYER_NAME_NOT_DEFAULT: return string.Format(DialogsS.DLG_ENTER_NICKNAME_ERROR_PLAYER_NAME_NOT_DEFAULT, "Player");
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Ignores money updates while the dialog is inactive. Otherwise it rechecks the current input
    /// half a second later, so a result that depends on the balance, such as IS_NO_HAVE_MONEY, is
    /// refreshed.
    /// </summary>
    void onMoney(MoneyInfo money)
    {
        if (!gameObject.activeInHierarchy)
        {
            Dbg.logErr("DlgEnterNickname.onMoney()   call in disable dlg!");
            return;
        }

        // —синхронизаци€ со Store сначала сообщает о новом количестве кристаллов, а только потом отдает оплаченную вещь.
        StartCoroutine(TweenUI.waitAndDo(0.5f, () => { checkInputName(MainModel.normalizePlayerName(ti_name.Text)); }));
    }

    /// <summary>
    /// Revalidates the last processed name before sending it. If there is an error, it is logged
    /// and the dialog closes without a request. On success OK stays disabled until the server
    /// answers with onPlayerName, which closes the dialog, or with onErrorPlayerName.
    /// </summary>
    void onBtnOkClick()
    {
        str_nick_name = str_last_name;
        MainModel.SetNameErrorCode error_code = set_viwer_name ? MainModel.canSetPlayerNameAndWhy(str_nick_name) : MainModel.canSetPlayerRenameAndWhy(str_nick_name);
        if (error_code != MainModel.SetNameErrorCode.NO_ERROR)
        {
            Dbg.logErr("DlgEnterNickname.onBtnOkClick()   cannot set name!  cur name {0}  new name {1}  error {2}  set_viwer_name {3}", GlobalCache.p_viewer.name, str_nick_name, error_code, set_viwer_name);
            closeDlg();
            return;
        }

        if (set_viwer_name)
            MainModel.setViewerNickName(str_nick_name);
        else
            MainModel.renameViewerNick(str_nick_name);

        btn_ok.setInteractive(false);
        str_last_name = str_nick_name;
    }

    /// <summary>
    /// On a press in rename mode with the unchanged current name, the subtitle pulses; the error
    /// text pulses on every press.
    /// </summary>
    void onDownUIItem(tk2dUIItem obj)
    {
        if (!set_viwer_name && str_last_name.Equals(GlobalCache.viewerName()))
        {
            StartCoroutine(TweenUI.scaleOriginalToNewAndBack(txt_subtitle.gameObject, 1, 1.1f, 0.2f, 0.6f, 0.1f));
        }
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tm_error.gameObject, 1, 1.1f, 0.15f, 0.15f, 0.1f));
    }
    
    void onBtnCancelClick()
    {
        closeDlg();
    }

    protected override void onChangeLanguage()
    {
        setSubtitle(DialogsS.DLG_ENTER_NICKNAME_LABEL);
        tm_price_title.text = DialogsS.DLG_ENTER_NICKNAME_NAME_PRICE;
        btn_ok.setName(DialogsS.DLG_ENTER_NICKNAME_BTN_ACCEPT);
        btn_cancel.setName(BaseS.CANCEL);
    }
}

/*
 * First-launch settings dialog: on enable it applies the saved mute flag, hides the upper menu,
 * switches background sound, lifts the loading block and prepares the system language list.
 * Pressing OK closes it, which applies the saved language, and then tells the Starter to continue
 * with setId.
 */
using UnityEngine;
using Prepare;

public class DlgPrepareSetting : DlgBase
{
    protected override void Awake()
    {
        btn_ok.action_click += onBtnOK;

        setClosePosition(Vector3.zero);

        base.Awake();
    }

    void OnEnable()
    {
        Dbg.log("DlgPrepareSetting.OnEnable()");
        // Mute is on when the saved audio_mute value equals 0.
        Managers.audioManager().setVolumeMute(LocalSave.audio_mute == 0);
        Managers.scnManager().forciblySetUpMenuVisible(false);
        Managers.scnManager().changeBackgroundSound();
        Managers.blockedGUI().unblockLoading();
        Localization.getInstance().initSystemLangs();
    }

    void onBtnOK()
    {
        // closeDlg runs first so the saved language is applied before Starter.setId is called.
        closeDlg();
        Managers.goManager().GetComponent<Starter>().setId();
    }

    protected override void onChangeLanguage()
    {
        setTitle(SettingsS.DLG_PREPARE_SETTING_TITLE);
        btn_ok.setName(SettingsS.DLG_PREPARE_SETTING_BTN_OK);
    }
    public override void closeDlg()
    {
        Localization.getInstance().setLang(LocalSave.language);
        base.closeDlg();
    }


}

/*
 * A mute toggle button: clicks flip the audio manager's mute flag, and the mute event redraws the
 * icon and label from that flag. `use_yellow_icon` chooses between two icon sets. Language changes
 * refresh both the label and the tooltip.
 */
using UnityEngine;
using System;

public class BtnOnOffSound : MonoBehaviour
{

#region FIELDS

    private tk2dSlicedSprite spr_icon;
    private ButtonScript btn_base;

    public bool use_yellow_icon;

#endregion

#region SYSTEM_METHODS

    void Awake()
    {
        // Requires a child at `ButtonGraphic/Icon` carrying a `tk2dSlicedSprite`.
        spr_icon = transform.Find("ButtonGraphic/Icon").GetComponent<tk2dSlicedSprite>();
        btn_base = GetComponent<ButtonScript>();
        btn_base.action_click += onBtnClick;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }
 
#endregion

#region BUTTON_CALLBACKS

    void onBtnClick()
    {
        Managers.audioManager().setVolumeMute(! Managers.audioManager().volumeMute);
    }

#endregion

#region SPRITE_STATE

    void OnEnable()
    {
        // Resynchronises with any mute change made while disabled, since the mute event is only
        // listened to between `OnEnable` and `OnDisable`.
        setStateBtn();

        UIEventManager.muteAudio += onMuteAudio;
    }

    void OnDisable()
    {
        UIEventManager.muteAudio -= onMuteAudio;
    }
    
    void onMuteAudio(bool is_mute)
    {
        setStateBtn();
    }

    void setStateBtn()
    {
        String sprite_name = null;
        
        if (use_yellow_icon)
        {
            sprite_name = Managers.audioManager().volumeMute ? "Ic_42" :
                                                               "Ic_41";
        }
        else
        {
            sprite_name = Managers.audioManager().volumeMute ? "Btn_Settings_03" :
                                                               "Btn_Settings_09";
        }

        // (!) Просим менеджер из-за атласов.
        Managers.spriteHelper().setSpriteMainLit(spr_icon, sprite_name);

        setBtnName();
    }

#endregion

#region DELEGATES

    void onChangeLanguage()
    {
        setBtnName();
        btn_base.setDesc(true, DialogsS.TOOLTIP_ON_OFF_SOUND);
    }

    void setBtnName()
    {
        // While muted, the `SOUND_ON` string is shown; otherwise the `SOUND_OFF` string is shown.
        btn_base.setName(Managers.audioManager().volumeMute ? SettingsS.DLG_PREPARE_SETTING_BTN_SOUND_ON :
                                                              SettingsS.DLG_PREPARE_SETTING_BTN_SOUND_OFF);
    }

#endregion

}

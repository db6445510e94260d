/*
 * Binds three audio sliders (overall volume, music, effects) to the audio manager and saved
 * settings. On enable the sliders get the saved values and the handlers run once, so labels and
 * audio levels match storage before the player touches anything. Slider titles follow the current
 * language through the language event, unsubscribed in OnDestroy.
 */
using UnityEngine;

public class SettingAudio : MonoBehaviour {

    public tk2dUIScrollbar sliderVolume;
    public tk2dUIScrollbar sliderMusic;
    public tk2dUIScrollbar sliderFx;

    public tk2dTextMesh txtVolume;
    public tk2dTextMesh txtMusic;
    public tk2dTextMesh txtFx;

    tk2dTextMesh volume_text;
    tk2dTextMesh music_text;
    tk2dTextMesh fx_text;

    void Awake()
    {
        volume_text = transform.Find("SliderVolume/TextTitle").GetComponent<tk2dTextMesh>();
        music_text = transform.Find("SliderMusic/TextTitle").GetComponent<tk2dTextMesh>();
        fx_text = transform.Find("SliderFx/TextTitle").GetComponent<tk2dTextMesh>();

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnEnable()
    {
        setValues();
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    /// <summary>
    /// Slider handler: shows the value as a whole percentage (0.456 becomes "46%") and passes the
    /// raw 0 to 1 value to the audio manager.
    /// </summary>
    public void onChanceVolume( tk2dUIScrollbar slider )
    {
        txtVolume.text = string.Format("{0:0}%", slider.Value * 100);
        Managers.audioManager().setVolumeValue(slider.Value);
    }

    public void onChanceMusic( tk2dUIScrollbar slider )
    {
        txtMusic.text = string.Format("{0:0}%", slider.Value * 100);
        Managers.audioManager().setMusicValue(slider.Value);
    }

    public void onChanceFx( tk2dUIScrollbar slider )
    {
        txtFx.text = string.Format("{0:0}%", slider.Value * 100);
        Managers.audioManager().setFxValue(slider.Value);
    }

    /// <summary>
    /// The handlers are called explicitly after setting Value, which pushes the saved levels to the
    /// audio manager and labels.
    /// </summary>
    void setValues()
    {
        sliderVolume.Value = LocalSave.audio_volume;
        sliderMusic.Value = LocalSave.audio_music;
        sliderFx.Value = LocalSave.audio_fx;

        onChanceVolume(sliderVolume);
        onChanceMusic(sliderMusic);
        onChanceFx(sliderFx);
    }

    void onChangeLanguage()
    {
        volume_text.text = SettingsS.DLG_SETTING_CONT_AUDIO_SOUND;
        music_text.text = SettingsS.DLG_SETTING_CONT_AUDIO_MELODY;
        fx_text.text = SettingsS.DLG_SETTING_CONT_AUDIO_BATTLE;
    }
}

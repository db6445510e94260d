/*
 * General game settings: camera shake, camera blur, brigade icon sign, brigade fire and
 * notification mode, each a stepped slider. onChangeLanguage rebuilds every slider with translated
 * step labels and points it at a handler by method name; each handler only logs and stores the
 * step index in LocalSave. On enable the saved indices are pushed back into the sliders at the end
 * of the frame, and the language subscription lasts until OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SettingMain : MonoBehaviour {

    public tk2dSteppedSlider slider_shake_battle_camera;
    public tk2dSteppedSlider slider_blur_battle_camera;
    public tk2dSteppedSlider slider_brigade_icon_sign;
    public tk2dSteppedSlider slider_brigade_fire;
    public tk2dSteppedSlider slider_notifications_mode;

    void Awake()
    {
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }
    
    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    /// <summary>
    /// Runs from Awake and again on each language change. The first four sliders have two steps and
    /// notifications three; the step count always comes from the number of labels added.
    /// </summary>
    void onChangeLanguage()
    {
        List<string> string_values = new List<string>();
        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_1_VALUE_0);
        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_1_VALUE_1);
        // The method name string must match a public handler below, since the slider calls it
        // through SendMessage.
        initializeSlider(slider_shake_battle_camera, "onChanceShakeBattleCamera", SettingsS.DLG_SETTING_CONT_2_SLIDER_1_TITLE, string_values.Count, string_values);
        string_values.Clear();

        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_2_VALUE_0);
        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_2_VALUE_1);
        initializeSlider(slider_blur_battle_camera, "onChanceBlurBattleCamera", SettingsS.DLG_SETTING_CONT_2_SLIDER_2_TITLE, string_values.Count, string_values);
        string_values.Clear();

        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_3_VALUE_0);
        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_3_VALUE_1);
        initializeSlider(slider_brigade_icon_sign, "onChanceBrigadeIconSign", SettingsS.DLG_SETTING_CONT_2_SLIDER_3_TITLE, string_values.Count, string_values);
        string_values.Clear();

        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_4_VALUE_0);
        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_4_VALUE_1);
        initializeSlider(slider_brigade_fire, "onChanceBrigadeFire", SettingsS.DLG_SETTING_CONT_2_SLIDER_4_TITLE, string_values.Count, string_values);
        string_values.Clear();

        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_5_VALUE_0);
        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_5_VALUE_1);
        string_values.Add(SettingsS.DLG_SETTING_CONT_2_SLIDER_5_VALUE_2);
        initializeSlider(slider_notifications_mode, "onChangeNotificationMode", SettingsS.DLG_SETTING_CONT_2_SLIDER_5_TITLE, string_values.Count, string_values);
        string_values.Clear();
    }

    /// <summary>
    /// Same helper as in the graphics settings: the slider sends its scroll messages to this object
    /// under method_name.
    /// </summary>
    void initializeSlider(tk2dSteppedSlider slider, string method_name, string title_name, int step_count, List<string> string_value, bool inversee = false)
    {
        slider.SendMessageTarget = gameObject;
        slider.SendMessageOnScrollMethodName = method_name;
        slider.initializeSlider(title_name, step_count, string_value, inversee);
    }

    /// <summary>
    /// Values are loaded through a coroutine so they are applied at the end of the frame rather
    /// than during OnEnable.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(setValuesCoroutine());
    }

    /// <summary>
    /// The step index is saved as given: 0 or 1 for this two-step slider.
    /// </summary>
    public void onChanceShakeBattleCamera(int valueInt)
    {
        Dbg.logFormat("SettingMain.onChanceShakeBattleCamera( valueInt {0} )", valueInt);
        LocalSave.shake_battle_camera = valueInt;
    }

    public void onChanceBlurBattleCamera(int valueInt)
    {
        Dbg.logFormat("SettingMain.onChanceBlurBattleCamera( valueInt {0} )", valueInt);
        LocalSave.blur_battle_camera = valueInt;
    }

    public void onChanceBrigadeIconSign(int valueInt)
    {
        Dbg.logFormat("SettingMain.onChanceBrigadeIconSign( valueInt {0} )", valueInt);
        LocalSave.brigade_icon_sign = valueInt;
    }

    public void onChanceBrigadeFire(int valueInt)
    {
        Dbg.logFormat("SettingMain.onChanceBrigadeFire( valueInt {0} )", valueInt);
        LocalSave.brigade_fire = valueInt;
    }

    /// <summary>
    /// The step index is cast to NotificationsMode, so the three labels must follow that enum's
    /// order; setValues casts it back to int.
    /// </summary>
    public void onChangeNotificationMode(int valueInt)
    {
        Dbg.logFormat("SettingMain.onChangeNotificationMode( valueInt {0} )", valueInt);
        LocalSave.notificationsMode = (HOGNotifications.NotificationsMode)valueInt;
    }

    IEnumerator setValuesCoroutine()
    {
        yield return new WaitForEndOfFrame();
        setValues();
    }

    /// <summary>
    /// Each slider is positioned from its LocalSave value; this does not call the handlers again
    /// here.
    /// </summary>
    void setValues() {
        slider_shake_battle_camera.initSteppedSliderValue(LocalSave.shake_battle_camera);
        slider_blur_battle_camera.initSteppedSliderValue(LocalSave.blur_battle_camera);

        slider_brigade_icon_sign.initSteppedSliderValue(LocalSave.brigade_icon_sign);
        slider_brigade_fire.initSteppedSliderValue(LocalSave.brigade_fire);
        slider_notifications_mode.initSteppedSliderValue((int)LocalSave.notificationsMode);
    }

}

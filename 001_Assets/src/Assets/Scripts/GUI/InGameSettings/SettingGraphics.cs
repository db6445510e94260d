/*
 * Two stepped sliders for graphics quality mode and frame-rate setting. Each language change
 * rebuilds both sliders with translated step labels and registers a handler by method name; the
 * handlers save the chosen step to LocalSave and apply it through GraphicsQuality. Saved values
 * are loaded into the sliders at the end of the frame in which the object is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SettingGraphics : MonoBehaviour {

    public tk2dSteppedSlider slider_quality_mode;
    public tk2dSteppedSlider slider_quality_fps;

    void Awake()
    {
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnEnable()
    {
        StartCoroutine(setValuesCoroutine());
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    /// <summary>
    /// Waits for the end of the current frame before giving the sliders their saved steps, so the
    /// sliders are initialized first.
    /// </summary>
    IEnumerator setValuesCoroutine()
    {
        yield return new WaitForEndOfFrame();
        setValues();
    }

    void setValues()
    {
        slider_quality_mode.initSteppedSliderValue((byte)LocalSave.qualityMode);
        slider_quality_fps.initSteppedSliderValue(LocalSave.qualityFPS);
    }

    /// <summary>
    /// Handlers are reached by SendMessage with method_name, so renaming a handler breaks the
    /// slider silently unless the string is changed too. The step count equals the number of labels
    /// passed.
    /// </summary>
    void initializeSlider(tk2dSteppedSlider slider, string method_name, string title_name, int step_count, List<string> string_value, bool inversee = false)
    {
        slider.SendMessageTarget = gameObject;
        slider.SendMessageOnScrollMethodName = method_name;
        slider.initializeSlider(title_name, step_count, string_value, inversee);
    }

    /// <summary>
    /// The step index is cast straight to GraphicsQualityMode, so label order in onChangeLanguage
    /// must match the enum order.
    /// </summary>
    void onChanceQualityMode(int value_int)
    {
        Dbg.logFormat("SettingGraphics.onChanceQualityMode( value_int {0} )", value_int);
        LocalSave.qualityMode = (GraphicsQualityMode)value_int;
        GraphicsQuality.setQualityMode( LocalSave.qualityMode );
    }
    /// <summary>
    /// The step index itself is stored as qualityFPS and passed on to GraphicsQuality.
    /// </summary>
    void onChanceQualityFPS(int value_int)
    {
        Dbg.logFormat("SettingGraphics.onChanceQualityFPS( value_int {0} )", value_int);
        LocalSave.qualityFPS = value_int;
        GraphicsQuality.setQualityFPS( LocalSave.qualityFPS );
    }

    void onChangeLanguage()
    {
        // One list is reused for both sliders and cleared after each initializeSlider call.
        List<string> string_values = new List<string>();
        string_values.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_0);
        string_values.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_1);
        string_values.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_2);
        string_values.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_0_VALUE_3);
        initializeSlider(slider_quality_mode, "onChanceQualityMode", SettingsS.DLG_SETTING_CONT_0_SLIDER_0_TITLE, string_values.Count, string_values);
        string_values.Clear();

        string_values.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_1_VALUE_0);
        string_values.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_1_VALUE_1);
        string_values.Add(SettingsS.DLG_SETTING_CONT_0_SLIDER_1_VALUE_2);
        initializeSlider(slider_quality_fps, "onChanceQualityFPS", SettingsS.DLG_SETTING_CONT_0_SLIDER_1_TITLE, string_values.Count, string_values);
        string_values.Clear();
    }

}

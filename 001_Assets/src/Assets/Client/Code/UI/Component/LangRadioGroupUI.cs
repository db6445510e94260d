/*
 * Radio group for choosing the UI language from six fixed languages. On enable it binds child
 * toggles to show_langs by position and selects the saved language. A later change of selection
 * switches Localization to the chosen language unless it is already current.
 */
using UnityEngine;
using System;

public class LangRadioGroupUI : MonoBehaviour {

	private readonly LanguageCode[] show_langs = new LanguageCode[]{
		LanguageCode.EN,
		LanguageCode.RU,
		LanguageCode.DE,
		LanguageCode.ES,
		LanguageCode.FR,
		LanguageCode.IT
	};

	private tk2dUIToggleButtonGroup toggle_group;

	private LangToggleUI[] lang_toggles;
	
	private bool was_enabled;

	private void OnEnable(){
		LanguageCode language_code = LocalSave.language;
		initLangToggles();
		// Array.IndexOf returns -1 when the saved language is not one of the six.
		setSelectedIndex(Array.IndexOf(show_langs, language_code));
		was_enabled = true;
	}

	private void onChange(tk2dUIToggleButtonGroup bg){
		// Still false during the first OnEnable, so the initial selection does not set a language;
		// later re-selections of the saved language are stopped by the comparison below.
		if(!was_enabled){
			return;
		}
		LanguageCode lc = show_langs[bg.SelectedIndex];
		if(lc != LocalSave.language){
			Localization.getInstance().setLang(lc, typeof(SettingsS));
		}
	}

	private void setSelectedIndex(int id){
		if(toggle_group == null){
			toggle_group = GetComponent<tk2dUIToggleButtonGroup>();
		}
		toggle_group.SelectedIndex = id;
	}

	private void initLangToggles(){
		lang_toggles = GetComponentsInChildren<LangToggleUI>(true);
		// Toggles beyond the six languages are hidden; with fewer toggles, the remaining languages
		// get none.
		for(int i = 0; i < lang_toggles.Length; i++){
			if(show_langs.Length > i){
				lang_toggles[i].initLang(show_langs[i]);
			}else{
				lang_toggles[i].gameObject.SetActive(false);
			}
		}
	}
}

/*
 * Fills one language toggle with the language's display name and a flag sprite named "flag_" plus
 * the code. The children are looked up on first use, so initLang needs no earlier setup.
 */
using UnityEngine;

public class LangToggleUI : MonoBehaviour {

	private tk2dSlicedSprite spr_icon_flag;
	private tk2dTextMesh txt_lang;
	
	private void findIcons(){
		spr_icon_flag = transform.Find("icn_flag").GetComponent<tk2dSlicedSprite>();
		txt_lang = transform.Find("description").GetComponent<tk2dTextMesh>();
	}

	public void initLang(LanguageCode language_code){
		if(spr_icon_flag == null || txt_lang == null){
			findIcons();
		}
		string language_name = Localization.getLanguageName(language_code);
		txt_lang.text = language_name;
		Managers.spriteHelper().setSpriteMainLit(spr_icon_flag, string.Format("flag_{0}", language_code));
	}
}

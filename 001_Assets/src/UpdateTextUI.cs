/*
 * Keeps text_field showing the string named by name_field_in_textclass, looked up in CharEditS,
 * and refreshes it in Awake and on every language change until the object is destroyed.
 */
using UnityEngine;

public class UpdateTextUI : MonoBehaviour
{
	public tk2dTextMesh text_field;
	public string name_field_in_textclass;
	System.Type string_class = typeof(CharEditS);
	void Awake()
	{
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage ();
	}
	void OnDestroy()
	{
		SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
	}
	void onChangeLanguage()
	{
		text_field.text = CommonFuncsView.getStringByName (name_field_in_textclass, string_class);
	}
}

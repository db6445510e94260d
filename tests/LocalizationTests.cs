// The game's string tables resolved through Localization from the shipped language data
// (001_Assets/Resources/Localization/localization.xml, found by Resources.Load under the app's base directory).
using Xunit;

public class LocalizationTests{

	[ Fact ]
	public void textFollowsTheLanguageAndAMissingOneShowsTheRussianDefault(){
		SkyViewEventManager.onChangeLanguage += () => { };	// Localization.setLang announces the change to the UI
		Localization localization = Localization.getInstance();

		localization.setLang( LanguageCode.EN );
		Assert.Equal( "Получить", TasksS.GET_PRIZES );	// no entry

		localization.setLang( LanguageCode.DE );	// no German text
		Assert.Equal( "Выберите язык", SettingsS.DLG_PREPARE_SETTING_TITLE );
	}
}

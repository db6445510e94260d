// The game's string tables resolved through Localization from the shipped language data
// (001_Assets/Resources/Localization/localization.xml, found by Resources.Load under the app's base directory).
using Xunit;

public class LocalizationTests{

	public LocalizationTests(){
		// Localization.setLang announces the change to the UI.
		SkyViewEventManager.onChangeLanguage += () => { };
	}

	[ Fact ]
	public void newTableTextResolvesInRussianAndEnglish(){
		Localization localization = Localization.getInstance();

		localization.setLang( LanguageCode.EN );
		Assert.Equal( "Collect", TasksS.GET_PRIZES );
		Assert.Equal( "Mission 3", string.Format( TutorialS.TUTORIAL_SPLASH_MISSION_NN, 3 ) );
		Assert.Equal( LanguageCode.EN, LocalSave.language );

		localization.setLang( LanguageCode.RU );
		Assert.Equal( "Получить", TasksS.GET_PRIZES );
		Assert.Equal( "Миссия 3", string.Format( TutorialS.TUTORIAL_SPLASH_MISSION_NN, 3 ) );
	}

	[ Fact ]
	public void missingTranslationShowsTheDefaultText(){
		Localization localization = Localization.getInstance();

		localization.setLang( LanguageCode.EN );
		localization.setLang( LanguageCode.DE );
		Assert.Equal( "Einstellungen", SettingsS.DLG_SETTING_TITLE );
		Assert.Equal( "Получить", TasksS.GET_PRIZES );
	}
}

// Settings through the start (see PlayedGame): the graphics quality, the notifications (planned when the player
// leaves the game) and the language changed in the settings dialog, the nickname refused then taken, the server
// chosen again; after a restart on the same data the game starts in the chosen language and the dialog shows the
// values chosen.
using System;
using System.IO;
using System.Linq;
using Xunit;

public class SettingsTests{
	const string DLG = "DialogsCont/DLGSettingLit";
	const string QUALITY = DLG + "/SubTitle/content_present[0]/SettingGraphics/slider_quality_mode";
	const string NOTIFICATIONS = DLG + "/SubTitle/content_present[2]/SettingMain/slider_notifications_mode";

	[ Fact ]
	public void settingsChangeTheGameAndStayAfterARestart(){
		string data_path = Path.Combine( Path.GetTempPath(), "game-settings-" + Guid.NewGuid().ToString( "N" ) );
		try{
			using( PlayedGame game = new PlayedGame( "player.scenario", data_path ) ){
				game.toMainMenu();
				game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
				openSettings( game );
				Assert.Equal( "txt_title \"Settings\"\n", game.tree( DLG + "/txt_title" ) );

				// graphics: the quality's lowest step
				game.run( "scroll " + QUALITY + "/scrollbar 0" );
				Assert.Equal( "txt_value \"Низкое\"\n", game.tree( QUALITY + "/txt_value" ) );

				// notifications for all events: planned when the player leaves the game (the log lines say so)
				game.run( "click " + DLG + "/SubTitle/toggleBtns[2]" );
				game.run( "scroll " + NOTIFICATIONS + "/scrollbar 1" );
				Assert.Equal( "txt_value \"Все\"\n", game.tree( NOTIFICATIONS + "/txt_value" ) );
				game.run( "focus false" );
				game.waitFor( () => game.server.ReceivedRequests().Any( r => r.Contains( "HOGNotifications.scheduleLocalNotification()" ) ) );
				game.run( "focus true" );

				// language: Russian, the dialog's texts at once, the others when it closes
				game.run( "click " + DLG + "/SubTitle/toggleBtns[3]" );
				game.run( "click " + DLG + "/SubTitle/content_present[3]/LangRadioGroupUI/toggleBtns[1]" );
				Assert.Equal( "txt_title \"Настройки\"\n", game.tree( DLG + "/txt_title" ) );
				game.run( "click " + DLG + "/btn_close" );
				game.waitFor( () => game.tree( "Managers/upCont/upContButtonFastMenu/TxtName" ) == "TxtName \"Меню\"\n" );

				// the nickname: the server refuses the first name, takes the second
				game.run( "click Managers/upCont/btn_add_person" );
				game.clickWhenShown( "DialogsCont/DLGViewAnotherPerson/btn_ok" );
				game.waitFor( () => game.tree( "DialogsCont/DLGEnterNicknameLit" ).Length > 0 );
				game.run( "type DialogsCont/DLGEnterNicknameLit/ContentDlg/TextInput Gandalf" );
				game.run( "step 0.2" );
				game.run( "click DialogsCont/DLGEnterNicknameLit/btn_ok" );
				game.waitFor( () => game.tree( "DialogsCont/DLGEnterNicknameLit/ContentDlg" ).Contains( "TextError \"Имя Gandalf уже занято\"" ) );
				game.run( "type DialogsCont/DLGEnterNicknameLit/ContentDlg/TextInput Aragorn" );
				game.run( "step 0.2" );
				game.run( "click DialogsCont/DLGEnterNicknameLit/btn_ok" );
				game.waitFor( () => game.tree( "DialogsCont/DLGEnterNicknameLit" ).Length == 0 );
				Assert.Equal( "txt_nick_name \"Aragorn\"\n", game.tree( "Managers/upCont/txt_nick_name" ) );
				Assert.Equal( new[]{ "Gandalf", "Aragorn" }, game.server.ReceivedCommands().Where( c => c.id == 5 ).Select( c => System.Text.Encoding.UTF8.GetString( c.payload, 2, c.payload[ 0 ] ) ) );
				game.run( "click DialogsCont/DLGViewAnotherPerson/btn_close" );

				// the server: chosen again from the settings, the game reconnects
				openSettings( game );
				game.run( "click " + DLG + "/SubTitle/toggleBtns[4]" );
				game.run( "click " + DLG + "/SubTitle/content_present[4]/SettingServerUI/SelectServer" );
				game.chooseServer();
				game.waitFor( () => game.server.ReceivedCommands().Count( c => c.server == "main" && c.id == 1 ) == 2 );
				game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" && game.tree( "Managers/upCont" ).Contains( "VipTitle" ) );
				Assert.Equal( "", game.errors.ToString() );
			}

			// a restart on the same data: no language choice, the texts Russian, the quality as chosen
			using( PlayedGame again = new PlayedGame( "player.scenario", data_path ) ){
				again.chooseServer();
				again.waitFor( () => again.tree( "Managers/upCont/upContButtonFastMenu/TxtName" ) == "TxtName \"Меню\"\n" );
				openSettings( again );
				Assert.Equal( "txt_title \"Настройки\"\n", again.tree( DLG + "/txt_title" ) );
				Assert.Equal( "txt_value \"Низкое\"\n", again.tree( QUALITY + "/txt_value" ) );
				Assert.Equal( "", again.errors.ToString() );
			}
		}finally{
			try{ Directory.Delete( data_path, true ); }catch( IOException ){}
		}
	}

	static void openSettings( PlayedGame game ){
		game.fastMenu( "settings_pass_btn" );
		game.waitFor( () => game.tree( DLG + "/txt_title" ).Length > 0 );
		game.run( "step 0.2" );
	}
}

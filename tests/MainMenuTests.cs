// The main menu of the seasoned player through the start (see PlayedGame): each building opens its screen and its
// close button returns to the main menu; the fast menu's, the up panel's and the down panel's buttons open theirs.
using Xunit;

public class MainMenuTests{
	const string BUILDINGS = "Managers/mainMenuCont3d/MainMenuSceneryUI/";
	const string FAST_MENU = "Managers/upCont/upContButtonFastMenu";

	[ Fact ]
	public void buildingsAndButtonsOpenTheirScreens(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );

		// the building, what its screen shows of the player's data, and the screen's close button
		foreach( var (building, screen, shows, close) in new[]{
			( "Main_Castle_Missions(Clone)/BoxCollider", "Managers/mainMapCont", "MapValue \"56%\"", "Managers/mainMapCont/MapOfMapsController/btn_close" ),
			( "Main_Castle_Arena(Clone)/BoxCollider", "Managers/arenaCont", "BtnArenaOffline", "Managers/arenaCont/ArenaPanelUI/btn_close" ),
			( "Main_Castle_Boss_mission(Clone)/BoxCollider", "Managers/bossCont", "BossContUI", "Managers/bossCont/BossContUI/btn_close" ),
			( "Main_Castle_Gate(Clone)/BoxCollider", "Managers/crusadeCont", "CrusadeContUI", "Managers/crusadeCont/CrusadeContUI/btn_close" ),
			( "Main_Castle_Mine(Clone)/BoxCollider", "Managers/workShopCont", "tk2dTextMesh \"120\"", "Managers/workShopCont/WorkshopPanelUI/btn_close" ),
			( "Main_Castle_Brigade(Clone)/BoxCollider", "Managers/brigadeCont", "BrigadePanelUI", "Managers/brigadeCont/BrigadePanelUI/btn_close" ),
			( "Main_Castle_Hall_of_Glory(Clone)/BoxCollider", "DialogsCont", "DLGHallOfGloryLit", "DialogsCont/DLGHallOfGloryLit/btn_close" ),
			( "Main_Castle_Prize(Clone)/Baloon", "DialogsCont", "DLGChestPrizeLit", "DialogsCont/DLGChestPrizeLit/btn_close" ),
		} ){
			game.run( "step 0.5" );	// the main menu takes taps again once the last screen has gone
			game.run( "tap " + BUILDINGS + building );
			game.waitFor( () => game.tree( screen ).Contains( shows ) && !game.tree( "Managers/loadingCont" ).Contains( "TextLoading" ) );	// loaded: the loading screen takes the taps meanwhile
			game.clickWhenShown( close );
			game.waitFor( () => game.tree( "Managers/mainMenuCont3d" ).Length > 0 && game.tree( "DialogsCont" ) == "DialogsCont\n" );
		}

		foreach( var (button, dialog) in new[]{
			( "runes_pass_btn", "DLGTrophies" ), ( "tasks_pass_btn", "DLGTasksLit" ),
			( "quests_pass_btn", "DLGTasksQuestLit" ), ( "settings_pass_btn", "DLGSettingLit" ),
			( "help_pass_btn", "DLGHelpChapters" ),
		} ){
			game.run( "click " + FAST_MENU );
			game.clickWhenShown( FAST_MENU + "/fast_menu_content/FastMenu/" + button );
			game.clickWhenShown( "DialogsCont/" + dialog + "/btn_close" );
			game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		}

		// the up panel: the player's own profile, the bank (the VIP points), alchemy; the down panel: post, calendar
		foreach( var (button, dialog, shows) in new[]{
			( "Managers/upCont/btn_add_person", "DLGViewAnotherPerson", "txt_title \"Hero\"" ),
			( "Managers/upCont/btn_add_crystal", "DLGBuyOffersBasic", "\"150/200\"" ),
			( "Managers/upCont/btn_add_gold", "DLGAlchemy", "txt_title" ),
			( "Managers/mainMenuCont/DownPanelBtnPost", "DLGPost", "txt_title" ),
			( "Managers/mainMenuCont/DownPanelBtnCalendar", "DLGPrizeCalendar", "btn_ok" ),
			( "Managers/mainMenuCont/DownPanelBtnDailyQuest", "DLGDailyQuestInfo", "DAILY_QUEST_PROGRESS" ),
		} ){
			game.run( "click " + button );
			game.waitFor( () => game.tree( "DialogsCont/" + dialog ).Contains( shows ) );
			game.clickWhenShown( "DialogsCont/" + dialog + "/btn_close" );
			game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		}
		Assert.Equal( "", game.errors.ToString() );
	}
}

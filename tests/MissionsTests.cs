// The missions maps through the start (see PlayedGame), as example/Player/missions.script plays them: the map of maps,
// a raid of a three-star mission, the portal to the second map, its task mission and the map's award for all its stars.
using System.Linq;
using Xunit;

public class MissionsTests{
	const string MAPS = "Managers/mainMapCont/MapOfMapsController/ScrollRect/contentContainer/MapOfMapsItemUI";
	const string MAP0 = "Managers/missionCont3d/MissionRootUI/MapMission_Green(Clone)";

	// Taps a mission until its dialog shows (a tap while the map is blocked, a dialog closing, is let go).
	static void tapFor( PlayedGame game, string mission, string dialog ){
		for( int tries = 0; game.tree( dialog ).Length == 0; tries++ ){
			Assert.True( tries < 10, "no " + dialog + "; errors:\n" + game.errors );
			game.run( "tap " + mission );
			for( int frames = 0; frames < 15 && game.tree( dialog ).Length == 0; frames++ ){ game.run( "step 0.1" ); }
		}
	}

	[ Fact ]
	public void raidPortalTaskAndMapAwardAreTakenFromTheMaps(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		// two maps open: the map of maps, with each map's progress
		game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Missions(Clone)/BoxCollider" );
		game.waitFor( () => game.tree( MAPS + "[1]" ).Contains( "MapValue \"75%\"" ) );
		Assert.Contains( "MapValue \"56%\"", game.tree( MAPS + "[0]" ) );
		game.run( "step 0.1" );	// a frame of the map of maps before a touch
		game.run( "click " + MAPS + "[0]" );
		game.waitFor( () => game.tree( MAP0 + "/Mission__03" ).Contains( "Complete" ) );	// the task mission done
		Assert.Contains( "Portal_active", game.tree( MAP0 + "/Mission__06" ) );

		// a raid of mission 0: its awards
		tapFor( game, MAP0 + "/Mission__00", "DialogsCont/DLGMissionEnterLit" );
		game.clickWhenShown( "DialogsCont/DLGMissionEnterLit/btn_reid" );
		game.clickWhenShown( "DialogsCont/DLGPrepareRaidBattleLit/btn_ok" );
		game.waitFor( () => game.tree( "DialogsCont/DLGVictoryRaidMission" ).Contains( "tm_count \"800\"" ) );
		game.run( "click DialogsCont/DLGVictoryRaidMission/btn_close" );

		// the portal to map 1; its task mission (taken at once: its runes are there), its award
		tapFor( game, MAP0 + "/Mission__06", "DialogsCont/DLGPortalEnterLit" );
		game.clickWhenShown( "DialogsCont/DLGPortalEnterLit/btn_ok" );
		game.waitFor( () => game.tree( "Managers/missionCont3d/MissionRootUI/MapMission_Village(Clone)/Mission__01" ).Contains( "CanGetTask" ) );
		tapFor( game, "Managers/missionCont3d/MissionRootUI/MapMission_Village(Clone)/Mission__01", "DialogsCont/DLGTaskEnterLit" );
		game.clickWhenShown( "DialogsCont/DLGTaskEnterLit/bs_get_prises" );
		game.clickWhenShown( "DialogsCont/DLGAwardCommon/btn_ok" );

		// map 1 has all its stars: entered again, its award
		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		game.run( "click Managers/missionCont/MissionContUI/ButtonScenePassingUI" );
		game.waitFor( () => game.tree( MAPS + "[1]" ).Contains( "iconCrown" ) );
		game.run( "step 0.1" );
		game.run( "click " + MAPS + "[1]" );
		game.run( "step 0.5" );
		game.run( "click " + MAPS + "[1]" );
		game.clickWhenShown( "DialogsCont/DLGAwardCommon/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"262800\"" ) );
		Assert.Equal( "", game.errors.ToString() );

		var sent = game.server.ReceivedCommands().Where( c => c.server == "main" && c.id >= 50 && c.id < 70 ).ToList();
		Assert.Equal( new ushort[]{ 66, 51, 52, 53, 55 }, sent.Select( c => c.id ) );
		Assert.Equal( new byte[]{ 0, 6 }, sent[ 1 ].payload );	// the portal's dialog, opened the first time
		Assert.Equal( new byte[]{ 1, 3 }, sent[ 4 ].payload );	// map 1's award for three stars
	}
}

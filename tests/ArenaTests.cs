// The arena job through the start (see PlayedGame and example/Player/arena.script): the tournament's variants and
// won-you list, the defence brigade applied, a free battle given up and its result; the duels' rate search, the rate bought.
using System.Linq;
using Xunit;

public class ArenaTests{
	const string DUELS = "Managers/arenaCont/ArenaPanelUI/Arena1x1/Arena1x1PartUI";
	const string TOURNAMENT = "Managers/arenaCont/ArenaPanelUI/ArenaOffline/ArenaOfflinePartUI";

	[ Fact ]
	public void aFreeTournamentBattleGivenUpThenADuelsSearchAndTheRateBought(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Arena(Clone)/BoxCollider" ) );

		// the tournament: the variants, the one who won the player's place
		game.clickWhenShown( "Managers/arenaCont/ArenaPanelUI/ArenaBtns/BtnArenaOffline" );
		game.waitFor( () => game.tree( "DialogsCont/DLGWonYouList" ).Contains( "NameVal \"Olaf\"" ) );
		game.clickWhenShown( "DialogsCont/DLGWonYouList/btn_close" );
		Assert.Contains( "NickName \"Ragnar\"", game.tree( TOURNAMENT + "/VariantOfflineArenaUI[0]" ) );

		// the defence brigade applied as it is
		game.clickWhenShown( "Managers/arenaCont/ArenaPanelUI/ArenaOffline/ProtectiveBrigadeUI/AttackingBrigade/ButtonScript" );
		game.clickWhenShown( "DialogsCont/DLGChangeArenaDefBrigade/btn_ok" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 81 ) );

		// a free battle against the first variant, given up: the result dialog with the places
		game.clickWhenShown( TOURNAMENT + "/VariantOfflineArenaUI[0]/InfoContent/ButtonScript" );
		game.endBattleFromMenu();
		game.clickWhenShown( "DialogsCont/DLGEndArenaBattle/btn_ok" );
		game.waitFor( () => game.tree( "DialogsCont/DlgVictoryArenaOffline" ).Contains( "txt_subtitle \"Поражение\"" ) );
		Assert.Contains( "TextTitle \"Ragnar\"", game.tree( "DialogsCont/DlgVictoryArenaOffline/ContentDlg/ContentVS" ) );
		Assert.Contains( "PlaceValue \"252\"", game.tree( "DialogsCont/DlgVictoryArenaOffline/ContentDlg/ContentPrize/CurrentPlaces" ) );	// 250 at log-in
		game.clickWhenShown( "DialogsCont/DlgVictoryArenaOffline/btn_ok" );

		// the duels: the search the status commands start and end (the nearest in it); the rate at its minimum bought
		game.clickWhenShown( TOURNAMENT + "/ButtonRevert" );
		game.clickWhenShown( "Managers/arenaCont/ArenaPanelUI/ArenaBtns/BtnArena1x1" );
		game.clickWhenShown( DUELS + "/ContentBase/BtnRating" );
		game.waitFor( () => game.tree( DUELS + "/ContentDesc/NearestWeights" ).Contains( "txt_value \"1420\"" ) );
		game.waitFor( () => !game.tree( DUELS + "/ContentBase" ).Contains( "BtnStop" ) );
		game.clickWhenShown( DUELS + "/ContentBase/BtnBuyRating" );
		game.clickWhenShown( "DialogsCont/DLGBuyArena1x1Rate/btn_ok" );
		game.waitFor( () => game.tree( DUELS + "/ContentDesc/PlayerRate" ).Contains( "txt_value \"1025\"" ) );
		Assert.Contains( "BtnRating", game.tree( DUELS + "/ContentBase" ) );
		Assert.DoesNotContain( "Exception", game.errors.ToString() );

		Assert.Contains( game.server.ReceivedCommands(), c => c.id == 82 );	// the won-you list cleared
		Assert.Equal( new byte[]{ 0, 4 }, game.server.ReceivedCommands().Single( c => c.id == 61 ).payload );	// the first variant, free
		Assert.Equal( new byte[]{ 1 }, game.server.ReceivedCommands().Single( c => c.id == 90 ).payload );	// A1X1_RATE
	}
}

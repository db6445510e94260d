// The arena job through the start (see PlayedGame and example/Player/arena.script): the duels' search that comes to
// no battle, then the tournament's variants and won-you list, up to a free battle's start.
using System.Linq;
using Xunit;

public class ArenaTests{
	const string DUELS = "Managers/arenaCont/ArenaPanelUI/Arena1x1/Arena1x1PartUI";
	const string TOURNAMENT = "Managers/arenaCont/ArenaPanelUI/ArenaOffline/ArenaOfflinePartUI";

	[ Fact ]
	public void aDuelThatIsNotFoughtThenTheTournamentsVariantsUpToAFreeBattle(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Arena(Clone)/BoxCollider" ) );

		// the duels: the opponent found does not come, the search ends and the screen is free again
		game.clickWhenShown( "Managers/arenaCont/ArenaPanelUI/ArenaBtns/BtnArena1x1" );
		game.clickWhenShown( DUELS + "/ContentBase/BtnRating" );
		game.waitFor( () => game.tree( DUELS + "/ContentDesc/PlayerRate" ).Contains( "\"1000\"" ) );
		string duels = game.tree( DUELS + "/ContentBase" );
		Assert.Contains( "BtnBuyRating", duels );
		Assert.DoesNotContain( "BtnStop", duels );
		Assert.DoesNotContain( "TextLoading", game.tree( "Managers/loadingCont" ) );
		Assert.Equal( new byte[]{ 1 }, game.server.ReceivedCommands().Single( c => c.id == 90 ).payload );

		// the tournament: the three variants, the one who won the player's place, the place the server then tells
		game.clickWhenShown( DUELS + "/ButtonRevert" );
		game.clickWhenShown( "Managers/arenaCont/ArenaPanelUI/ArenaBtns/BtnArenaOffline" );
		game.waitFor( () => game.tree( "DialogsCont/DLGWonYouList" ).Contains( "NameVal \"Olaf\"" ) );
		game.clickWhenShown( "DialogsCont/DLGWonYouList/btn_close" );
		Assert.Contains( "252", game.tree( TOURNAMENT + "/PlaceInArena" ) );	// 250 at log-in
		Assert.Contains( "NickName \"Ragnar\"", game.tree( TOURNAMENT + "/VariantOfflineArenaUI[0]" ) );
		Assert.Contains( "NickName \"Freya\"", game.tree( TOURNAMENT + "/VariantOfflineArenaUI[1]" ) );
		game.clickWhenShown( TOURNAMENT + "/VariantOfflineArenaUI[0]/InfoContent/ButtonScript" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 61 ) );

		Assert.Equal( new byte[]{ 0, 4 }, game.server.ReceivedCommands().Single( c => c.id == 61 ).payload );	// the first, free
		Assert.Contains( game.server.ReceivedCommands(), c => c.id == 82 );	// the won-you list cleared
		Assert.Equal( "", game.errors.ToString() );
	}
}

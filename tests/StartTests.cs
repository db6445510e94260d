// The game's start through the real sockets, as the README's two commands run it (see PlayedGame).
using Xunit;

public class StartTests{
	[ Fact ]
	public void newPlayerGetsFromStarterToTheMainMenu(){
		using PlayedGame game = new PlayedGame( "new_player.scenario" );
		game.toMainMenu();

		// the money counted up
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"12345\"" ) );
		string up_panel = game.tree( "Managers/upCont" );
		Assert.Contains( "txt_nick_name \"Hero\"", up_panel );
		Assert.Contains( "txt_money_crystal \"67\"", up_panel );
		Assert.Contains( "LevelInfoUI\n    tk2dTextMesh \"7\"", up_panel );
		Assert.Equal( "DialogsCont\n", game.tree( "DialogsCont" ) );	// no error dialog

		// a building the player's level does not open yet only says from which level it opens
		game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Arena(Clone)/BoxCollider" );
		game.waitFor( () => game.tree( "DialogsCont/TooltipMessage" ).Contains( string.Format( BaseS.AVAILABLE_FROM_LVL_SQUAD, 9 ) ) );
		Assert.Equal( "", game.errors.ToString() );
	}
}

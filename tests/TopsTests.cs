// The tops and another player through the start (see PlayedGame): the hall of glory's tops, a row's player shown
// and closed.
using System.Linq;
using Xunit;

public class TopsTests{
	[ Fact ]
	public void topRowShowsAnotherPlayerThenClosed(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Hall_of_Glory(Clone)/BoxCollider" );
		game.waitFor( () => game.tree( "DialogsCont/DLGHallOfGloryLit/ContentDlg/Content/Content2" ).Contains( "Param_0_Name \"3. Hero\"" ) );
		string level_top = game.tree( "DialogsCont/DLGHallOfGloryLit/ContentDlg/Content/Content2" );
		Assert.Contains( "Param_2_LVL \"45\"\n", level_top );
		Assert.Contains( "MyRateInListFon", level_top );	// the player's own row marked

		game.run( "click DialogsCont/DLGHallOfGloryLit/ContentDlg/Content/Content0/tk2dUIScrollableArea/contentContainer/RATING_ITEM_UI(Clone)" );
		game.waitFor( () => game.tree( "DialogsCont/DLGViewAnotherPerson" ).Contains( "txt_title \"Valkyrie\"" ) );
		Assert.Contains( "TextValue \"600000\"", game.tree( "DialogsCont/DLGViewAnotherPerson" ) );
		game.run( "click DialogsCont/DLGViewAnotherPerson/btn_close" );
		game.waitFor( () => !game.tree( "DialogsCont" ).Contains( "DLGViewAnotherPerson" ) );
		Assert.Equal( "", game.errors.ToString() );

		var asked = game.server.ReceivedCommands().First( c => c.id == 10 );
		Assert.Equal( 9001UL, System.BitConverter.ToUInt64( asked.payload, 1 ) );	// Valkyrie's uid, from her row
	}
}

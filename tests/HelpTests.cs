// Help through the start (see PlayedGame): the fast menu's help shows the chapters, a chapter its items' titles and
// texts, an item picked lit.
using Xunit;

public class HelpTests{
	[ Fact ]
	public void helpShowsTheChaptersAndAChaptersTexts(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		game.fastMenu( "help_pass_btn" );
		game.waitFor( () => game.tree( "DialogsCont/DLGHelpChapters" ).Contains( "Title \"Предметы\"" ) );

		game.run( "tap DialogsCont/DLGHelpChapters/BtnHelpChapterUI[1]" );
		game.waitFor( () => game.tree( "DialogsCont/DLGHelpItems" ).Length > 0 );
		string items = game.tree( "DialogsCont/DLGHelpItems" );
		Assert.Contains( "txt_title \"Помощь (Герои)\"", items );
		Assert.Contains( "Name \"Души героев\"\n    Description \"Соберите нужное число душ героя, чтобы призвать его в свою армию.\\n\"", items );
		Assert.Contains( "BtnHelpItemNameUI[0]\n    tk2dTextMesh \"Классы героев\"\n    Border", items );	// the first item lit

		game.run( "tap DialogsCont/DLGHelpItems/BtnHelpItemNameUI[3]" );
		Assert.Equal( "BtnHelpItemNameUI[3]\n  tk2dTextMesh \"Души героев\"\n  Border\n", game.tree( "DialogsCont/DLGHelpItems/BtnHelpItemNameUI[3]" ) );
		Assert.DoesNotContain( "Border", game.tree( "DialogsCont/DLGHelpItems/BtnHelpItemNameUI[0]" ) );
		Assert.Equal( "", game.errors.ToString() );
	}
}

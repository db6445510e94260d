// The post through the start (see PlayedGame): the rows the server sends after the log-in, each taken, and the
// system message it sends meanwhile.
using System.Linq;
using Xunit;

public class PostTests{
	const string ROW = "DialogsCont/DLGPost/tk2dUIScrollableArea/contentContainer/POST_INFO(Clone)";

	[ Fact ]
	public void subscriptionBonusesAndTopPrizeAreTakenFromThePost(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		game.run( "click Managers/mainMenuCont/DownPanelBtnPost" );
		string rows = game.tree( "DialogsCont/DLGPost/tk2dUIScrollableArea/contentContainer" );
		Assert.Contains( "tm_count \"30\"", rows );	// the subscription's crystals
		Assert.Contains( "^3120^0", rows );	// the tournament's place

		game.run( "click " + ROW );
		game.run( "step 1" );
		game.clickWhenShown( "DialogsCont/DLGAwardCommon/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_crystal \"5030\"" ) );
		game.waitFor( () => game.tree( ROW ).Contains( "^3120^0" ) );
		game.run( "click " + ROW );
		game.run( "step 1" );
		game.clickWhenShown( "DialogsCont/DLGAwardCommon/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"252000\"" ) );
		game.waitFor( () => game.tree( ROW ).Contains( BaseS.PRESAVED_SYSTENM_MESSAGE_3 ) );
		Assert.Equal( "", game.errors.ToString() );

		var taken = game.server.ReceivedCommands().Where( c => c.id == 315 || c.id == 361 ).ToList();
		Assert.Equal( new ushort[]{ 315, 361 }, taken.Select( c => c.id ) );
		Assert.Equal( 17040672000UL, System.BitConverter.ToUInt64( taken[ 1 ].payload, 0 ) );	// the prize's time
	}
}

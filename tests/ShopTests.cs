// The shop's job through the start (see PlayedGame): the prize building's chests with their prices and timers, a
// crystal chest bought, its prizes shown.
using System.Linq;
using Xunit;

public class ShopTests{
	[ Fact ]
	public void boughtChestShowsItsPrizes(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		game.run( "step 1" );	// the prize chest lands on its building
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Prize(Clone)/Baloon" ) );
		string chest = "DialogsCont/DLGChestPrizeLit/ChestCrystalUI";
		game.waitFor( () => game.tree( chest ).Contains( "txtMoney \"52\"" ) );
		Assert.Contains( "TextTime \"", game.tree( chest ) );	// free again in 48 hours
		game.clickWhenShown( chest + "/ButtonScript" );
		game.waitFor( () => game.tree( "DialogsCont" ).Contains( "DLGChestPrizeOrderLit" ) );

		string prizes = game.tree( "DialogsCont/DLGChestPrizeOrderLit/ContentDlg/ContentAward" );
		Assert.Contains( "tm_count \"2000\"", prizes );
		Assert.Contains( "tm_count \"x3\"", prizes );
		Assert.Contains( "CrystalOpenChest", game.tree( "DialogsCont/DLGChestPrizeOrderLit/ContentDlg/ChestsContent" ) );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_crystal \"4948\"" ) );
		Assert.Equal( new byte[]{ 6 }, game.server.ReceivedCommands().Single( c => c.id == 220 ).payload );	// CHEST_PRIZE_LEFTOVERS_CRYSTAL: the last of today's
		Assert.Equal( "", game.errors.ToString() );
	}
}

// The bank's job through the start (see PlayedGame): the crystal "+" opens the offers, an offer is confirmed and
// bought, the server initiates the payment and the billing stand-in declines it. The game runs in a process of its
// own, so no test call can pay there: the paid path is ScreenTests' (in the test's process).
using System.Linq;
using Xunit;

public class BankTests{
	[ Fact ]
	public void declinedOfferLeavesMoneyAndScreenAsTheyWere(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		Assert.Equal( "", game.run( "click Managers/upCont/btn_add_crystal" ) );
		string offer = "DialogsCont/DLGBuyOffersBasic/ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[0]";
		game.waitFor( () => game.tree( offer ).Contains( "cost_text \"$5\"" ) );
		Assert.Contains( "description_text \"2150\"", game.tree( offer ) );	// crystals, the first purchase's bonus and VIP 3's with them
		Assert.Equal( "", game.run( "click " + offer ) );
		game.clickWhenShown( "DialogsCont/DLGConfirmPayments/btn_ok" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 320 ) );
		game.run( "step 3" );	// past the blocked screen's delay: its text would show now

		Assert.DoesNotContain( "TextLoading", game.tree( "Managers/loadingCont" ) );
		Assert.Contains( "Price \"$5\"", game.tree( "DialogsCont/DLGConfirmPayments" ) );	// still open to buy
		Assert.Contains( "txt_money_crystal \"5000\"", game.tree( "Managers/upCont" ) );
		Assert.Equal( new byte[]{ 102, 0 }, game.server.ReceivedCommands().Single( c => c.id == 320 ).payload );	// PI_BASIC_DISPOSABLE_2
		Assert.DoesNotContain( game.server.ReceivedCommands(), c => c.id == 321 );	// nothing to process: unpaid
		Assert.Equal( "", game.errors.ToString() );
	}
}

// Tech support from inside the game through the start (see PlayedGame), as example/Player/support.script plays it:
// the ticket server replacement in the test, at the support address the game names (ServerConst.supportIP, at this
// machine), and a supporter who answers through it with the tech-support client's supporter calls.
using System;
using System.Linq;
using DORDAVIO.TechSupport;
using TechSupportServer;
using Xunit;

public class SupportTests{
	[ Fact ]
	public void testerOpensATicketAndReadsTheSupportersAnswerInItsThread(){
		TicketServer tickets = new TicketServer( new Uri( "http://" + ServerConst.supportIP() ).Port, "MASTER_PASSWORD_PLACEHOLDER" );
		tickets.Start();
		try{
			using PlayedGame game = new PlayedGame( "player.scenario" );
			ChatTests.toMainMenuAsTester( game );
			game.run( "click Managers/mainMenuCont/DownPanelBtnChat" );
			game.clickWhenShown( "DialogsCont/DLGChat/channel_tab_control/StateButton[3]" );	// the SUPPORT tab
			const string list = "DialogsCont/DLGTechSupport/ContentDlg/ScrollRectMyTickets";
			game.waitFor( () => game.tree( list ).Length > 0 );
			game.run( "click DialogsCont/DLGTechSupport/btn_view_new_ticket" );
			game.run( "type DialogsCont/DLGTechSupport/ContentDlg/NewTopicView/TextInputMessage My gems did not arrive" );
			game.run( "click DialogsCont/DLGTechSupport/btn_create_new_ticket" );	// no topic: refused
			Assert.DoesNotContain( "SUPPORT_TICKET_ELEMENT", game.tree( list ) );
			game.run( "click DialogsCont/DLGTechSupport/btn_view_new_ticket" );
			game.run( "type DialogsCont/DLGTechSupport/ContentDlg/NewTopicView/TextInputTopic Payment" );
			game.run( "type DialogsCont/DLGTechSupport/ContentDlg/NewTopicView/TextInputMessage My gems did not arrive" );
			game.run( "click DialogsCont/DLGTechSupport/btn_create_new_ticket" );
			Assert.Contains( "tm_button_name \"Payment\"", game.tree( list ) );

			const string ticket = list + "/GridLayout/SUPPORT_TICKET_ELEMENT(Clone)";
			const string thread = "DialogsCont/DLGChat/ChatMessagesGrid";
			game.clickWhenShown( ticket );
			game.waitFor( () => game.tree( thread ).Contains( "My gems did not arrive" ) );
			game.run( "type DialogsCont/DLGChat/message_input I paid 5 dollars" );
			Assert.Contains( "I paid 5 dollars", game.tree( thread ) );

			game.run( "step 1" );	// the supporter answers a while after the player's visit
			TechSupport supporter = new TechSupport( ServerConst.supportIP(), "anna", "secret" );
			supporter.registerNewSupporter();
			int ticket_id = supporter.tickets.Single().ticketId;
			Assert.Equal( new[]{ "My gems did not arrive", "I paid 5 dollars" }, supporter.getMessages( ticket_id ).Select( m => m.messageText ) );
			supporter.acceptTicket( ticket_id );
			supporter.sendMessage( ticket_id, "We have sent your gems" );

			game.run( "click DialogsCont/DLGChat/channel_tab_control/StateButton[3]" );
			game.waitFor( () => game.tree( ticket ).Contains( "SpriteIconSign" ) );	// the answer is new
			game.clickWhenShown( ticket );
			game.waitFor( () => game.tree( thread ).Contains( "tm_msg_text \"We have sent your gems\"" ) );
			Assert.Contains( "tm_button_name \"Supporter\"", game.tree( thread ) );
			Assert.Equal( "", game.errors.ToString() );
		}finally{
			tickets.Stop();
		}
	}
}

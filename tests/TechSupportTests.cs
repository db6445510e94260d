// The tech-support ticket client (DORDAVIO.TechSupport) against the ticket server replacement,
// started for each test on a free loopback port.
using System;
using System.Linq;
using DORDAVIO.TechSupport;
using TechSupportServer;
using Xunit;

public class TechSupportTests : IDisposable{
	private const string MASTER_PASSWORD = "MASTER_PASSWORD_PLACEHOLDER";

	private readonly TicketServer server;
	private readonly string server_ip;

	public TechSupportTests(){
		this.server = new TicketServer( 0, MASTER_PASSWORD );
		this.server.Start();
		this.server_ip = "127.0.0.1:" + this.server.Port;
	}

	public void Dispose(){
		this.server.Stop();
	}

	[ Fact ]
	public void userSeesOwnTicketsNewestFirst(){
		var user = new TechSupport( this.server_ip, 7 );
		var other_user = new TechSupport( this.server_ip, 8 );
		user.createTicket( "first", "my first problem" );
		user.createTicket( "second", "my second problem" );
		other_user.createTicket( "other", "a problem of someone else" );

		Assert.Equal( new[]{ "second", "first" }, user.tickets.Select( t => t.ticketName ) );
		Assert.Equal( new[]{ "other" }, other_user.tickets.Select( t => t.ticketName ) );
	}

	[ Fact ]
	public void messagesAreSentAndReadBackOnce(){
		var user = new TechSupport( this.server_ip, 7 );
		user.createTicket( "login", "I cannot log in" );
		int ticket_id = user.tickets[ 0 ].ticketId;
		Assert.Equal( new[]{ "I cannot log in" }, user.getMessages( ticket_id ).Select( m => m.messageText ) );

		user.sendMessage( ticket_id, "still & again: 100% broken" );
		user.sendMessage( ticket_id, "any news?" );
		var messages = user.getMessages( ticket_id );
		Assert.Equal( new[]{ "I cannot log in", "still & again: 100% broken", "any news?" }, messages.Select( m => m.messageText ) );
		Assert.All( messages, m => Assert.Equal( 7UL, m.messageSenderId ) );

		Assert.Equal( 3, user.getMessages( ticket_id ).Count );
	}

	[ Fact ]
	public void supporterAcceptsAnswersAndClosesTicket(){
		var user = new TechSupport( this.server_ip, 7 );
		user.createTicket( "payment", "my gems did not arrive" );
		int ticket_id = user.tickets[ 0 ].ticketId;

		var supporter = new TechSupport( this.server_ip, "anna", "secret" );
		Assert.False( supporter.isLoggedIn );
		supporter.registerNewSupporter();
		Assert.True( supporter.isLoggedIn );
		Assert.NotEqual( 0UL, supporter.myId );
		Assert.Equal( new[]{ ticket_id }, supporter.tickets.Select( t => t.ticketId ) );

		supporter.acceptTicket( ticket_id );
		supporter.sendMessage( ticket_id, "we are looking into it" );
		Assert.Equal( 1, user.tickets[ 0 ].ticketStatus );
		Assert.Equal( supporter.myId, user.tickets[ 0 ].ticketSupporter );
		var answer = user.getMessages( ticket_id ).Last();
		Assert.Equal( "we are looking into it", answer.messageText );
		Assert.Equal( supporter.myId, answer.messageSenderId );

		supporter.closeTicket( ticket_id );
		Assert.Equal( 2, user.tickets[ 0 ].ticketStatus );

		var same_supporter = new TechSupport( this.server_ip, "anna", "secret" );
		Assert.True( same_supporter.isLoggedIn );
		Assert.Equal( supporter.myId, same_supporter.myId );
	}

	[ Fact ]
	public void emptyTicketNameOrMessageIsNotSent(){
		this.server.Stop();	// nothing answers: a request sent would throw
		var user = new TechSupport( this.server_ip, 7 );
		user.createTicket( "", "no name" );
		user.createTicket( "no message", "" );
		user.sendMessage( 1, "" );
	}
}

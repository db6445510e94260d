// The game's framing: commands framed by HeaderProcessor.generateHeader, sent by a server on the loopback, are
// read back by the game's socket (SocketBase, ServerLib.Token) and handed to the command's handler; a bad
// command kills the token. A server command fed through the real handlers reaches the UI's client event.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ProtocolTests : IDisposable{
	const byte QSOCK_ID = 200;
	const ushort CMD = 50, SLOW_CMD = 51;

	readonly QSockHandlers handlers = new QSockHandlers( ServerPeer.MAX_COMMAND );
	readonly BlockingCollection<byte[]> handled = new BlockingCollection<byte[]>();
	readonly ManualResetEventSlim slow_handler_may_end = new ManualResetEventSlim();
	ServerPeer peer;

	public ProtocolTests(){
		Game.reset();
		handlers.addHandler( (ushort)CommandForAll.ENABLE_GUI, bytes => {} );
		// payload: int length, then the bytes
		handlers.addHandler( CMD, bytes => handled.Add( bytes.ReadBytes( bytes.ReadInt32() ) ) );
		handlers.addHandler( SLOW_CMD, bytes => { slow_handler_may_end.Wait( 5000 ); handled.Add( bytes.ReadBytes( bytes.ReadInt32() ) ); } );
	}

	public void Dispose(){
		slow_handler_may_end.Set();
		if( peer != null ){ peer.Dispose(); }
	}

	static byte[] frame( ushort command, int length ){
		ByteArray payload = new ByteArray();
		payload.writeInt( length );
		byte[] data = Enumerable.Range( 0, length ).Select( i => (byte)i ).ToArray();
		payload.writeBytes( data, 0, length );
		byte[] body = payload.memoryStream().ToArray();
		byte[] framed;
		int header_length = ServerLib.HeaderProcessor.generateHeader( out framed, command, (uint)body.Length );
		body.CopyTo( framed, header_length );
		return framed;
	}

	byte[] nextHandled( int timeout_ms = 3000 ){
		byte[] data;
		return handled.TryTake( out data, timeout_ms ) ? data : null;
	}

	[ Theory ]
	[ InlineData( (ushort)0x4000, 10, false ) ]		// no debug index
	[ InlineData( (ushort)0, 10, true ) ]
	[ InlineData( (ushort)0, 70000, false ) ]		// long command
	public void framedCommandIsReadBackWholeByItsHandler( ushort flags, int length, bool split ){
		peer = new ServerPeer( QSOCK_ID, handlers );
		byte[] framed = frame( (ushort)( CMD | flags ), length );
		int first = split ? framed.Length / 2 : framed.Length;
		peer.sendRaw( framed.Take( first ).ToArray() );
		if( split ){
			Assert.Null( nextHandled( 200 ) );
			peer.sendRaw( framed.Skip( first ).ToArray() );
		}
		byte[] data = nextHandled();
		Assert.NotNull( data );
		Assert.Equal( length, data.Length );
		Assert.Equal( (byte)( length - 1 ), data[ length - 1 ] );

		Thread.Sleep( 100 );	// the game reads on only after the handler (commandArrivingDuringAHandlerIsHandledToo)
		peer.sendRaw( frame( CMD, 3 ) );
		Assert.Equal( 3, nextHandled().Length );
		Assert.False( peer.token_error );
	}

	[ Theory ]
	[ InlineData( (ushort)2500, 4 ) ]				// beyond max_command
	[ InlineData( (ushort)( CMD | 0x8000 ), 300 * 1024 ) ]	// longer than a command may be
	public void badCommandKillsTheToken( ushort command, int length ){
		peer = new ServerPeer( QSOCK_ID, handlers );
		byte[] header;
		ServerLib.HeaderProcessor.generateHeader( out header, command, (uint)length );
		peer.sendRaw( header.Take( header.Length - length ).Concat( new byte[ 4 ] ).ToArray() );
		DateTime end = DateTime.UtcNow.AddSeconds( 3 );
		while( !peer.token_error && DateTime.UtcNow < end ){ Thread.Sleep( 10 ); }
		Assert.True( peer.token_error );

		peer.sendRaw( frame( CMD, 3 ) );
		Assert.Null( nextHandled( 300 ) );
	}

	// a command the server sends while the game still handles the one before
	[ Fact ]
	public void commandArrivingDuringAHandlerIsHandledToo(){
		peer = new ServerPeer( QSOCK_ID, handlers );
		peer.sendRaw( frame( SLOW_CMD, 1 ) );
		Thread.Sleep( 200 );
		peer.sendRaw( frame( CMD, 2 ) );
		Thread.Sleep( 200 );
		slow_handler_may_end.Set();
		Assert.Single( nextHandled() );
		Assert.Equal( 2, nextHandled()?.Length );
	}

	[ Fact ]
	public void serverMoneyReachesTheUiOnTheMainThread(){
		peer = ServerPeer.main();
		new GameObject( "Events" ).AddComponent<ClientEventManagerBase>();
		MoneyInfo shown = null;
		int shown_on = 0;
		ClientEventManagerMain.OnViewerMoney listener = money => { shown = money; shown_on = Thread.CurrentThread.ManagedThreadId; };
		ClientEventManagerMain.onViewerMoney += listener;
		try{
			ByteArray money = new ByteArray();
			money.writeInt( 67 );
			money.writeInt( 12345 );
			peer.send( (ushort)CommandFromServer.THE_MONEY, money );
			DateTime end = DateTime.UtcNow.AddSeconds( 3 );
			while( GlobalCache.p_viewer.money.gold_money != 12345 && DateTime.UtcNow < end ){ Thread.Sleep( 10 ); }
			Assert.Null( shown );

			Game.stepUntil( () => shown != null );
			Assert.Equal( 12345, shown.gold_money );
			Assert.Equal( 67, shown.crystal_money );
			Assert.Equal( Thread.CurrentThread.ManagedThreadId, shown_on );
		}finally{
			ClientEventManagerMain.onViewerMoney -= listener;
		}
	}

	// an event that a handler raises (a command sent raises onOutCommand) runs in the same frame, and so do the rest
	[ Fact ]
	public void eventRaisedByAHandlerRunsWithTheRestOfTheFrame(){
		new GameObject( "Events" ).AddComponent<ClientEventManagerBase>();
		System.Collections.Generic.List<int> ran = new System.Collections.Generic.List<int>();
		Action<int> record = i => ran.Add( i );
		ClientEventManagerBase.invoke( (Action)( () => { ran.Add( 1 ); ClientEventManagerBase.invoke( record, 3 ); } ) );
		ClientEventManagerBase.invoke( record, 2 );
		EngineLoop.Step( 0.02f );
		Assert.Equal( new[]{ 1, 2, 3 }, ran );
	}
}

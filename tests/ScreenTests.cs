// What the screens rest on: the grid that lays out lists (GridLayout), the pools that give UI items back
// (Pool, PoolManager), the texts of counts and ranks (CommonUIFuncs), the chat's swear filter and mentions, and
// the bank's purchases through Unity IAP (MyIAPManager): the store's test payment, sent to the server to be credited.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ScreenTests : IDisposable{
	ServerPeer peer;

	public ScreenTests(){
		Game.reset();
	}

	public void Dispose(){
		if( peer != null ){ peer.Dispose(); }
	}

	[ Theory ]
	[ InlineData( true, new float[]{ 10, -20, 110, -20, 10, -70 }, 120f ) ]
	[ InlineData( false, new float[]{ 10, -20, 10, -70, 110, -20 }, 210f ) ]
	public void gridLaysOutAndCountsItsShownChildren( bool is_vertical, float[] xy, float content_length ){
		GridLayout grid = new GameObject( "Grid" ).AddComponent<GridLayout>();
		grid.x_count = 2;
		grid.y_count = 2;
		grid.size_child = new Vector2( 100, 50 );
		grid.offset_start = new Vector2( 10, 20 );
		Transform[] children = Enumerable.Range( 0, 5 ).Select( i => new GameObject( "child" + i ).transform ).ToArray();
		foreach( Transform child in children ){ child.SetParent( grid.transform, false ); }
		children[ 2 ].gameObject.SetActive( false );
		grid.addChildToIgnore( children[ 4 ] );
		tk2dUIScrollableArea scroll = new GameObject( "Scroll" ).AddComponent<tk2dUIScrollableArea>();
		scroll.scrollAxes = is_vertical ? tk2dUIScrollableArea.Axes.YAxis : tk2dUIScrollableArea.Axes.XAxis;

		grid.updatePosAndContentLength( scroll, is_vertical );
		Assert.Equal( 3, grid.childCount );
		Transform[] laid = { children[ 0 ], children[ 1 ], children[ 3 ] };
		Assert.Equal( xy, laid.SelectMany( t => new[]{ t.localPosition.x, t.localPosition.y } ) );
		Assert.Equal( content_length, scroll.ContentLength );
		Assert.Equal( Vector3.zero, children[ 4 ].localPosition );
	}

	[ Fact ]
	public void poolGivesDespawnedItemsBackAndKeepsToItsLimit(){
		Pool pool = PoolManager.GetPool( "Items" );
		GameObject prefab = new GameObject( "Prefab" );
		Transform parent = new GameObject( "Screen" ).transform;

		GameObject first = pool.Spawn( prefab, Vector3.zero, Quaternion.identity, parent );
		Assert.NotSame( prefab, first );
		Assert.Same( parent, first.transform.parent );
		pool.Despawn( first );
		Assert.False( first.activeSelf );
		Assert.Same( first, pool.Spawn( prefab, Vector3.one, Quaternion.identity, parent ) );
		Assert.True( first.activeSelf );
		Assert.Equal( Vector3.one, first.transform.position );

		pool._PoolOptions.Single( x => x.prefab == prefab ).limit = true;
		pool._PoolOptions.Single( x => x.prefab == prefab ).maxCount = 2;
		GameObject second = pool.Spawn( prefab, Vector3.zero, Quaternion.identity, parent );
		Assert.NotSame( first, second );
		Assert.Same( first, pool.Spawn( prefab, Vector3.zero, Quaternion.identity, parent ) );	// the oldest is taken back

		EngineLoop.Reset();
		Assert.NotSame( pool, PoolManager.GetPool( "Items" ) );
	}

	[ Fact ]
	public void rankLevelIsShownInRomanNumbers(){
		Assert.Equal( "XLIX", CommonUIFuncs.getRomanNumber( 49 ) );
	}

	[ Theory ]
	[ InlineData( 21, 1 ) ]
	[ InlineData( 24, 2 ) ]
	[ InlineData( 5, 3 ) ]
	[ InlineData( 11, 3 ) ]
	public void countTakesTheWordFormOfItsLastDigits( int count, int form ){
		Assert.Equal( new[]{ CommonS.TIMES1, CommonS.TIMES2, CommonS.TIMES3 }[ form - 1 ], CommonUIFuncs.timesTxt( count ) );
	}

	[ Theory ]
	[ InlineData( "Сука!", true ) ]
	[ InlineData( "высуким деревом", false ) ]
	public void swearWordsAreFoundInAnyCaseAtWordStarts( string message, bool swears ){
		Assert.Equal( swears, SwearFilter.haveSwearWords( message ) );
	}

	[ Fact ]
	public void mentionedPersonsGoThroughBytesAndKeepToFour(){
		GlobalCache.resetChatPerson();
		MentionedPersons mentioned = new MentionedPersons();
		Assert.True( mentioned.addMentionedPerson( new ChatPersonInfo( Game.VIEWER_UID, "me" ) ) );
		for( ulong uid = 1; uid <= 4; uid++ ){ Assert.True( mentioned.addMentionedPerson( new ChatPersonInfo( uid, "Игрок " + uid ) ) ); }
		Assert.False( mentioned.addMentionedPerson( new ChatPersonInfo( 5, "fifth" ) ) );
		Assert.True( mentioned.removeMentionedPerson( new ChatPersonInfo( 2, "" ) ) );
		Assert.False( mentioned.addMentionedPerson( new ChatPersonInfo( 1, "again" ) ) );

		ByteArray bytes = new ByteArray();
		mentioned.toBytes( bytes );
		MentionedPersons read = new MentionedPersons();
		read.fromBytes( Game.reader( bytes ) );
		Assert.Equal( new[]{ "1 Игрок 1", "3 Игрок 3", "4 Игрок 4" }, read.chatPersons.Select( x => x.personId + " " + x.nickName ) );
	}

	[ Fact ]
	public void paidPurchaseIsSentToBeCreditedWithItsPayload(){
		peer = ServerPeer.main();
		new GameObject( "Managers" ){ isPlaceholder = true };
		new GameObject( "Events" ).AddComponent<ClientEventManagerBase>();
		MyIAPManager.initialize();

		ByteArray initiated = new ByteArray();
		initiated.writeShort( (short)ProductId.PI_BASIC_2 );
		initiated.writeUnsignedLong( 4242 );
		bool asked = false;
		ClientEventManagerPayments.OnPaymentInitiated listener = ( product, payload ) => asked = true;
		ClientEventManagerPayments.onPaymentInitiated += listener;
		peer.send( 320, initiated );	// PAYMENT_INITIATED: the player asks to buy
		Game.stepUntil( () => asked );
		ClientEventManagerPayments.onPaymentInitiated -= listener;

		Assert.Equal( PurchaseProcessingResult.Complete, StandardPurchasingModule.TestPay( MyIAPManagerEx.productNameById( ProductId.PI_BASIC_2 ) ) );
		byte[] payment = peer.expect( (ushort)CommandFromClient.PROCESS_PAYMENT );
		Assert.NotNull( payment );
		MyBinaryReader reader = new MyBinaryReader( new MemoryStream( payment ) );
		reader.ReadString();	// the transaction id
		Assert.Contains( "4242", reader.ReadString() );
	}
}

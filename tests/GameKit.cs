// Shared by the game tests: a fresh game state for each test (frame loop, viewer, static data, battle state),
// payloads written as the servers write them, and a game server on the loopback that one of the game's own
// sockets (QSockFactory) connects to, so that the bytes the game sends can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Game{
	public const ulong VIEWER_UID = 1001;

	static bool listeners_added;

	// An empty scene, no battle, a new viewer of this level and money, no static data.
	public static HumanPerson reset( short level = 20, int gold = 0, int crystals = 0 ){
		EngineLoop.Reset();
		if( !listeners_added ){
			listeners_added = true;
			InitModules.initAllModules();
		}
		CurState.clearForReconnect();
		GlobalCache.viewer_id = new BigUid( VIEWER_UID, 0 );
		GlobalCache.initGlobalCache();
		GlobalCache.reCreateSkillItems();
		GlobalCache.reCreateShopItems();
		GlobalCache.reCreateBarrackItems();
		HumanPerson viewer = GlobalCache.p_viewer;
		viewer.level.level = level;
		viewer.money.gold_money = gold;
		viewer.money.crystal_money = crystals;
		return viewer;
	}

	public static MyBinaryReader reader( ByteArray bytes ){
		return new MyBinaryReader( new MemoryStream( bytes.memoryStream().ToArray() ) );
	}

	// static data as the main server sends it
	public static ShopItem shopItem( ShopItemId id, short req_level = 1, SkillItemId skill = SkillItemId.SKILL_ITEM_NONE, CharacterClassId for_class = CharacterClassId.NO_CLASS, byte item_type = 0 ){
		ByteArray b = new ByteArray();
		b.writeUnsignedShort( (ushort)id );
		b.writeByte( item_type );
		b.writeByte( 0 );			// shop_idx
		b.writeShort( req_level );
		b.writeInt( 0 );			// crystal_cost
		b.writeInt( 100 );			// gold_cost
		for( int i = 0; i < 4; i++ ){ b.writeByte( 0 ); }	// compact stats: main, additional, auras, crit
		b.writeUnsignedShort( (ushort)skill );
		b.writeByte( (byte)for_class );
		for( int i = 0; i < 3; i++ ){ b.writeUnsignedShort( 0 ); b.writeByte( 0 ); b.writeByte( 0 ); }	// craft reqs
		ShopItem si = new ShopItem();
		si.fromBytes( reader( b ) );
		GlobalCache.addShopItem( si );
		return si;
	}

	public static SkillItem skillItem( SkillItemId id, ACTIVE_SUBTYPE on, short mana = 10, byte flags = 0 ){
		SkillItem skill = new SkillItem{ skill_item_id = id, mana_to_use = mana, value_step = 1 };
		skill.use_params.active_subtype = on;
		skill.use_params.flags = flags;
		GlobalCache.addSkillItem( skill );
		return skill;
	}

	public static BarrackItem barrackItem( BarrackItemId id, CharacterClassId character_class = CharacterClassId.NO_CLASS, AttackType attack = AttackType.ATTACK_TYPE_WEAPON ){
		BarrackItem bi = new BarrackItem{ barrack_item_id = id, character_class_id = character_class };
		bi.battle_properties.attack_type = attack;
		GlobalCache.addBarrackItem( bi );
		return bi;
	}

	// a hero of the viewer, in the brigade
	public static UnitHero hero( int unit_id, BarrackItem bi, short level = 20 ){
		UnitHero unit = new UnitHero( GlobalCache.p_viewer, unit_id );
		unit.basic_data.init( bi );
		unit.basic_data.unit_user_id = unit_id;
		unit.basic_data.pos = UnitPos.POS_N1;
		unit.level.level = level;
		GlobalCache.p_viewer.units.Add( unit );
		return unit;
	}

	public static UserItem item( UnitHero owner, int user_item_id, ShopItem si, byte level = 1, bool weared = false ){
		UserItem ui = new UserItem{ user_item_id = user_item_id, shop_item_id = si.shop_item_id, si = si, level = level, unit_id = owner.unitId };
		if( weared ){ ui.putOn(); }
		owner.items_holder.addItem( ui );
		return ui;
	}

	// Steps the frame loop (ClientEventManagerBase.Update hands the server events to the main thread) until done.
	public static void stepUntil( Func<bool> done ){
		DateTime end = DateTime.UtcNow.AddSeconds( 5 );
		while( !done() ){
			if( DateTime.UtcNow > end ){ throw new TimeoutException( "the game did not get there" ); }
			EngineLoop.Step( 0.02f );
			Thread.Sleep( 5 );
		}
	}
}

// A game server on 127.0.0.1 that one of the game's sockets connects to, as the game connects it (QSockFactory),
// answering the handshake with ENABLE_GUI. Reads what the game sends; sends commands framed by HeaderProcessor.
sealed class ServerPeer : IDisposable{
	public const ushort MAX_COMMAND = 2000;

	readonly byte qsock_id;
	readonly TcpListener listener = new TcpListener( IPAddress.Loopback, 0 );
	Socket socket;
	public readonly ServerLib.SockBaseHandlers sock_handlers = new ServerLib.SockBaseHandlers();
	public volatile bool token_error;

	public ServerPeer( ServerConst.ServerKind kind, QSockHandlers handlers ) : this( (byte)kind, handlers ){}

	public ServerPeer( byte qsock_id, QSockHandlers handlers ){
		this.qsock_id = qsock_id;
		listener.Start();
		sock_handlers.onTokenError += () => token_error = true;
		// the game starts reading when its connect completes (SockBaseHandlers.onConnected); one that is not
		// reported in time is made again
		ManualResetEventSlim connected = new ManualResetEventSlim();
		sock_handlers.onConnected += () => connected.Set();
		for( int attempt = 0; socket == null; attempt++ ){
			dropQSock( qsock_id );
			QSockFactory.createQSock( new QSockParams( qsock_id, MAX_COMMAND, (ushort)CommandForAll.ENABLE_GUI, 0 ), handlers, sock_handlers );
			QSockFactory.doConnect( qsock_id, "127.0.0.1", ( (IPEndPoint)listener.LocalEndpoint ).Port );
			Socket accepted = listener.AcceptSocket();
			if( connected.Wait( 2000 ) ){
				socket = accepted;
			}else if( attempt == 3 ){
				throw new TimeoutException( "not connected" );
			}else{
				accepted.Close();
			}
		}
		send( (ushort)CommandForAll.ENABLE_GUI, new ByteArray() );
		DateTime end = DateTime.UtcNow.AddSeconds( 5 );
		while( !QSockFactory.getQSock( qsock_id ).connected_and_handshaked ){
			if( DateTime.UtcNow > end ){ throw new TimeoutException( "no handshake" ); }
			Thread.Sleep( 5 );
		}
		// what arrives before the game has read on after the handshake is never read
		// (ProtocolTests.commandArrivingDuringAHandlerIsHandledToo)
		Thread.Sleep( 100 );
	}

	// the main server, with the game's own handlers
	public static ServerPeer main(){
		QSockHandlers handlers = new QSockHandlers( MAX_COMMAND );
		AddingHandlers.addHandlers( handlers );
		return new ServerPeer( ServerConst.ServerKind.MAIN, handlers );
	}

	public void Dispose(){
		dropQSock( qsock_id );
		socket.Close();
		listener.Stop();
	}

	// QSockFactory keeps one socket an id for the whole process: the test's own is dropped after it.
	static void dropQSock( byte qsock_id ){
		var connections = (Dictionary<byte, QSock>)typeof( QSockFactory ).GetField( "connections", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
		QSock old;
		if( connections.TryGetValue( qsock_id, out old ) ){
			old.disconnect();
			connections.Remove( qsock_id );
		}
	}

	public void send( ushort command, ByteArray payload ){
		byte[] data = payload.memoryStream().ToArray();
		byte[] frame;
		int header_length = ServerLib.HeaderProcessor.generateHeader( out frame, command, (uint)data.Length );
		data.CopyTo( frame, header_length );
		socket.Send( frame );
	}

	public void sendRaw( byte[] bytes ){
		socket.Send( bytes );
	}

	// The next command the game sends (its id without flags, its payload); null when none comes in time.
	public Tuple<ushort, byte[]> receive( int timeout_ms = 5000 ){
		socket.ReceiveTimeout = timeout_ms;
		try{
			ushort command = BitConverter.ToUInt16( read( 2 ), 0 );
			if( ( command & 0x4000 ) == 0 ){ read( 4 ); }
			bool is_long = ( command & 0x8000 ) != 0;
			int length = is_long ? BitConverter.ToInt32( read( 4 ), 0 ) : BitConverter.ToUInt16( read( 2 ), 0 );
			return Tuple.Create( (ushort)( command & 0xFFF ), read( length ) );
		}catch( SocketException ){
			return null;
		}
	}

	// The payload of the next command of that id the game sends (others before it are skipped); null when none comes.
	public byte[] expect( ushort command, int timeout_ms = 5000 ){
		DateTime end = DateTime.UtcNow.AddMilliseconds( timeout_ms );
		while( DateTime.UtcNow < end ){
			var received = receive( Math.Max( 1, (int)( end - DateTime.UtcNow ).TotalMilliseconds ) );
			if( received == null ){ return null; }
			if( received.Item1 == command ){ return received.Item2; }
		}
		return null;
	}

	byte[] read( int count ){
		byte[] buf = new byte[ count ];
		for( int got = 0; got < count; ){
			int n = socket.Receive( buf, got, count - got, SocketFlags.None );
			if( n == 0 ){ throw new SocketException( (int)SocketError.ConnectionReset ); }
			got += n;
		}
		return buf;
	}
}

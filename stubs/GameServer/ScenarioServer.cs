// A stand-in for the game's servers (mind, main, chat, battle, and the plain HTTP pages the client
// reads: the main server's level page, the bundle and statistics servers, and the logs server's UDP port) that
// plays a scenario file. It listens on
// 127.0.0.1 at the scenario's ports, speaks the game's framing (ServerLib.Token, CommandFlagsChecker,
// HeaderProcessor.generateHeader) in both directions, prints every command it receives with its id,
// the name the scenario gives it and its payload bytes, and sends what the scenario says: on connect,
// in answer to each client command (as late as across a network), an ack after each command and timed commands
// (the pings). It computes no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer{
	// A command the client sent, as the stand-in received it.
	public class ReceivedCommand{
		public string server;
		public ushort id;
		public string name;	// the name the scenario gives the command, or null
		public byte[] payload;
	}

	public class ScenarioServer{
		// the command header's flags (ServerLib.CommandFlagsChecker)
		private const ushort CMD_CONST_LONG_COMMAND = 0x8000;
		private const ushort CMD_CONST_DONT_HAVE_DEBUG_IDX = 0x4000;
		private const ushort CMD_NO_FLAGS_MASK = 0x1000 - 1;
		// the time an answer takes across the network: the game's socket thread reads it once the game is out of the call
		// that sent the command (a dialog that starts listening after its command is sent hears the answer)
		private const int LATENCY_MS = 50;

		private readonly Scenario scenario;
		private readonly TextWriter log;
		private readonly List<TcpListener> listeners = new List<TcpListener>();
		private readonly List<Connection> connections = new List<Connection>();
		private readonly List<ReceivedCommand> received = new List<ReceivedCommand>();
		private readonly List<string> received_requests = new List<string>();
		private readonly List<UdpClient> udp_clients = new List<UdpClient>();
		private readonly object sync = new object();
		private bool stopped;

		// scenario_path: the scenario file; log: where the printout goes (the console when null).
		public ScenarioServer( string scenario_path, TextWriter log = null ){
			this.scenario = Scenario.load( scenario_path );
			this.log = log ?? Console.Out;
		}

		public void Start(){
			foreach( ServerSection s in this.scenario.servers ){
				foreach( int port in s.ports ){
					ServerSection section = s;
					listen( port, s.name, ( client, label ) => new Connection( this, section, client, label ).run() );
				}
			}
			foreach( HttpSection h in this.scenario.http_servers ){
				foreach( int port in h.ports ){
					HttpSection section = h;
					listen( port, h.name, ( client, label ) => serveHttp( section, client, label ) );
				}
			}
			foreach( UdpSection u in this.scenario.udp_servers ){
				foreach( int port in u.ports ){
					listenUdp( port, u.name + ":" + port );
				}
			}
		}

		public void Stop(){
			Connection[] open;
			lock( this.sync ){
				this.stopped = true;
				open = this.connections.ToArray();
			}
			foreach( TcpListener l in this.listeners ){
				l.Stop();
			}
			foreach( UdpClient u in this.udp_clients ){
				u.Close();
			}
			foreach( Connection c in open ){
				c.close();
			}
		}

		// The commands the clients have sent so far, in the order they came.
		public List<ReceivedCommand> ReceivedCommands(){
			lock( this.sync ){
				return new List<ReceivedCommand>( this.received );
			}
		}

		// The HTTP requests ("[web:80] GET /path -> 200 OK") and the datagrams ("[logs:20600] <- text") the clients
		// sent so far, as printed, in the order they came.
		public List<string> ReceivedRequests(){
			lock( this.sync ){
				return new List<string>( this.received_requests );
			}
		}

		private void printRequest( string format, params object[] args ){
			lock( this.sync ){
				this.received_requests.Add( string.Format( format, args ) );
			}
			print( format, args );
		}

		// Prints each datagram that comes to the port, as text, one line each.
		private void listenUdp( int port, string label ){
			UdpClient udp;
			try{
				udp = new UdpClient( new IPEndPoint( IPAddress.Loopback, port ) );
			}catch( SocketException e ){
				print( "[{0}] cannot listen: {1}", label, e.Message );
				return;
			}
			this.udp_clients.Add( udp );
			print( "[{0}] listening on 127.0.0.1:{1} (udp)", label, port );
			Socket socket = udp.Client;	// kept: a closed UdpClient lets go of it, a closed socket says so
			var thread = new Thread( () => {
				byte[] datagram = new byte[ 65536 ];
				EndPoint from = new IPEndPoint( IPAddress.Any, 0 );
				while( true ){
					int length;
					try{
						length = socket.ReceiveFrom( datagram, ref from );
					}catch( SocketException ){
						continue;	// a port unreachable answer to an earlier datagram, or the close by Stop
					}catch( ObjectDisposedException ){
						return;
					}
					printRequest( "[{0}] <- {1}", label, Encoding.UTF8.GetString( datagram, 0, length ).Replace( "\n", "\\n" ) );
				}
			} );
			thread.IsBackground = true;
			thread.Start();
		}

		private void print( string format, params object[] args ){
			lock( this.log ){
				this.log.WriteLine( format, args );
				this.log.Flush();
			}
		}

		private void listen( int port, string name, Action<TcpClient, string> serve ){
			string label = name + ":" + port;
			var listener = new TcpListener( IPAddress.Loopback, port );
			try{
				listener.Start();
			}catch( SocketException e ){
				print( "[{0}] cannot listen: {1}", label, e.Message );
				return;
			}
			this.listeners.Add( listener );
			print( "[{0}] listening on 127.0.0.1:{1}", label, port );
			var thread = new Thread( () => {
				while( true ){
					TcpClient client;
					try{
						client = listener.AcceptTcpClient();
					}catch( SocketException ){
						return;
					}catch( ObjectDisposedException ){
						return;
					}
					new Thread( () => serve( client, label ) ){ IsBackground = true }.Start();
				}
			} );
			thread.IsBackground = true;
			thread.Start();
		}

		private static string hex( byte[] bytes ){
			return string.Join( " ", bytes.Select( b => b.ToString( "x2" ) ) );
		}

		// One client connection to a TCP server of the scenario.
		private class Connection{
			private readonly ScenarioServer owner;
			private readonly ServerSection section;
			private readonly TcpClient client;
			private readonly NetworkStream stream;
			private readonly string label;
			private readonly List<Timer> timers = new List<Timer>();
			private readonly object write_lock = new object();
			private readonly Dictionary<ushort, byte[]> earlier = new Dictionary<ushort, byte[]>();	// the last payload of each command
			private uint debug_command_idx;
			private bool closed;

			public Connection( ScenarioServer owner, ServerSection section, TcpClient client, string label ){
				this.owner = owner;
				this.section = section;
				this.client = client;
				this.client.NoDelay = true;
				this.stream = client.GetStream();
				this.label = label;
			}

			public void run(){
				lock( this.owner.sync ){
					if( this.owner.stopped ){
						this.client.Close();
						return;
					}
					this.owner.connections.Add( this );
				}
				this.owner.print( "[{0}] client connected from {1}", this.label, this.client.Client.RemoteEndPoint );
				try{
					sendAll( this.section.on_connect, null );
					foreach( KeyValuePair<int, Step> e in this.section.every ){
						Step step = e.Value;
						int ms = e.Key * 1000;
						this.timers.Add( new Timer( _ => {
							try{
								send( step, null );
							}catch( IOException ){
							}catch( ObjectDisposedException ){
							}
						}, null, ms, ms ) );
					}
					while( readCommand() ){
					}
				}catch( IOException ){
				}catch( ObjectDisposedException ){
				}catch( Exception e ){
					this.owner.print( "[{0}] error: {1}", this.label, e.Message );
				}
				this.owner.print( "[{0}] client disconnected", this.label );
				close();
			}

			public void close(){
				lock( this.write_lock ){
					if( this.closed ){
						return;
					}
					this.closed = true;
				}
				foreach( Timer t in this.timers ){
					t.Dispose();
				}
				this.client.Close();
				lock( this.owner.sync ){
					this.owner.connections.Remove( this );
				}
			}

			// Reads one command as ServerLib.Token does: ushort command with flags, uint debug idx unless
			// CMD_CONST_DONT_HAVE_DEBUG_IDX, length (uint for long commands, ushort otherwise), payload.
			// False when the client closed the connection.
			private bool readCommand(){
				byte[] head = readExactly( 2 );
				if( head == null ){
					return false;
				}
				ushort cmd = BitConverter.ToUInt16( head, 0 );
				uint debug_idx = 0;
				if( ( cmd & CMD_CONST_DONT_HAVE_DEBUG_IDX ) == 0 ){
					debug_idx = BitConverter.ToUInt32( readExactly( 4 ) ?? throw new IOException( "closed in a header" ), 0 );
				}
				bool is_long = ( cmd & CMD_CONST_LONG_COMMAND ) != 0;
				byte[] len_bytes = readExactly( is_long ? 4 : 2 ) ?? throw new IOException( "closed in a header" );
				uint len = is_long ? BitConverter.ToUInt32( len_bytes, 0 ) : BitConverter.ToUInt16( len_bytes, 0 );
				byte[] payload = len == 0 ? new byte[ 0 ] : readExactly( ( int )len ) ?? throw new IOException( "closed in a payload" );
				ushort id = ( ushort )( cmd & CMD_NO_FLAGS_MASK );

				string name;
				this.section.command_names.TryGetValue( id, out name );
				lock( this.owner.sync ){
					this.owner.received.Add( new ReceivedCommand{ server = this.section.name, id = id, name = name, payload = payload } );
				}
				this.owner.print( "[{0}] <- {1} {2}  flags 0x{3:x4}  idx {4}  len {5}: {6}", this.label, id, name ?? "(unnamed)",
					cmd & ~CMD_NO_FLAGS_MASK, debug_idx, len, hex( payload ) );

				List<Step> reply = null;
				PayloadReply to_payload = this.section.on_payload.Find( r => r.matches( id, payload ) );
				lock( this.owner.sync ){
					List<List<Step>> once;
					if( to_payload == null && this.section.on_command_once.TryGetValue( id, out once ) && once.Count > 0 ){
						reply = once[ 0 ];
						once.RemoveAt( 0 );
					}
				}
				if( to_payload != null ){
					reply = to_payload.steps;	// the reply to this payload, in place of the command's others
				}else if( reply == null ){
					this.section.on_command.TryGetValue( id, out reply );
				}
				if( reply != null ){
					Thread.Sleep( LATENCY_MS );
					sendAll( reply, payload );
				}
				this.earlier[ id ] = payload;
				if( this.section.ack != null ){
					send( this.section.ack, null );
				}
				return true;
			}

			private byte[] readExactly( int count ){
				var buf = new byte[ count ];
				int read = 0;
				while( read < count ){
					int n = this.stream.Read( buf, read, count - read );
					if( n == 0 ){
						return null;
					}
					read += n;
				}
				return buf;
			}

			private void sendAll( List<Step> steps, byte[] request ){
				foreach( Step s in steps ){
					send( s, request );
				}
			}

			// A step 'to' another server goes to the clients connected to that server.
			private void send( Step step, byte[] request ){
				byte[] payload = step.encode( request, this.earlier );
				if( step.to == null ){
					write( step, payload );
					return;
				}
				Connection[] open;
				lock( this.owner.sync ){
					open = this.owner.connections.ToArray();
				}
				foreach( Connection c in open ){
					if( c.section.name == step.to ){
						c.write( step, payload );
					}
				}
			}

			// Writes one command as ServerLib.HeaderProcessor.generateHeader does: command (with
			// CMD_CONST_LONG_COMMAND when the payload is over 65535 bytes), debug idx, length, payload.
			private void write( Step step, byte[] payload ){
				ushort cmd = step.id;
				bool is_long = payload.Length > ushort.MaxValue;
				if( is_long ){
					cmd |= CMD_CONST_LONG_COMMAND;
				}
				var ms = new MemoryStream();
				var w = new BinaryWriter( ms );
				w.Write( cmd );
				lock( this.write_lock ){
					if( this.closed ){
						return;
					}
					w.Write( this.debug_command_idx++ );
					if( is_long ){
						w.Write( ( uint )payload.Length );
					}else{
						w.Write( ( ushort )payload.Length );
					}
					w.Write( payload );
					w.Flush();
					byte[] frame = ms.ToArray();
					this.stream.Write( frame, 0, frame.Length );
				}
				this.owner.print( "[{0}] -> {1} {2}  len {3}", this.label, step.id, step.name ?? "", payload.Length );
			}
		}

		// One HTTP request: answers it with the body of the scenario's first 'get' whose path suffix
		// matches ("*" matches every path; no body for HEAD), 404 when none does.
		private void serveHttp( HttpSection section, TcpClient client, string label ){
			using( client ){
				try{
					NetworkStream stream = client.GetStream();
					var head = new StringBuilder();
					while( !head.ToString().EndsWith( "\r\n\r\n" ) ){
						int b = stream.ReadByte();
						if( b < 0 ){
							return;
						}
						head.Append( ( char )b );
					}
					string[] request = head.ToString().Split( "\r\n" )[ 0 ].Split( ' ' );
					string method = request[ 0 ];
					string path = request.Length > 1 ? request[ 1 ] : "/";
					int query = path.IndexOf( '?' );
					string plain_path = query >= 0 ? path.Substring( 0, query ) : path;
					KeyValuePair<string, string> answer = section.answers.FirstOrDefault( a => a.Key == "*" || plain_path.EndsWith( a.Key ) );
					byte[] body = Encoding.UTF8.GetBytes( answer.Value ?? "" );
					string status = answer.Key == null ? "404 Not Found" : "200 OK";
					printRequest( "[{0}] {1} {2} -> {3}", label, method, path, status );
					string header = "HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
					byte[] header_bytes = Encoding.ASCII.GetBytes( header );
					stream.Write( header_bytes, 0, header_bytes.Length );
					if( method != "HEAD" ){
						stream.Write( body, 0, body.Length );
					}
				}catch( IOException ){
				}
			}
		}
	}
}

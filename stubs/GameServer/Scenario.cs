// The scenario that the game server stand-in plays: which servers listen on which ports, what each
// sends when a client connects and in answer to each client command, with payloads written as typed
// values. The format is described at the top of new_player.scenario.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GameServer{
	// One command to send: its id, the name the scenario gives it and its payload fields.
	public class Step{
		public ushort id;
		public string name;
		public string to;	// another server whose clients get it ('send ID [NAME] to SERVER'), or null
		public readonly List<Field> fields = new List<Field>();

		// request: the payload of the client command this step answers (what 'copy' fields copy from);
		// earlier: the last payload of each command the client sent on this connection (for 'copy ID@...')
		public byte[] encode( byte[] request, IReadOnlyDictionary<ushort, byte[]> earlier = null ){
			var ms = new MemoryStream();
			var writer = new BinaryWriter( ms );
			foreach( Field f in this.fields ){
				f.write( writer, request, earlier );
			}
			writer.Flush();
			return ms.ToArray();
		}
	}

	// One typed value of a payload, written as the client's MyBinaryReader reads it (little-endian).
	public class Field{
		public string type;
		public string text;	// the value as the scenario writes it

		public void write( BinaryWriter w, byte[] request, IReadOnlyDictionary<ushort, byte[]> earlier = null ){
			checked{	// a value that does not fit its type is an error, not a wrapped number
				switch( this.type ){
					case "u8":	w.Write( ( byte )integer() ); break;
					case "i8":	w.Write( ( sbyte )integer() ); break;
					case "u16":	w.Write( ( ushort )integer() ); break;
					case "i16":	w.Write( ( short )integer() ); break;
					case "u32":	w.Write( ( uint )integer() ); break;
					case "i32":	w.Write( ( int )integer() ); break;
					case "u64":	w.Write( this.text.StartsWith( "now" ) ? nowTime() + seconds() * 10 : this.text.StartsWith( "0x" ) ? ulong.Parse( this.text.Substring( 2 ), NumberStyles.HexNumber, CultureInfo.InvariantCulture ) : ulong.Parse( this.text, CultureInfo.InvariantCulture ) ); break;
					case "i64":	w.Write( integer() ); break;
					case "f32":	w.Write( float.Parse( this.text, CultureInfo.InvariantCulture ) ); break;
					case "bool":
						if( this.text != "true" && this.text != "false" && this.text != "1" && this.text != "0" ){
							throw new FormatException( "bool is true or false: " + this.text );
						}
						w.Write( this.text == "true" || this.text == "1" );
						break;
					case "str":
						// MyBinaryReader.ReadString: short byte length, UTF-8 bytes, short 0
						byte[] bytes = Encoding.UTF8.GetBytes( this.text );
						w.Write( ( short )bytes.Length );
						w.Write( bytes );
						w.Write( ( short )0 );
						break;
					case "bytes":	w.Write( Convert.FromHexString( this.text ) ); break;
					case "copy":
						byte[] from = request;
						if( copyCommand() != null && ( earlier == null || !earlier.TryGetValue( copyCommand().Value, out from ) ) ){
							throw new InvalidOperationException( "no command " + copyCommand() + " from the client before" );
						}
						w.Write( from, copyOffset(), copyLength() );
						break;
					default: throw new FormatException( "unknown field type " + this.type );
				}
			}
		}

		// copy [ID@]OFFSET:LENGTH
		internal ushort? copyCommand(){
			int at = this.text.IndexOf( '@' );
			return at < 0 ? null : ushort.Parse( this.text.Substring( 0, at ), CultureInfo.InvariantCulture );
		}

		internal int copyOffset(){
			return int.Parse( this.text.Substring( this.text.IndexOf( '@' ) + 1 ).Split( ':' )[ 0 ], CultureInfo.InvariantCulture );
		}

		internal int copyLength(){
			return int.Parse( this.text.Split( ':' )[ 1 ], CultureInfo.InvariantCulture );
		}

		private long integer(){
			if( this.text.StartsWith( "0x" ) ){
				return long.Parse( this.text.Substring( 2 ), NumberStyles.HexNumber, CultureInfo.InvariantCulture );
			}
			return long.Parse( this.text, CultureInfo.InvariantCulture );
		}

		// now+SECONDS: that many seconds after the server's time
		private ulong seconds(){
			return this.text == "now" ? 0 : ulong.Parse( this.text.Substring( "now+".Length ), CultureInfo.InvariantCulture );
		}

		// The server's time as the client's MyTime counts it: tenths of a second since 1970-01-01 UTC.
		public static ulong nowTime(){
			return ( ulong )( ( DateTime.UtcNow - new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc ) ).Ticks / 1000000 );
		}
	}

	// The reply to a client command whose payload holds these bytes at this offset ('on ID [NAME] if OFFSET:HEX').
	public class PayloadReply{
		public ushort id;
		public int offset;
		public byte[] bytes;
		public readonly List<Step> steps = new List<Step>();

		public bool matches( ushort id, byte[] payload ){
			return id == this.id && payload.Length >= this.offset + this.bytes.Length
				&& new ReadOnlySpan<byte>( payload, this.offset, this.bytes.Length ).SequenceEqual( this.bytes );
		}
	}

	// A TCP server of the game (mind, main, chat, battle) as the scenario plays it.
	public class ServerSection{
		public string name;
		public readonly List<int> ports = new List<int>();
		public Step ack;	// sent with an empty payload after the replies to each client command
		public readonly List<KeyValuePair<int, Step>> every = new List<KeyValuePair<int, Step>>();	// seconds, command
		public readonly List<Step> on_connect = new List<Step>();
		public readonly Dictionary<ushort, List<Step>> on_command = new Dictionary<ushort, List<Step>>();
		public readonly List<PayloadReply> on_payload = new List<PayloadReply>();	// replies to the payloads that hold some bytes
		public readonly Dictionary<ushort, List<List<Step>>> on_command_once = new Dictionary<ushort, List<List<Step>>>();	// answers used once each, in order, before on_command's
		public readonly Dictionary<ushort, string> command_names = new Dictionary<ushort, string>();	// client commands
	}

	// A plain HTTP server (the main server's level page, the bundle servers) as the scenario plays it.
	public class HttpSection{
		public string name;
		public readonly List<int> ports = new List<int>();
		public readonly List<KeyValuePair<string, string>> answers = new List<KeyValuePair<string, string>>();	// path suffix, body
	}

	// A UDP port that takes datagrams (the logs server): the stand-in prints each as text.
	public class UdpSection{
		public string name;
		public readonly List<int> ports = new List<int>();
	}

	public class Scenario{
		public readonly List<ServerSection> servers = new List<ServerSection>();
		public readonly List<HttpSection> http_servers = new List<HttpSection>();
		public readonly List<UdpSection> udp_servers = new List<UdpSection>();

		private static readonly string[] FIELD_TYPES = { "u8", "i8", "u16", "i16", "u32", "i32", "u64", "i64", "f32", "bool", "str", "bytes", "copy" };

		public static Scenario load( string path ){
			var scenario = new Scenario();
			ServerSection server = null;
			HttpSection http = null;
			List<Step> steps = null;	// where 'send' adds its step
			Step cur = null;	// where fields go
			string[] lines = File.ReadAllLines( path );
			for( int n = 0; n < lines.Length; ++n ){
				List<string> t = tokens( lines[ n ] );
				if( t.Count == 0 ){
					continue;
				}
				try{
					string word = t[ 0 ];
					if( word == "udp" ){
						server = null;
						http = null;
						cur = null;
						steps = null;
						var udp = new UdpSection{ name = t[ 1 ] };
						addPorts( udp.ports, t );
						scenario.udp_servers.Add( udp );
					}else if( word == "server" || word == "http" ){
						server = null;
						http = null;
						cur = null;
						steps = null;
						if( word == "server" && t.Count == 2 ){
							// a server named before, continued in a section of its own
							server = scenario.servers.Find( s => s.name == t[ 1 ] ) ?? throw new FormatException( "no server " + t[ 1 ] + " before" );
						}else if( word == "server" ){
							server = new ServerSection{ name = t[ 1 ] };
							addPorts( server.ports, t );
							scenario.servers.Add( server );
						}else{
							http = new HttpSection{ name = t[ 1 ] };
							addPorts( http.ports, t );
							scenario.http_servers.Add( http );
						}
					}else if( word == "get" && http != null ){
						http.answers.Add( new KeyValuePair<string, string>( t[ 1 ], t[ 2 ] ) );
					}else if( word == "ack" && server != null ){
						server.ack = step( t, 1 );
						cur = null;
					}else if( word == "every" && server != null ){
						cur = step( t, 2 );
						server.every.Add( new KeyValuePair<int, Step>( int.Parse( t[ 1 ] ), cur ) );
					}else if( word == "name" && server != null ){
						server.command_names[ ushort.Parse( t[ 1 ] ) ] = t[ 2 ];
					}else if( word == "on" && server != null ){
						cur = null;
						if( t[ 1 ] == "connect" ){
							steps = server.on_connect;
						}else{
							ushort id = ushort.Parse( t[ 1 ] );
							int if_at = t.IndexOf( "if" );
							if( t.Count > 2 && if_at != 2 ){
								server.command_names[ id ] = t[ 2 ];
							}
							if( if_at > 0 ){
								string[] at = t[ if_at + 1 ].Split( ':' );
								var reply = new PayloadReply{ id = id, offset = int.Parse( at[ 0 ] ), bytes = Convert.FromHexString( at[ 1 ] ) };
								server.on_payload.Add( reply );
								steps = reply.steps;
							}else if( t.Count > 3 && t[ 3 ] == "once" ){
								steps = new List<Step>();
								if( !server.on_command_once.ContainsKey( id ) ){
									server.on_command_once[ id ] = new List<List<Step>>();
								}
								server.on_command_once[ id ].Add( steps );
							}else if( !server.on_command.TryGetValue( id, out steps ) ){
								steps = new List<Step>();
								server.on_command[ id ] = steps;
							}
						}
					}else if( word == "send" && steps != null ){
						cur = step( t, 1 );
						steps.Add( cur );
					}else if( Array.IndexOf( FIELD_TYPES, word ) >= 0 && cur != null ){
						if( t.Count % 2 != 0 ){
							throw new FormatException( "a field is a type and a value" );
						}
						for( int i = 0; i < t.Count; i += 2 ){
							if( Array.IndexOf( FIELD_TYPES, t[ i ] ) < 0 ){
								throw new FormatException( "unknown field type " + t[ i ] );
							}
							var f = new Field{ type = t[ i ], text = t[ i + 1 ] };
							if( f.type == "copy" ){
								if( steps == null || steps == server.on_connect || !steps.Contains( cur ) ){
									throw new FormatException( "copy is for the reply to a client command" );
								}
								byte[] sample = new byte[ f.copyOffset() + f.copyLength() ];
								var earlier = new Dictionary<ushort, byte[]>();
								if( f.copyCommand() != null ){
									earlier[ f.copyCommand().Value ] = sample;
								}
								f.write( new BinaryWriter( Stream.Null ), sample, earlier );
							}else if( f.text != "now" || f.type != "u64" ){
								f.write( new BinaryWriter( Stream.Null ), null );	// a value that does not fit its type fails here, at load
							}
							cur.fields.Add( f );
						}
					}else{
						throw new FormatException( "unexpected '" + word + "'" );
					}
				}catch( Exception e ) when( e is FormatException || e is ArgumentException || e is OverflowException ){
					throw new FormatException( string.Format( "{0}:{1}: {2}", path, n + 1, e.Message ), e );
				}
			}
			foreach( ServerSection s in scenario.servers ){
				foreach( List<Step> replies in s.on_command.Values.Concat( s.on_payload.Select( r => r.steps ) ) ){
					foreach( Step st in replies ){
						if( st.to != null && scenario.servers.Find( other => other.name == st.to ) == null ){
							throw new FormatException( string.Format( "{0}: no server {1} to send {2} to", path, st.to, st.id ) );
						}
					}
				}
			}
			return scenario;
		}

		private static void addPorts( List<int> ports, List<string> t ){
			for( int i = 2; i < t.Count; ++i ){
				ports.Add( int.Parse( t[ i ] ) );
			}
			if( ports.Count == 0 ){
				throw new FormatException( "no port" );
			}
		}

		// "ID [NAME] [to SERVER]" from token i on
		private static Step step( List<string> t, int i ){
			int to = t.IndexOf( "to", i + 1 );
			if( to >= 0 && to != t.Count - 2 ){
				throw new FormatException( "'to' is followed by a server's name" );
			}
			return new Step{ id = ushort.Parse( t[ i ] ), name = t.Count > i + 1 && to != i + 1 ? t[ i + 1 ] : null, to = to >= 0 ? t[ to + 1 ] : null };
		}

		// The words of a line: '#' starts a comment, "..." is one word (with \" \\ \n escapes).
		private static List<string> tokens( string line ){
			var r = new List<string>();
			int i = 0;
			while( i < line.Length ){
				char c = line[ i ];
				if( char.IsWhiteSpace( c ) ){
					++i;
				}else if( c == '#' ){
					break;
				}else if( c == '"' ){
					var sb = new StringBuilder();
					++i;
					while( i < line.Length && line[ i ] != '"' ){
						if( line[ i ] == '\\' && i + 1 < line.Length ){
							++i;
							sb.Append( line[ i ] == 'n' ? '\n' : line[ i ] );
						}else{
							sb.Append( line[ i ] );
						}
						++i;
					}
					if( i >= line.Length ){
						throw new FormatException( "unterminated string in: " + line );
					}
					++i;
					r.Add( sb.ToString() );
				}else{
					int start = i;
					while( i < line.Length && !char.IsWhiteSpace( line[ i ] ) && line[ i ] != '#' ){
						++i;
					}
					r.Add( line.Substring( start, i - start ) );
				}
			}
			return r;
		}
	}
}

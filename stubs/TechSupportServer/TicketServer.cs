// A small working replacement of the PHP ticket server that the tech-support client
// (DORDAVIO.TechSupport over ServerWorker) talks to. It answers the seven endpoints the client
// POSTs form-encoded data to (login.php, register.php, get_tickets.php, new_ticket.php,
// get_messages.php, add_message.php, change_ticket_status.php) on 127.0.0.1, keeping tickets,
// messages and supporters in memory, and writes JSON with the field names of the client's
// Ticket, Message and Supporter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace TechSupportServer{
	public class TicketServer{
		private const int TICKET_ACCEPTED = 1;

		private class Ticket{
			public int ticket_id;
			public string ticket_name;
			public ulong ticket_owner;
			public ulong ticket_supporter;
			public int ticket_status;
			public ulong ticket_creation_time;
		}

		private class Message{
			public int message_id;
			public ulong message_sender_id;
			public int message_ticket_id;
			public string message_text;
			public ulong message_send_time;
		}

		private class Supporter{
			public ulong id;
			public string login;
			public string pass;
		}

		// Who sent a request: a user (sender_id) or a logged-in supporter (login, pass).
		private class Sender{
			public ulong id;
			public bool is_supporter;
		}

		private readonly string master_pass;
		private readonly TcpListener listener;
		private readonly object store_lock = new object();
		private readonly List<Ticket> tickets = new List<Ticket>();
		private readonly List<Message> messages = new List<Message>();
		private readonly List<Supporter> supporters = new List<Supporter>();
		private ulong last_time;

		public TicketServer( int port, string master_pass ){
			this.master_pass = master_pass;
			this.listener = new TcpListener( IPAddress.Loopback, port );
		}

		// The port the server listens on (the one bound when it was asked for port 0).
		public int Port{
			get{
				return ( ( IPEndPoint )this.listener.LocalEndpoint ).Port;
			}
		}

		public void Start(){
			this.listener.Start();
			Task.Run( this.acceptLoop );
		}

		public void Stop(){
			this.listener.Stop();
		}

		private async Task acceptLoop(){
			while( true ){
				TcpClient client;
				try{
					client = await this.listener.AcceptTcpClientAsync();
				}catch( ObjectDisposedException ){
					return;
				}catch( SocketException ){
					return;
				}
				_ = Task.Run( () => this.serveClient( client ) );
			}
		}

		// One request per connection: read it, answer it, close.
		private void serveClient( TcpClient client ){
			using( client ){
				try{
					NetworkStream stream = client.GetStream();
					string request_line = readLine( stream );
					if( string.IsNullOrEmpty( request_line ) ){
						return;
					}
					int content_length = 0;
					bool expect_continue = false;
					string line;
					while( !string.IsNullOrEmpty( line = readLine( stream ) ) ){
						int colon = line.IndexOf( ':' );
						if( colon < 0 ){
							continue;
						}
						string name = line.Substring( 0, colon ).Trim().ToLowerInvariant();
						string value = line.Substring( colon + 1 ).Trim();
						if( name == "content-length" ){
							content_length = int.Parse( value );
						}else if( name == "expect" && value.ToLowerInvariant() == "100-continue" ){
							expect_continue = true;
						}
					}
					if( expect_continue ){
						writeAscii( stream, "HTTP/1.1 100 Continue\r\n\r\n" );
					}
					byte[] body = new byte[ content_length ];
					int read = 0;
					while( read < content_length ){
						int n = stream.Read( body, read, content_length - read );
						if( n == 0 ){
							return;
						}
						read += n;
					}
					string[] parts = request_line.Split( ' ' );
					string path = parts.Length > 1 ? parts[ 1 ] : "/";
					int query = path.IndexOf( '?' );
					if( query >= 0 ){
						path = path.Substring( 0, query );
					}
					string answer = this.handle( path, parseForm( Encoding.UTF8.GetString( body ) ) );
					byte[] answer_bytes = Encoding.UTF8.GetBytes( answer ?? "" );
					string status = answer == null ? "404 Not Found" : "200 OK";
					writeAscii( stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + answer_bytes.Length + "\r\nConnection: close\r\n\r\n" );
					stream.Write( answer_bytes, 0, answer_bytes.Length );
				}catch( IOException ){
				}
			}
		}

		private static string readLine( Stream stream ){
			var sb = new StringBuilder();
			int b;
			while( ( b = stream.ReadByte() ) >= 0 && b != '\n' ){
				if( b != '\r' ){
					sb.Append( ( char )b );
				}
			}
			return sb.ToString();
		}

		private static void writeAscii( Stream stream, string text ){
			byte[] bytes = Encoding.ASCII.GetBytes( text );
			stream.Write( bytes, 0, bytes.Length );
		}

		private static Dictionary<string, string> parseForm( string body ){
			var form = new Dictionary<string, string>();
			foreach( string pair in body.Split( '&' ) ){
				if( pair.Length == 0 ){
					continue;
				}
				int eq = pair.IndexOf( '=' );
				string name = WebUtility.UrlDecode( eq < 0 ? pair : pair.Substring( 0, eq ) );
				form[ name ] = eq < 0 ? "" : WebUtility.UrlDecode( pair.Substring( eq + 1 ) );
			}
			return form;
		}

		private static string field( Dictionary<string, string> form, string name ){
			string value;
			return form.TryGetValue( name, out value ) ? value : "";
		}

		private static int intField( Dictionary<string, string> form, string name ){
			int value;
			return int.TryParse( field( form, name ), out value ) ? value : 0;
		}

		// The answer to a request, or null for a page that does not exist.
		private string handle( string path, Dictionary<string, string> form ){
			lock( this.store_lock ){
				switch( path ){
					case "/login.php": return this.login( form );
					case "/register.php": return this.register( form );
					case "/get_tickets.php": return this.getTickets( form );
					case "/new_ticket.php": return this.newTicket( form );
					case "/get_messages.php": return this.getMessages( form );
					case "/add_message.php": return this.addMessage( form );
					case "/change_ticket_status.php": return this.changeTicketStatus( form );
				}
				return null;
			}
		}

		private Supporter findSupporter( Dictionary<string, string> form ){
			string login = field( form, "login" );
			string pass = field( form, "pass" );
			return this.supporters.FirstOrDefault( s => s.login == login && s.pass == pass );
		}

		private Sender findSender( Dictionary<string, string> form ){
			if( form.ContainsKey( "login" ) ){
				Supporter supporter = this.findSupporter( form );
				return supporter == null ? null : new Sender{ id = supporter.id, is_supporter = true };
			}
			ulong sender_id;
			if( ulong.TryParse( field( form, "sender_id" ), out sender_id ) ){
				return new Sender{ id = sender_id, is_supporter = false };
			}
			return null;
		}

		// A supporter works in every ticket, a user only in its own.
		private Ticket findTicket( Sender sender, int ticket_id ){
			Ticket ticket = this.tickets.FirstOrDefault( t => t.ticket_id == ticket_id );
			if( ticket == null || sender == null || ( !sender.is_supporter && ticket.ticket_owner != sender.id ) ){
				return null;
			}
			return ticket;
		}

		// The time from the clock as the game counts it (MyTime: tenths of a second since 1970-01-01 UTC),
		// always later than the one given before, so that two tickets or messages made in the same tenth
		// still keep their order.
		private ulong nextTime(){
			ulong now = ( ulong )DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 100;
			this.last_time = Math.Max( now, this.last_time + 1 );
			return this.last_time;
		}

		private string login( Dictionary<string, string> form ){
			Supporter supporter = this.findSupporter( form );
			return JsonConvert.SerializeObject( new Dictionary<string, ulong>{ { "ID", supporter == null ? 0 : supporter.id } } );
		}

		private string register( Dictionary<string, string> form ){
			string login = field( form, "login" );
			if( field( form, "master_pass" ) != this.master_pass || login.Length == 0 || this.supporters.Any( s => s.login == login ) ){
				return "";
			}
			this.supporters.Add( new Supporter{ id = ( ulong )this.supporters.Count + 1, login = login, pass = field( form, "pass" ) } );
			return "";
		}

		private string getTickets( Dictionary<string, string> form ){
			Sender sender = this.findSender( form );
			List<Ticket> visible = sender == null ? new List<Ticket>() : this.tickets.Where( t => sender.is_supporter || t.ticket_owner == sender.id ).ToList();
			return JsonConvert.SerializeObject( visible );
		}

		private string newTicket( Dictionary<string, string> form ){
			Sender sender = this.findSender( form );
			string ticket_name = field( form, "ticket_name" );
			string message_text = field( form, "message_text" );
			if( sender == null || ticket_name.Length == 0 || message_text.Length == 0 ){
				return "";
			}
			var ticket = new Ticket{
				ticket_id = this.tickets.Count + 1,
				ticket_name = ticket_name,
				ticket_owner = sender.id,
				ticket_creation_time = this.nextTime()
			};
			this.tickets.Add( ticket );
			this.addMessage( ticket, sender, message_text );
			return "";
		}

		private string getMessages( Dictionary<string, string> form ){
			int ticket_id = intField( form, "ticket_id" );
			int last_message_id = intField( form, "last_message_id" );
			return JsonConvert.SerializeObject( this.messages.Where( m => m.message_ticket_id == ticket_id && m.message_id > last_message_id ).ToList() );
		}

		private string addMessage( Dictionary<string, string> form ){
			Sender sender = this.findSender( form );
			Ticket ticket = this.findTicket( sender, intField( form, "ticket_id" ) );
			string message_text = field( form, "message_text" );
			if( ticket != null && message_text.Length != 0 ){
				this.addMessage( ticket, sender, message_text );
			}
			return "";
		}

		private void addMessage( Ticket ticket, Sender sender, string message_text ){
			this.messages.Add( new Message{
				message_id = this.messages.Count + 1,
				message_sender_id = sender.id,
				message_ticket_id = ticket.ticket_id,
				message_text = message_text,
				message_send_time = this.nextTime()
			} );
		}

		// Only a supporter accepts (1) or closes (2) a ticket; the one who accepts it becomes its supporter.
		private string changeTicketStatus( Dictionary<string, string> form ){
			Sender sender = this.findSender( form );
			Ticket ticket = this.findTicket( sender, intField( form, "ticket_id" ) );
			int ticket_status = intField( form, "ticket_status" );
			if( ticket == null || !sender.is_supporter ){
				return "";
			}
			ticket.ticket_status = ticket_status;
			if( ticket_status == TICKET_ACCEPTED ){
				ticket.ticket_supporter = sender.id;
			}
			return "";
		}
	}
}

/*
 * Sends each ticket-system action as a form-encoded HTTP POST to a PHP script on server_ip through
 * one shared WebClient, and for reads turns the JSON reply into Message, Ticket or Supporter
 * objects. The constructor chosen fixes user_identity_string, which most requests put at the front
 * of their form body; requestMessages is the only request that leaves it out. Network or HTTP
 * failures from UploadString are not caught here and reach the caller.
 */
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

namespace DORDAVIO.TechSupport{
    class ServerWorker{
        private readonly WebClient wc = new WebClient();
        private readonly string server_ip = "";
        private readonly string user_identity_string = "";

        public ServerWorker( string server_ip, ulong user_id ){
			this.server_ip = server_ip;
			// Identity by numeric id: for user_id 42 the form pair is sender_id=42.
			this.user_identity_string = string.Format( "sender_id={0}", user_id );
		}

		public ServerWorker( string server_ip, string login, string pass ){
			this.server_ip = server_ip;
			// Identity by credentials, both URL-encoded so characters such as & or = cannot split
			// the form; login "a b" becomes login=a+b.
			this.user_identity_string = string.Format( "login={0}&pass={1}", WebUtility.UrlEncode( login ), WebUtility.UrlEncode( pass ) );
		}

        public List<Message> requestMessages( int ticket_id, int last_message_id ){
			// Ticket 0 gives an empty list without any request.
			if( ticket_id == 0 ){
				return new List<Message>();
			}
			string url = string.Format( "http://{0}/get_messages.php", server_ip );
			string args = string.Format( "ticket_id={0}&last_message_id={1}", ticket_id, last_message_id );
			wc.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
			// The caller's highest cached id goes along as last_message_id; whatever list the
			// reply holds is returned as is.
			var jsso = wc.UploadString( url, args );
			var messages = JsonConvert.DeserializeObject<List<Message>>( jsso );
			return messages;
        }

        public List<Ticket> requestTickets(){
            string url = string.Format( "http://{0}/get_tickets.php", server_ip );
			string args = user_identity_string;
			wc.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
			var jsso = wc.UploadString( url, args );
			var tickets = JsonConvert.DeserializeObject<List<Ticket>>( jsso );
			return tickets;
        }

		public void sendMessage( int ticket_id, string message_text ){
			// A zero ticket id or empty text sends nothing and reports nothing.
			if( ticket_id == 0 || string.IsNullOrEmpty( message_text ) ){
				return;
			}
			string url = string.Format( "http://{0}/add_message.php", server_ip );
			string args = string.Format( "{0}&ticket_id={1}&message_text={2}", user_identity_string, ticket_id, WebUtility.UrlEncode( message_text ) );
			wc.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
			wc.UploadString( url, args );
        }

		public void changeTicketStatus( int ticket_id, int ticket_status ){
			if( ticket_id == 0 ){
				return;
			}
			string url = string.Format( "http://{0}/change_ticket_status.php", server_ip );
			string args = string.Format( "{0}&ticket_id={1}&ticket_status={2}", user_identity_string, ticket_id, ticket_status );
			wc.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
			wc.UploadString( url, args );
        }

		public void createTicket( string ticket_name, string message_text ){
			// Both the name and the first message must be non-empty, else no ticket is requested.
			if( string.IsNullOrEmpty( ticket_name ) || string.IsNullOrEmpty( message_text ) ){
				return;
			}
			string url = string.Format( "http://{0}/new_ticket.php", server_ip );
			string args = string.Format( "{0}&ticket_name={1}&message_text={2}", user_identity_string, WebUtility.UrlEncode( ticket_name ), WebUtility.UrlEncode( message_text ) );
			wc.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
			wc.UploadString( url, args );
        }

        public Supporter checkLogin(){
			string url = string.Format( "http://{0}/login.php", server_ip );
			// get_result=true is sent with the identity, and the reply is read as a Supporter
			// whose ID tells TechSupport whether login worked.
			string args = string.Format( "{0}&get_result=true", user_identity_string );
			wc.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
			var jsso = wc.UploadString( url, args );
			var supporter = JsonConvert.DeserializeObject<Supporter>( jsso );
			return supporter;
        }

		public void registerNewSupporter(){
			string url = string.Format( "http://{0}/register.php", server_ip );
			string args = string.Format( "{0}&master_pass=MASTER_PASSWORD_PLACEHOLDER", user_identity_string );
			wc.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
			wc.UploadString( url, args );
        }
    }
}

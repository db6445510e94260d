/*
 * Wraps a ServerWorker in a client that keeps login state, the latest ticket list and a per-ticket
 * message cache. The login constructor asks the server at once and takes myId from its reply,
 * while the id constructor takes myId as given and never sets supporter, so isLoggedIn stays
 * false. Writes go straight through to the server; reads of tickets and messages fetch on every
 * call.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORDAVIO.TechSupport{
    public class TechSupport{
        public ulong myId{ get; private set; }
        private readonly ServerWorker sw;
        public bool isLoggedIn{
            get{
                return this.supporter != null && this.supporter.id != 0;
            }
        }

        private Supporter supporter;
        private List<Ticket> _tickets = new List<Ticket>();
        private readonly Dictionary<int, List<Message>> messages = new Dictionary<int, List<Message>>();

        public TechSupport( string server_ip, ulong my_id ){
            this.myId = my_id;
            this.sw = new ServerWorker( server_ip, my_id );
        }

		public TechSupport( string server_ip, string login, string pass ){
			this.sw = new ServerWorker( server_ip, login, pass );
			this.checkLogin();
		}

		public void registerNewSupporter(){
			if( this.isLoggedIn ){
				return;
			}
			this.sw.registerNewSupporter();
			// Re-checking after registration lets isLoggedIn and myId pick up the new account.
			this.checkLogin();
        }

		private void checkLogin(){
			this.supporter = this.sw.checkLogin();
			this.myId = this.supporter.id;
        }

        public List<Ticket> tickets{
            get{
                this.updateTickets();
                return this._tickets;
            }
        }

        public List<Message> getMessages( int ticket_id ){
            List<Message> ms = this.getMessagesPrivate( ticket_id );
            // With cached ids 3, 5 and 7 the request carries 7; an empty cache sends 0. The
            // returned list is the cache entry itself, so new messages stay for the next call.
            int last_message_id = ms.Count == 0 ? 0 : ms.Max( x => x.message_id );
            ms.AddRange( this.sw.requestMessages( ticket_id, last_message_id ) );
            return ms;
        }

        private void updateTickets(){
            List<Ticket> new_tickets = this.sw.requestTickets();
            new_tickets.Sort( delegate( Ticket a, Ticket b ){
                // Comparing b before a sorts newest first: creation times 100, 300, 200 come out
                // as 300, 200, 100.
                return b.ticket_creation_time.CompareTo( a.ticket_creation_time );
            } );
            this._tickets = new_tickets;
        }

        private List<Message> getMessagesPrivate( int ticket_id ){
            if( !this.messages.ContainsKey( ticket_id ) ){
                this.messages[ ticket_id ] = new List<Message>();
            }
            return this.messages[ ticket_id ];
        }

        public void createTicket( string ticket_name, string message_text ){
            this.sw.createTicket( ticket_name, message_text );
        }

        public void sendMessage( int ticket_id, string text ){
            this.sw.sendMessage( ticket_id, text );
        }

        public void acceptTicket( int ticket_id ){
            this.sw.changeTicketStatus( ticket_id, 1 );
        }

        public void closeTicket( int ticket_id ){
            this.sw.changeTicketStatus( ticket_id, 2 );
        }
    }
}

/*
 * Holds one support ticket as read from the server's JSON, with JsonProperty keys on public fields
 * and camelCase properties that read and write the same fields. Instances come from the list that
 * requestTickets deserializes.
 */
using Newtonsoft.Json;

namespace DORDAVIO.TechSupport{
    public class Ticket{
		[ JsonProperty( "ticket_id" ) ]
        public int ticket_id;

		public int ticketId{
            get{
                return this.ticket_id;
            }
            set{
                this.ticket_id = value;
            }
        }

		[ JsonProperty( "ticket_name" ) ]
        public string ticket_name;

		public string ticketName{
            get{
                return this.ticket_name;
            }
            set{
                this.ticket_name = value;
            }
        }

		[ JsonProperty( "ticket_owner" ) ]
        public ulong ticket_owner;

		public ulong ticketOwner{
            get{
                return this.ticket_owner;
            }
            set{
                this.ticket_owner = value;
            }
        }

		[ JsonProperty( "ticket_supporter" ) ]
        public ulong ticket_supporter;

		public ulong ticketSupporter{
            get{
                return this.ticket_supporter;
            }
            set{
                this.ticket_supporter = value;
            }
        }

        [ JsonProperty( "ticket_status" ) ]
        public int ticket_status;

		public int ticketStatus{
            get{
                return this.ticket_status;
            }
            set{
                this.ticket_status = value;
            }
        }

		[ JsonProperty( "ticket_creation_time" ) ]
        public ulong ticket_creation_time;

		public ulong ticketCreationTime{
            get{
                return this.ticket_creation_time;
            }
            set{
                this.ticket_creation_time = value;
            }
        }
    }
}

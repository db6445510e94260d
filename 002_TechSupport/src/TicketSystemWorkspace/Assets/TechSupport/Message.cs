/*
 * Holds one chat message of a ticket as read from the server's JSON; each JsonProperty key names a
 * public field, and the camelCase properties read and write those same fields.
 */
using Newtonsoft.Json;

namespace DORDAVIO.TechSupport{
    public class Message{
		[ JsonProperty( "message_id" ) ]
        public int message_id;

		[ JsonProperty( "message_sender_id" ) ]
        public ulong message_sender_id;

		public ulong messageSenderId{
            get{
                return this.message_sender_id;
            }
            set{
                this.message_sender_id = value;
            }
        }

		[ JsonProperty( "message_ticket_id" ) ]
        public int message_ticket_id;

		[ JsonProperty( "message_text" ) ]
        public string message_text;

		public string messageText{
            get{
                return this.message_text;
            }
            set{
                this.message_text = value;
            }
        }

		[ JsonProperty( "message_send_time" ) ]
        public ulong message_send_time;

		public ulong messageSendTime{
            get{
                return this.message_send_time;
            }
            set{
                this.message_send_time = value;
            }
        }
    }
}

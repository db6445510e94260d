/*
 * Relays socket lifecycle notifications: each On method logs with qsock_id and raises the event of
 * the same name. Every event starts with an empty delegate, so raising one with no subscribers
 * does nothing instead of throwing.
 */
namespace ServerLib
{
    public class SockBaseHandlers
    {
        public delegate void HanlderFunc1();

        public delegate void HanlderFunc2(string msg);

        /// <summary>
        /// Set by the QSock constructor and used only in log lines.
        /// </summary>
        public byte qsock_id;

        public event HanlderFunc1 onConnected = delegate { };

        /// <summary>
        /// QSock adds its timers' stopAllTimers here.
        /// </summary>
        public event HanlderFunc1 onCloseSocket = delegate { };

        public event HanlderFunc1 onTokenError = delegate { };

        public event HanlderFunc2 onConnectionError = delegate { };

        public event HanlderFunc2 onSocketError = delegate { };

        public void OnConnected()
        {
            Dbg.logFormat("SockBaseHandlers.OnConnected()   qsock_id {0}", qsock_id);
            onConnected();
        }

        public void OnCloseSocket()
        {
            Dbg.logFormat("SockBaseHandlers.OnCloseSocket()   qsock_id {0}", qsock_id);
            onCloseSocket();
        }

        public void OnTokenError()
        {
            Dbg.logFormat("SockBaseHandlers.OnTokenError()   qsock_id {0}", qsock_id);
            onTokenError();
        }

        public void OnConnectionError(string msg)
        {
            Dbg.logFormat("SockBaseHandlers.OnConnectionError()   qsock_id {0}  msg: {1}", qsock_id, msg);
            onConnectionError(msg);
        }

        public void OnSocketError(string msg)
        {
            Dbg.logFormat("SockBaseHandlers.OnSocketError()   qsock_id {0}  msg: {1}", qsock_id, msg);
            onSocketError(msg);
        }
    }
}

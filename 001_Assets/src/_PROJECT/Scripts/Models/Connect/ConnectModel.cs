/// <summary>
/// Turns connection-level server events into client events for four groups: the chat link, the
/// battle link, the main link, and the link labelled Mind. Each handler logs and then re-raises an
/// event of the same name on ClientEventManagerConnect. Handlers that receive an error message pass
/// that string on as their only argument; the rest pass no data. No state is kept or changed here.
/// UI code reacts to these failures only through the client events, so initListeners must run
/// before a connection is opened for these events to reach it.
/// </summary>
public class ConnectModel
{
    static ServerEventManagerConnect.BreakConnection onBreakConnectionListener;
    static ServerEventManagerConnect.ConnectionFailed onConnectionFailedListener;
    static ServerEventManagerConnect.TokenError onTokenErrorListener;
    static ServerEventManagerConnect.SocketError onSocketErrorListener;

    static ServerEventManagerConnect.BreakConnection onBreakConnectionMindListener;
    static ServerEventManagerConnect.ConnectionFailed onConnectionFailedMindListener;
    static ServerEventManagerConnect.TokenError onTokenErrorMindListener;
    static ServerEventManagerConnect.SocketError onSocketErrorMindListener;

    static ServerEventManagerConnect.ConnectionWithBattleClosedNormally onBattleConnectionClosedNormallyListener;
    static ServerEventManagerConnect.ConnectionFailed onConnectionFailedChatListener;
    static ServerEventManagerConnect.BreakConnection onBreakConnectionChatListener;

    /// <summary>
    /// Delegate += appends, so a second call would double every connection notice.
    /// </summary>
    public static void initListeners()
    {
        ServerEventManagerConnect.breakConnection += breakConnection;
        ServerEventManagerConnect.connectionFailed += connectionFailed;
        ServerEventManagerConnect.tokenError += tokenError;
        ServerEventManagerConnect.socketError += socketError;

        ServerEventManagerConnect.breakConnectionMind += breakConnectionMind;
        ServerEventManagerConnect.connectionFailedMind += connectionFailedMind;
        ServerEventManagerConnect.tokenErrorMind += tokenErrorMind;
        ServerEventManagerConnect.socketErrorMind += socketErrorMind;

        ServerEventManagerConnect.connectionWithBattleClosedNormally += connectionWithBattleClosedNormally;
        ServerEventManagerConnect.connectionFailedChat += connectionFailedChat;
        ServerEventManagerConnect.breakConnectionChat += breakConnectionChat;
    }

    // -=- CHAT -=-
    private static void breakConnectionChat()
    {
        Dbg.log("ConnectModel.breakConnectionChat()", true);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.breakConnectionChat, new object[0]);
    }

    private static void connectionFailedChat(string error_msg)
    {
        Dbg.logFormat("ConnectModel.connectionFailedChat( {0} )", error_msg);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.connectionFailedChat, new object[] { error_msg });
    }
    
    // -=- BATTLE -=-
    private static void connectionWithBattleClosedNormally()
	{
		Dbg.log("ConnectModel.connectionWithBattleClosedNormally()", true);
		ClientEventManagerBase.invoke(ClientEventManagerConnect.connectionWithBattleClosedNormally, new object[0]);
	}

    // -=- MIND -=-
    private static void breakConnection()
    {
        Dbg.log("ConnectModel.breakConnection()", true);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.breakConnection, new object[0]);
    }

    private static void connectionFailed(string msg)
    {
        Dbg.logFormat("ConnectModel.connectionFailed( {0} )", msg);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.connectionFailed, new object[] { msg });
    }

    private static void tokenError()
    {
        Dbg.logFormat("ConnectModel.tokenError()");
        ClientEventManagerBase.invoke(ClientEventManagerConnect.tokenError, new object[0]);
    }

    private static void socketError(string msg)
    {
        Dbg.logFormat("ConnectModel.socketError( {0} )", msg);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.socketError, new object[] { msg });
    }

    // -=- MIND-MANAGERS -=-
    private static void breakConnectionMind()
    {
        Dbg.log("ConnectModel.breakConnectionMind()", true);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.breakConnectionMind, new object[0]);
    }

    private static void connectionFailedMind(string msg)
    {
        Dbg.logFormat("ConnectModel.connectionFailedMind( {0} )", msg);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.connectionFailedMind, new object[] { msg });
    }

    private static void tokenErrorMind()
    {
        Dbg.logFormat("ConnectModel.tokenErrorMind()");
        ClientEventManagerBase.invoke(ClientEventManagerConnect.tokenErrorMind, new object[0]);
    }

    private static void socketErrorMind(string msg)
    {
        Dbg.logFormat("ConnectModel.socketErrorMind( {0} )", msg);
        ClientEventManagerBase.invoke(ClientEventManagerConnect.socketErrorMind, new object[] { msg });
    }
}

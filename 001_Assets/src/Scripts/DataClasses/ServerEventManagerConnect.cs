public class ServerEventManagerConnect {
    public delegate void BreakConnection();
    public delegate void ConnectionFailed(string error_msg);
    public delegate void TokenError();
    public delegate void SocketError(string msg);

    public static BreakConnection breakConnection = delegate { return; };
    public static ConnectionFailed connectionFailed = delegate { return; };
    public static TokenError tokenError = delegate { return; };
    public static SocketError socketError = delegate { return; };

    public static BreakConnection breakConnectionMind = delegate { return; };
    public static ConnectionFailed connectionFailedMind = delegate { return; };
    public static TokenError tokenErrorMind = delegate { return; };
    public static SocketError socketErrorMind = delegate { return; };

    public delegate void ConnectionWithBattleClosedNormally();
    public static ConnectionWithBattleClosedNormally connectionWithBattleClosedNormally = delegate { return; };

    public static ConnectionFailed connectionFailedChat = delegate { return; };
    public static BreakConnection breakConnectionChat = delegate { return; };
}

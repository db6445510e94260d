/// <summary>
/// Declares connection events as static delegate fields that start empty. Four delegate types are
/// each used by several fields, so handlers written for one field's type fit the others of that
/// type.
/// </summary>
public class ClientEventManagerConnect : ClientEventManagerBase {
	public delegate void BreakConnection ();

	public delegate void ConnectionFailed ( string error_msg );

	public delegate void TokenError ();

	public delegate void SocketError ( string msg );


	public static BreakConnection breakConnection = delegate {};
	public static ConnectionFailed connectionFailed = delegate {};
	public static TokenError tokenError = delegate {};
	public static SocketError socketError = delegate {};

	/// <summary>
	/// These four Mind fields reuse the types above but are separate delegates, so raising one does
	/// not raise its counterpart.
	/// </summary>
	public static BreakConnection breakConnectionMind = delegate {};
	public static ConnectionFailed connectionFailedMind = delegate {};
	public static TokenError tokenErrorMind = delegate {};
	public static SocketError socketErrorMind = delegate {};

	public delegate void ConnectionWithBattleClosedNormally();
	public static ConnectionWithBattleClosedNormally connectionWithBattleClosedNormally = delegate {};

	/// <summary>
	/// The chat connection events also reuse ConnectionFailed and BreakConnection.
	/// </summary>
	public static ConnectionFailed connectionFailedChat = delegate {};

	public static BreakConnection breakConnectionChat = delegate {};
}

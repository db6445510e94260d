/// <summary>
/// Declares chat events as static delegate fields that start empty, without deriving from
/// ClientEventManagerBase. The first five fields reuse delegate types from ServerEventManagerChat,
/// so their parameters follow those declarations. The rest use local types.
/// </summary>
public class ClientEventManagerChat {

	public static ServerEventManagerChat.OnAllLastMessages onAllLastMessages = delegate {};
	public static ServerEventManagerChat.OnMessageFromPerson onMessageFromPerson = delegate {};
	public static ServerEventManagerChat.OnMessageFromChannel onMessageFromChannel = delegate {};
	public static ServerEventManagerChat.OnChannelJoined onChannelJoined = delegate {};
	public static ServerEventManagerChat.OnChannelLeft onChannelLeft = delegate {};

	/// <summary>
	/// Handlers receive the ChatMessage that was sent.
	/// </summary>
	public delegate void OnPrivateMessageSent ( ChatMessage message );
	public static OnPrivateMessageSent onPrivateMessageSent = delegate {};

	public delegate void OnSupportMessageSent ( ChatMessage message );
	public static OnSupportMessageSent onSupportMessageSent = delegate {};

	public delegate void OnChatDialogClosed ();
	public static OnChatDialogClosed onChatDialogClosed = delegate {};

}

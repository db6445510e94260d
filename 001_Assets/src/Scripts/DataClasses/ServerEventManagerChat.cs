public class ServerEventManagerChat {
    public delegate void OnAllLastMessages();
    public static OnAllLastMessages onAllLastMessages = delegate { return; };

    public delegate void OnMessageFromPerson(ChatMessage message);
    public static OnMessageFromPerson onMessageFromPerson = delegate { return; };

    public delegate void OnMessageFromChannel(ChatChannel chat_channel, ChatMessage message);
    public static OnMessageFromChannel onMessageFromChannel = delegate { return; };

    public delegate void OnChannelJoined(uint chat_channel_id);
    public static OnChannelJoined onChannelJoined = delegate { return; };

    public delegate void OnChannelLeft(uint chat_channel_id);
    public static OnChannelLeft onChannelLeft = delegate { return; };
}

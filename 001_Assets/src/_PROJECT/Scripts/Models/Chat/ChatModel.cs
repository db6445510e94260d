/// <summary>
/// Bridges chat traffic in both directions: ChatModel subscribes to chat server events and
/// re-raises them on ClientEventManagerChat, and its send methods go out through ServerChat.
/// ServerChat packs each outgoing request into a ByteArray and hands it to Send.call with a command
/// id. A player name change from the main server is passed on to the chat server only once
/// GlobalCache.chat_person exists. A successful private message is stamped with the send time and
/// stored on chat_person before its client event fires. initListeners must run before chat events
/// can reach the client.
/// </summary>
public static class ChatModel
{
    static ServerEventManagerChat.OnMessageFromChannel onMessageFromChannelListener;
    static ServerEventManagerChat.OnMessageFromPerson onMessageFromPersonListener;
    static ServerEventManagerChat.OnAllLastMessages onAllLastMessagesListener;
    static ServerEventManagerChat.OnChannelJoined onChannelJoinedListener;
    static ServerEventManagerChat.OnChannelLeft onChannelLeftListener;
    static ServerEventManagerMain.OnPlayerName onPlayerNameListener;

    /// <summary>
    /// Also subscribes to the main server's player-name event, so that renames reach the chat
    /// server.
    /// </summary>
    public static void initListeners()
    {
        ServerEventManagerChat.onMessageFromChannel += onMessageFromChannel;
        ServerEventManagerChat.onMessageFromPerson  += onMessageFromPerson;
        ServerEventManagerChat.onAllLastMessages += onAllLastMessages;
        ServerEventManagerChat.onChannelJoined += onChannelJoined;
        ServerEventManagerChat.onChannelLeft += onChannelLeft;
        ServerEventManagerMain.onPlayerName += onPlayerName;
    }

    private static void onPlayerName(string player_name, ushort name_change_count)
    {
        // Before the chat person exists, a rename is ignored entirely: neither the nickname update
        // nor the chat server notice happens.
        if (GlobalCache.chat_person == null)
            return;

        GlobalCache.chat_person.updateNickName();
        sendChatPersonNameChanged(player_name);
    }

    /// <summary>
    /// The receive handlers from here down each log and re-raise the same arguments on
    /// ClientEventManagerChat without changing any state.
    /// </summary>
    private static void onChannelLeft(uint chat_channel_id)
    {
        Dbg.logFormat("ChatModel.onChannelLeft( chat_channel_id {0} )", chat_channel_id);
        ClientEventManagerBase.invoke(ClientEventManagerChat.onChannelLeft, new object[] { chat_channel_id });
    }

    private static void onChannelJoined(uint chat_channel_id)
    {
        Dbg.logFormat("ChatModel.onChannelJoined( chat_channel_id {0} )", chat_channel_id);
        ClientEventManagerBase.invoke(ClientEventManagerChat.onChannelJoined, new object[] { chat_channel_id });
    }

    private static void onAllLastMessages()
    {
        Dbg.logFormat("ChatModel.onAllLastMessages()");
        ClientEventManagerBase.invoke(ClientEventManagerChat.onAllLastMessages, new object[0]);
    }

    private static void onMessageFromPerson(ChatMessage msg)
    {
        // Logging reads msg.targetPersonInfo, so msg and its target must be non-null here.
        Dbg.logFormat("ChatModel.onMessageFromPerson( target_person_nick {0}  msg {1} )", msg.targetPersonInfo.nickName, msg.msgText);
        ClientEventManagerBase.invoke(ClientEventManagerChat.onMessageFromPerson, new object[] { msg });
    }

    private static void onMessageFromChannel(ChatChannel chat_channel, ChatMessage msg)
    {
        Dbg.logFormat("ChatModel.onMessageFromChannel( chat_channel_id {0}  msg {1} )", chat_channel.channelId, msg.msgText);
        ClientEventManagerBase.invoke(ClientEventManagerChat.onMessageFromChannel, new object[] { chat_channel, msg });
    }

    // --- Client Send ---
    public static void sendMessageToPerson(ChatMessage msg)
    {
        // A message without a target is dropped without logging or any event.
        if(msg.targetPersonInfo == null)
            return;

        ulong person_id = msg.targetPersonInfo.personId;
        Dbg.logFormat("ChatModel.sendMessageToPerson( person_id {0}  msg {1} )", person_id, msg.msgText);
        // The raw text is sent to the server, while msgText is only logged.
        if (ServerChat.sendMessageToPerson(person_id, msg.rawMsgText, msg.mentioned_persons))
        {
            // Local bookkeeping happens only after Send.call reports success: the time stamp
            // first, then storage on chat_person, then the client event.
            msg.sendTime = MyTime.curTime;
            GlobalCache.chat_person.privateMessageSent(msg);
            ClientEventManagerBase.invoke(ClientEventManagerChat.onPrivateMessageSent, new object[] { msg });
        }
    }

    public static void sendMessageToChannel(uint channel_id, ChatMessage msg)
    {
        Dbg.logFormat("ChatModel.sendMessageToChannel( channel_id {0}  msg {1} )", channel_id, msg.msgText);
        // Channel messages get no local time stamp, storage or client event here.
        if (ServerChat.sendMessageToChannel(channel_id, msg.rawMsgText, msg.mentioned_persons)) { }
    }

    private static void sendChatPersonNameChanged(string player_name)
    {
        Dbg.logFormat("ChatModel.sendChatPersonNameChanged( player_name {0} )", player_name);
        if (ServerChat.sendChatPersonNameChanged(player_name)) { }
    }

    public static void sendChannelVisited(ulong channel_id, ulong visit_time)
    {
        Dbg.logFormat("ChatModel.sendChannelVisited( channel_id {0}  visit_time {1} )", channel_id, visit_time);
        if (ServerChat.sendChannelVisited(channel_id, visit_time)) { }
    }
    // --- Client Send ---
}

public static class ServerChat
{
    public static bool sendChatHandshake()
    {
        // Serializes the whole chat_person, so GlobalCache.chat_person must be set before the
        // handshake.
        ByteArray ba = new ByteArray();
        GlobalCache.chat_person.toBytes(ba);
        // The handshake is the only chat request that passes true as the last Send.call argument.
        return Send.call(ChatCommandsFromClient.CHAT_HANDSHAKE, ba, (ushort)0, true);
    }

    public static bool sendMessageToChannel(uint channel_id, string message_text, MentionedPersons mentioned_persons)
    {
        ByteArray ba = new ByteArray();
        // Payload layout: a 4-byte channel id, the text, then the mentioned persons.
        ba.writeUnsignedInt(channel_id);
        ba.writeString(message_text);
        mentioned_persons.toBytes(ba);
        return Send.call(ChatCommandsFromClient.SEND_CHAT_MESSAGE_TO_CHANNEL, ba, (ushort)0, false);
    }

    public static bool sendMessageToPerson(ulong person_uid, string message_text, MentionedPersons mentioned_persons)
    {
        ByteArray ba = new ByteArray();
        // Same layout as the channel message, but it starts with the 8-byte person id.
        ba.writeUnsignedLong(person_uid);
        ba.writeString(message_text);
        mentioned_persons.toBytes(ba);
        return Send.call(ChatCommandsFromClient.SEND_CHAT_MESSAGE_TO_PERSON, ba, (ushort)0, false);
    }

    public static bool sendJoinChannel(uint chat_channel_id)
    {
        ByteArray ba = new ByteArray();
        // Join and leave carry only the 4-byte channel id.
        ba.writeUnsignedInt(chat_channel_id);
        return Send.call(ChatCommandsFromClient.JOIN_CHAT_CHANNEL, ba, (ushort)0, false);
    }

    public static bool sendLeaveChannel(uint chat_channel_id)
    {
        ByteArray ba = new ByteArray();
        ba.writeUnsignedInt(chat_channel_id);
        return Send.call(ChatCommandsFromClient.LEAVE_CHAT_CHANNEL, ba, (ushort)0, false);
    }

    public static bool sendChatPersonNameChanged(string player_name)
    {
        ByteArray ba = new ByteArray();
        ba.writeString(player_name);
        return Send.call(ChatCommandsFromClient.NICKNAME_CHANGED, ba, (ushort)0, false);
    }

    public static bool sendChannelVisited(ulong channel_id, ulong visit_time)
    {
        ByteArray ba = new ByteArray();
        // Two 8-byte values: channel id, then visit time.
        ba.writeUnsignedLong(channel_id);
        ba.writeUnsignedLong(visit_time);
        return Send.call(ChatCommandsFromClient.CHANNEL_VISITED, ba, (ushort)0, false);
    }
}

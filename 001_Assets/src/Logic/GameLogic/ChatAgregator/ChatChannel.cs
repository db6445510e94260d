/*
 * Represents a global chat channel, identified by a uint id whose top bit marks it as global. The
 * language constructor sets that bit over the language code's byte value. readAllMessages replaces
 * the stored messages from the stream. Visiting and sending pass this id to the shared chat person
 * and the chat model.
 */
using System.Linq;
using System.Collections.Generic;

public class ChatChannel : IChatChannel
{
    private const uint GLOBAL_CHANNEL_ID_FLAG = 0x80000000;

    public ChatChannel(uint channel_id)
    {
        channelId = channel_id;
    }
    public ChatChannel(LanguageCode language_code)
    {
        channelId = langCodeToChannelId(language_code);
    }

    public uint                 channelId           { get; private set; }

    public readonly List<ChatMessage>      channel_messages    = new List<ChatMessage>();
    IEnumerable<ChatMessage>    IChatChannel.channelMessages    { get { return channel_messages; } }
    ulong                       IChatChannel.channelId          { get { return channelId; } }

    public string               channelName     { get { return DialogsS.DLG_CHAT_GLOBAL_CHANNEL; } }
    public bool                 hasNewMessages  { get { return channel_messages.Any(isMessageNew); } }
    /// <summary>
    /// A message counts as new only when it mentions the local player and the chat person reports
    /// it new for this channel.
    /// </summary>
    public bool                 isMessageNew(ChatMessage message)
    {
        bool all_nick_mentioned = message.mentioned_persons.chatPersons.Any(x => x.isMe);
        return all_nick_mentioned
            && GlobalCache.chat_person.isMessageNewForChannel(channelId, message);
    }
    public ChatMessage.MessageType  channelType             { get { return ChatMessage.MessageType.GLOBAL; } }
    public bool   shouldIncludePrivateMessages    { get { return true; } }

    /// <summary>
    /// For example, a language code with byte value 3 gives the id 0x80000003.
    /// </summary>
    public static uint  langCodeToChannelId(LanguageCode language_code)  { return ((byte)language_code) | GLOBAL_CHANNEL_ID_FLAG; }
    private static bool isGlobalChannelId(uint channel_id)  { return 0 != (channel_id & GLOBAL_CHANNEL_ID_FLAG); }

    public void readAllMessages(MyBinaryReader bytes)
    {
        channel_messages.Clear();

        // A 16-bit count precedes the messages. A count of zero or less leaves the list empty.
        short messages_cnt = bytes.ReadInt16();
        for (short msg_idx = 0; msg_idx < messages_cnt; ++msg_idx)
        {
            var msg = new ChatMessage(ChatMessage.MessageType.GLOBAL);
            msg.fromBytes(bytes);
            channel_messages.Add(msg);
        }
    }

    public void visitChannel(bool send_message = true)
    {
        GlobalCache.chat_person.visitChannel(channelId, send_message, 0);
    }

    public void sendMessage(ChatMessage chat_message_to_send)
    {
        ChatModel.sendMessageToChannel(channelId, chat_message_to_send);
    }
}

/*
 * Presents private messages as a channel, either with one other person or, when given null, as a
 * combined view of all private messages. The id is the other person's id, or 0 for the combined
 * view. With id 0, sending is ignored, new-message checks report none, and visiting moves on to
 * every private channel that has new messages. Messages are read live from the shared chat person
 * on each enumeration, not stored here.
 */
using System.Linq;
using System.Collections.Generic;

public class PrivateChannel : IChatChannel
{
    private readonly ChatPersonInfo target_person_info;
    public PrivateChannel(ChatPersonInfo target_person_info)
    {
        this.target_person_info = target_person_info;
    }

    /// <summary>
    /// Received messages come before sent ones, not merged by time. Both lists are matched on
    /// targetPersonInfo's personId.
    /// </summary>
    public IEnumerable<ChatMessage> channelMessages      {
        get
        {
            ChatPerson cp = GlobalCache.chat_person;
            if (cp == null)
                yield break;

            if (target_person_info == null)
            {
                foreach (ChatMessage chat_message in cp.received_private_messages.Concat(cp.sent_private_messages))
                    yield return chat_message;
                yield break;
            }

            foreach (ChatMessage chat_message in
                     cp.received_private_messages.Where(x => x.targetPersonInfo.personId == target_person_info.personId).Concat(
                     cp.sent_private_messages.Where(x => x.targetPersonInfo.personId == target_person_info.personId)))
                yield return chat_message;
        }
    }
    public ChatPersonInfo       targetPersonInfo     { get { return target_person_info; } }
    public ulong                channelId       { get { return (ulong)(target_person_info == null ? 0 : target_person_info.personId); } }
    public string               channelName     { get { return target_person_info == null ? DialogsS.DLG_CHAT_PRIVATE_CHANNEL : target_person_info.nickName; } }
    /// <summary>
    /// The combined view never reports new messages because its id is 0.
    /// </summary>
    public bool                 hasNewMessages      { get { return channelId != 0 && channelMessages.Any(isMessageNew); } }
    public bool                 isMessageNew(ChatMessage message)
    {
        // Only received messages can count as new.
        return message.messageType == ChatMessage.MessageType.PRIVATE_RECEIVED
               && GlobalCache.chat_person.isMessageNewForChannel(channelId, message);
    }
    public ChatMessage.MessageType  channelType             { get { return ChatMessage.MessageType.PRIVATE_SENT; } }
    public bool   shouldIncludePrivateMessages    { get { return false; } }

    public void visitChannel(bool send_message = true)
    {
        if (channelId != 0)
        {
            GlobalCache.chat_person.visitChannel(channelId, send_message, 0);
        }
        else
        {
            // The combined view visits each private channel that has new messages, so one call can
            // mark several conversations.
            foreach (IChatChannel channel in GlobalCache.chat_person.getAllPrivateChannels())
                if (channel.hasNewMessages)
                    channel.visitChannel(send_message);
        }
    }

    /// <summary>
    /// Stamps the message with this channel's person and the PRIVATE_SENT kind before handing it
    /// on. Each of the two assignments raises the message's onChanges.
    /// </summary>
    public void sendMessage(ChatMessage chat_message_to_send)
    {
        if (channelId == 0)
            return;
        
        chat_message_to_send.targetPersonInfo = target_person_info;
        chat_message_to_send.messageType = ChatMessage.MessageType.PRIVATE_SENT;
        ChatModel.sendMessageToPerson(chat_message_to_send);
    }
}

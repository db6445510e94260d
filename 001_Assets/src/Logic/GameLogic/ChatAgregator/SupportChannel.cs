/*
 * Wraps one support ticket as a chat channel keyed by the ticket id. Its messages are rebuilt from
 * the tech support cache on every enumeration. Each support message becomes a new SUPPORT chat
 * message whose target is the sender. A null ticket gives id 0, which makes sending, visiting and
 * new-message checks do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using DORDAVIO.TechSupport;

public class SupportChannel : IChatChannel
{
    private readonly Ticket ticket;

    public SupportChannel(Ticket ticket)
    {
        this.ticket = ticket;
    }

    public IEnumerable<ChatMessage> channelMessages
    {
        get
        {
            var cp = GlobalCache.chat_person;
            if (cp == null)
                yield break;
            var support_messages = GlobalCache.tech_support.getMessages(ticket.ticket_id);
            foreach (var support_message in support_messages)
            {
                var cpi = new ChatPersonInfo(support_message.message_sender_id, string.Empty);
                // The local player's own messages take their nick from the chat person; any other
                // sender is shown as "Supporter".
                cpi.nickName = cpi.isMe ? cp.chat_person_info.nickName : "Supporter";
                yield return new ChatMessage(ChatMessage.MessageType.SUPPORT)
                {
                    targetPersonInfo = cpi,
                    rawMsgText = support_message.messageText,
                    sendTime = support_message.messageSendTime
                };
            }
        }
    }
    public ulong channelId { get { return (ulong)(ticket == null ? 0 : ticket.ticket_id); } }

    public string channelName
    {
        get { return ticket == null ? DialogsS.DLG_CHAT_SUPPORT_CHANNEL: ticket.ticketName; }
    }

    public bool hasNewMessages
    {
        // The id test runs first, so a null ticket returns false before the messages are
        // enumerated.
        get { return channelId != 0 && channelMessages.Any(isMessageNew); }
    }

    public bool isMessageNew(ChatMessage message)
    {
        // Only messages from others can count as new.
        return !message.targetPersonInfo.isMe
               && GlobalCache.chat_person.isMessageNewForChannel(channelId, message);
    }

    public ChatMessage.MessageType channelType
    {
        get { return ChatMessage.MessageType.SUPPORT; }
    }

    public bool shouldIncludePrivateMessages
    {
        get { return false; }
    }

    public void visitChannel(bool send_message = true)
    {
        if (channelId == 0)
            return;
        GlobalCache.chat_person.visitChannel(channelId, send_message, 0);
    }

    public void sendMessage(ChatMessage chat_message_to_send)
    {
        if (channelId == 0)
            return;

        // Sends msgText rather than the raw text, so any mention prefixes and their colour codes
        // go into the text sent. The support-sent event is then raised with the original message.
        GlobalCache.tech_support.sendMessage(ticket.ticket_id, chat_message_to_send.msgText);
        ClientEventManagerChat.onSupportMessageSent.Invoke(chat_message_to_send);
    }
}

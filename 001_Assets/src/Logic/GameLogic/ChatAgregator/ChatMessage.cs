/// <summary>
/// Holds one chat message: its other party, send time, text, mentions and kind. Setting text, time,
/// target or kind through the properties raises onChanges, while fromBytes fills the backing fields
/// directly and raises nothing. msgText builds the display string by prefixing nicks with inline
/// colour codes.
/// </summary>
public class ChatMessage
{
    public enum MessageType
    {
        /// <summary>Если тип сообщения равен данному значению, то сообщения отправленное глобально на все каналы</summary>
        GLOBAL = 0,
        PRIVATE_RECEIVED = 1,
        PRIVATE_SENT = 2,
        SUPPORT = 3,
    }

    /// <summary>
    /// The empty default handler lets the setters invoke the event without a null check.
    /// </summary>
    public event System.Action<ChatMessage> onChanges = (ChatMessage a) => { /* do nothing*/ };

    public ChatMessage(MessageType type)
    {
        this.messageType = type;
    }

    public ChatMessage(MessageType type, MentionedPersons mentioned_persons)
    {
        this.messageType = type;
        this.mentioned_persons = mentioned_persons;
    }

    /// <summary>
    /// Builds an outgoing private message stamped with the current time.
    /// </summary>
    public ChatMessage(ulong person_uid, string nick_name, string msg_text)
    {
        targetPersonInfo = new ChatPersonInfo(person_uid, nick_name);
        this.msg_text = msg_text;
        this.send_time = MyTime.curTime;
        this.messageType = MessageType.PRIVATE_SENT;
    }

    private ulong send_time;

    private MessageType type;

    private string msg_text = string.Empty;

    private ChatPersonInfo target_person_info = new ChatPersonInfo();

    public readonly MentionedPersons mentioned_persons = new MentionedPersons();

    public ulong sendTime
    {
        get { return send_time; }
        set
        {
            send_time = value;
            onChanges(this);
        }
    }

    /// <summary>
    /// Each prefix goes in front of the text built so far, so the last mention ends up first. With
    /// mentions A then B and raw text "hi", the result reads B, A, hi, with colour codes around
    /// each nick. The local player's nick gets one colour and others another. A received private
    /// message is prefixed with the local player's nick, a sent one with the target's.
    /// </summary>
    public string msgText
    {
        get
        {
            string color1 = "^c0f0f";
            string color2 = "^cff0f";
            string my_message_color = "^cf0ff";

            string text = msg_text;

            foreach (ChatPersonInfo person in mentioned_persons.chatPersons)
            {
                text = string.Format("{0}{1}^cffff, {2}", person.isMe ? color1 : color2, person.nickName, text);
            }
            if (messageType == MessageType.PRIVATE_RECEIVED)
            {
                text = string.Format("{0}{1}^cffff, {2}", my_message_color, GlobalCache.chat_person.chat_person_info.nickName, text);
            }
            if (messageType == MessageType.PRIVATE_SENT)
            {
                text = string.Format("{0}{1}^cffff, {2}", my_message_color, targetPersonInfo.nickName, text);
            }
            return text;
        }
    }

    public string rawMsgText
    {
        get { return msg_text; }
        set
        {
            msg_text = value;
            onChanges(this);
        }
    }

    public ChatPersonInfo targetPersonInfo
    {
        get { return target_person_info; }
        set
        {
            target_person_info = value;
            onChanges(this);
        }
    }

    public MessageType messageType
    {
        get { return type; }
        set
        {
            type = value;
            onChanges(this);
        }
    }

    /// <summary>
    /// Reads the target, time, text, then the mentions. toBytes writes no send time, so the
    /// outgoing layout differs from this one.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        targetPersonInfo.fromBytes(bytes);
        send_time = bytes.ReadUInt64();
        msg_text = bytes.ReadString();
        mentioned_persons.fromBytes(bytes);
    }

    public void toBytes(ByteArray bytes)
    {
        targetPersonInfo.toBytes(bytes);
        bytes.writeString(msg_text);
        mentioned_persons.toBytes(bytes);
    }
}

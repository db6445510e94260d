/*
 * Holds the local user's chat state: their identity, the channels they have joined, the private
 * messages they received and sent, and the last visit time per channel. Joining always goes
 * through getChannelAndJoin, which adds the channel locally and sends a join to the server.
 * switchGlobalChannel first leaves the old global language channel. A message counts as new when
 * its send time is later than the visit time recorded for its channel, and visitChannel updates
 * that record. toBytes writes the channel ids in list order, and readAllChannelsAllMessages reads
 * in that same order, so the stream must match it.
 */
using System.Collections.Generic;
using System.Linq;

/*
 * This class wraps ChatPersonInfo with all chat related necessities
 * like getting current chat channels or keeping private messages.
 */
public class ChatPerson {
	public ChatPersonInfo chat_person_info { get; private set; }

	public readonly List<ChatMessage> received_private_messages = new List<ChatMessage>();
	public readonly List<ChatMessage> sent_private_messages = new List<ChatMessage>();

	/// <summary>
	/// The key is a channel id, or for private messages the other person's id, as
	/// hasNewPrivateMessages passes it.
	/// </summary>
	public readonly Dictionary<ulong, ulong> visit_time_map = new Dictionary<ulong, ulong>(); // <channel, time>

	private readonly List<ChatChannel> channels = new List<ChatChannel>();

	//---------------------------------------------
	public ChatPerson(ulong uid, string nick_name) {
		chat_person_info = new ChatPersonInfo(uid, nick_name);
	}

	//---------------------------------------------
	public bool hasNewMessages {
		get {
			// The predicate accepts every channel, so new messages in any joined channel count.
			return hasNewMessagesInChannel((x) => true) || hasNewPrivateMessages();
		}
	}

	//---------------------------------------------
	public void readAllPrivateMessages(MyBinaryReader bytes) {
		// Both lists are emptied first, so a repeated read replaces the messages instead of
		// appending.
		received_private_messages.Clear();
		sent_private_messages.Clear();

		// Layout: an Int16 count followed by the received messages, then an Int16 count followed
		// by the sent messages. A count of 0 or less reads no messages.
		short prvt_rcvd_cnt = bytes.ReadInt16();

		for(short i = 0; i < prvt_rcvd_cnt; i++) {
			var pm = new ChatMessage(ChatMessage.MessageType.PRIVATE_RECEIVED);
			pm.fromBytes(bytes);
			received_private_messages.Add(pm);
		}

		prvt_rcvd_cnt = bytes.ReadInt16();
		for(short i = 0; i < prvt_rcvd_cnt; i++) {
			var pm = new ChatMessage(ChatMessage.MessageType.PRIVATE_SENT);
			pm.fromBytes(bytes);
			sent_private_messages.Add(pm);
		}
	}

	//---------------------------------------------
	public void readAllChannelsAllMessages(MyBinaryReader bytes) {
		// Each channel reads its own share of the stream, so the order of the list decides what
		// each channel reads.
		foreach(ChatChannel channel in channels) {
			channel.readAllMessages(bytes);
		}
	}

	//---------------------------------------------
	public void toBytes(ByteArray bytes) {
		chat_person_info.toBytes(bytes);

		// The channel count is written as a single byte, and each id is written as an unsigned
		// int.
		bytes.writeByte((byte)channels.Count);
		foreach(var channel in channels) {
			bytes.writeUnsignedInt(channel.channelId);
		}
	}

	//---------------------------------------------
	public ChatChannel switchGlobalChannel(LanguageCode lang_code) {
		var lang_channel_id = ChatChannel.langCodeToChannelId(lang_code);

		// Only the first channel of type GLOBAL is found and replaced.
		ChatChannel old_channel = channels.Find(x => x.channelType == ChatMessage.MessageType.GLOBAL);
		if(old_channel != null) {
			// When the language is unchanged, the existing channel is returned with no server
			// traffic.
			if(old_channel.channelId == lang_channel_id)
				return old_channel;

			ServerChat.sendLeaveChannel(old_channel.channelId);
			leaveChannel(old_channel);
		}

		return getChannelAndJoin(lang_channel_id);
	}

	//---------------------------------------------
	public ChatChannel getChannelAndJoin(uint channel_id) {
		// Id 0 joins nothing and yields null.
		if(channel_id == 0) {
			return null;
		}

		var _chat_channel = getChannel(channel_id);
		if(_chat_channel != null) {
			return _chat_channel;
		}

		// A join is sent only for a channel not yet in the list, so repeated calls do not resend
		// it.
		_chat_channel = new ChatChannel(channel_id);
		channels.Add(_chat_channel);
		ServerChat.sendJoinChannel(channel_id);

		return _chat_channel;
	}

	//---------------------------------------------
	public ChatChannel getGlobalChannel(LanguageCode lang_code) {
		var lang_channel_id = ChatChannel.langCodeToChannelId(lang_code);

		return getChannelAndJoin(lang_channel_id);
	}

	//---------------------------------------------
	public ChatChannel getChannel(uint channel_id) {
		return channels.Find(x => x.channelId == channel_id);
	}

	//---------------------------------------------
	public void leaveChannel(uint chat_channel_id) {
		ChatChannel _chat_channel = channels.Find(x => x.channelId == chat_channel_id);
		leaveChannel(_chat_channel);
	}
	/// <summary>
	/// A null channel is ignored, which covers an unknown id passed to the public overload.
	/// </summary>
	private void leaveChannel(ChatChannel chat_channel) {
		if(chat_channel != null) {
			channels.Remove(chat_channel);
		}
	}

	//---------------------------------------------
	public void privateMessageSent(ChatMessage cm){
		sent_private_messages.Add(cm);
	}

	//---------------------------------------------
	public IEnumerable<IChatChannel> getAllPrivateChannels() {
		// Builds one PrivateChannel per distinct partner. GroupBy keeps the first entry for each
		// partner, and received messages come before sent ones, so a received message's person
		// info wins.
		return received_private_messages.Select(x => x.targetPersonInfo).
			Concat(sent_private_messages.Select(x => x.targetPersonInfo)).
			GroupBy(x => x.personId).
			Select(x => x.First()).
			Select(x => new PrivateChannel(x)).Cast<IChatChannel>();
	}

	//---------------------------------------------
	public void updateNickName() {
		chat_person_info.nickName = GlobalCache.viewerName();
	}

	//---------------------------------------------
	public void visitChannel(ulong channel_id, bool send_message, ulong visit_time = 0) {
		// A visit time of 0 means the current time is used.
		if(visit_time == 0) {
			visit_time = MyTime.curTime;
		}

		visit_time_map[channel_id] = visit_time;

		if(send_message) {
			ChatModel.sendChannelVisited(channel_id, visit_time);
		}
	}

	//---------------------------------------------
	public bool isMessageNewForChannel(ulong ul_channel_id, ChatMessage message) {
		// The map is read from the global chat person, not from this instance.
		Dictionary<ulong, ulong> visit_map = GlobalCache.chat_person.visit_time_map;
		// An unvisited channel counts as time 0, so any message with a later send time is new.
		ulong last_visited_time = visit_map.ContainsKey(ul_channel_id) ? visit_map[ul_channel_id] : 0;

		return message.sendTime > last_visited_time;
	}

	//---------------------------------------------
	public bool hasNewMessagesInChannel(System.Func<IChatChannel, bool> match_predicate) {
		return channels.Where(x => match_predicate(x)).Any(x => x.hasNewMessages);
	}

	//---------------------------------------------
	public bool hasNewPrivateMessages(ulong current_person_uid = 0) {
		// Messages from current_person_uid are skipped, which excludes the conversation currently
		// open. The default 0 excludes only person id 0.
		return received_private_messages.Where(x => x.targetPersonInfo.personId != current_person_uid).
			Any(x => isMessageNewForChannel(x.targetPersonInfo.personId, x));
	}
}

//---------------------------------------------
public class ChatPersonInfo {
	public ChatPersonInfo() {}

	public ChatPersonInfo(ulong person_uid, string nick_name) {
		this.person_uid = person_uid;
		this.nick_name = nick_name;
	}

	//---------------------------------------------
	public ulong personId {
		get {
			return person_uid;
		}
	}
	private ulong person_uid;

	//---------------------------------------------
	public string nickName {
		get {
			return nick_name;
		}

		set {
			nick_name = value;
		}
	}
	private string nick_name = string.Empty;

	//---------------------------------------------
	public bool isMe {
		// Compares this id with the id of the global chat person.
		get{ return person_uid == GlobalCache.chat_person.chat_person_info.personId; }
	}

	//---------------------------------------------
	public void fromBytes(MyBinaryReader bytes) {
		// Reads a UInt64 and then a string, the same order that toBytes writes.
		person_uid = bytes.ReadUInt64();
		nick_name = bytes.ReadString();
	}

	//---------------------------------------------
	public void toBytes(ByteArray bytes) {
		bytes.writeUnsignedLong(person_uid);
		bytes.writeString(nickName);
	}
}

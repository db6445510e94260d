/*
 * Handles chat server messages by letting ParseChat read them and raising ServerEventManagerChat
 * events. For channel messages and channel joins or leaves, the parsed result decides whether any
 * event fires.
 */
using UnityEngine;

public class ChatHandlers
{
	public static void onAllLastMessages(MyBinaryReader bytes)
	{
		Dbg.log("ChatHandlers.onAllLastMessages()", true);
		ParseChat.parseAllLastMessages(bytes);
		ServerEventManagerChat.onAllLastMessages.Invoke();
	}

	public static void onMessageFromPerson(MyBinaryReader bytes)
	{
		Dbg.log("ChatHandlers.onMessageFromPerson()", true);
		ChatMessage mess_first = ParseChat.parseMessageFromPerson(bytes);
		ServerEventManagerChat.onMessageFromPerson.Invoke(mess_first);
	}

	public static void onMessageFromChannel(MyBinaryReader bytes)
	{
		Dbg.log("ChatHandlers.onMessageFromChannel()", true);
		Pair<ChatChannel, ChatMessage> chan_and_mess = ParseChat.parseMessageFromChannel(bytes);
		// A null pair from the parser means there is no channel message to deliver, so the handler
		// returns without raising an event.
		if (chan_and_mess == null)
		{
			return;
		}
		ServerEventManagerChat.onMessageFromChannel.Invoke(chan_and_mess.First, chan_and_mess.Second);
	}

	public static void onChannelJoined(MyBinaryReader bytes)
	{
		Dbg.log("ChatHandlers.onChannelJoined()", true);
		uint chan_id = ParseChat.parseChannelJoined(bytes);
		// A channel id of zero is treated as nothing joined and suppresses the event.
		// onChannelLeft applies the same rule to zero.
		if (chan_id == 0u)
		{
			return;
		}
		ServerEventManagerChat.onChannelJoined.Invoke(chan_id);
	}

	public static void onChannelLeft(MyBinaryReader bytes)
	{
		Dbg.log("ChatHandlers.onChannelLeft()", true);
		uint chan_id = ParseChat.parseChannelLeft(bytes);
		if (chan_id == 0u)
		{
			return;
		}
		ServerEventManagerChat.onChannelLeft.Invoke(chan_id);
	}
}

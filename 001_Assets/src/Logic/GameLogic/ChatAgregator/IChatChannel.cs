using System.Collections.Generic;

// канал чата: общий (ChatChannel), личные сообщения (PrivateChannel), тех. поддержка (SupportChannel)
public interface IChatChannel
{
	ulong						channelId			{ get; }
	string						channelName			{ get; }
	ChatMessage.MessageType		channelType			{ get; }
	IEnumerable<ChatMessage>	channelMessages		{ get; }
	bool						hasNewMessages		{ get; }
	bool						shouldIncludePrivateMessages	{ get; }

	void visitChannel( bool send_message = true );
	void sendMessage( ChatMessage chat_message_to_send );
}

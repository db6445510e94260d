/*
 * Decodes chat packets into the shared GlobalCache.chat_person. The full snapshot holds private
 * messages, joined channels and visited-channel markers; other packets carry single incoming
 * messages, joins or leaves. Each parser reads its fields in stream order. parseAllLastMessages
 * reuses parseChannelJoined for each channel block. Both message parsers decode the message before
 * they check for a chat person.
 */
using UnityEngine;

public class ParseChat
{
   //////////////////////////////////////////////////////////////////////
   public ParseChat () {}
   
   //////////////////////////////////////////////////////////////////////
   public static void parseAllLastMessages (MyBinaryReader bytes)
   {
      if (GlobalCache.chat_person == null)
      {
         return;
      }

      GlobalCache.chat_person.readAllPrivateMessages (bytes);

      // The snapshot layout is the private messages, then a byte count of channel blocks (at most
      // 255), then an Int32 count of visited-channel pairs.
      byte channels_cnt = bytes.ReadByte ();
      
      for (int i = 0; i < channels_cnt; ++i)
      {
         parseChannelJoined (bytes);
      }

      int visited_channels_cnt = bytes.ReadInt32 ();
      
      for (int i = 0; i < visited_channels_cnt; ++i)
      {
         // Each visited entry is two UInt64 values, the channel id and the last message id, passed
         // to visitChannel together with false.
         ulong visited_channel_id = bytes.ReadUInt64 ();
         ulong last_message_id = bytes.ReadUInt64 ();
         GlobalCache.chat_person.visitChannel (visited_channel_id, false, last_message_id);
      }
   }

   //////////////////////////////////////////////////////////////////////
   public static ChatMessage parseMessageFromPerson (MyBinaryReader bytes)
   {
      var m = new ChatMessage (ChatMessage.MessageType.PRIVATE_RECEIVED);
      m.fromBytes (bytes);

      if (GlobalCache.chat_person != null)
      {
         GlobalCache.chat_person.received_private_messages.Add (m);
      }
      
      return m;
   }   

   //////////////////////////////////////////////////////////////////////
   public static Pair <ChatChannel, ChatMessage> parseMessageFromChannel (MyBinaryReader bytes)
   {
      uint channel_id = bytes.ReadUInt32 ();

      var m = new ChatMessage (ChatMessage.MessageType.GLOBAL);
      // The message is decoded before the null check, so its bytes are consumed even when the
      // method returns null.
      m.fromBytes (bytes);

      if (GlobalCache.chat_person == null)
      {
         return null;
      }

      ChatChannel chat_channel = GlobalCache.chat_person.getChannel (channel_id);

      if (chat_channel == null)
      {
         Dbg.logErr ("ParseChat.parseMessageFromChannel()   no chat channel with id {0} found!", channel_id);
         return null;
      }

      chat_channel.channel_messages.Add (m);

      return new Pair <ChatChannel, ChatMessage> (chat_channel, m);
   }

   //////////////////////////////////////////////////////////////////////
   public static uint parseChannelJoined (MyBinaryReader bytes)
   {
      uint channel_id = bytes.ReadUInt32 ();

      if (GlobalCache.chat_person == null)
      {
         Dbg.logErr ("ParseChat.parseChannelJoined()   chat person is null!");
         return 0;
      }

      ChatChannel chat_channel = GlobalCache.chat_person.getChannel (channel_id);

      if (chat_channel == null)
      {
         Dbg.logErr ("ParseChat.parseChannelJoined()   no chat channel with id {0} found!", channel_id);
         // The messages of an unknown channel are still read into a throwaway ChatChannel. This
         // moves the reader past them so the next block in the snapshot starts at the right
         // offset; 0 is returned as on failure.
         new ChatChannel (channel_id).readAllMessages (bytes);
         return 0;
      }

      chat_channel.readAllMessages (bytes);
      
      return channel_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static uint parseChannelLeft (MyBinaryReader bytes)
   {
      uint channel_id = bytes.ReadUInt32 ();

      if (GlobalCache.chat_person == null)
      {
         Dbg.logErr ("ParseChat.parseChannelLeft()   chat person is null!");
         return 0;
      }

      // Returns the id after leaving the channel and 0 when there is no chat person, so 0 also
      // marks failure.
      GlobalCache.chat_person.leaveChannel (channel_id);
      
      return channel_id;
   }
}

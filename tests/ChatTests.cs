// The chat through the start (see PlayedGame), as example/Player/chat.script plays it: the player becomes a tester
// on the server choice, logs in, and chats in the global channel of player.scenario's chat server; then, in the
// test's own process, the chat handshake's last messages.
using System.Linq;
using Xunit;

public class ChatTests{
	// The start as a tester: on the server choice, the screen's corners in the testers' order, then "Go" to the
	// test server, whose mind lists the servers again; then the main menu, the daily quest dialog closed.
	internal static void toMainMenuAsTester( PlayedGame game ){
		game.clickWhenShown( "DialogsCont/DLGPrepareSettingLit/btn_ok" );
		game.waitFor( () => game.tree( "DialogsCont/DLGChooseServer" ).Length > 0 );
		foreach( string corner in new[]{ "100 600", "100 100", "100 600", "100 100", "800 600", "800 100", "800 600", "800 100", "100 600", "800 600", "100 100", "800 100" } ){
			game.run( "touch " + corner );
		}
		game.clickWhenShown( "DialogsCont/DLGConfirmToChooseServer/btn_ok" );
		game.chooseServer();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
	}

	[ Fact ]
	public void testerChatsInTheChannelAndPrivatelyAndSeesTheMention(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		toMainMenuAsTester( game );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.server == "chat" && c.id == 1 ) );	// the chat handshake
		game.run( "click Managers/mainMenuCont/DownPanelBtnChat" );
		game.waitFor( () => game.tree( "DialogsCont/DLGChat/ChatMessagesGrid" ).Contains( "Good morning, heroes!" ) );

		game.run( "type DialogsCont/DLGChat/message_input Hello everyone!" );
		game.waitFor( () => game.tree( "DialogsCont/DLGChat/ChatMessagesGrid" ).Contains( "tm_msg_text \"Hello everyone!\"" ) );
		game.run( "type DialogsCont/DLGChat/message_input ты дебил" );	// the swear filter: not sent
		Assert.Contains( "TextDescr \"", game.tree( "Managers/Dlg" ) );	// the tooltip that says so, fading

		game.run( "click DialogsCont/DLGChat/ChatMessagesGrid/CHAT_MESSAGE_ELEMENT(Clone)" );	// Mira's
		game.run( "click DialogsCont/DLGChat/btn_private_message" );	// the global channel visited now (MyTime, in half seconds)
		game.run( "step 1.5" );	// and a mention later is new
		game.run( "type DialogsCont/DLGChat/message_input Hi Mira" );
		game.waitFor( () => game.tree( "DialogsCont/DLGChat/ChatMessagesGrid" ).Contains( "Hi Hero, see you there" ) );
		game.waitFor( () => game.tree( "DialogsCont/DLGChat/channel_tab_control/StateButton[0]" ).Contains( "SpriteIconSign" ) );	// Oleg's mention
		game.run( "click DialogsCont/DLGChat/btn_close" );
		Assert.Contains( "SpriteIconSign", game.tree( "Managers/mainMenuCont/DownPanelBtnChat" ) );
		Assert.Equal( "", game.errors.ToString() );

		var chat = game.server.ReceivedCommands().Where( c => c.server == "chat" ).Select( c => c.id ).ToList();
		Assert.Contains( ( ushort )4, chat );	// JOIN_CHAT_CHANNEL
		Assert.Single( chat, ( ushort )2 );	// SEND_CHAT_MESSAGE_TO_CHANNEL: the swear word not sent
		Assert.Contains( ( ushort )3, chat );	// SEND_CHAT_MESSAGE_TO_PERSON
	}

	// the handshake's last messages listing a channel the player is not in here: its messages are read past, and the
	// visited channels after them read right
	[ Fact ]
	public void lastMessagesOfAChannelNotJoinedAreReadPast(){
		Game.reset();
		GlobalCache.chat_person = new ChatPerson( Game.VIEWER_UID, "Hero" );
		ByteArray b = new ByteArray();
		b.writeShort( 0 ); b.writeShort( 0 );	// no private messages
		b.writeByte( 1 ); b.writeUnsignedInt( 0x80000005 ); b.writeShort( 1 );	// one channel, one message
		b.writeUnsignedLong( 2001 ); b.writeString( "Mira" ); b.writeUnsignedLong( 17040672000 ); b.writeString( "hi" ); b.writeShort( 0 ); b.writeShort( 0 );
		b.writeInt( 1 ); b.writeUnsignedLong( 0x8000000b ); b.writeUnsignedLong( 17040678000 );	// one visited channel
		ParseChat.parseAllLastMessages( Game.reader( b ) );
		Assert.Equal( 17040678000UL, GlobalCache.chat_person.visit_time_map[ 0x8000000b ] );
	}
}

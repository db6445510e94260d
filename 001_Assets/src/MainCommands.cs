// Commands that every server of the game sends (main, mind, battle, chat sockets).
public enum MainCommands : ushort {
        PONG = (ushort)CommandForAll.PING_COMMAND,
        LOBBY_CHANGED_TO_BATTLE = (ushort)CommandForAll.ENABLE_GUI,
        ERROR_MSG = (ushort)CommandFromServer.ERROR_MSG
}

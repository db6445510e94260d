/// <summary>
/// Routes every outgoing command to a socket by server kind. The typed overloads turn main, battle
/// or chat command enums into a ServerKind and a ushort and end in the one core call. That core
/// call checks for a repeat send unless forced, ORs any flags into the command id, hands the bytes
/// to QSockFactory, and raises onOutCommand only when the socket call reports success.
/// </summary>
public class Send
{
    //========================================================
    // Эта функция НЕ ОТПРАВЛЯЕТ СОБЫТИЯ админам (если отправка не успешна).
    // САМОСТОЯТЕЛЬНО (а не через ServerCommands) ИСПОЛЬЗОВАТЬ ТОЛЬКО ПИНГ ОПАСНО
    public static
    bool call( ServerConst.ServerKind server_kind, ushort command, ByteArray bytes, ushort flags = 0, bool force = false )
    {
        // Если и так посылали то же самое и результат еще не получили, то возвращаем false 
        if (!force && !checkLastTimeSend( command ))
            return false;

        // Example: flags 0 leaves the command id as is, and a nonzero flags value is OR-ed into
        // the id handed to the socket.
        ushort command_to_report_admins = (flags == 0) ? command : (ushort)(command | flags);

        // onOutCommand receives the plain command, never the flagged id, and fires only when
        // QSockFactory.call returns true.
        if ( QSockFactory.call((byte)server_kind, command_to_report_admins, bytes, force) )
            ClientEventManagerBase.invoke( ClientEventManagerMain.onOutCommand, command );

        // The result is true whenever the repeat check passes, whether or not QSockFactory.call
        // succeeded.
        return true;
    }


    //========================================================
    public static
    bool call( CommandFromClient command, ByteArray bytes, ushort flags = 0 )
    {
        // This overload has no force parameter, so main-server commands always go through the
        // repeat check.
        return call( ServerConst.ServerKind.MAIN, (ushort)command, bytes, flags );
    }


    //========================================================
    public static
    bool call( BattleCommandFromClient command, ByteArray bytes, ushort flags = 0, bool force = false )
    {
        return call( ServerConst.ServerKind.BATTLE, (ushort)command, bytes, flags, force );
    }


    //========================================================
    public static
    bool call( ChatCommandsFromClient command, ByteArray bytes, ushort flags = 0, bool force = false )
    {
        return call( ServerConst.ServerKind.CHAT, (ushort)command, bytes, flags, force );
    }



    //========================================================
    public static
    bool call_nodata( CommandFromClient command, ushort flags = 0 )
    {
        // The payload is null here, not an empty ByteArray.
        return call( ServerConst.ServerKind.MAIN, (ushort)command, null, flags );
    }


    //========================================================
    public static
    bool call_nodata( BattleCommandFromClient command, ushort flags = 0 )
    {
        return call( ServerConst.ServerKind.BATTLE, (ushort)command, null, flags );
    }


    //========================================================
    static
    bool checkLastTimeSend( ushort command )
    {
        return true; // ВСЕГДА ПОСЫЛАЕТ
    }


    //========================================================
    static
    bool mayBeOftenCommand( ushort command )
    {
        // The same ushort is first matched against main-server commands. Only if none match is it
        // compared with the battle command HIT_ANIMATION_ENDED.
        switch ((CommandFromClient)command)
        {
        case CommandFromClient.GET_UNIT_INFO:
        case CommandFromClient.GET_AWARDS:
        case CommandFromClient.CHANGE_TUTORIAL_TASK:
        case CommandFromClient.GET_WORK_RESULT:
        case CommandFromClient.USE_CHEAT:
        case CommandFromClient.UP_PARAMS_BY_SOUL:
        case CommandFromClient.PROCESS_PAYMENT:
            return true;

        default:
            return (BattleCommandFromClient)command == BattleCommandFromClient.HIT_ANIMATION_ENDED;
        }
    }
}

/// <summary>
/// Static senders for arena requests to the main game server. Each builds a ByteArray field by
/// field in the order the server reads it, or sends no payload through call_nodata, and hands it to
/// Send. The bool returned is Send.call's result, which is known before any server reply, so it
/// says nothing about whether the server accepted the request.
/// </summary>
public class ServerArena
{
    //========================================================
    public static
    bool findOfflineArenaVariants()
    {
        return Send.call_nodata( CommandFromClient.CREATE_ENEMY_BRIGADES_ON_OFFLINE_ARENA, 0 );
    }


    //========================================================
    public static
    bool startOfflineArenaBattle   (byte        enemy_number,
                                    bool        free_battle)
    {
        Dbg.logFormat( "ServerArena.startOfflineArenaBattle()" );

        ByteArray vec = new ByteArray();
        vec.writeByte( enemy_number );
        // The mode byte follows enemy_number and is only ever 4 or 0, so this payload is always
        // exactly two bytes.
        vec.writeByte( (byte)(free_battle ? 4 : 0) ); // 4 -- играем не за жетоны

        return Send.call( CommandFromClient.START_OFFLINE_ARENA, vec );
    }


    //========================================================
    public static
    bool setArenaOfflineBrigade( BrigadeSet arena_brigade )
    {
        ByteArray vec = new ByteArray();
        // The brigade's byte layout comes entirely from BrigadeSet.toBytes, which writes into the
        // buffer passed by ref.
        arena_brigade.toBytes( ref vec );
        return Send.call( CommandFromClient.SET_ARENA_OFFLINE_BRIGADE, vec );
    }


    //========================================================
    public static
    bool clearWonYouList()
    {
        return Send.call_nodata( CommandFromClient.CLEAR_WON_YOU_LIST, 0 );
    }


    //========================================================
    public static
    bool getAwardFromReflectedAttacks()
    {
        return Send.call_nodata( CommandFromClient.GET_AWARD_FROM_REFLECTED_ATTACKS, 0 );
    }


    //========================================================
    public static
    bool toggleSearchOnlineEnemy( BattleArena1x1WagerType wager_type )
    {
        ByteArray vec = new ByteArray();
        // The wager type travels as a single byte, cast straight from the enum.
        vec.writeByte( (byte)wager_type );
        return Send.call( CommandFromClient.SEARCH_ONLINE_ENEMY_STATE_CHANGE, vec );
    }


    //========================================================
    public static
    bool buyRate()
    {
        return Send.call_nodata( CommandFromClient.ARENA_BUY_RATE, 0 );
    }
}

/// <summary>
/// Sends crusade requests to the main server. The brigade payload is produced by
/// BrigadeSet.toBytes, the same serializer the arena brigade uses, and the battle start sends a
/// fixed one-byte payload.
/// </summary>
public class ServerCrusade
{
    //========================================================
    public static
    bool crusadePrizeRequest()
    {
        return Send.call_nodata( CommandFromClient.CRUSADE_PRIZE_REQUEST, 0 );
    }


    //========================================================
    public static
    bool startNewCrusade()
    {
        return Send.call_nodata( CommandFromClient.START_NEW_CRUSADE, 0 );
    }


    //========================================================
    public static
    bool setCrusadeBrigade( BrigadeSet crusade_brigade )
    {
        ByteArray vec = new ByteArray();
        // Only the command id differs from ServerArena.setArenaOfflineBrigade; the payload bytes
        // come from the same serializer.
        crusade_brigade.toBytes( ref vec );
        return Send.call( CommandFromClient.SET_CRUSADE_BRIGADE, vec );
    }


    //========================================================
    public static
    bool startCrusadeBattle()
    {
        Dbg.logFormat( "ServerArena.startCrusadeBattle()" );

        ByteArray vec = new ByteArray();
        // The payload is always a single zero byte, never empty.
        vec.writeByte( (byte)0 );

        return Send.call( CommandFromClient.START_CRUSADE_BATTLE, vec );
    }
}

/// <summary>
/// Sends workshop requests to the main server. A work is added with a stone type and a count; later
/// requests refer to it by its int work id.
/// </summary>
class ServerWorks
{
    //========================================================
    public static
    bool addWork( StoneType stone_type, byte stones_count )
    {
        ByteArray vec = new ByteArray();

        // Two bytes: the stone type enum, then the count.
        vec.writeByte( (byte)stone_type );
        vec.writeByte( stones_count );

        return Send.call( CommandFromClient.ADD_WORK, vec );
    }


    //========================================================
    public static
    bool speedUpWork( int work_id )
    {
        ByteArray vec = new ByteArray();
        // speedUpWork and getWorkResult send the same four-byte payload and differ only in command
        // id.
        vec.writeInt( work_id );
        return Send.call( CommandFromClient.SPEED_UP_WORK, vec );
    }


    //========================================================
    public static
    bool getWorkResult( int work_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeInt( work_id );
        return Send.call( CommandFromClient.GET_WORK_RESULT, vec );
    }


    //========================================================
    public static
    bool openWorkshopSlot()
    {
        // No payload.
        return Send.call_nodata( CommandFromClient.OPEN_WORKSHOP_SLOT, 0 );
    }
}

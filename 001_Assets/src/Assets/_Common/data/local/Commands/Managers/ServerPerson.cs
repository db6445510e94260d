/// <summary>
/// Sends requests to the main server: chest prize purchases with a one-byte chest type, and two
/// payload-free commands.
/// </summary>
public static class ServerPerson
{
    public static bool buyChestPrizes( ChestPrizeType chest_prize_type )
    {
        ByteArray vec = new ByteArray();
        // The chest type enum is cast to one byte, which is the whole payload.
        vec.writeByte( (byte)chest_prize_type );

        return Send.call( CommandFromClient.BUY_CHEST_PRIZES, vec );
    }


    //========================================================
    public static
    bool alchemy()
    {
        return Send.call_nodata( CommandFromClient.ALCHEMY, 0 );
    }


    //========================================================
    public static
    bool getBonusesForSubscriptions()
    {
        return Send.call_nodata( CommandFromClient.GET_BONUSES_FOR_SUBSCRIPTIONS, 0 );
    }
}

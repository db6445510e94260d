/// <summary>
/// Sends a gold purchase of one barrack item to the main server, with the item id written as a
/// two-byte short.
/// </summary>
public class ServerBarracks
{
    //========================================================
    public static
    bool buyUnitGold( BarrackItemId barrack_item_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeShort( (short)(int)barrack_item_id );

        return Send.call( CommandFromClient.BUY_UNIT_GOLD, vec );
    }
}

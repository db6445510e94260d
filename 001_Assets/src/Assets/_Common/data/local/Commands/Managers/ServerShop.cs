/// <summary>
/// Sends shop purchases to the main server as a short item id, an int unit id and a one-byte flag
/// set.
/// </summary>
public class ServerShop
{
    public ServerShop() { }


    //========================================================
    public static
    bool buyItem( ShopItemId    shop_item_id, 
                  MoneyType     price_type, 
                  int           unit_id, 
                  bool          is_to_inventory )
    {
        ByteArray vec = new ByteArray();
        vec.writeShort( (short)(int)shop_item_id );
        vec.writeInt( unit_id );

        // Bit 0 is set for inventory and bit 1 for a gold price; any other price_type leaves bit 1
        // clear. Example: gold into inventory gives 0b11, which is 3.
        byte byte3 = 0;

        if (is_to_inventory)
            byte3 |= 0b0000_0001;

        if (price_type == MoneyType.GOLD)
            byte3 |= 0b0000_0010;

        vec.writeByte( byte3 );

        return Send.call( CommandFromClient.BUY_ITEM, vec );
    }
}

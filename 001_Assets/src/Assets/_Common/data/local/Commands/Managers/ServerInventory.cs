/// <summary>
/// Sends inventory changes to the main server. Units and items are addressed by int ids, and
/// moveItem packs its wear flag into one byte.
/// </summary>
public static class ServerInventory
{
    // Покупает слот у определенного юнита
    public static bool buySlot( int unit_user_id )
    {
        ByteArray vec = new ByteArray();
        // The unit id is the entire payload.
        vec.writeInt( unit_user_id );

        return Send.call( CommandFromClient.BUY_SLOT, vec );
    }


    //========================================================
    public static
    bool moveItem( int user_item_id, bool put_on )
    {
        ByteArray vec = new ByteArray();
        vec.writeInt( user_item_id );

        // Only bit 0 carries put_on. The other bits stay 0, so the byte sent is always 0 or 1.
        byte val = 0; // is_wear == false

        if (put_on)
            val |= 1; // is_wear == true

        vec.writeByte( val );

        return Send.call( CommandFromClient.MOVE_ITEM, vec );
    }


    //========================================================
    // Улучшает заклинание или предмет
    public static bool userItemIncLevel( int user_item_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeInt( user_item_id );

        return Send.call( CommandFromClient.USER_ITEM_INC_LEVEL, vec );
    }


    //========================================================
    // Отдает вещь другому юниту
    public static bool changeItemOwner( int user_item_id, int new_unit_owner_id )
    {
        ByteArray commons_bytes = new ByteArray();
        // Order matters: the item id comes first, then the new owner's unit id, 8 bytes in all.
        commons_bytes.writeInt( user_item_id );
        commons_bytes.writeInt( new_unit_owner_id );
        return Send.call( CommandFromClient.CHANGE_ITEM_OWNER, commons_bytes );
    }
}

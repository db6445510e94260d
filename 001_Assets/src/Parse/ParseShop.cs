//////////////////////////////////////////////////////////////////////
public static class ParseShop
{   
   //////////////////////////////////////////////////////////////////////
   public static void parseShopItemBought (MyBinaryReader bytes, out ShopItemId shop_item_id, out BarrackItemId barrack_item_id)
   {
      // Both ids are UInt16 values, read in order: shop item, then barrack item.
      shop_item_id      = (ShopItemId) bytes.ReadUInt16 ();
      barrack_item_id   = (BarrackItemId) bytes.ReadUInt16 ();
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseUserItemMoved (MyBinaryReader bytes)
   {
      Dbg.log ("ParseShop.parseUserItemMoved()", true);

      // Only the Int32 id is read and returned; no item moves in the cache here.
      int user_item_id   = bytes.ReadInt32 ();
      
      return user_item_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseDeletedUserItem (MyBinaryReader bytes, out int user_item_id, out int unit_owner_id)
   {
      Dbg.log ("ParseShop.parseDeletedUserItem()", true);

      // The item id is read first, then the owner unit id, both Int32, and both are returned
      // through out parameters.
      user_item_id   = bytes.ReadInt32 ();
      unit_owner_id  = bytes.ReadInt32 ();
   }
}

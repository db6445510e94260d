/// <summary>
/// Handles shop-related inventory replies. Each method reads its packet through ParseShop or
/// ParseItems and passes the result to the matching ServerEventManagerInventory event. Listeners
/// receive a shop and barrack item id pair, a moved user item id, a new UserItem, or a deleted item
/// id with its inlay id.
/// </summary>
public class ShopHandlers
{
  public static void onShopItemBought(MyBinaryReader bytes)
  {
    ShopItemId			shop_item_id = ShopItemId.NO_SHOPITEM_ID;
    BarrackItemId		barrack_item_id = BarrackItemId.NO_HERO_ID;
    ParseShop.parseShopItemBought(bytes, out shop_item_id, out barrack_item_id);

    ServerEventManagerInventory.onShopItemBought.Invoke(shop_item_id, barrack_item_id);
  }

  public static void onUserItemMoved(MyBinaryReader bytes)
  {
    int user_item_id = ParseShop.parseUserItemMoved(bytes);
    ServerEventManagerInventory.onUserItemMoved.Invoke(user_item_id);
  }

  public static void onNewUserItem(MyBinaryReader bytes)
  {
    UserItem ui = ParseItems.parseUserItem(bytes);
    ServerEventManagerInventory.onNewUserItem.Invoke(ui);
  }

  public static void onDeletedUserItem(MyBinaryReader bytes)
  {
    int		item_id = 0;
    int		inlay_id = 0;
    ParseShop.parseDeletedUserItem(bytes, out item_id, out inlay_id);

    ServerEventManagerInventory.onDeletedUserItem.Invoke(item_id, inlay_id);
  }
}

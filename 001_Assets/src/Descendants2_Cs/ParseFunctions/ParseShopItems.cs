/// <summary>
/// Rebuilds the shop item cache from a 16-bit count of ShopItems. Only after all items are added
/// does it build the craft lookup and refill shop items by skills.
/// </summary>
public static class ParseShopItems
{
  internal static void parseShopItems(MyBinaryReader bytes)
  {
    short cnt = bytes.ReadInt16();
    Dbg.logFormat("parseShopItems()  count {0}", cnt);

    GlobalCache.reCreateShopItems();
    for (short i = 0; i < cnt; ++i)
    {
      var item = new ShopItem();
      item.fromBytes(bytes);

      GlobalCache.addShopItem(item);
    }

    GlobalCache.createReqCraftItemsDict();
    GlobalCache.refillShopItemsBySkills();
  }
}

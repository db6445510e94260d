public class ServerEventManagerInventory {
    public delegate void OnUserItems();
    public static OnUserItems onUserItems = delegate { return; };

    public delegate void OnUserItemLevel(int user_item_id, byte level);
    public static OnUserItemLevel onUserItemLevel = delegate { return; };

    public delegate void OnNewUserItem(UserItem user_item);
    public static OnNewUserItem onNewUserItem = delegate { return; };

    public delegate void OnDeletedUserItem(int user_item_id, int unit_owner_id);
    public static OnDeletedUserItem onDeletedUserItem = delegate { return; };

    public delegate void OnShopItemBought(ShopItemId shop_item_id, BarrackItemId barrack_item_id);
    public static OnShopItemBought onShopItemBought = delegate { return; };

    public delegate void OnUserItemMoved(int user_item_id);
    public static OnUserItemMoved onUserItemMoved = delegate { return; };

    public delegate void OnUserPotions();
    public static OnUserPotions onUserPotions = delegate { return; };

    public delegate void OnAddedPotions(PotionType potion_type, short added_count);
    public static OnAddedPotions onAddedPotions = delegate { return; };

    public delegate void OnUserRunes();
    public static OnUserRunes onUserRunes = delegate { return; };

    public delegate void OnRuneIsAssembled(short rune_id, int left_point_count);
    public static OnRuneIsAssembled onRuneIsAssembled = delegate { return; };

    public delegate void OnUserSouls();
    public static OnUserSouls onUserSouls = delegate { return; };

    public delegate void OnAddedSouls(BarrackItemId soul_id, ushort cnt);
    public static OnAddedSouls onAddedSouls = delegate { return; };

    public delegate void OnGotSoulsAday(byte got_souls_aday);
    public static OnGotSoulsAday onGotSoulsAday = delegate { return; };
}

public class ClientEventManagerShop : ClientEventManagerBase {
	public static OnShopItemBought onShopItemBought = delegate {};
	public delegate void OnShopItemBought ( ShopItemId shop_item_id, BarrackItemId barrack_item_id );

	public static OnUserItemMoved onUserItemMoved = delegate {};
	public delegate void OnUserItemMoved ( int user_item_id );
}

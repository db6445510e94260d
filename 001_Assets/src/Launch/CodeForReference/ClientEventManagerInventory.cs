public class ClientEventManagerInventory : ClientEventManagerBase {
	public delegate void OnUserItems ();
	public static OnUserItems onUserItems = delegate {};

	public static OnNewUserItem onNewUserItem = delegate {};
	public delegate void OnNewUserItem ( UserItem user_item, UnitHero unit_hero );

	public static OnUserItemLevel onUserItemLevel = delegate {};
	public delegate void OnUserItemLevel ( byte level );

	public static OnUserItemStats onUserItemStats = delegate {};
	public delegate void OnUserItemStats ( int user_item_id );

	public static OnDeletedUserItem onDeletedUserItem = delegate {};
	public delegate void OnDeletedUserItem ( int user_item_id, int unit_owner_id );

	public static OnChangedSouls onChangedSouls = delegate {};
	public delegate void OnChangedSouls ( BarrackItemId soul_id, int cnt );

	public static OnUserSouls onUserSouls = delegate {};
	public delegate void OnUserSouls ();

	public static OnGotSoulsAday onGotSoulsAday = delegate {};
	public delegate void OnGotSoulsAday ( byte got_souls_aday );

	// relays the server events to the main thread
	public static void initListeners ()
	{
		ServerEventManagerInventory.onNewUserItem += relayNewUserItem;
		ServerEventManagerInventory.onDeletedUserItem += relayDeletedUserItem;
		ServerEventManagerInventory.onUserItemLevel += relayUserItemLevel;
	}

	static void relayNewUserItem ( UserItem user_item )
	{
		UnitHero unit_hero = GlobalCache.p_viewer.findUnit( user_item.unitOwner );
		unit_hero.items_holder.addItem( user_item );
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onNewUserItem, user_item, unit_hero );
	}

	static void relayDeletedUserItem ( int user_item_id, int unit_owner_id )
	{
		UnitsItemsHolder items_holder = GlobalCache.p_viewer.findUnit( unit_owner_id ).items_holder;
		items_holder.removeItem( items_holder.findUserItem( user_item_id ) );
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onDeletedUserItem, user_item_id, unit_owner_id );
	}

	static void relayUserItemLevel ( int user_item_id, byte level )
	{
		GlobalCache.p_viewer.findUserItem( user_item_id ).level = level;
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onUserItemLevel, level );
	}
}

/// <summary>
/// Declares the static inventory events as delegate fields that start empty. Several of them pass
/// item or unit ids as ints.
/// </summary>
public class ClientEventManagerInventory : ClientEventManagerBase {
	public delegate void OnUserItems ();
	public static OnUserItems onUserItems = delegate {};

	public static OnNewUserItem onNewUserItem = delegate {};
	/// <summary>
	/// Handlers get both the new UserItem and a UnitHero, in that order.
	/// </summary>
	public delegate void OnNewUserItem ( UserItem user_item, UnitHero unit_hero );

	public static OnUserItemLevel onUserItemLevel = delegate {};
	public delegate void OnUserItemLevel ( byte level );

	public static OnUserItemStats onUserItemStats = delegate {};
	public delegate void OnUserItemStats ( int user_item_id );

	public static OnDeletedUserItem onDeletedUserItem = delegate {};
	/// <summary>
	/// Takes the deleted item's id first, then the owner unit's id.
	/// </summary>
	public delegate void OnDeletedUserItem ( int user_item_id, int unit_owner_id );

	public static OnChangedSouls onChangedSouls = delegate {};
	/// <summary>
	/// Takes a BarrackItemId and an int count.
	/// </summary>
	public delegate void OnChangedSouls ( BarrackItemId soul_id, int cnt );

	public static OnGotSoulsAday onGotSoulsAday = delegate {};
	public delegate void OnGotSoulsAday ( byte got_souls_aday );

}

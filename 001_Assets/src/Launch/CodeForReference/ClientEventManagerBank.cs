/// <summary>
/// Declares the static bank events as delegate fields that start empty, so raising one with no
/// handlers does nothing.
/// </summary>
public class ClientEventManagerBank : ClientEventManagerBase {
	public static OnSubscriptions onSubscriptions = delegate {};
	public delegate void OnSubscriptions ();

	public static OnSubscriptionsBonusesInfo onSubscriptionsBonusesInfo = delegate {};
	public delegate void OnSubscriptionsBonusesInfo ( int crystal_bonus, int raid_tickets_daily_bonus, short for_days );

	public static OnOffers onOffers = delegate {};
	public delegate void OnOffers ();
}

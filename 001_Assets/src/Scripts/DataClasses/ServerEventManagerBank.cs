public class ServerEventManagerBank {
    public delegate void OnSubscriptions();
    public static OnSubscriptions onSubscriptions = delegate { return; };

    public delegate void OnSubscriptionsBonusesInfo(int crystal_bonus, int raid_tickets_daily_bonus, short for_days);
    public static OnSubscriptionsBonusesInfo onSubscriptionsBonusesInfo = delegate { return; };

    public delegate void OnOffers();
    public static OnOffers onOffers = delegate { return; };
}

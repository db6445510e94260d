/// <summary>
/// Six bank menu kinds, with UNKNOWN as the zero default.
/// </summary>
public enum BankMenuType {
        UNKNOWN = 0,
        SUBSCRIPTION_HOT = 1,
        HOT_OFFER_CHEAP = 2,
        HOT_OFFER_EXPENSIVE = 3,
        DISPOSABLE_OFFER = 4,
        LIMITED_OFFER = 5
}

public enum ProductType {
        UNKNOWN = 0,
        BASIC_OFFER,
        BASIC_DISPOSABLE_OFFER,
        HOT_CHEAP_OFFER,
        HOT_EXPENSIVE_OFFER,
        DISPOSABLE_OFFER,
        SUBSCRIPTION,
        SUBSCRIPTION_HOT,
        LIMITED_OFFER
}

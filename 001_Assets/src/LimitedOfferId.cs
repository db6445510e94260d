public enum LimitedOfferId : ushort {
        LOI_DEFAULT = 0,
        LOI_1 = 4001
}

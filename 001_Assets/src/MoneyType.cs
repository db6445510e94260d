public enum MoneyType : byte {
        MONEY_CRYSTAL = 0,
        MONEY_GOLD = 1,
        CRYSTAL = MONEY_CRYSTAL,
        GOLD = MONEY_GOLD
}

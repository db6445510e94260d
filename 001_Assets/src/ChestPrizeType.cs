/// <summary>
/// Byte prize kinds grouped by chest: gold takes 0 to 2, crystal 3 to 6 and gem 7 to 10, and only
/// crystal and gem have a leftovers entry.
/// </summary>
public enum ChestPrizeType : byte {
        // gold
        CHEST_PRIZE_FREE_GOLD = 0,
        CHEST_PRIZE_ONE_GOLD = 1,
        CHEST_PRIZE_10_GOLD = 2,
        // crystal
        CHEST_PRIZE_FREE_CRYSTAL = 3,
        CHEST_PRIZE_ONE_CRYSTAL = 4,
        CHEST_PRIZE_10_CRYSTAL = 5,
        CHEST_PRIZE_LEFTOVERS_CRYSTAL = 6,
        // gem
        CHEST_PRIZE_FREE_GEM = 7,
        CHEST_PRIZE_ONE_GEM = 8,
        CHEST_PRIZE_10_GEM = 9,
        CHEST_PRIZE_LEFTOVERS_GEM = 10
}

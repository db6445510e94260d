/// <summary>
/// These are compile-time constants, so other assemblies copy the values at build time and must be
/// rebuilt after a change. Every second price is triple the first: 1000 to 3000, 50 to 150 and 25
/// to 75. Reset times rise in steps of 6, and the three delays evaluate to 300, 172800 and 86400.
/// </summary>
public static class ChestPrizeConsts {
        public const byte CHESTS_COUNT_1 = 3;
        public const byte CHESTS_COUNT_2 = 10;
        public const byte CHESTS_COUNT_1_FOR_STATISTICS = 3;
        public const byte CHESTS_COUNT_2_FOR_STATISTICS = 10;
        public const byte GOLD_CHEST_PRIZE_RESET_TIME_1 = 6;
        public const byte GOLD_CHEST_PRIZE_RESET_TIME_2 = 12;
        public const byte GOLD_CHEST_PRIZE_RESET_TIME_3 = 18;
        public const byte MAX_FREE_GOLD_CHEST_PRIZES = 3;
        public const int GOLD_CHEST_DELAY = 300;
        public const int CRYSTAL_CHEST_DELAY = 48 * 3600;
        public const int GEM_CHEST_DELAY = 24 * 3600;
        public const int PRICE_OF_GOLD_CHESTS_1 = 1000;
        public const int PRICE_OF_GOLD_CHESTS_2 = 3000;
        public const int PRICE_OF_CRYSTAL_CHESTS_1 = 50;
        public const int PRICE_OF_CRYSTAL_CHESTS_2 = 150;
        public const int PRICE_OF_CRYSTAL_CHESTS_STEP = 2;
        public const int PRICE_OF_GEM_CHESTS_1 = 25;
        public const int PRICE_OF_GEM_CHESTS_2 = 75;
        public const int PRICE_OF_GEM_CHESTS_STEP = 2;
}

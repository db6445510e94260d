public enum TaskAwardType : byte {
        TAT_CRYSTAL = 1,
        TAT_GOLD = 2,
        TAT_EXP = 3,
        TAT_SHOPITEM = 4,
        TAT_RUNEITEM = 5,
        TAT_STONE = 6,
        TAT_SOUL = 7,
        TAT_HERO = 8,
        TAT_POTION = 9,
        TAT_INVICTUS_ARMOR_PART = 10,
        TAT_DARK_ENERGY = 11,
        TAT_RAID_TICKETS = 12,
        TAT_CHANGE_OWNER_TICKETS = 13
}

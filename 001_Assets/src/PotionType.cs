public enum PotionType : byte {
        POTION_TYPE_0 = 0,
        POTION_TYPE_1 = 1,
        POTION_TYPE_2 = 2
}

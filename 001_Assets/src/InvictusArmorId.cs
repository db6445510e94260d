public enum InvictusArmorId : byte {
        NONE = 0,
        HELMET = 1,
        BIB = 2,
        R_SHOULDERPLATE = 3,
        L_SHOULDERPLATE = 4,
        R_BRACELET = 5,
        L_BRACELET = 6,
        R_GLOVE = 7,
        L_GLOVE = 8,
        BELT = 9,
        R_FOOT = 10,
        L_FOOT = 11,
        R_KNEE_PAD = 12,
        L_KNEE_PAD = 13,
        R_BOOT = 14,
        L_BOOT = 15
}

public enum ORB_EFFECTS : byte {
        NONE = 0,
        ORB_INC_ATTACK = 1,
        ORB_INC_ARMOR = 2,
        ORB_DEC_ATTACK = 3,
        ORB_DEC_ARMOR = 4
}

public enum MAGIC_USING_TYPE : byte {
        MUT_ACTIVE = 0
}

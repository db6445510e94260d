public enum TesterGroupId : byte {
        NONE = 0,
        ALPHA = 1,
        BETAZERO = 2,
        PROD = 3
}

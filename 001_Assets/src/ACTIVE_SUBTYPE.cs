public enum ACTIVE_SUBTYPE : byte {
        AST_ON_ENEMY = 1,
        AST_ON_ALLY = 2,
        AST_BOTH = AST_ON_ENEMY | AST_ON_ALLY
}

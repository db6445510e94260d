public enum TeamIdx : byte {
        TEAM_IDX_NONE = 0,
        TEAM_IDX_FIRST = 1,
        TEAM_IDX_SECOND = 2,
        NEUTRAL = 3
}

public enum MAIN_MAP_ACTS {
        LOC_MAIN_MAP_1 = 1,
        LOC_MAIN_MAP_2 = 2
}

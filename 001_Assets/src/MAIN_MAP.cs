public enum MAIN_MAP {
        LOC_MAIN_MAP_1_BACKGROUND = 1,
        LOC_MAIN_MAP_1_GREEN = 2,
        LOC_MAIN_MAP_1_VILLAGE = 3,
        LOC_MAIN_MAP_1_SAND = 4,
        LOC_MAIN_MAP_1_DARK = 5,
        LOC_MAIN_MAP_1_SNOW = 6,
        LOC_MAIN_MAP_1_ASIAN = 7,
        LOC_MAIN_MAP_1_FOREST = 8,
        LOC_MAIN_MAP_1_DUNGEON = 9
}

// The value is the map id (map_id of MissionId, index of the map on the map of maps).
public enum MissionMapIds : byte {
        MISSION_GREEN = 0,
        MISSION_VILLAGE = 1,
        MISSION_SAND = 2,
        MISSION_DARK = 3,
        MISSION_SNOW = 4,
        MISSION_ASIAN = 5,
        MISSION_FOREST = 6,
        MISSION_DUNGEON = 7
}

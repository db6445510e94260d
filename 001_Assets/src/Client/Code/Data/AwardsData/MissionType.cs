public enum MissionType : byte {
        MISSION_TYPE_NONE = 0,
        MISSION_TYPE_FIGHT = 1,
        MISSION_TYPE_TASK = 2,
        MISSION_TYPE_PORTAL = 3
}

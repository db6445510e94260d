/** Finger ids. */
public enum FingerId : int {
        /** No finger. */
        NO_FINGER_ID = 0,

        /** Finger is visible in tutorial hints. */
        TUTORIAL = 1,

        /// <summary>
        /// Ids 2 to 6 are HELP_ hints; values are explicit and stable.
        /// </summary>
        HELP_ROAD = 2,

        HELP_NEXT_MISSION = 3,

        /** Finger near the hero to show how to inc hero info */
        HELP_HERO_INFO = 4,

        HELP_WORKSHOP = 5,

        HELP_BATTLE = 6,

        NICKNAME = 7
}

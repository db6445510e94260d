/*
 * Static table of daily quest rules, giving for each quest id its reward points and the progress
 * needed to finish it. init must run before getQuestInfo. It first fills two parallel lists
 * indexed by the enum's numeric value from the constants below, then copies them into
 * daily_quest_info as one struct per id. Every lookup indexes by that numeric value, so the ids
 * must stay contiguous from DQI_START to DQI_FINISH.
 */
using System.Collections.Generic;


public class DailyQuestInfo {

    /// <summary>
    /// Byte-backed to match the single byte read from the stream. DQI_START and DQI_FINISH alias
    /// the first and last ids and bound both init loops, so a quest appended after DQI_ALCHEMY is
    /// covered only if DQI_FINISH is moved to it.
    /// </summary>
    public enum DailyQuestId : byte {
        DQI_MISSION_WINS = 0,
            DQI_START = DQI_MISSION_WINS,

        DQI_BOSS_WINS,
        DQI_USER_ITEM_LEVEL_UP,
        DQI_CHEST_GET,
        DQI_MAGIC_USE,

        DQI_SKILL_LEVEL_UP,
        DQI_ARENA_OFFLINE_WINS,
        DQI_MAKE_STONE,
        DQI_ARENA_ONLINE_WINS,
        DQI_NEW_MISSION_PASS,

        DQI_GET_NEW_MISSION_STAR,
        DQI_COMPLEX_RUNE_INSERT,
        DQI_CALL_NEW_HERO,
        DQI_INSERT_SOULS,
        DQI_BUY_ENERGY,

        DQI_SPEED_UP_WORK,
        DQI_ALCHEMY,

            DQI_FINISH = DQI_ALCHEMY,
    };

    /// <summary>
    /// Equals the number of ids from DQI_START through DQI_FINISH, 0 to 16.
    /// </summary>
    public const short DAILY_QUEST_COUNT = 17;


    /// <summary>
    /// One table row: the id, the points its completion adds, and the progress at which DailyQuest
    /// counts it finished.
    /// </summary>
    public struct DailyQuestInfoStruct {
        public DailyQuestId daily_quest_id;
        public short points_for_quest;
        public short need_progress;

        public DailyQuestInfoStruct(DailyQuestId daily_quest_id, short points_for_quest, short need_progress) {
            this.daily_quest_id = daily_quest_id;
            this.points_for_quest = points_for_quest;
            this.need_progress = need_progress;
        }
    }

    /// <summary>
    /// Filled by init; the entry at index i belongs to quest id i.
    /// </summary>
    public static List<DailyQuestInfoStruct> daily_quest_info = new List<DailyQuestInfoStruct>();


    /// <summary>
    /// Scratch lists built by initLists. Every slot starts at -1 and is then overwritten, so an id
    /// left unassigned below would keep -1.
    /// </summary>
    private static List<short> points_for_quests = new List<short>();
    private static List<short> need_progress_for_quests = new List<short>();
        
    /// <summary>
    /// Points added to the daily total when the matching quest finishes; for example, CALL_NEW_HERO
    /// adds 50 after a single call.
    /// </summary>
    public const short MISSION_WINS_POINTS = 5;
    public const short BOSS_WINS_POINTS = 5;
    public const short USER_ITEM_LEVEL_UP_POINTS = 15;
    public const short CHEST_GET_POINTS = 5;
    public const short MAGIC_USE_POINTS = 5;
        
    public const short SKILL_LEVEL_UP_POINTS = 10;
    public const short ARENA_OFFLINE_WINS_POINTS = 10;
    public const short MAKE_STONE_POINTS = 10;
    public const short ARENA_ONLINE_WINS_POINTS = 30;
    public const short NEW_MISSION_PASS_POINTS = 20;

    public const short GET_NEW_MISSION_STAR_POINTS = 15;
    public const short INSERT_SOULS_POINTS = 5;
    public const short COMPLEX_RUNE_INSERT_POINTS = 25;
    public const short CALL_NEW_HERO_POINTS = 50;
    public const short BUY_ENERGY_POINTS = 10;

    public const short SPEED_UP_WORK_POINTS = 5;
    public const short ALCHEMY_POINTS = 10;


    /// <summary>
    /// Progress a counter must reach. DailyQuest compares with &lt;=, so reaching the value exactly
    /// finishes the quest; MAGIC_USE finishes at 25.
    /// </summary>
    public const short MISSION_WINS_NEED = 5;
    public const short BOSS_WINS_NEED = 5;
    public const short USER_ITEM_LEVEL_UP_NEED = 5;
    public const short CHEST_GET_NEED = 5;
    public const short MAGIC_USE_NEED = 25;
        
    public const short SKILL_LEVEL_UP_NEED = 3;
    public const short ARENA_OFFLINE_WINS_NEED = 2;
    public const short MAKE_STONE_NEED = 8;
    public const short ARENA_ONLINE_WINS_NEED = 3;
    public const short NEW_MISSION_PASS_NEED = 1;

    public const short GET_NEW_MISSION_STAR_NEED = 1;
    public const short COMPLEX_RUNE_INSERT_NEED = 1;
    public const short CALL_NEW_HERO_NEED = 1;
    public const short INSERT_SOULS_NEED = 3;
    public const short BUY_ENERGY_NEED = 1;

    public const short SPEED_UP_WORK_NEED = 1;
    public const short ALCHEMY_NEED = 1;

    /// <summary>
    /// Prize kinds, each read as one byte by DailyQuest.fromBytes and
    /// DailyQuestPrizeInfo.fromBytes.
    /// </summary>
    public enum DailyQuestPrizeType : byte {
        FIRST_TYPE = 0,

        SOUL_GRIFON = FIRST_TYPE,
        CRYSTAL_GOLD,
        GOLD_CRYSTAL,
        GOLD,
        CRYSTAL,

        PURE_STONE,
        EXPENSIVE_STONE,
        POTION,
        TICKETS,

        LAST_TYPE = POTION,
    }

        
    public const short CRYSTALS_FOR_CRYSTAL_PRIZE = 20;
    public const short MIN_LVL_FOR_START_DAILYQUEST = 12;
        
    public static void init()
    {
        initLists();
        // Iterating by enum value in order keeps row i aligned with quest id i, which getQuestInfo
        // relies on.
        for (DailyQuestId dqid = DailyQuestId.DQI_START; dqid <= DailyQuestId.DQI_FINISH; dqid++) {
            daily_quest_info.Add(new DailyQuestInfoStruct(dqid, points_for_quests[(int)dqid], need_progress_for_quests[(int)dqid]));
        }
    }

    public static DailyQuestInfoStruct getQuestInfo(DailyQuestId daily_quest_id)
    {
        // For an out-of-range id, the method logs an error and returns a row carrying quest 0's
        // values instead of throwing.
        if ((int)daily_quest_id >= daily_quest_info.Count) {
            Dbg.logErr("DailyQuestInfo.getQuestInfo()   wrong daily_quest_id {0}   daily_quest_info.Count {1}", daily_quest_id, daily_quest_info.Count);
            return new DailyQuestInfoStruct(DailyQuestId.DQI_START, points_for_quests[0], need_progress_for_quests[0]);
        }

        return daily_quest_info[(int)daily_quest_id];
    }


    private static void initLists()
    {

        // Sizes both lists to one slot per id; the indexed assignments below would throw on an
        // empty list.
        for (DailyQuestId dqid = DailyQuestId.DQI_START; dqid <= DailyQuestId.DQI_FINISH; dqid++) {
            points_for_quests.Add(-1);
            need_progress_for_quests.Add(-1);
        }
        points_for_quests[(int)DailyQuestId.DQI_MISSION_WINS] = MISSION_WINS_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_MISSION_WINS] = MISSION_WINS_NEED;

        points_for_quests[(int)DailyQuestId.DQI_BOSS_WINS] = BOSS_WINS_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_BOSS_WINS] = BOSS_WINS_NEED;

        points_for_quests[(int)DailyQuestId.DQI_USER_ITEM_LEVEL_UP] = USER_ITEM_LEVEL_UP_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_USER_ITEM_LEVEL_UP] = USER_ITEM_LEVEL_UP_NEED;

        points_for_quests[(int)DailyQuestId.DQI_CHEST_GET] = CHEST_GET_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_CHEST_GET] = CHEST_GET_NEED;

        points_for_quests[(int)DailyQuestId.DQI_MAGIC_USE] = MAGIC_USE_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_MAGIC_USE] = MAGIC_USE_NEED;


        points_for_quests[(int)DailyQuestId.DQI_SKILL_LEVEL_UP] = SKILL_LEVEL_UP_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_SKILL_LEVEL_UP] = SKILL_LEVEL_UP_NEED;

        points_for_quests[(int)DailyQuestId.DQI_ARENA_OFFLINE_WINS] = ARENA_OFFLINE_WINS_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_ARENA_OFFLINE_WINS] = ARENA_OFFLINE_WINS_NEED;

        points_for_quests[(int)DailyQuestId.DQI_MAKE_STONE] = MAKE_STONE_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_MAKE_STONE] = MAKE_STONE_NEED;

        points_for_quests[(int)DailyQuestId.DQI_ARENA_ONLINE_WINS] = ARENA_ONLINE_WINS_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_ARENA_ONLINE_WINS] = ARENA_ONLINE_WINS_NEED;

        points_for_quests[(int)DailyQuestId.DQI_NEW_MISSION_PASS] = NEW_MISSION_PASS_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_NEW_MISSION_PASS] = NEW_MISSION_PASS_NEED;


        points_for_quests[(int)DailyQuestId.DQI_GET_NEW_MISSION_STAR] = GET_NEW_MISSION_STAR_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_GET_NEW_MISSION_STAR] = GET_NEW_MISSION_STAR_NEED;

        points_for_quests[(int)DailyQuestId.DQI_COMPLEX_RUNE_INSERT] = COMPLEX_RUNE_INSERT_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_COMPLEX_RUNE_INSERT] = COMPLEX_RUNE_INSERT_NEED;

        points_for_quests[(int)DailyQuestId.DQI_CALL_NEW_HERO] = CALL_NEW_HERO_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_CALL_NEW_HERO] = CALL_NEW_HERO_NEED;

        points_for_quests[(int)DailyQuestId.DQI_INSERT_SOULS] = INSERT_SOULS_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_INSERT_SOULS] = INSERT_SOULS_NEED;

        points_for_quests[(int)DailyQuestId.DQI_BUY_ENERGY] = BUY_ENERGY_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_BUY_ENERGY] = BUY_ENERGY_NEED;


        points_for_quests[(int)DailyQuestId.DQI_SPEED_UP_WORK] = SPEED_UP_WORK_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_SPEED_UP_WORK] = SPEED_UP_WORK_NEED;

        points_for_quests[(int)DailyQuestId.DQI_ALCHEMY] = ALCHEMY_POINTS;
        need_progress_for_quests[(int)DailyQuestId.DQI_ALCHEMY] = ALCHEMY_NEED;
    }

}

// Ids of the commands from the servers, under the names the handler tables use.
public static class QConst
{
        // all servers
        public const ushort COMMAND_PING = (ushort)CommandForAll.PING_COMMAND;
        public const ushort COMMAND_ENABLE_GUI = (ushort)CommandForAll.ENABLE_GUI;
        public const ushort COMMAND_BAD_HANDSHAKE = (ushort)CommandFromServer.BAD_HANDSHAKE;
        public const ushort ERROR_MSG = (ushort)CommandFromServer.ERROR_MSG;
        public const ushort LOGGED_FROM_ANOTHER_PLACE = (ushort)CommandFromServer.LOGGED_FROM_ANOTHER_PLACE;
        public const ushort INCORRECT_PARAMS = (ushort)CommandFromServer.INCORRECT_PARAMS;

        // main server
        public const ushort GOT_PRIMARY_VIEWER_INFO = (ushort)CommandFromServer.PRIMARY_VIEWER_INFO;
        public const ushort TUTORIAL_TASK = (ushort)CommandFromServer.TUTORIAL_TASK;
        public const ushort GOT_PERSON_MARKET_IDENTITY = (ushort)CommandFromServer.PERSON_MARKET_IDENTITY;
        public const ushort CHAT_SERVER_INFO = (ushort)CommandFromServer.CHAT_SERVER_INFO;
        public const ushort GOT_NEW_LEVEL = (ushort)CommandFromServer.NEW_LEVEL;
        public const ushort GOT_VIEWER_LEVEL = (ushort)CommandFromServer.THE_LEVEL;
        public const ushort GOT_VIEWER_RATE = (ushort)CommandFromServer.THE_RATE;
        public const ushort GOT_VIEWER_MONEY = (ushort)CommandFromServer.THE_MONEY;
        public const ushort GOT_VIEWER_STONES = (ushort)CommandFromServer.THE_STONES;
        public const ushort IS_VIP = (ushort)CommandFromServer.THE_VIP;
        public const ushort INFO_PERSON_TICKETS = (ushort)CommandFromServer.PERSON_TICKETS_INFO;
        public const ushort GOT_USER_RUNES = (ushort)CommandFromServer.USER_RUNES;
        public const ushort ALL_TASKS = (ushort)CommandFromServer.ALL_VIEWER_MISSIONS;
        public const ushort MISSION_DONE_INFO = (ushort)CommandFromServer.ONE_MISSION_DONE_INFO;
        public const ushort TASK_MISSION_AWARD_GOT = (ushort)CommandFromServer.TASK_MISSION_AWARD_GOT;
        public const ushort TASK_MISSION_OPENED = (ushort)CommandFromServer.TASK_MISSION_OPENED;
        public const ushort PORTAL_MISSION_ENTERED = (ushort)CommandFromServer.PORTAL_MISSION_ENTERED;
        public const ushort MISSION_MAP_INFO_ALL_AWARDS_CAN_BE_GOT = (ushort)CommandFromServer.MISSION_MAP_PASSED_AWARD_INFO;
        public const ushort BATTLE_BASE_INFO = (ushort)CommandFromServer.BATTLE_BASE_INFO;
        public const ushort BATTLE_MAIN_RESULT = (ushort)CommandFromServer.BATTLE_MAIN_RESULT;
        public const ushort BATTLE_IS_TERMINATED = (ushort)CommandFromServer.BATTLE_IS_TERMINATED;
        public const ushort NO_CONNECTED_BATTLE_SERVERS = (ushort)CommandFromServer.NO_CONNECTED_BATTLE_SERVERS;
        public const ushort DIED_BRIGADES = (ushort)CommandFromServer.RAID_BATTLE_AWARDS;
        public const ushort SHOP_USER_ITEM_MOVED = (ushort)CommandFromServer.USER_ITEM_MOVED;
        public const ushort UNIT_BOUGHT = (ushort)CommandFromServer.BARRACKS_UNIT_BOUGHT;
        public const ushort GOT_SKILL_POINTS_INFO = (ushort)CommandFromServer.SKILL_POINTS_INFO;
        public const ushort GOT_USER_ITEM_STATS = (ushort)CommandFromServer.USER_ITEM_STATS;
        public const ushort MISSION_AWARD_ERROR = (ushort)CommandFromServer.TASK_DONE;
        public const ushort MISSION_AWARD_GOT = (ushort)CommandFromServer.AWARD_GOT;
        public const ushort GOT_TASK_INFO = (ushort)CommandFromServer.TASK_INFO;
        public const ushort GOT_USER_AWARDS = (ushort)CommandFromServer.USER_AWARDS;
        public const ushort GOT_PRIZE_CALENDAR_AWARD = (ushort)CommandFromServer.PRIZE_CALENDAR_AWARD_GOT;
        public const ushort GOT_PRIZE_CALENDAR = (ushort)CommandFromServer.PRIZE_CALENDAR_UPDATED;
        public const ushort GOT_CHEST_PRIZE_INFO = (ushort)CommandFromServer.CHEST_PRIZE_INFO;
        public const ushort GOT_CHEST_PRIZES = (ushort)CommandFromServer.CHEST_PRIZES;
        public const ushort GOT_CRYSTAL_CHESTS_BOUGHT_TODAY = (ushort)CommandFromServer.CRYSTAL_CHESTS_BOUGHT_TODAY;
        public const ushort GOT_GEM_CHESTS_BOUGHT_TODAY = (ushort)CommandFromServer.GEM_CHESTS_BOUGHT_TODAY;
        public const ushort TOP_INFO = (ushort)CommandFromServer.TOP_INFO;
        public const ushort GOT_ALCHEMIES_TODAY = (ushort)CommandFromServer.ALCHEMIES_TODAY;
        public const ushort GOT_SUBSCRIPTIONS = (ushort)CommandFromServer.SUBSCRIPTIONS;
        public const ushort GOT_SUBSCRIPTIONS_BONUSES_COLLECT_TIME_INFO = (ushort)CommandFromServer.SUBSCRIPTIONS_BONUSES_INFO;
        public const ushort GOT_OFFERS = (ushort)CommandFromServer.OFFERS;
        public const ushort YMNL_EVENT = (ushort)CommandFromServer.ADJUST_EVENT;
        public const ushort PRESAVED_SYSTEM_MESSAGE = (ushort)CommandFromServer.PRESAVED_SYSTEM_MESSAGE;
        public const ushort COMMAND_STATIC_DATA = (ushort)CommandFromServer.ALL_STATIC_DATA;
        public const ushort DEBUG_MESSAGE_FROM_SERVER = (ushort)CommandFromServer.DEBUG_MESSAGE_FROM_SERVER;

        // battle server
        public const ushort CMD_BPM_BPR_IAM = (ushort)BattleCommandFromServer.BATTLE_PROCESSOR_INFO;
        public const ushort CMD_BPM_BPR_ALL_PLAYERS_READY = (ushort)BattleCommandFromServer.ALL_PLAYERS_READY;
        public const ushort CMD_BPM_BPR_COMMAND_VIEWER_READY = (ushort)BattleCommandFromServer.BATTLE_TIME_LEFT;
        public const ushort CMD_BPM_BPR_COMMAND_SIMULATE_BATTLE = (ushort)BattleCommandFromServer.BATTLE_STATE;
        public const ushort CMD_BPM_BPR_COMMAND_SURRENDER = (ushort)BattleCommandFromServer.BATTLE_PLAYER_SURRENDERED;
        public const ushort CMD_BPM_BPR_COMMAND_SIMULATE_STAGE_B = (ushort)BattleCommandFromServer.BATTLE_STAGE_CHANGED;
        public const ushort CMD_BPM_BPR_COMMAND_SIMULATE_RESULTS = (ushort)BattleCommandFromServer.BATTLE_ROUND_NUM;
        public const ushort CMD_BPM_BPR_BATTLE_RESULTS = (ushort)BattleCommandFromServer.BATTLE_FINISHED;
        public const ushort CMD_BPM_BPR_COMMAND_SIMULATE_MAGIC = (ushort)BattleCommandFromServer.BATTLE_MAGIC_USED;
        public const ushort BPM_BPR_AUTOBATTLE_MODE = (ushort)BattleCommandFromServer.BATTLE_AUTOBATTLE_MODE;

        // chat server
        public const ushort ALL_LAST_MESSAGES = (ushort)ChatCommandsFromServer.CHAT_SERVER_ALL_LAST_MESSAGES;
        public const ushort MESSAGE_FROM_CHANNEL = (ushort)ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_CHANNEL;
        public const ushort MESSAGE_FROM_PERSON = (ushort)ChatCommandsFromServer.CHAT_SERVER_MESSAGE_FROM_PERSON;
        public const ushort CHANNEL_JOINED = (ushort)ChatCommandsFromServer.CHAT_SERVER_CHANNEL_JOINED;
        public const ushort CHANNEL_LEFT = (ushort)ChatCommandsFromServer.CHAT_SERVER_CHANNEL_LEFT;
}

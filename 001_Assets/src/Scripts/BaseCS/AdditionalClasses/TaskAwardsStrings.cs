/*
 * Builds the name and description strings shown for award tasks and daily quests by picking a
 * TasksS template for each enum value in a switch. Descriptions fill the template with a number
 * from the award's static info in GlobalCache. The to-do text uses the amount required at the
 * given level, and the done text uses the player's current progress from AwardsInfo; both wrap it
 * in ^ markup. The mission-done award differs in all three task methods because its requirement
 * encodes a mission, which getMissionName turns into that mission's name. Ids without a case fall
 * back to TasksS defaults, or to an empty string for daily quests.
 */
using UnityEngine;

public static class TaskAwardsStrings
{
	/// <summary>
	/// Only the mission-done case uses award_level, passing it on to getMissionName. Every other id
	/// maps to a fixed name constant, and unmatched ids get TasksS.DEFAULT_NAME.
	/// </summary>
	public static string getTaskName(AwardId award_id, byte award_level)
	{
		switch (award_id)
		{
		case AwardId.AI_CRYSTAL_SPENT:
			return TasksS.AWARD_CRYSTAL_SPENT_NAME;
		case AwardId.AI_GOLD_SPENT:
			return TasksS.AWARD_GOLD_SPENT_NAME;
		case AwardId.AI_ONEND_DAYS_COUNT:
			return TasksS.AWARD_ONEND_DAYS_COUNT_NAME;
		case AwardId.AI_TOTAL_DAYS_COUNT:
			return TasksS.AWARD_TOTAL_DAYS_COUNT_NAME;
		case AwardId.AI_WINS_COUNT:
			return TasksS.AWARD_WINS_COUNT_NAME;
		case AwardId.AI_WINS_ONEND:
			return TasksS.AWARD_WINS_ONEND_NAME;
		case AwardId.AI_BATTLES_WO_LOSTS:
			return TasksS.AWARD_BATTLES_WO_LOSTS_NAME;
		case AwardId.AI_MISSIONS_COUNT:
			return TasksS.AWARD_MISSIONS_COUNT_NAME;
		case AwardId.AI_MISSIONS_DONE:
			// If the static info for this award is missing, getMissionName logs an error and
			// returns an empty string, so the template is filled with nothing instead of failing.
			return string.Format(TasksS.AWARD_MISSIONS_DONE_NAME, getMissionName(award_id, award_level));
		case AwardId.AI_ARENA_1X1_BATTLES_COUNT:
			return TasksS.AWARD_DUEL_BATTLES_COUNT_NAME;
		case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:
			return TasksS.AWARD_OFFLINE_ARENA_BATTLES_COUNT_NAME;
		case AwardId.AI_SKILL_USE_COUNT:
			return TasksS.AWARD_SKILL_USE_COUNT_NAME;
		case AwardId.AI_MAX_ITEM_LEVEL:
			return TasksS.AWARD_MAX_ITEM_LEVEL_NAME;
		case AwardId.AI_GOLD_WON_ARENA_1X1:
			return TasksS.AWARD_GOLD_WON_ARENA_1X1_NAME;
		case AwardId.AI_CRYSTALS_WON_ARENA_1X1:
			return TasksS.AWARD_CRYSTALS_WON_ARENA_1X1_NAME;
		case AwardId.AI_WINS_ADAY:
			return TasksS.AWARD_WINS_ADAY_NAME;
		case AwardId.AI_SKILL_USE_ADAY:
			return TasksS.AWARD_SKILL_USE_ADAY_NAME;
		case AwardId.AI_ARENA_1X1_WINS_ADAY:
			return TasksS.AWARD_ARENA_1X1_WINS_ADAY_NAME;
		case AwardId.AI_ENERGY_SPENT_ADAY:
			return TasksS.AWARD_ENERGY_SPENT_ADAY_NAME;
		case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:
			return TasksS.AWARD_USER_ITEM_LVL_UP_AWEEK_NAME;
		case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:
			return TasksS.AWARD_STONES_GOT_BY_WORK_AWEEK_NAME;
		case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:
			return TasksS.AWARD_STONES_GOT_BY_CHEST_AWEEK_NAME;
		case AwardId.AI_SKILL_LVL_UP_AWEEK:
			return TasksS.AWARD_SKILL_LVL_UP_AWEEK_NAME;
		default:
			return TasksS.DEFAULT_NAME;
		}
	}

	/// <summary>
	/// Returns the text for what must be reached at award_level. Example: if getLvlReq(level) gives
	/// 500, text becomes "^1500^0" and is placed into the id's _DESCR template.
	/// </summary>
	public static string getTaskDescrTodo(AwardId award_id, byte award_level)
	{
		OneAwardStaticInfoContainer oneAwardStaticInfoContainer = GlobalCache.getOneAwardStaticInfoContainer(award_id);
		// The lookup happens before the switch, so a missing entry yields an empty string for
		// every id, including ids that would otherwise get DEFAULT_DESCR.
		if (oneAwardStaticInfoContainer == null)
		{
			Dbg.logErr("TaskAwardsStrings.getTaskDescrTodo( AwardId {0}, award_level {1} )   oasic is null.", award_id, award_level);
			return string.Empty;
		}
		int lvlReq = oneAwardStaticInfoContainer.getLvlReq(award_level);
		string text = string.Format("^1{0}^0", lvlReq);
		switch (award_id)
		{
		case AwardId.AI_CRYSTAL_SPENT:
			return string.Format(TasksS.AWARD_CRYSTAL_SPENT_DESCR, text);
		case AwardId.AI_GOLD_SPENT:
			return string.Format(TasksS.AWARD_GOLD_SPENT_DESCR, text);
		case AwardId.AI_ONEND_DAYS_COUNT:
			return string.Format(TasksS.AWARD_ONEND_DAYS_COUNT_DESCR, text);
		case AwardId.AI_TOTAL_DAYS_COUNT:
			return string.Format(TasksS.AWARD_TOTAL_DAYS_COUNT_DESCR, text);
		case AwardId.AI_WINS_COUNT:
			return string.Format(TasksS.AWARD_WINS_COUNT_DESCR, text);
		case AwardId.AI_WINS_ONEND:
			return string.Format(TasksS.AWARD_WINS_ONEND_DESCR, text);
		case AwardId.AI_BATTLES_WO_LOSTS:
			return string.Format(TasksS.AWARD_BATTLES_WO_LOSTS_DESCR, text);
		case AwardId.AI_MISSIONS_COUNT:
			return string.Format(TasksS.AWARD_MISSIONS_COUNT_DESCR, text);
		case AwardId.AI_MISSIONS_DONE:
			// Here the requirement is not shown as a number: the mission name replaces it, wrapped
			// in the same ^1…^0 markup, and getMissionName looks up the static info a second time.
			return string.Format(TasksS.AWARD_MISSIONS_DONE_DESCR, string.Format("^1{0}^0", getMissionName(award_id, award_level)));
		case AwardId.AI_ARENA_1X1_BATTLES_COUNT:
			return string.Format(TasksS.AWARD_DUEL_BATTLES_COUNT_DESCR, text);
		case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:
			return string.Format(TasksS.AWARD_OFFLINE_ARENA_BATTLES_COUNT_DESCR, text);
		case AwardId.AI_SKILL_USE_COUNT:
			return string.Format(TasksS.AWARD_SKILL_USE_COUNT_DESCR, text);
		case AwardId.AI_MAX_ITEM_LEVEL:
			return string.Format(TasksS.AWARD_MAX_ITEM_LEVEL_DESCR, text);
		case AwardId.AI_GOLD_WON_ARENA_1X1:
			return string.Format(TasksS.AWARD_GOLD_WON_ARENA_1X1_DESCR, text);
		case AwardId.AI_CRYSTALS_WON_ARENA_1X1:
			return string.Format(TasksS.AWARD_CRYSTALS_WON_ARENA_1X1_DESCR, text);
		case AwardId.AI_WINS_ADAY:
			return string.Format(TasksS.AWARD_WINS_ADAY_DESCR, text);
		case AwardId.AI_SKILL_USE_ADAY:
			return string.Format(TasksS.AWARD_SKILL_USE_ADAY_DESCR, text);
		case AwardId.AI_ARENA_1X1_WINS_ADAY:
			return string.Format(TasksS.AWARD_ARENA_1X1_WINS_ADAY_DESCR, text);
		case AwardId.AI_ENERGY_SPENT_ADAY:
			return string.Format(TasksS.AWARD_ENERGY_SPENT_ADAY_DESCR, text);
		case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:
			return string.Format(TasksS.AWARD_USER_ITEM_LVL_UP_AWEEK_DESCR, text);
		case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:
			return string.Format(TasksS.AWARD_STONES_GOT_BY_WORK_AWEEK_DESCR, text);
		case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:
			return string.Format(TasksS.AWARD_STONES_GOT_BY_CHEST_AWEEK_DESCR, text);
		case AwardId.AI_SKILL_LVL_UP_AWEEK:
			return string.Format(TasksS.AWARD_SKILL_LVL_UP_AWEEK_DESCR, text);
		default:
			return TasksS.DEFAULT_DESCR;
		}
	}

	/// <summary>
	/// Shows current progress instead of the target. awards_info lets a caller pass progress from
	/// elsewhere; when it is omitted, the viewer's own AwardsInfo from GlobalCache is used.
	/// </summary>
	public static string getTaskDescrDone(AwardId award_id, byte award_level, AwardsInfo awards_info = null)
	{
		if (awards_info == null)
		{
			awards_info = GlobalCache.p_viewer.awards_info;
		}
		OneAwardStaticInfoContainer oneAwardStaticInfoContainer = GlobalCache.getOneAwardStaticInfoContainer(award_id);
		if (oneAwardStaticInfoContainer == null)
		{
			Dbg.logErr("TaskAwardsStrings.getTaskDescrDone( AwardId {0}, award_level {1} )   oasic is null.", award_id, award_level);
			return string.Empty;
		}
		int lvlReq = oneAwardStaticInfoContainer.getLvlReq(award_level);
		int taskCurValue = awards_info.getTaskCurValue(award_id);
		// Progress below the level's requirement gets the ^3 markup, and progress that reaches or
		// passes it gets ^1. Example: with requirement 100, current 40 gives "^340^0" and current
		// 100 gives "^1100^0".
		string format = ((taskCurValue < lvlReq) ? "^3{0}^0" : "^1{0}^0");
		string text = string.Format(format, taskCurValue);
		switch (award_id)
		{
		case AwardId.AI_CRYSTAL_SPENT:
			return string.Format(TasksS.AWARD_CRYSTAL_SPENT_DESCR2, text);
		case AwardId.AI_GOLD_SPENT:
			return string.Format(TasksS.AWARD_GOLD_SPENT_DESCR2, text);
		case AwardId.AI_ONEND_DAYS_COUNT:
			return string.Format(TasksS.AWARD_ONEND_DAYS_COUNT_DESCR2, text);
		case AwardId.AI_TOTAL_DAYS_COUNT:
			return string.Format(TasksS.AWARD_TOTAL_DAYS_COUNT_DESCR2, text);
		case AwardId.AI_WINS_COUNT:
			return string.Format(TasksS.AWARD_WINS_COUNT_DESCR2, text);
		case AwardId.AI_WINS_ONEND:
			return string.Format(TasksS.AWARD_WINS_ONEND_DESCR2, text);
		case AwardId.AI_BATTLES_WO_LOSTS:
			return string.Format(TasksS.AWARD_BATTLES_WO_LOSTS_DESCR2, text);
		case AwardId.AI_MISSIONS_COUNT:
			return string.Format(TasksS.AWARD_MISSIONS_COUNT_DESCR2, text);
		case AwardId.AI_MISSIONS_DONE:
			// A single-mission award has no progress text, so an empty string is returned even
			// though the current value was already read above.
			return string.Empty;
		case AwardId.AI_ARENA_1X1_BATTLES_COUNT:
			return string.Format(TasksS.AWARD_DUEL_BATTLES_COUNT_DESCR2, text);
		case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:
			return string.Format(TasksS.AWARD_OFFLINE_ARENA_BATTLES_COUNT_DESCR2, text);
		case AwardId.AI_SKILL_USE_COUNT:
			return string.Format(TasksS.AWARD_SKILL_USE_COUNT_DESCR2, text);
		case AwardId.AI_MAX_ITEM_LEVEL:
			return string.Format(TasksS.AWARD_MAX_ITEM_LEVEL_DESCR2, text);
		case AwardId.AI_GOLD_WON_ARENA_1X1:
			return string.Format(TasksS.AWARD_GOLD_WON_ARENA_1X1_DESCR2, text);
		case AwardId.AI_CRYSTALS_WON_ARENA_1X1:
			return string.Format(TasksS.AWARD_CRYSTALS_WON_ARENA_1X1_DESCR2, text);
		case AwardId.AI_WINS_ADAY:
			return string.Format(TasksS.AWARD_WINS_ADAY_DESCR2, text);
		case AwardId.AI_SKILL_USE_ADAY:
			return string.Format(TasksS.AWARD_SKILL_USE_ADAY_DESCR2, text);
		case AwardId.AI_ARENA_1X1_WINS_ADAY:
			return string.Format(TasksS.AWARD_ARENA_1X1_WINS_ADAY_DESCR2, text);
		case AwardId.AI_ENERGY_SPENT_ADAY:
			return string.Format(TasksS.AWARD_ENERGY_SPENT_ADAY_DESCR2, text);
		case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:
			return string.Format(TasksS.AWARD_USER_ITEM_LVL_UP_AWEEK_DESCR2, text);
		case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:
			return string.Format(TasksS.AWARD_STONES_GOT_BY_WORK_AWEEK_DESCR2, text);
		case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:
			return string.Format(TasksS.AWARD_STONES_GOT_BY_CHEST_AWEEK_DESCR2, text);
		case AwardId.AI_SKILL_LVL_UP_AWEEK:
			return string.Format(TasksS.AWARD_SKILL_LVL_UP_AWEEK_DESCR2, text);
		default:
			return TasksS.DEFAULT_DESCR2;
		}
	}

	/// <summary>
	/// Decodes a mission from the award's requirement at the level: the quotient by 40 becomes the
	/// leader id and the remainder the wave id. Example: requirement 85 gives leader 2 and wave 5.
	/// Both values are cast to byte, so a quotient above 255 wraps around.
	/// </summary>
	private static string getMissionName(AwardId award_id, byte award_level)
	{
		OneAwardStaticInfoContainer oneAwardStaticInfoContainer = GlobalCache.getOneAwardStaticInfoContainer(award_id);
		if (oneAwardStaticInfoContainer == null)
		{
			Dbg.logErr("TaskAwardsStrings.getMissionName( AwardId {0}, award_level {1} )   oasic is null.", award_id, award_level);
			return string.Empty;
		}
		int lvlReq = oneAwardStaticInfoContainer.getLvlReq(award_level);
		byte leader_id_at_mission = (byte)(lvlReq / 40);
		byte wave_id = (byte)(lvlReq % 40);
		return MissionNames.getMissionName(leader_id_at_mission, wave_id, true);
	}

	/// <summary>
	/// Unlike the task methods, this consults no static info, and an unmatched daily quest id
	/// returns an empty string instead of a TasksS default.
	/// </summary>
	public static string getDailyQuestName(DailyQuestInfo.DailyQuestId daily_quest_id)
	{
		switch (daily_quest_id)
		{
		case DailyQuestInfo.DailyQuestId.DQI_MISSION_WINS:
			return TasksS.DAILY_QUEST_00;
		case DailyQuestInfo.DailyQuestId.DQI_BOSS_WINS:
			return TasksS.DAILY_QUEST_01;
		case DailyQuestInfo.DailyQuestId.DQI_USER_ITEM_LEVEL_UP:
			return TasksS.DAILY_QUEST_02;
		case DailyQuestInfo.DailyQuestId.DQI_CHEST_GET:
			return TasksS.DAILY_QUEST_03;
		case DailyQuestInfo.DailyQuestId.DQI_MAGIC_USE:
			return TasksS.DAILY_QUEST_04;
		case DailyQuestInfo.DailyQuestId.DQI_SKILL_LEVEL_UP:
			return TasksS.DAILY_QUEST_05;
		case DailyQuestInfo.DailyQuestId.DQI_ARENA_OFFLINE_WINS:
			return TasksS.DAILY_QUEST_06;
		case DailyQuestInfo.DailyQuestId.DQI_MAKE_STONE:
			return TasksS.DAILY_QUEST_07;
		case DailyQuestInfo.DailyQuestId.DQI_ARENA_ONLINE_WINS:
			return TasksS.DAILY_QUEST_08;
		case DailyQuestInfo.DailyQuestId.DQI_NEW_MISSION_PASS:
			return TasksS.DAILY_QUEST_09;
		case DailyQuestInfo.DailyQuestId.DQI_GET_NEW_MISSION_STAR:
			return TasksS.DAILY_QUEST_10;
		case DailyQuestInfo.DailyQuestId.DQI_COMPLEX_RUNE_INSERT:
			return TasksS.DAILY_QUEST_11;
		case DailyQuestInfo.DailyQuestId.DQI_CALL_NEW_HERO:
			return TasksS.DAILY_QUEST_12;
		case DailyQuestInfo.DailyQuestId.DQI_INSERT_SOULS:
			return TasksS.DAILY_QUEST_13;
		case DailyQuestInfo.DailyQuestId.DQI_BUY_ENERGY:
			return TasksS.DAILY_QUEST_14;
		case DailyQuestInfo.DailyQuestId.DQI_SPEED_UP_WORK:
			return TasksS.DAILY_QUEST_15;
		case DailyQuestInfo.DailyQuestId.DQI_ALCHEMY:
			return TasksS.DAILY_QUEST_16;
		default:
			return string.Empty;
		}
	}
}

using UnityEngine;

/// <summary>
/// Handles daily quest updates, either one quest's id and count or the full set parsed into
/// GlobalCache.p_viewer, and then raises a ServerEventManagerDailyQuest event.
/// </summary>
public class DailyQuestHandlers
{
	public static void onDailyQuestOneInfo(MyBinaryReader bytes)
	{
		DailyQuestInfo.DailyQuestId dq_id = DailyQuestInfo.DailyQuestId.DQI_MISSION_WINS;
		short count = 0;
		// dq_id and count are filled by the parser through out parameters.
		ParseDailyQuest.parseOneDailyQuest(bytes, out dq_id, out count);
		ServerEventManagerDailyQuest.onDailyQuestOneInfo.Invoke(dq_id, count);
	}

	public static void onDailyQuestAllInfo(MyBinaryReader bytes)
	{
		ParseDailyQuest.parseDailyQuestAllInfo(bytes, GlobalCache.p_viewer);
		ServerEventManagerDailyQuest.onDailyQuestAllInfo.Invoke();
	}
}

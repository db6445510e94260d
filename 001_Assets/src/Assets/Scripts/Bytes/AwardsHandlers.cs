/*
 * Turns award, task and prize calendar messages into ServerEventManagerAwards events. Each handler
 * lets ParseAwards read the payload, collects small results through out parameters, and then
 * invokes the event with those values. Bulk updates, such as the user award list and the calendar
 * refresh, return nothing and are announced with an argument-free event.
 */
using UnityEngine;

public class AwardsHandlers
{
	public static void onTaskInfo(MyBinaryReader bytes)
	{
		AwardId award_id = AwardId.AI_NONE;
		int count = 0;
		// The award id and its count come back through out parameters in that order and are passed
		// unchanged to onTaskInfo.
		ParseAwards.parseTaskInfo(bytes, out award_id, out count);
		ServerEventManagerAwards.onTaskInfo.Invoke(award_id, count);
	}

	public static void onTaskDone(MyBinaryReader bytes)
	{
		AwardId award_id = AwardId.AI_NONE;
		byte level = 0;
		ParseAwards.parseTaskDone(bytes, out award_id, out level);
		ServerEventManagerAwards.onTaskDone.Invoke(award_id, level);
	}

	public static void onAwardsGot(MyBinaryReader bytes)
	{
		AwardId award_id = AwardId.AI_NONE;
		byte award_level = 0;
		int unit_which_getting = 0;
		// Three values are read: the award, its level and the unit that gets it. They are logged
		// first and then sent to listeners in the same order.
		ParseAwards.parseAwardsGot(bytes, out award_id, out award_level, out unit_which_getting);
		Dbg.logFormat("AwardsHandlers.onAwardsGot()   award_id {0}   award_level {1}   unit_which_getting {2}", new object[]
		{
			award_id,
			award_level,
			unit_which_getting
		});
		ServerEventManagerAwards.onAwardsGot.Invoke(award_id, award_level, unit_which_getting);
	}

	public static void onUserAwards(MyBinaryReader bytes)
	{
		ParseAwards.parseUserAwards(bytes);
		ServerEventManagerAwards.onUserAwards.Invoke();
	}

	public static void onPrizeCalendarAwardGot(MyBinaryReader bytes)
	{
		byte day = 0;
		int unit_id = 0;
		bool give_stone = false;
		// The day, the unit id and whether a stone is given are read in one call and passed to the
		// event in that order.
		ParseAwards.parsePrizeCalendarAwardGot(bytes, out day, out unit_id, out give_stone);
		ServerEventManagerAwards.onPrizeCalendarAwardGot.Invoke(day, unit_id, give_stone);
	}

	public static void onPrizeCalendarUpdated(MyBinaryReader bytes)
	{
		ParseAwards.parsePrizeCalendarUpdated(bytes);
		ServerEventManagerAwards.onPrizeCalendarUpdated.Invoke();
	}
}

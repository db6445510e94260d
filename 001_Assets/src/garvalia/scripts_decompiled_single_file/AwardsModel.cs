/*
 * Keeps the viewer's award, task and prize-calendar state in step with the server and relays the
 * changes to client listeners. initListeners subscribes handlers to the main and awards server
 * events. Each handler updates GlobalCache.p_viewer first and then raises the client event, so
 * listeners read the new values. The public methods send award and calendar claims to
 * ServerAwards, and getAward and getAwards mark awards as got locally only when the server call
 * returns true. canGetAward and filterAwardsByCanGet decide eligibility from
 * awards_info.allDoneTasks().
 */
using System;
using System.Collections.Generic;

public static class AwardsModel
{
	/// <summary>
	/// Delegate.Combine appends, so a second call would subscribe every handler twice.
	/// </summary>
	public static void initListeners()
	{
		ServerEventManagerMain.onPrimaryViewerInfo = (ServerEventManagerMain.OnPrimaryViewerInfo)Delegate.Combine(ServerEventManagerMain.onPrimaryViewerInfo, new ServerEventManagerMain.OnPrimaryViewerInfo(onPrimaryViewerInfo));
		ServerEventManagerAwards.onTaskInfo = (ServerEventManagerAwards.OnTaskInfo)Delegate.Combine(ServerEventManagerAwards.onTaskInfo, new ServerEventManagerAwards.OnTaskInfo(onTaskInfo));
		ServerEventManagerAwards.onTaskDone = (ServerEventManagerAwards.OnTaskDone)Delegate.Combine(ServerEventManagerAwards.onTaskDone, new ServerEventManagerAwards.OnTaskDone(onTaskDone));
		ServerEventManagerAwards.onAwardsGot = (ServerEventManagerAwards.OnAwardsGot)Delegate.Combine(ServerEventManagerAwards.onAwardsGot, new ServerEventManagerAwards.OnAwardsGot(onAwardsGot));
		ServerEventManagerAwards.onUserAwards = (ServerEventManagerAwards.OnUserAwards)Delegate.Combine(ServerEventManagerAwards.onUserAwards, new ServerEventManagerAwards.OnUserAwards(onUserAwards));
		ServerEventManagerAwards.onPrizeCalendarAwardGot = (ServerEventManagerAwards.OnPrizeCalendarAwardGot)Delegate.Combine(ServerEventManagerAwards.onPrizeCalendarAwardGot, new ServerEventManagerAwards.OnPrizeCalendarAwardGot(onPrizeCalendarAwardGot));
		ServerEventManagerAwards.onPrizeCalendarUpdated = (ServerEventManagerAwards.OnPrizeCalendarUpdated)Delegate.Combine(ServerEventManagerAwards.onPrizeCalendarUpdated, new ServerEventManagerAwards.OnPrizeCalendarUpdated(onPrizeCalendarUpdated));
	}

	private static void onPrizeCalendarUpdated()
	{
		// The calendar is reset before the client event fires, so listeners see the reset state.
		GlobalCache.p_viewer.person_prize_calendar.reset();
		ClientEventManagerBase.invoke(ClientEventManagerAwards.onPrizeCalendarUpdated);
	}

	/// <summary>
	/// The award is marked claimed locally, then all three server values are passed to listeners
	/// unchanged.
	/// </summary>
	private static void onPrizeCalendarAwardGot(byte prize_chest_award_num, int unit_which_getting, bool got_vip_bonus)
	{
		GlobalCache.p_viewer.person_prize_calendar.awardClaimed(prize_chest_award_num);
		ClientEventManagerBase.invoke(ClientEventManagerAwards.onPrizeCalendarAwardGot, prize_chest_award_num, unit_which_getting, got_vip_bonus);
	}

	private static void onPrimaryViewerInfo()
	{
		// Rebuilds the task order from primary viewer info without raising any client event.
		GlobalCache.p_viewer.awards_info.initTasksOrder();
	}

	private static void onTaskInfo(AwardId award_id, int cur_value)
	{
		GlobalCache.p_viewer.awards_info.setTaskInfo(award_id, cur_value);
		ClientEventManagerBase.invoke(ClientEventManagerAwards.onTaskInfo, award_id, cur_value);
	}

	private static void onTaskDone(AwardId award_id, byte new_award_level)
	{
		GlobalCache.p_viewer.awards_info.setTaskDone(award_id, new_award_level);
		ClientEventManagerBase.invoke(ClientEventManagerAwards.onTaskDone, award_id, new_award_level);
	}

	private static void onAwardsGot(AwardId award_id, byte award_level, int unit_which_getting)
	{
		Dbg.logFormat("AwardsModel.onAwardsGot( award_id {0}, award_level {1}, unit_which_getting {2} )", award_id, award_level, unit_which_getting);
		GlobalCache.p_viewer.awards_info.setAwardsGot(award_id, award_level);
		ClientEventManagerBase.invoke(ClientEventManagerAwards.onAwardsGot, award_id, award_level, unit_which_getting);
	}

	private static void onUserAwards()
	{
		GlobalCache.p_viewer.awards_info.initTasksOrder();
		ClientEventManagerBase.invoke(ClientEventManagerAwards.onUserAwards);
	}

	/// <summary>
	/// There is no canGetAward check here; the local got level changes only after the server
	/// accepts.
	/// </summary>
	public static bool getAward(AwardId award_id, byte award_level)
	{
		bool result = ServerAwards.getAward(award_id, award_level);
		if (result)
		{
			GlobalCache.p_viewer.awards_info.setAwardsGot(award_id, award_level);
		}
		return result;
	}

	public static bool getAwards(AwardIdAndLevel[] new_awards)
	{
		// new_awards must not be null, because its Length is read before the server call.
		Dbg.logFormat("AwardsModel.getAwards( awards.Count {0} )", new_awards.Length);
		bool result = ServerAwards.getAwards(new_awards);
		if (result)
		{
			AwardIdAndLevel[] array = new_awards;
			// Every pair in the request is marked got only after the whole batch succeeds; a false
			// result leaves all of them unchanged.
			for (int i = 0; i < array.Length; i++)
			{
				AwardIdAndLevel awardIdAndLevel = array[i];
				GlobalCache.p_viewer.awards_info.setAwardsGot(awardIdAndLevel.award_id, awardIdAndLevel.level);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns a new list that keeps the input order; the input list is not modified.
	/// </summary>
	public static List<AwardIdAndLevel> filterAwardsByCanGet(List<AwardIdAndLevel> awards)
	{
		List<AwardIdAndLevel> list = new List<AwardIdAndLevel>();
		foreach (AwardIdAndLevel award in awards)
		{
			if (canGetAward(award.award_id, award.level))
			{
				list.Add(award);
			}
		}
		return list;
	}

	public static bool canGetAward(AwardId award_id, byte award_level)
	{
		List<AwardInfoForOrder> list = GlobalCache.p_viewer.awards_info.allDoneTasks();
		// A level is claimable when it is above the got level and no higher than the done level.
		// Example: got 2 and done 4 allow levels 3 and 4, but not 2 or 5.
		return list.Find((AwardInfoForOrder x) => x.award_id == award_id && x.award_level_got < award_level && x.award_level_done >= award_level) != null;
	}

	public static bool getPrizeCalendarAward()
	{
		Dbg.logFormat("AwardsModel.getPrizeCalendarAward()");
		// Returns false locally when no award is available, with no server call; this method
		// changes no calendar state itself.
		if (!GlobalCache.p_viewer.person_prize_calendar.isNextAwardAvailable)
		{
			return false;
		}
		return ServerAwards.getPrizeCalendarAward();
	}
}

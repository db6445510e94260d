/*
 * Keeps an ordered list of AwardInfoForOrder entries and splits it into done and to-do tasks. init
 * must run before any other member, because the list is null until then. Subclasses override init
 * to supply other award ids. Each entry reads the viewer's awards_info when built, so init needs
 * awards_info to exist. The two update methods change one entry in place.
 */
using System;
using System.Collections.Generic;

public class SimpleTasksOrder
{
	protected List<AwardInfoForOrder> tasks_order_info;

	/// <summary>
	/// Calling this again discards the old entries and reloads every level from awards_info.
	/// </summary>
	public virtual void init()
	{
		tasks_order_info = new List<AwardInfoForOrder>();
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_MISSIONS_DONE));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_WINS_COUNT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_BATTLES_WO_LOSTS));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_MISSIONS_COUNT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_CRYSTAL_SPENT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_GOLD_SPENT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_WINS_ONEND));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_ONEND_DAYS_COUNT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_TOTAL_DAYS_COUNT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_MAX_ITEM_LEVEL));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_SKILL_USE_COUNT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_ARENA_1X1_BATTLES_COUNT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_GOLD_WON_ARENA_1X1));
		tasks_order_info.Add(new AwardInfoForOrder(AwardId.AI_CRYSTALS_WON_ARENA_1X1));
	}

	public void updateAwardInfoLevelDone(AwardId award_id, byte award_level_done)
	{
		// Only the first entry with this id is updated; an id that is not in the list is silently
		// ignored.
		AwardInfoForOrder awardInfoForOrder = tasks_order_info.Find((AwardInfoForOrder x) => x.award_id == award_id);
		if (awardInfoForOrder != null)
		{
			awardInfoForOrder.updateAwardInfoLevelDone(award_level_done);
		}
	}

	public void updateAwardInfoLevelGot(AwardId award_id, byte award_level_got)
	{
		AwardInfoForOrder awardInfoForOrder = tasks_order_info.Find((AwardInfoForOrder x) => x.award_id == award_id);
		if (awardInfoForOrder != null)
		{
			awardInfoForOrder.updateAwardInfoLevelGot(award_level_got);
		}
	}

	public List<AwardInfoForOrder> doneTasks()
	{
		Dbg.logFormat("SimpleTasksOrder.doneTasks()   tasks_order_info.Count {0}", tasks_order_info.Count);
		return tasks_order_info.FindAll((AwardInfoForOrder x) => !x.isAwardFinished && x.isAwardDone);
	}

	public List<AwardInfoForOrder> todoTasks()
	{
		// Unfinished entries whose done level is not above the got level.
		return tasks_order_info.FindAll((AwardInfoForOrder x) => !x.isAwardFinished && !x.isAwardDone);
	}

	public bool hasDoneTasks()
	{
		return doneTasks().Count > 0;
	}
}

/*
 * Swaps the base task list for four weekly award entries, each reading its levels from awards_info
 * when built.
 */
using System.Collections.Generic;

public class WeeklyTasksOrder : SimpleTasksOrder
{
	public override void init()
	{
		tasks_order_info = new List<AwardInfoForOrder>
		{
			new AwardInfoForOrder(AwardId.AI_USER_ITEM_LVL_UP_AWEEK),
			new AwardInfoForOrder(AwardId.AI_STONES_GOT_BY_WORK_AWEEK),
			new AwardInfoForOrder(AwardId.AI_STONES_GOT_BY_CHEST_AWEEK),
			new AwardInfoForOrder(AwardId.AI_SKILL_LVL_UP_AWEEK)
		};
	}
}

/*
 * Swaps the base task list for four daily award entries, each reading its levels from awards_info
 * when built.
 */
using System.Collections.Generic;

public class DailyTasksOrder : SimpleTasksOrder
{
	public override void init()
	{
		tasks_order_info = new List<AwardInfoForOrder>
		{
			new AwardInfoForOrder(AwardId.AI_WINS_ADAY),
			new AwardInfoForOrder(AwardId.AI_SKILL_USE_ADAY),
			new AwardInfoForOrder(AwardId.AI_ARENA_1X1_WINS_ADAY),
			new AwardInfoForOrder(AwardId.AI_ENERGY_SPENT_ADAY)
		};
	}
}

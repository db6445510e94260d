/*
 * Handles unit purchase and skill point messages. Each handler parses its payload first and then
 * raises the matching ServerEventManagerUnits event.
 */
using UnityEngine;

public class BarracksHandlers
{
	public static void onUnitBought(MyBinaryReader bytes)
	{
		int unit_id = ParseBarracks.parseUnitBought(bytes);
		// Used only for the log. The unit is looked up on GlobalCache.p_viewer by the returned id,
		// so findUnit must find a unit for that id at this point.
		Dbg.logFormat("BarracksHandlers.onUnitBought()   barrack_item_id {0}", new object[]
		{
			GlobalCache.p_viewer.findUnit(unit_id).barrackItemId
		});
		ServerEventManagerUnits.onUnitBought.Invoke(unit_id);
	}

	internal static void onSkillPointsInfo(MyBinaryReader bytes)
	{
		ParsePerson.readSkillPointsInfo(bytes);
		ServerEventManagerUnits.onSkillPointsInfo.Invoke();
	}
}

/*
 * Handles mission messages. Single mission changes are read by ParseMissions into a MissionId that
 * is passed to the event. The full viewer mission list and the map passed award are read by
 * ParsePerson and announced with argument-free events.
 */
using UnityEngine;

public class MissionHandlers
{
	public static void onOneMissionDoneInfo(MyBinaryReader bytes)
	{
		MissionId mission_id = ParseMissions.readOneMissionDoneInfo(bytes);
		ServerEventManagerMissions.onOneMissionDoneInfo.Invoke(mission_id);
	}

	public static void onPortalMissionEntered(MyBinaryReader bytes)
	{
		MissionId mission_id = ParseMissions.parsePortalMissionEntered(bytes);
		ServerEventManagerMissions.onPortalMissionEntered.Invoke(mission_id);
	}

	public static void onTaskMissionOpened(MyBinaryReader bytes)
	{
		MissionId mission_id = ParseMissions.parseTaskMissionOpened(bytes);
		ServerEventManagerMissions.onTaskMissionOpened.Invoke(mission_id);
	}

	public static void onTaskMissionAwardGot(MyBinaryReader bytes)
	{
		MissionId mission_id = ParseMissions.parseTaskMissionAwardGot(bytes);
		ServerEventManagerMissions.onTaskMissionAwardGot.Invoke(mission_id);
	}

	public static void onAllViewerMissions(MyBinaryReader bytes)
	{
		// This handler uses ParsePerson rather than ParseMissions and raises onAllViewerMissions
		// without an argument.
		ParsePerson.readAllMissionsInfo(bytes);
		ServerEventManagerMissions.onAllViewerMissions.Invoke();
	}

	public static void onMissionMapPassedAwardInfo(MyBinaryReader bytes)
	{
		ParsePerson.readMissionMapPassedAward(bytes);
		ServerEventManagerMissions.onMissionMapPassedAwardInfo.Invoke();
	}
}

public class ClientEventManagerMissions : ClientEventManagerBase {
	public static OnOneMissionDoneInfo onOneMissionDoneInfo = delegate {};
	public delegate void OnOneMissionDoneInfo ( MissionId mission_id );

	public static OnPortalMissionEntered onPortalMissionEntered = delegate {};
	public delegate void OnPortalMissionEntered ( MissionId mission_id );

	public static OnTaskMissionOpened onTaskMissionOpened = delegate {};
	public delegate void OnTaskMissionOpened ( MissionId mission_id );

	public static OnTaskMissionAwardGot onTaskMissionAwardGot = delegate {};
	public delegate void OnTaskMissionAwardGot ( MissionId mission_id );

	public static OnMissionMapPassedAwardInfo onMissionMapPassedAwardInfo = delegate {};
	public delegate void OnMissionMapPassedAwardInfo ();
}

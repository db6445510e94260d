public class ServerEventManagerMissions {
    public delegate void OnOneMissionDoneInfo(MissionId mission_id);
    public static OnOneMissionDoneInfo onOneMissionDoneInfo = delegate { return; };

    public delegate void OnPortalMissionEntered(MissionId mission_id);
    public static OnPortalMissionEntered onPortalMissionEntered = delegate { return; };

    public delegate void OnTaskMissionOpened(MissionId mission_id);
    public static OnTaskMissionOpened onTaskMissionOpened = delegate { return; };

    public delegate void OnTaskMissionAwardGot(MissionId mission_id);
    public static OnTaskMissionAwardGot onTaskMissionAwardGot = delegate { return; };

    public delegate void OnAllViewerMissions();
    public static OnAllViewerMissions onAllViewerMissions = delegate { return; };

    public delegate void OnMissionMapPassedAwardInfo();
    public static OnMissionMapPassedAwardInfo onMissionMapPassedAwardInfo = delegate { return; };
}

public enum MissionQuestState {
        Close,
        CanGetTask,
        InProgress,
        CanComplete,
        Complete
}

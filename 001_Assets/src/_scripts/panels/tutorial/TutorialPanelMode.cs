public enum TutorialPanelMode {
        Splash,
        Talk,
        Tap,
        TapHelper,
        Blocked,
        Unblocked
}

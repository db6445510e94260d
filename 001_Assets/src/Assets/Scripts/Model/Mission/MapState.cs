public enum MapState {
        CanOpen = 0,
        NeedCome = 1,
        NeedLevel = 2,
        NeedParagon = 3,
        ALL_CONDITIONS_ARE_VALUES = CanOpen,
        NO_LEVEL = NeedLevel,
        NO_KEY = NeedParagon
}

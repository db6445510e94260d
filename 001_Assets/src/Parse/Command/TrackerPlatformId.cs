public enum TrackerPlatformId : byte {
        TPI_UNKNOWN = 0,
        TPI_ANDROID = 1,
        TPI_IOS = 2
}

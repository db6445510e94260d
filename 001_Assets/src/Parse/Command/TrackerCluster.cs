public enum TrackerCluster : byte {
        TC_WEB = 0
}

public enum AnchorType {
        DownLeft,
        DownRight,
        DownCenter,
        MiddleLeft,
        MiddleRight,
        MiddleCenter,
        UpperLeft,
        UpperRight,
        UpperCenter
}

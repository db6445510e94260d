/// <summary>
/// Border directions numbered implicitly, with none as zero and left as four.
/// </summary>
public enum DirectionForMissionBorder {
        none,
        up,
        down,
        right,
        left
}

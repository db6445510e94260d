// Position of a unit in its brigade: near row N1..N3, far row F1..F2 (indexes of the brigade's slots), or in reserve.
public enum UnitPos : sbyte {
        POS_RESERVE = -1,
        POS_N1 = 0,
        POS_N2 = 1,
        POS_N3 = 2,
        POS_F1 = 3,
        POS_F2 = 4,
        POS_VERY_FRONT = 5,
        POS_W1 = POS_N2,
        POS_W2 = POS_N3,
        POS_W3 = POS_F1,
        POS_NORTH = POS_F2,
        POS_N5 = POS_F2,
        POS_S2 = POS_F2,
        POS_11 = POS_F2
}

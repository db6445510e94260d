/// <summary>
/// Ushort ids where BDOI_FIRST shares 102 with BDOI_2 and BDOI_LAST shares 106 with BDOI_6, marking
/// the range ends.
/// </summary>
public enum BasicDisposableOfferId : ushort {
        BDOI_DEFAULT = 0,
        BDOI_FIRST = 102,
        BDOI_2 = 102,
        BDOI_3 = 103,
        BDOI_4 = 104,
        BDOI_5 = 105,
        BDOI_6 = 106,
        BDOI_LAST = 106
}

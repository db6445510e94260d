/// <summary>
/// Ushort offer ids 2 through 6, with BOI_DEFAULT as zero and no member for 1.
/// </summary>
public enum BasicOfferId : ushort {
        BOI_DEFAULT = 0,
        BOI_2 = 2,
        BOI_3 = 3,
        BOI_4 = 4,
        BOI_5 = 5,
        BOI_6 = 6
}

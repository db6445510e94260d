/// <summary>
/// Byte-sized stone kinds numbered 0 to 7, with 255 reserved as an unknown marker.
/// </summary>
public enum StoneType : byte
{
    STONE_TYPE_0,
    STONE_TYPE_1,
    STONE_TYPE_2,
    STONE_TYPE_3,
    STONE_TYPE_4,
    STONE_TYPE_5,
    STONE_TYPE_6,
    STONE_TYPE_7,
    STONE_TYPE_UNKNOWN = byte.MaxValue
}

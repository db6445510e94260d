/// <summary>
/// Byte glow modes 0 to 8, with NONE as zero and the default.
/// </summary>
public enum HeroAvaGlowMode : byte {
    NONE = 0,
    PRESS = 1,
    BOUGHT = 2,
    ATTAKER = 3,
    TARGET_HIT = 4,
    TARGET_MAGIC_ENEMY = 5,
    TARGET_MAGIC_ALLY = 6,
    ASTRAL = 7,
    LEVEL_UP = 8
}

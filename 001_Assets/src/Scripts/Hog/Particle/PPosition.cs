// Where a battle particle is placed on its target.
public enum PPosition {
        HERO_TARGET,
        HERO_PLATFORM,
        HERO_HEIGHT,
        HERO_ROTATE,
        FALLING
}

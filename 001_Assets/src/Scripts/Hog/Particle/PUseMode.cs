// On whom a battle particle is spawned.
public enum PUseMode {
        ON_ME,
        ON_ENEMY,
        ON_ALLY,
        ON_ANYONE,
        ON_PROJECTILE
}

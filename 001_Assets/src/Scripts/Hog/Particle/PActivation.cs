// When a battle particle's effect reports its hit: never, as soon as it is spawned, or when it reaches its target.
public enum PActivation {
        NOTHING,
        ON_SPAWN,
        ON_COLLISION
}

// Particle ids that are also UI particles (cast to ParticleUIIds).
public enum ParticleId {
        WORKSHOP_STONE_ADDED_UI = (int)ParticleUIIds.WORKSHOP_STONE_ADDED_UI
}

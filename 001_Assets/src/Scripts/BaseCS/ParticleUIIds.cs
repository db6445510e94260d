// Particles of the UI, spawned from the UI particles pool (PoolManager.particlesUIPool).
// Those from ACTIVE_MISSION_LIGHT to RAMBO_BASTION are loaded from the mission map items bundle
// (LoaderManager.loadMapItemsCallback), by the names of MissionNameAndPathById.getParticlesElementAssetNameById.
public enum ParticleUIIds {
        ACTIVE_MISSION_LIGHT = 0,
        ACTIVE_LITTLE_MISSION_LIGHT = 1,
        SELECTED_MISSION = 2,
        SELECTED_PORTAL = 3,
        ACTIVE_PORTAL = 4,
        RAMBO_BASTION = 5,
        ANYONE_IS_ALIVE = 6,
        GLOW_01 = 7,
        GLOW_3 = 8,
        GOLD_FLAG_FOR_GOT_AWARD = 9,
        LEVEL_UP = 10,
        PARTICLE_RUNE_CRAFT = 11,
        PARTICLE_UI_COIN_BUTTON_CHEST = 12,
        RUNE_LIGHTNING = 13,
        STARS_SHORT = 14,
        TREASURE_FLASH = 15,
        UIFrameBackFlash2 = 16,
        VICTORY_LEVEL_UP = 17,
        WORKSHOP_STONE_ADDED_UI = 18,
        COUNT = 19
}

/*
 * Builds and serves four static lookup tables that map unit and skill identifiers to
 * ParticleStruct effect descriptions. Three tables are keyed by BarrackItemId and hold one value
 * per unit: impact, projectile and teleport effects. The fourth is keyed by SkillItemId and holds
 * a list of effects per skill. setParticleToDictionary fills all four by calling one filler per
 * table, and each filler stores its entries through an add helper that replaces an existing key
 * instead of throwing. The three unit getters always wrap whatever TryGetValue yields in a new
 * one-element list, while the skill getter hands back the stored list itself, or null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The only state is the four dictionaries declared at the end of the class. They start empty, so
/// the getters can be called before setParticleToDictionary but then find nothing.
/// </summary>
public static class ParticleHeroesFactory {
    //------------------------------------------------------------------------------------------
    public static List<ParticleStruct> getImpactParticles(BarrackItemId barrack_item_id) {
        // A fresh list is built on every call, so adding to or removing from the result does not
        // change the stored table.
        List<ParticleStruct> l_ps_particles = new List<ParticleStruct>();
        ParticleStruct ps_particle_stuct;

        // The bool result of TryGetValue is ignored. On a miss the out variable holds the default
        // value of ParticleStruct, so the method never signals that an id is absent. For example,
        // HERO_PALLADIN yields an entry built from _15_HERO_STARS, while HERO_LINA, which is
        // registered only for projectiles, yields a default-valued entry.
        particle_impact_dictionary.TryGetValue(barrack_item_id, out ps_particle_stuct);
        // Exactly one element is added whether or not the lookup succeeded, so the returned list
        // always has a count of 1.
        l_ps_particles.Add(ps_particle_stuct);

        return l_ps_particles;
    }

    //------------------------------------------------------------------------------------------
    public static List<ParticleStruct> getProjectileParticles(BarrackItemId barrack_item_id) {
        // Uses the same pattern as getImpactParticles, applied to the projectile table: a new list
        // with exactly one element, which is the default value when the id has no projectile
        // entry. Boss entries in this table use ON_ENEMY, HERO_PLATFORM and ON_SPAWN rather than
        // ON_PROJECTILE, so callers cannot assume every result travels on a projectile.
        List<ParticleStruct> l_ps_particles = new List<ParticleStruct>();
        ParticleStruct ps_particle_stuct;

        // For example, HERO_SNIPER gives _29_HERO_ARROW_PULSE with PUseMode.ON_PROJECTILE, whereas
        // HERO_WAR_MASTER, which is registered only for impact, gives a default value here.
        particle_projectile_dictionary.TryGetValue(barrack_item_id, out ps_particle_stuct);
        l_ps_particles.Add(ps_particle_stuct);

        return l_ps_particles;
    }

    //------------------------------------------------------------------------------------------
    public static List<ParticleStruct> getSkillParticles(SkillItemId skill_id) {
        // Unlike the unit getters, nothing is wrapped here. On a miss TryGetValue sets the out
        // list to null, so callers must check for null before iterating. Any SkillItemId not
        // registered in setSkillHeroDictionary ends up here.
        List<ParticleStruct> l_ps_particles = null;

        // On a hit, the stored List instance itself is returned, not a copy, so a caller that adds
        // or removes items changes what every later lookup for that skill sees. For example,
        // SKI_SNIPER_SKILL_1 returns two entries in insertion order: the ON_PROJECTILE arrow
        // pulse, then the ON_ME sparks.
        particle_skill_dictionary.TryGetValue(skill_id, out l_ps_particles);

        return l_ps_particles;
    }

    //------------------------------------------------------------------------------------------
    public static List<ParticleStruct> getTeleportParticles(BarrackItemId barrack_item_id) {
        // Uses the same single-element wrapping as the impact getter. Only HERO_SHADOW_WARRIOR is
        // registered, so every other id yields one default-valued ParticleStruct.
        List<ParticleStruct> l_ps_particles = new List<ParticleStruct>();
        ParticleStruct ps_particle_stuct;

        particle_teleport_dictionary.TryGetValue(barrack_item_id, out ps_particle_stuct);
        l_ps_particles.Add(ps_particle_stuct);

        return l_ps_particles;
    }

    //------------------------------------------------------------------------------------------
    public static void setParticleToDictionary() {
        // The four fillers write to separate dictionaries, so their order does not matter. Calling
        // this method again rewrites the same values through the replace-or-add helpers instead of
        // failing on duplicate keys. However, each skill then receives a new list, so lists handed
        // out earlier by getSkillParticles are no longer the stored ones.
        setImpactParticleDictionary();
        setProjectileParticleDictionary();
        setSkillHeroDictionary();
        setTeleportParticleDictionary();
    }

    //------------------------------------------------------------------------------------------
    private static void addImpactToDictionary(BarrackItemId barrack_item_id, ParticleStruct particle_struct) {
        // ContainsKey followed by an indexer assignment makes a repeated id replace the previous
        // value, whereas Dictionary.Add alone would throw ArgumentException on a duplicate key.
        // The last registration for an id wins.
        if (particle_impact_dictionary.ContainsKey(barrack_item_id))
            particle_impact_dictionary[barrack_item_id] = particle_struct;
        else particle_impact_dictionary.Add(barrack_item_id, particle_struct);
    }

    //------------------------------------------------------------------------------------------
    private static void addProjectileToDictionary(BarrackItemId barrack_item_id, ParticleStruct particle_struct) {
        // Applies the same replace-or-add rule as addImpactToDictionary to the projectile table,
        // so the last value registered for a BarrackItemId is the one kept.
        if (particle_projectile_dictionary.ContainsKey(barrack_item_id))
            particle_projectile_dictionary[barrack_item_id] = particle_struct;
        else particle_projectile_dictionary.Add(barrack_item_id, particle_struct);
    }

    //------------------------------------------------------------------------------------------
    private static void addToDictionary(SkillItemId skill_id, ParticleStruct particle_struct) {
        // Wraps a single effect in a new list of its own, so one-effect and multi-effect skills
        // are stored in the same shape. Because each call allocates a fresh list, no two skills
        // ever share a list instance through this overload.
        List<ParticleStruct> l_ps_particles = new List<ParticleStruct>();

        l_ps_particles.Add(particle_struct);

        // The argument is a List, so this call resolves to the List overload rather than calling
        // this method again.
        addToDictionary(skill_id, l_ps_particles);
    }

    //------------------------------------------------------------------------------------------
    private static void addToDictionary(SkillItemId skill_id, List<ParticleStruct> particle_structs) {
        // Stores the caller's list reference without copying it, so a list must not be reused or
        // changed after registration. Replacing an existing key discards the earlier list entirely
        // rather than merging its effects with the new ones.
        if (particle_skill_dictionary.ContainsKey(skill_id))
            particle_skill_dictionary[skill_id] = particle_structs;
        else particle_skill_dictionary.Add(skill_id, particle_structs);
    }

    //------------------------------------------------------------------------------------------
    private static void addTeleportToDictionary(BarrackItemId barrack_item_id, ParticleStruct particle_struct) {
        // Applies the same replace-or-add rule to the teleport table, so registering an id twice
        // keeps only the later effect.
        if (particle_teleport_dictionary.ContainsKey(barrack_item_id))
            particle_teleport_dictionary[barrack_item_id] = particle_struct;
        else particle_teleport_dictionary.Add(barrack_item_id, particle_struct);
    }

    //------------------------------------------------------------------------------------------
    private static void setImpactParticleDictionary() {
        // Every impact entry uses the five-argument constructor with PUseMode.ON_ENEMY and
        // PActivation.NOTHING, and nearly all use PPosition.HERO_TARGET with a false final flag. A
        // new value is constructed for each id even when it repeats the previous settings.
        ParticleStruct particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_WAR_MASTER, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_SAMURAI, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_LIFESTEALER_GIRL, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._15_HERO_STARS, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_PALLADIN, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_AXE, particle_struct);

        // HERO_EARTHSHAKER is the only impact entry placed at PPosition.HERO_PLATFORM and the only
        // one whose final flag is true.
        particle_struct = new ParticleStruct(ParticleIds._42_HERO_EXPLOTION, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.NOTHING, true);
        addImpactToDictionary(BarrackItemId.HERO_EARTHSHAKER, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._16_HERO_SPARCES, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_GOLEM, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_PUDGE, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_NAIX_BOSS, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._16_HERO_SPARCES, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_KENTAVR_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._16_HERO_SPARCES, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_KENTAVR_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_KENTAVR_3, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_TROLL, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._16_HERO_SPARCES, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_GRIFON, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._16_HERO_SPARCES, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_FROZZY, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.HERO_SHADOW_WARRIOR, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._16_HERO_SPARCES, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        // Mob ids share the same key type and table as heroes, so impact lookups work for either
        // kind of BarrackItemId.
        addImpactToDictionary(BarrackItemId.MOB_GOBLIN_SPEAR, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_GOBLIN_SWORD, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_ONI, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._16_HERO_SPARCES, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_GRIFON_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_GRIFON_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_PAGURIAN, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._15_HERO_STARS, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_PUMPKIN_NEAR, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_NAIX, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._56_HERO_IMPACTSMOKE, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addImpactToDictionary(BarrackItemId.MOB_WASP, particle_struct);
    }

    //------------------------------------------------------------------------------------------
    private static void setProjectileParticleDictionary() {
        // Ranged units use the two-argument constructor, which passes only the effect id and
        // PUseMode.ON_PROJECTILE and leaves the remaining settings to that constructor.
        ParticleStruct particle_struct = new ParticleStruct(ParticleIds._26_HERO_FIREBALL, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_LINA, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._29_HERO_ARROW_PULSE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_SNIPER, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._60_HERO_DISSAPEAR, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_MEDUZA, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._44_HERO_LIGHTNING, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_ZEVS, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._12_HERO_ICE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_PROPHET_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._33_HERO_CURSE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_PROPHET_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._50_HERO_STAR, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_PROPHET_3, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._62_HERO_PROJECTILE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_SKELETON, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._33_HERO_CURSE, PUseMode.ON_PROJECTILE);
        // HERO_PUGNA reuses _33_HERO_CURSE, as HERO_PROPHET_2 does above and
        // MOB_CARNIVOROUS_FLOWER does below. The table keys on the unit, so one effect id may
        // serve many units.
        addProjectileToDictionary(BarrackItemId.HERO_PUGNA, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._13_HERO_POISON, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_TROLL_BOSS, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._14_HERO_SPORE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.HERO_DOCTOR_SKILLET, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._7_MOB_FRANCHIESE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.MOB_GOBLIN_STUFF, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._62_HERO_PROJECTILE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.MOB_CREEPER, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._1_MOB_FIRE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.MOB_PUMPKIN, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._33_HERO_CURSE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.MOB_CARNIVOROUS_FLOWER, particle_struct);

        // From here on, most boss entries switch to the five-argument form with ON_ENEMY,
        // HERO_PLATFORM and ON_SPAWN. This means the projectile table also carries effects spawned
        // on the platform rather than attached to a projectile. BOSS_DEATH is the exception and
        // keeps the two-argument projectile form.
        particle_struct = new ParticleStruct(ParticleIds._39_BOSS_ATACK, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addProjectileToDictionary(BarrackItemId.BOSS_SATANO, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._28_BOSS_ATACK2, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addProjectileToDictionary(BarrackItemId.BOSS_TROLLKING, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._7_MOB_FRANCHIESE, PUseMode.ON_PROJECTILE);
        addProjectileToDictionary(BarrackItemId.BOSS_DEATH, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._19_BOSS_FLAMES, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addProjectileToDictionary(BarrackItemId.BOSS_DEAMON, particle_struct);

        // BOSS_NECROKNIGHT is the only projectile-table entry whose final flag is true.
        particle_struct = new ParticleStruct(ParticleIds._49_BOSS_AURA, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        addProjectileToDictionary(BarrackItemId.BOSS_NECROKNIGHT, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._39_BOSS_ATACK, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addProjectileToDictionary(BarrackItemId.BOSS_HECATONCHEIRES, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._2_BOSS_SPIDER, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addProjectileToDictionary(BarrackItemId.BOSS_BLACK_WIDOW, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._39_BOSS_ATACK, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addProjectileToDictionary(BarrackItemId.BOSS_ASIAN_DRAGON, particle_struct);
    }

    //------------------------------------------------------------------------------------------
    private static void setSkillHeroDictionary() {
        // l_particle_struct is used only for skills with more than one effect. Single-effect
        // skills go through the ParticleStruct overload of addToDictionary, which builds its own
        // list.
        List<ParticleStruct> l_particle_struct = null;
        ParticleStruct particle_struct;

        particle_struct = new ParticleStruct();
        particle_struct = new ParticleStruct(ParticleIds._32_HERO_DUST2, PUseMode.ON_ANYONE, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        // SKI_NO_SKILL is registered as well, so a lookup for it returns a one-element list with
        // _32_HERO_DUST2 rather than null.
        addToDictionary(SkillItemId.SKI_NO_SKILL, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._3_HERO_AXE_SKILL, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_AXE_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._24_HERO_EARTH_QUAKE, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_EARTHSHAKER_SKILL_1, particle_struct);

        // Some skill effects use ON_PROJECTILE, so a skill's list can mix projectile-borne and
        // spawned effects, as SKI_SNIPER_SKILL_1 does further down.
        particle_struct = new ParticleStruct(ParticleIds._36_HERO_PUGNA_SKILL, PUseMode.ON_PROJECTILE);
        addToDictionary(SkillItemId.SKI_PUGNA_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._34_HERO_PUGNA_SKILL2, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_PUGNA_SKILL_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._38_HERO_LION_SKILL1, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_LINA_SKILL_1, particle_struct);

        // Among the five-argument entries, SKI_LINA_SKILL_2 is the only skill using
        // PPosition.FALLING and PActivation.ON_COLLISION. The others activate ON_SPAWN or NOTHING.
        particle_struct = new ParticleStruct(ParticleIds._47_HERO_LION_SKILL2, PUseMode.ON_ENEMY, PPosition.FALLING, PActivation.ON_COLLISION, true);
        addToDictionary(SkillItemId.SKI_LINA_SKILL_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._1_MOB_FIRE, PUseMode.ON_PROJECTILE);
        addToDictionary(SkillItemId.SKI_SKELETON_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._54_HERO_SHEEP_SKILL, PUseMode.ON_ENEMY, PPosition.HERO_HEIGHT, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_ASSASSINGIRL_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._52_HERO_HEAL_SKILL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_NAIXBOSS_SKILL_1, particle_struct);

        // SKI_NAIXBOSS_SKILL_2 uses the same effect id as SKI_LINA_SKILL_1 but with ON_ME instead
        // of ON_ALLY, so one effect id can appear under different use modes.
        particle_struct = new ParticleStruct(ParticleIds._38_HERO_LION_SKILL1, PUseMode.ON_ME, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_NAIXBOSS_SKILL_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._18_HERO_DEATHBLOW, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_SAMURAI_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._53_HERO_OMNISLASH_SKILL, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_SAMURAI_SKILL_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._20_HERO_SLOW, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_MEDUSA_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._40_HERO_BASH_SKILL, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_WARMASTER_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._4_HERO_ARROW_SKILL, PUseMode.ON_ANYONE, PPosition.HERO_TARGET, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_PROPHETPUPIL_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._48_HERO_HEAL_SKILL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_KENTAVR3_SKILL_1, particle_struct);

        // SKI_KENTAVR3_SKILL_2 and SKI_PALADIN_SKILL_1 are the only entries using
        // PPosition.HERO_ROTATE, and they carry identical settings.
        particle_struct = new ParticleStruct(ParticleIds._30_HERO_GOLEM_SKILL, PUseMode.ON_ALLY, PPosition.HERO_ROTATE, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_KENTAVR3_SKILL_2, particle_struct);

        // A new list is allocated before each multi-effect skill because the dictionary keeps the
        // reference. Reusing one list would make several skills share, and keep appending to, the
        // same effects. The two entries stay in insertion order: first the ally heal with
        // PActivation.NOTHING, then the enemy dust with ON_SPAWN.
        l_particle_struct = new List<ParticleStruct>();
        particle_struct = new ParticleStruct(ParticleIds._63_HERO_HEAL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.NOTHING, false);
        l_particle_struct.Add(particle_struct);
        particle_struct = new ParticleStruct(ParticleIds._23_HERO_DUSTBLUE, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        // As a result, SKI_PROPHET_SKILL_1 maps to a list of two effects, while
        // SKI_PROPHET_SKILL_2 just below maps to a single one.
        addToDictionary(SkillItemId.SKI_PROPHET_SKILL_1, l_particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._25_HERO_DUSTRAND, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_PROPHET_SKILL_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._53_HERO_OMNISLASH_SKILL, PUseMode.ON_ENEMY, PPosition.HERO_HEIGHT, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_KENTAVR1_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._7_MOB_FRANCHIESE, PUseMode.ON_PROJECTILE);
        addToDictionary(SkillItemId.SKI_TROLLBOSS_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._46_HERO_HEAL_SKILL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_TROLLBOSS_SKILL_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._63_HERO_HEAL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_TROLLBOSS_SKILL_3, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._41_HERO_DUSTBLUE, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_ZEUS_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._43_HERO_DUSTBLUESLASH, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_ZEUS_SKILL_2, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._63_HERO_HEAL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_TROLL_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._66_HERO_SKILL_PUDGE2_GOLEM1, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_GOLEM_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._51_HERO_TANOS_SKILL, PUseMode.ON_PROJECTILE);
        addToDictionary(SkillItemId.SKI_PUDGE_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._30_HERO_GOLEM_SKILL, PUseMode.ON_ALLY, PPosition.HERO_ROTATE, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_PALADIN_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._35_HERO_GUARD_SKILL, PUseMode.ON_ALLY, PPosition.HERO_TARGET, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_PALADIN_SKILL_2, particle_struct);

        // SKI_SNIPER_SKILL_1 pairs a projectile effect that reuses HERO_SNIPER's projectile id
        // with an ON_ME sparks effect at HERO_HEIGHT and PActivation.NOTHING.
        l_particle_struct = new List<ParticleStruct>();
        particle_struct = new ParticleStruct(ParticleIds._29_HERO_ARROW_PULSE, PUseMode.ON_PROJECTILE);
        l_particle_struct.Add(particle_struct);
        particle_struct = new ParticleStruct(ParticleIds._17_HERO_SPARCES2, PUseMode.ON_ME, PPosition.HERO_HEIGHT, PActivation.NOTHING, false);
        l_particle_struct.Add(particle_struct);
        addToDictionary(SkillItemId.SKI_SNIPER_SKILL_1, l_particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._55_HERO_FIRESWORK, PUseMode.ON_ENEMY, PPosition.HERO_HEIGHT, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_KENTAVR2_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._65_HERO_DUSTYELLOW, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_PROPHETMAG_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._37_HERO_CORNER_LEFT_BOTTOM, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_GRIFON1_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._31_HERO_CANDY, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_FROZZY_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._39_BOSS_ATACK, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_SHADOW_WARRIOR_SKILL_1, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._20_HERO_SLOW, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_SHADOW_WARRIOR_SKILL_2, particle_struct);

        // Uses the same fresh-list pattern for SKI_DOCTOR_SKILLET_SKILL_1: mist activated
        // ON_SPAWN, followed by _22_HERO_CANDY3 with PActivation.NOTHING.
        // SKI_DOCTOR_SKILLET_SKILL_2 below uses that same effect id with ON_SPAWN as its only
        // entry.
        l_particle_struct = new List<ParticleStruct>();
        particle_struct = new ParticleStruct(ParticleIds._6_MOB_MIST, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        particle_struct = new ParticleStruct(ParticleIds._22_HERO_CANDY3, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.NOTHING, false);
        l_particle_struct.Add(particle_struct);
        addToDictionary(SkillItemId.SKI_DOCTOR_SKILLET_SKILL_1, l_particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._22_HERO_CANDY3, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_DOCTOR_SKILLET_SKILL_2, particle_struct);

        // SKI_RING_OF_LUCK combines an ally heal with an enemy luck effect, both activated
        // ON_SPAWN at the platform.
        l_particle_struct = new List<ParticleStruct>();
        particle_struct = new ParticleStruct(ParticleIds._63_HERO_HEAL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        particle_struct = new ParticleStruct(ParticleIds._45_HERO_LUCK, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        addToDictionary(SkillItemId.SKI_RING_OF_LUCK, l_particle_struct);

        // Item skills reuse hero effect ids. SKI_RING_OF_HEALTH carries exactly the settings of
        // SKI_LINA_SKILL_1, but as a separately stored entry.
        particle_struct = new ParticleStruct(ParticleIds._38_HERO_LION_SKILL1, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_RING_OF_HEALTH, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._45_HERO_LUCK, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_VEER_NEZHNOSTI, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._5_MOB_BIRD_PIECES, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_GOLD_NAKONECHNIK, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._22_HERO_CANDY3, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_BRASLET_ANTIZASHITI, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._6_MOB_MIST, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_BRASLET_ANTIATAKI, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._21_HERO_PROTECTION, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_RING_ZASHITI, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._43_HERO_DUSTBLUESLASH, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        // SKI_ICE_MOLNIYA matches SKI_ZEUS_SKILL_2 and SKI_SCROLL_MOLNII in every argument, and
        // each key gets its own value.
        addToDictionary(SkillItemId.SKI_ICE_MOLNIYA, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._57_HERO_PRE_NICULUS, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_PRE_NIKULUS, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._58_HERO_NICULUS, PUseMode.ON_ENEMY, PPosition.HERO_TARGET, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_NIKULUS, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._5_MOB_BIRD_PIECES, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_SHINOGAMI, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._63_HERO_HEAL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_ELIXIR_HEALTH, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._46_HERO_HEAL_SKILL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_ELIXIR_MANA, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._43_HERO_DUSTBLUESLASH, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_SCROLL_MOLNII, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._40_HERO_BASH_SKILL, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, true);
        addToDictionary(SkillItemId.SKI_RING_INVICTUS, particle_struct);

        // SKI_RUBY_RING and SKI_RING_OF_FATE get equal two-effect lists, but each is built from
        // its own new list, so changing one through getSkillParticles leaves the other untouched.
        l_particle_struct = new List<ParticleStruct>();
        particle_struct = new ParticleStruct(ParticleIds._46_HERO_HEAL_SKILL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        particle_struct = new ParticleStruct(ParticleIds._63_HERO_HEAL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        addToDictionary(SkillItemId.SKI_RUBY_RING, l_particle_struct);

        l_particle_struct = new List<ParticleStruct>();
        particle_struct = new ParticleStruct(ParticleIds._46_HERO_HEAL_SKILL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        particle_struct = new ParticleStruct(ParticleIds._63_HERO_HEAL, PUseMode.ON_ALLY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        l_particle_struct.Add(particle_struct);
        addToDictionary(SkillItemId.SKI_RING_OF_FATE, l_particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._45_HERO_LUCK, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        addToDictionary(SkillItemId.SKI_FAN_OF_RAGE, particle_struct);

        particle_struct = new ParticleStruct(ParticleIds._61_HERO_NOTE, PUseMode.ON_ENEMY, PPosition.HERO_PLATFORM, PActivation.ON_SPAWN, false);
        // Adding a skill only requires one more id-to-effect registration in this method. A
        // SkillItemId that is never registered makes getSkillParticles return null for it.
        addToDictionary(SkillItemId.SKI_PEDANT_OF_SILENCE, particle_struct);
    }

    //------------------------------------------------------------------------------------------
    private static void setTeleportParticleDictionary() {

        // The teleport table holds a single entry.
        ParticleStruct particle_struct;

        particle_struct = new ParticleStruct();
        // HERO_SHADOW_WARRIOR uses ON_ANYONE at HERO_TARGET with PActivation.NOTHING. The same id
        // also has an impact entry, but that lives in a separate dictionary and is unaffected by
        // this one.
        particle_struct = new ParticleStruct(ParticleIds._64_HERO_TELEPORT1, PUseMode.ON_ANYONE, PPosition.HERO_TARGET, PActivation.NOTHING, false);
        addTeleportToDictionary(BarrackItemId.HERO_SHADOW_WARRIOR, particle_struct);
    }

    //------------------------------------------------------------------------------------------
    private static Dictionary<BarrackItemId, ParticleStruct> particle_impact_dictionary = new Dictionary<BarrackItemId, ParticleStruct>();
    /// <summary>
    /// Static field initializers run before any static member of this class is first used, so
    /// declaring these tables after the methods does not leave them null when the getters or
    /// fillers run.
    /// </summary>
    private static Dictionary<BarrackItemId, ParticleStruct> particle_projectile_dictionary = new Dictionary<BarrackItemId, ParticleStruct>();
    /// <summary>
    /// This is the only table holding lists, so one SkillItemId can carry several effects. The
    /// BarrackItemId tables hold exactly one value per id.
    /// </summary>
    private static Dictionary<SkillItemId, List<ParticleStruct>> particle_skill_dictionary = new Dictionary<SkillItemId, List<ParticleStruct>>();
    /// <summary>
    /// Only setTeleportParticleDictionary writes here, and getTeleportParticles is its only reader.
    /// </summary>
    private static Dictionary<BarrackItemId, ParticleStruct> particle_teleport_dictionary = new Dictionary<BarrackItemId, ParticleStruct>();
}

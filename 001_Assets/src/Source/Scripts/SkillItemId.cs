/// <summary>
/// ID предметов, которые есть в магазинах
/// </summary>
public enum SkillItemId : int
{
    /// <summary>
    /// Нет такого
    /// </summary>
    SKI_NO_SKILL= 0,

    /// <summary>
    /// Unit skills start at 1, right after SKI_NO_SKILL = 0, and each entry takes the previous
    /// value plus one, so inserting an entry shifts every value after it.
    /// </summary>
    SKI_AXE_SKILL_1,
    /// <summary>
    /// FIRST_SKILL_ID is an alias with the same value 1 as SKI_AXE_SKILL_1. Together with
    /// LAST_SKILL_ID it bounds the continuous unit-skill range 1 to 55.
    /// </summary>
    FIRST_SKILL_ID= SKI_AXE_SKILL_1,    //1
    SKI_AXE_SKILL_2,//2
    SKI_EARTHSHAKER_SKILL_1,//3
    SKI_EARTHSHAKER_SKILL_2,//4
    SKI_PUGNA_SKILL_1,//5
    SKI_PUGNA_SKILL_2,//6
    SKI_LINA_SKILL_1,//7
    SKI_LINA_SKILL_2,//8

    SKI_SKELETON_SKILL_1, //9       // skill_Undead_death_bomb
    SKI_SKELETON_SKILL_2, //10      // skill_Undead_chill_ray

    SKI_ASSASSINGIRL_SKILL_1, //11   // skill_lynna_luna_survive
    SKI_ASSASSINGIRL_SKILL_2, //12   // skill_lynna_lunaBow_arrows

    SKI_NAIXBOSS_SKILL_1, //13       // bossSkill_Joker_45Dollars
    SKI_NAIXBOSS_SKILL_2, //14       // bossSkill_Sneak_jeckPot

    SKI_SAMURAI_SKILL_1, //15        // bossSkill_Samurai_TemeiJutsu
    SKI_SAMURAI_SKILL_2, //16        // bossSkill_Samurai_bushido

    SKI_MEDUSA_SKILL_1, //17         // bossSkill_Medusa_Gorgona_PetrifyingStare
    SKI_MEDUSA_SKILL_2, //18         // bossSkill_Medusa_Gorgona_analysis

    SKI_WARMASTER_SKILL_1, //19       // bossSkill_WarMaster_StrumPassVolna
    SKI_WARMASTER_SKILL_2, //20       // bossSkill_WarMaster_balls

    SKI_PROPHETPUPIL_SKILL_1, //21    // adept_prophet_skill_scheme1
    SKI_PROPHETPUPIL_SKILL_2, //22    // adeptProphet_dominationOf_rays

    SKI_KENTAVR3_SKILL_1, //23
    SKI_KENTAVR3_SKILL_2, //24

    SKI_PROPHET_SKILL_1, //25
    SKI_PROPHET_SKILL_2, //26

    SKI_KENTAVR1_SKILL_1, //27
    SKI_KENTAVR1_SKILL_2, //28

    /// <summary>
    /// The troll boss has three skills (29, 30, 31), so the pairs after it begin at odd-then-even
    /// values such as 32 and 33.
    /// </summary>
    SKI_TROLLBOSS_SKILL_1, //29       // bossSkill_TrollowBoss_monkey
    SKI_TROLLBOSS_SKILL_2, //30       // bossSkill_TrollowBoss_kings_finger
    SKI_TROLLBOSS_SKILL_3, //31       // bossSkill_TrollowBoss_golova_v_tizkah

    SKI_ZEUS_SKILL_1, //32
    SKI_ZEUS_SKILL_2, //33

    SKI_TROLL_SKILL_1, //34
    SKI_TROLL_SKILL_2, //35

    SKI_GOLEM_SKILL_1, //36
    SKI_GOLEM_SKILL_2, //37

    SKI_PUDGE_SKILL_1, //38
    SKI_PUDGE_SKILL_2, //39

    SKI_PALADIN_SKILL_1, //40
    SKI_PALADIN_SKILL_2, //41

    SKI_SNIPER_SKILL_1, //42
    SKI_SNIPER_SKILL_2, //43

    SKI_KENTAVR2_SKILL_1, //44
    SKI_KENTAVR2_SKILL_2, //45

    SKI_PROPHETMAG_SKILL_1, //46
    SKI_PROPHETMAG_SKILL_2, //47

    SKI_GRIFON1_SKILL_1, //48
    SKI_GRIFON1_SKILL_2, //49

    SKI_FROZZY_SKILL_1, //50
    SKI_FROZZY_SKILL_2, //51

    SKI_SHADOW_WARRIOR_SKILL_1, //52
    SKI_SHADOW_WARRIOR_SKILL_2, //53

    SKI_DOCTOR_SKILLET_SKILL_1, //54
    SKI_DOCTOR_SKILLET_SKILL_2, //55

    /// <summary>
    /// LAST_SKILL_ID is an alias equal to 55. A unit skill appended after
    /// SKI_DOCTOR_SKILLET_SKILL_2 lies outside the range unless this alias is moved to the new last
    /// entry.
    /// </summary>
    LAST_SKILL_ID = SKI_DOCTOR_SKILLET_SKILL_2,

    /// <summary>
    /// Item skills restart at 1001 and count up to 1019 (SKI_PEDANT_OF_SILENCE), so no names fall
    /// between 56 and 1000.
    /// </summary>
    SKI_RING_OF_LUCK = 1001,
    SKI_RING_OF_HEALTH,
    SKI_VEER_NEZHNOSTI,
    SKI_GOLD_NAKONECHNIK,
    SKI_BRASLET_ANTIZASHITI,
    SKI_BRASLET_ANTIATAKI,
    SKI_RING_ZASHITI,
    SKI_ICE_MOLNIYA,
    SKI_PRE_NIKULUS,
    SKI_NIKULUS,
    SKI_SHINOGAMI,
    SKI_ELIXIR_HEALTH,
    SKI_ELIXIR_MANA,
    SKI_SCROLL_MOLNII,
    SKI_RING_INVICTUS,
    SKI_RUBY_RING,
    SKI_RING_OF_FATE,
    SKI_FAN_OF_RAGE,
    SKI_PEDANT_OF_SILENCE,
    /// <summary>
    /// NO_SKILL and SKILL_ITEM_NONE are both aliases of 0, not new values, so placing them last
    /// does not continue the run after 1019.
    /// </summary>
    NO_SKILL = SKI_NO_SKILL,
    SKILL_ITEM_NONE = SKI_NO_SKILL
}

public class ParticleNameAndPathById
{
	public static string getMeshNameById(ParticleIds particle_id)
	{
		switch (particle_id)
		{
		case ParticleIds.HOG_ACID_BOLT                       : return "HOG_ACID_BOLT";
		case ParticleIds.HOG_BLOOD                           : return "HOG_BLOOD";
		case ParticleIds.HOG_BLOOD_SPLAT                     : return "HOG_BLOOD_SPLAT";
		case ParticleIds.HOG_BLUNT_STRIKE_0                  : return "HOG_BLUNT_STRIKE_0";
		case ParticleIds.HOG_BLUNT_STRIKE_1                  : return "HOG_BLUNT_STRIKE_1";
		case ParticleIds.HOG_FIREBALL_LINA                   : return "HOG_FIREBALL_LINA";
		case ParticleIds.HOG_RIP_EFFECT                      : return "HOG_RIP_EFFECT";
		case ParticleIds.HOG_ZEUS_HAND_LIGHTNING             : return "HOG_ZEUS_HAND_LIGHTNING";
		case ParticleIds._1_MOB_FIRE                         : return "1_MOB_FIRE";
		case ParticleIds._2_BOSS_SPIDER                      : return "2_BOSS_SPIDER";
		case ParticleIds._3_HERO_AXE_SKILL                   : return "3_HERO_AXE_SKILL";
		case ParticleIds._4_HERO_ARROW_SKILL                 : return "4_HERO_ARROW_SKILL";
		case ParticleIds._5_MOB_BIRD_PIECES                  : return "5_MOB_BIRD_PIECES";
		case ParticleIds._6_MOB_MIST                         : return "6_MOB_MIST";
		case ParticleIds._7_MOB_FRANCHIESE                   : return "7_MOB_FRANCHIESE";
		case ParticleIds._12_HERO_ICE                        : return "12_HERO_ICE";
		case ParticleIds._13_HERO_POISON                     : return "13_HERO_POISON";
		case ParticleIds._14_HERO_SPORE                      : return "14_HERO_SPORE";
		case ParticleIds._15_HERO_STARS                      : return "15_HERO_STARS";
		case ParticleIds._16_HERO_SPARCES                    : return "16_HERO_SPARCES";
		case ParticleIds._17_HERO_SPARCES2                   : return "17_HERO_SPARCES2";
		case ParticleIds._18_HERO_DEATHBLOW                  : return "18_HERO_DEATHBLOW";
		case ParticleIds._19_BOSS_FLAMES                     : return "19_BOSS_FLAMES";
		case ParticleIds._20_HERO_SLOW                       : return "20_HERO_SLOW";
		case ParticleIds._21_HERO_PROTECTION                 : return "21_HERO_PROTECTION";
		case ParticleIds._22_HERO_CANDY3                     : return "22_HERO_CANDY3";
		case ParticleIds._23_HERO_DUSTBLUE                   : return "23_HERO_DUSTBLUE";
		case ParticleIds._24_HERO_EARTH_QUAKE                : return "24_HERO_EARTH_QUAKE";
		case ParticleIds._25_HERO_DUSTRAND                   : return "25_HERO_DUSTRAND";
		case ParticleIds._26_HERO_FIREBALL                   : return "26_HERO_FIREBALL";
		case ParticleIds._28_BOSS_ATACK2                     : return "28_BOSS_ATACK2";
		case ParticleIds._29_HERO_ARROW_PULSE                : return "29_HERO_ARROW_PULSE";
		case ParticleIds._30_HERO_GOLEM_SKILL                : return "30_HERO_GOLEM_SKILL";
		case ParticleIds._31_HERO_CANDY                      : return "31_HERO_CANDY";
		case ParticleIds._32_HERO_DUST2                      : return "32_HERO_DUST2";
		case ParticleIds._33_HERO_CURSE                      : return "33_HERO_CURSE";
		case ParticleIds._34_HERO_PUGNA_SKILL2               : return "34_HERO_PUGNA_SKILL2";
		case ParticleIds._35_HERO_GUARD_SKILL                : return "35_HERO_GUARD_SKILL";
		case ParticleIds._36_HERO_PUGNA_SKILL                : return "36_HERO_PUGNA_SKILL";
		case ParticleIds._37_HERO_CORNER_LEFT_BOTTOM         : return "37_HERO_CORNER_LEFT_BOTTOM";
		case ParticleIds._38_HERO_LION_SKILL1                : return "38_HERO_LION_SKILL1";
		case ParticleIds._39_BOSS_ATACK                      : return "39_BOSS_ATACK";
		case ParticleIds._40_HERO_BASH_SKILL                 : return "40_HERO_BASH_SKILL";
		case ParticleIds._41_HERO_DUSTBLUE                   : return "41_HERO_DUSTBLUE";
		case ParticleIds._42_HERO_EXPLOTION                  : return "42_HERO_EXPLOTION";
		case ParticleIds._43_HERO_DUSTBLUESLASH              : return "43_HERO_DUSTBLUESLASH";
		case ParticleIds._44_HERO_LIGHTNING                  : return "44_HERO_LIGHTNING";
		case ParticleIds._45_HERO_LUCK                       : return "45_HERO_LUCK";
		case ParticleIds._46_HERO_HEAL_SKILL                 : return "46_HERO_HEAL_SKILL";
		case ParticleIds._47_HERO_LION_SKILL2                : return "47_HERO_LION_SKILL2";
		case ParticleIds._48_HERO_HEAL_SKILL                 : return "48_HERO_HEAL_SKILL";
		case ParticleIds._49_BOSS_AURA                       : return "49_BOSS_AURA";
		case ParticleIds._50_HERO_STAR                       : return "50_HERO_STAR";
		case ParticleIds._51_HERO_TANOS_SKILL                : return "51_HERO_TANOS_SKILL";
		case ParticleIds._52_HERO_HEAL_SKILL                 : return "52_HERO_HEAL_SKILL";
		case ParticleIds._53_HERO_OMNISLASH_SKILL            : return "53_HERO_OMNISLASH_SKILL";
		case ParticleIds._54_HERO_SHEEP_SKILL                : return "54_HERO_SHEEP_SKILL";
		case ParticleIds._55_HERO_FIRESWORK                  : return "55_HERO_FIRESWORK";
		case ParticleIds._56_HERO_IMPACTSMOKE                : return "56_HERO_IMPACTSMOKE";
		case ParticleIds._57_HERO_PRE_NICULUS                : return "57_HERO_PRE_NICULUS";
		case ParticleIds._58_HERO_NICULUS                    : return "58_HERO_NICULUS";
		case ParticleIds._60_HERO_DISSAPEAR                  : return "60_HERO_DISSAPEAR";
		case ParticleIds._61_HERO_NOTE                       : return "61_HERO_NOTE";
		case ParticleIds._62_HERO_PROJECTILE                 : return "62_HERO_PROJECTILE";
		case ParticleIds._63_HERO_HEAL                       : return "63_HERO_HEAL";
		case ParticleIds._64_HERO_TELEPORT1                  : return "64_HERO_TELEPORT1";
		case ParticleIds._65_HERO_DUSTYELLOW                 : return "65_HERO_DUSTYELLOW";
		case ParticleIds._66_HERO_SKILL_PUDGE2_GOLEM1        : return "66_HERO_SKILL_PUDGE2_GOLEM1";

		default:
			Dbg.logErr("ParticleNameAndPathById.getMeshNameById( {0} )  Unknown particle", particle_id);
			return string.Empty;
		}
	}

	public static string getUrlPath()
	{
		return UrlRouter.particleURL + "Particles.unity3d";
	}
}

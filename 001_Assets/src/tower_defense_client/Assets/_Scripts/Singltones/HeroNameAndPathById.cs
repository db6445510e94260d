/*
 * Maps each BarrackItemId to the name of its model asset and builds the download URLs from those
 * names. getMeshNameById is the single lookup, and both URL methods prefix UrlRouter.heroURL and
 * use the ".unity3d" extension. IDs without a case get a logged warning and the sniper's name, so
 * the methods never return null for an unlisted ID.
 */
using UnityEngine;

public class HeroNameAndPathById {

	/// <summary>
	/// Names are fixed strings matched to asset file names. MOB_ONI and MOB_NAIX both map to
	/// "Rikes", so they load the same asset.
	/// </summary>
	public static string getMeshNameById(BarrackItemId hero_id) {
		switch (hero_id) {
		case BarrackItemId.HERO_WAR_MASTER    : return "LordGarret";
		case BarrackItemId.HERO_LINA          : return "Efrita";
		case BarrackItemId.HERO_SNIPER        : return "Tillheim";
		case BarrackItemId.HERO_SAMURAI       : return "Sakamoto";
		case BarrackItemId.HERO_LIFESTEALER_GIRL: return "Dzanocumi";
			
		case BarrackItemId.HERO_PALLADIN      : return "Aster";
		case BarrackItemId.HERO_MEDUZA        : return "Steinia";
		case BarrackItemId.HERO_ZEVS          : return "Beor";
		case BarrackItemId.HERO_AXE           : return "Mamoru";
		case BarrackItemId.HERO_PROPHET_1     : return "Pythia";
		case BarrackItemId.HERO_PROPHET_2     : return "Maila";
		case BarrackItemId.HERO_PROPHET_3     : return "Stella";
		case BarrackItemId.HERO_SKELETON      : return "BoneWarrior";
		case BarrackItemId.HERO_PUGNA	      : return "Nagarosh";
		case BarrackItemId.HERO_EARTHSHAKER   : return "Yorden";
		case BarrackItemId.HERO_GOLEM         : return "StoneGolem";
		case BarrackItemId.HERO_PUDGE         : return "Fagnus";
		case BarrackItemId.HERO_NAIX_BOSS     : return "Irockl";
		case BarrackItemId.HERO_KENTAVR_1     : return "Anat";
		case BarrackItemId.HERO_KENTAVR_2     : return "Kudul";
		case BarrackItemId.HERO_KENTAVR_3     : return "Ishtar";
		case BarrackItemId.HERO_TROLL         : return "Zoy";
		case BarrackItemId.HERO_TROLL_BOSS    : return "Varak";
		case BarrackItemId.HERO_GRIFON        : return "Kimeris";
		case BarrackItemId.HERO_FROZZY        : return "Frozy";
		case BarrackItemId.HERO_SHADOW_WARRIOR: return "ShadowWarrior";
		case BarrackItemId.HERO_DOCTOR_SKILLET: return "Doctor_Skillet";

		case BarrackItemId.MOB_GOBLIN_SPEAR   : return "Nagis";
		case BarrackItemId.MOB_GOBLIN_STUFF   : return "Medis";
		case BarrackItemId.MOB_GOBLIN_SWORD   : return "Gedis";
		case BarrackItemId.MOB_ONI            : return "Rikes";
		case BarrackItemId.MOB_GRIFON_1       : return "WildGriffon";
		case BarrackItemId.MOB_GRIFON_2       : return "Honooriumi";
		case BarrackItemId.MOB_CREEPER        : return "Morlock";
		case BarrackItemId.MOB_PAGURIAN       : return "Pagurian";
		case BarrackItemId.MOB_PUMPKIN        : return "HighPumpkin";
		case BarrackItemId.MOB_PUMPKIN_NEAR   : return "PumpkinSwordsman";
		case BarrackItemId.MOB_NAIX           : return "Rikes";
		case BarrackItemId.MOB_ABOMINATION    : return "Abomination";
		case BarrackItemId.MOB_CARNIVOROUS_FLOWER : return "CarnivorousFlower";
		case BarrackItemId.MOB_WASP               : return "Wasp";
		case BarrackItemId.BOSS_SATANO        : return "LordArachnos";
		case BarrackItemId.BOSS_TROLLKING     : return "Snugg";
		case BarrackItemId.BOSS_DEATH         : return "Nergal";
		case BarrackItemId.BOSS_DEAMON        : return "Astarot";
		case BarrackItemId.BOSS_NECROKNIGHT   : return "Necroknight";
		case BarrackItemId.BOSS_HECATONCHEIRES: return "Hecatoncheires";
		case BarrackItemId.BOSS_BLACK_WIDOW   : return "BlackWidow";
        // Fallback for any unlisted ID: logs the ID and returns the same name as HERO_SNIPER, so a
        // model still loads.
        default: Dbg.logWarning("Unknown hero, HeroIds {0}, loaded Sniper instead", hero_id); return "Tillheim";
		}
	}

	/// <summary>
	/// Bundle URL for one model, e.g. HERO_LINA gives heroURL + "Efrita.unity3d"; unlisted IDs
	/// resolve to the sniper's bundle.
	/// </summary>
	public static string getUrlPathById(BarrackItemId hero_id) {
		return UrlRouter.heroURL + "" + getMeshNameById(hero_id) + ".unity3d";
	}

	public static string getUrlPath() {
		// Shared bundle name, independent of any ID.
		return UrlRouter.heroURL + "" + "HeroesPrefabs.unity3d";
	}
}

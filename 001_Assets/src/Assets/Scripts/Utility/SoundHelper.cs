/*
 * Maps three groups of sound ids (background music, hero actions and interface events) to
 * AudioClip assets loaded from Unity's Resources folders, and caches each group in its own static
 * dictionary. A group's public getter fills that group's cache on its first call. It walks the id
 * enum over a fixed range, turns each id into a file name through a switch, and loads the asset
 * found at the group's folder prefix plus that name. Later calls only look the id up, so a group's
 * clips are all loaded in one pass and kept for the life of the static class. An id with no name,
 * an asset that is not found, or an id outside the walked range all come back as null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SoundHelper {
	/// <summary>
	/// Folder prefix inside a Resources folder. It ends in a slash because loadAudioClip joins
	/// prefix and name with nothing between them, so dropping the slash would run the folder and
	/// file names together.
	/// </summary>
	private static string path_background = "SoundTest/Background/";

	/// <summary>
	/// Prefix for hero action sounds, used only by loadSoundHeroes; the same trailing-slash rule
	/// applies.
	/// </summary>
	private static string path_heroes = "SoundTest/Heroes/";
	
	/// <summary>
	/// Prefix for interface sounds, used only by loadSoundUI.
	/// </summary>
	private static string path_ui = "SoundTest/UI/";

	/// <summary>
	/// Cache of background clips keyed by id. An empty dictionary means it has not been filled yet.
	/// Once filled, it holds one entry per enum value in the loop range, including entries whose
	/// clip is null, so it never reads as empty again.
	/// </summary>
	private static Dictionary<SoundBackgroundId, AudioClip> sound_background_dictionary = new Dictionary<SoundBackgroundId, AudioClip> ();

	/// <summary>
	/// Cache for hero sounds, filled over the MISS..END range. This range is far larger than the
	/// others, and all of its clips are loaded in the single pass triggered by the first hero
	/// lookup.
	/// </summary>
	private static Dictionary<SoundHeroId, AudioClip> sound_hero_dictionary = new Dictionary<SoundHeroId, AudioClip> ();

	/// <summary>
	/// Cache for interface sounds, filled over the CLICK_01..END range on the first call to
	/// getSoundUI.
	/// </summary>
	private static Dictionary<SoundUIId, AudioClip> sound_ui_dictionary = new Dictionary<SoundUIId, AudioClip> ();

	/// <summary>
	/// Returns the background clip for an id. It returns null when the id has no name in
	/// soundNameBackground, when no asset was found at its path, or when its value lies outside
	/// MAIN..DEFEAT.
	/// </summary>
	public static AudioClip getSoundBackground (SoundBackgroundId sound_background_id) {
		// Count is the only fill marker. If setSoundBackground throws partway, for example because
		// an asset at a path is not an AudioClip and the cast fails, the entries added before the
		// throw stay. Count is then above zero, later calls never retry, and every id that was not
		// reached returns null.
		if (sound_background_dictionary.Count == 0) {
			setSoundBackground ();
		}

		// TryGetValue leaves sound null for an id that was never added, so an unknown id yields
		// null rather than a KeyNotFoundException.
		AudioClip sound = null;
		sound_background_dictionary.TryGetValue (sound_background_id, out sound);

		return sound;
	}
	
	/// <summary>
	/// Fills the background cache by calling loadSoundBackground once per value. Dictionary.Add
	/// throws on a duplicate key, so this must run only against an empty dictionary, and the Count
	/// check in getSoundBackground is what guarantees that.
	/// </summary>
	private static void setSoundBackground () {
		// The enum is incremented as a number, so every integer value from MAIN to DEFEAT
		// inclusive is visited, even one with no named member. A value above DEFEAT is never
		// cached, and the getter returns null for it. This bound is inclusive, unlike the hero and
		// UI loops, which stop before END.
		for (SoundBackgroundId sound_background = SoundBackgroundId.MAIN; sound_background <= SoundBackgroundId.DEFEAT; sound_background++) {
			sound_background_dictionary.Add(sound_background, loadSoundBackground(sound_background));
		}
	}
	
	/// <summary>
	/// Gives the asset file name, without extension, that sits under path_background for each
	/// background id.
	/// </summary>
	private static string soundNameBackground (SoundBackgroundId sound_background_id) {
		switch (sound_background_id) {
		case SoundBackgroundId.MAIN:
			return "Jon_Sample-Mystical_Confrontation_(Sky_Seven)";
		case SoundBackgroundId.MISSIONS:
			return "Jon_Sample-A_Map_Of_The_Missions(Sky_Seven)";
		case SoundBackgroundId.ARENA:
			return "Jon_Sample-Main_Menu_1(Sky_Seven)";
		case SoundBackgroundId.BATTLE:
			return "Jon_Sample-The_Resistance_Force(Sky_Seven)";
		case SoundBackgroundId.TRIUMPH:
			return "Jon_Sample-Triumph(Sky_Seven)";
		case SoundBackgroundId.DEFEAT:
			return "Jon_Sample-Defeat(HOG)";
		// Any value without a case lands here. loadSoundBackground then skips loading, and the
		// cache stores null for that value.
		default:
			return null;
		}
	}
	
	/// <summary>
	/// Resolves an id to a name and loads the matching clip, or returns null when there is no name.
	/// </summary>
	private static AudioClip loadSoundBackground (SoundBackgroundId sound_background_id) {
		string name = soundNameBackground (sound_background_id);

		// Skipping the load on a null name matters. string.Format renders a null argument as an
		// empty string, so the path would name only the folder.
		if (name == null) {
			return null;
		}

		// For BATTLE, the path handed to Resources.Load is path_background followed directly by
		// the BATTLE case's string.
		return loadAudioClip (path_background, name);
	}

	/// <summary>
	/// Returns the hero clip for an id, using the same lazy fill and null rules as
	/// getSoundBackground. It covers values from MISS up to, but not including, END.
	/// </summary>
	public static AudioClip getSoundHeroes (SoundHeroId sound_hero_id) {
		// The first hero lookup loads every hero clip in range, which is a one-time cost paid by
		// whichever caller comes first. The partial-fill behaviour described for the background
		// cache applies here too.
		if (sound_hero_dictionary.Count == 0) {
			setSoundHeroes ();
		}
		
		AudioClip sound = null;
		// END, or any value below MISS, was never added, so the lookup fails and null is returned.
		sound_hero_dictionary.TryGetValue (sound_hero_id, out sound);
		
		return sound;
	}

	/// <summary>
	/// Fills the hero cache once. END acts as an exclusive sentinel and is never added. Each
	/// integer value from MISS up to one below END gets an entry, and a value with no case in
	/// soundNameHeroes gets a null clip.
	/// </summary>
	private static void setSoundHeroes () {
		for (SoundHeroId sound_hero = SoundHeroId.MISS; sound_hero < SoundHeroId.END; sound_hero++) {
			sound_hero_dictionary.Add(sound_hero, loadSoundHeroes(sound_hero));
		}
	}
	
	/// <summary>
	/// Gives the asset file name under path_heroes for each hero id. Cases are grouped by action
	/// kind (prepare, cast skill, attack, crit, celebrate, damage, death), and each group is
	/// numbered from 01, so a hero's sounds come from picking one id per kind.
	/// </summary>
	private static string soundNameHeroes (SoundHeroId sound_hero_id) {
		switch (sound_hero_id) {
			case SoundHeroId.MISS:
				return "MISS";
			case SoundHeroId.PREPARE_01:
				return "Creature_Ogre02_Introduction_01";
			case SoundHeroId.PREPARE_02:
				return "Gun_Charge";
			case SoundHeroId.PREPARE_03:
				return "Human_CaveMan_Jump_04";
			case SoundHeroId.PREPARE_04:
				return "Human_Female_Jump_04";
			case SoundHeroId.PREPARE_05:
				return "Human_Male_AttackShort_02_2";
			case SoundHeroId.PREPARE_06:
				return "Human_MaleEpic_Jump_02";
			case SoundHeroId.PREPARE_07:
				return "Monster_Demon02_Agro_03";
			case SoundHeroId.PREPARE_08:
				return "Monster_Demon02_Attack_033";
			case SoundHeroId.PREPARE_09:
				return "Monster_GnomeFemale01_Attack_02";
			case SoundHeroId.PREPARE_10:
				return "Monster_Gremlin01_Agro_01";
			case SoundHeroId.PREPARE_11:
				return "Monster_LargeCat01_Agro_031";
			case SoundHeroId.PREPARE_12:
				return "Monster_Slime01_Agro_02";
			case SoundHeroId.PREPARE_13:
				return "Monster_SlowZombie02_HurtLong_02";
			case SoundHeroId.PREPARE_14:
				return "Voice_strike5";
			case SoundHeroId.PREPARE_15:
				return "Naix_Pre_Attack";
			case SoundHeroId.PREPARE_16:
				return "Criper_Prepare";
			case SoundHeroId.PREPARE_17:
				return "Pagurian_Prepare";
			case SoundHeroId.PREPARE_18:
				return "Creature_AncientTreant01_Realization_01";
			case SoundHeroId.PREPARE_19:
				return "Monster_Reapers01_Agro_03";
			case SoundHeroId.PREPARE_20:
				return "Monster_Troll02_Agro_02";
			case SoundHeroId.PREPARE_21:
				return "DEAMON_Pr";
			case SoundHeroId.PREPARE_22:
				return "NECROKNIGHT_Pr";
			case SoundHeroId.PREPARE_23:
				return "ABOMINATION_PreAttack";
			case SoundHeroId.PREPARE_24:
				return "DungeonBoss_PreAttack";
			case SoundHeroId.PREPARE_25:
				return "SW_PreAttack";
			case SoundHeroId.PREPARE_26:
				return "Flower_PreAttack";
			case SoundHeroId.PREPARE_27:
				return "Bee_PreAttack";
			case SoundHeroId.PREPARE_28:
				return "Oni_PreAttack";
			case SoundHeroId.PREPARE_29:
				return "BlackWidow_Preattack";
			case SoundHeroId.PREPARE_30:
				return "Boss_Asia_PreAttack";
			case SoundHeroId.PREPARE_31:
				return "Mob2_PreAttack";
			// Some names contain spaces, as this one does. They pass into the Resources path
			// unchanged, so the asset's file name must match exactly, spaces included.
			case SoundHeroId.CAST_SKILL_01:
				return "earthshaker magic";
			case SoundHeroId.CAST_SKILL_02:
				return "explodemini";
			case SoundHeroId.CAST_SKILL_03:
				return "fire3";
			case SoundHeroId.CAST_SKILL_04:
				return "FireballCatapult";
			case SoundHeroId.CAST_SKILL_05:
				return "Gun_Shot_02";
			case SoundHeroId.CAST_SKILL_06:
				return "Heal_01";
			case SoundHeroId.CAST_SKILL_07:
				return "Heal_02";
			case SoundHeroId.CAST_SKILL_08:
				return "Impact_WarMaster";
			case SoundHeroId.CAST_SKILL_09:
				return "Impact_Whooshes_01";
			case SoundHeroId.CAST_SKILL_10:
				return "Monster_GnomeFemale01_Taunts_01";
			case SoundHeroId.CAST_SKILL_11:
				return "Monster_GnomeFemale01_Taunts_02";
			case SoundHeroId.CAST_SKILL_12:
				return "Spell_02";
			case SoundHeroId.CAST_SKILL_13:
				return "Spell_03";
			case SoundHeroId.CAST_SKILL_14:
				return "Spell_04";
			case SoundHeroId.CAST_SKILL_15:
				return "Spell_05";
			case SoundHeroId.CAST_SKILL_16:
				return "Spell_06";
			case SoundHeroId.CAST_SKILL_17:
				return "Spell_07";
			case SoundHeroId.CAST_SKILL_18:
				return "Spell_08";
			case SoundHeroId.CAST_SKILL_19:
				return "Spell_Whoosh_004";
			case SoundHeroId.CAST_SKILL_20:
				return "Spell_Whoosh_051";
			case SoundHeroId.CAST_SKILL_21:
				return "Spell_Zeus_02";
			case SoundHeroId.CAST_SKILL_22:
				return "Spell_Zeus_storm";
			case SoundHeroId.CAST_SKILL_23:
				return "Medusa_Scream_1";
			case SoundHeroId.CAST_SKILL_24:
				return "Medusa_Scream_2";
			case SoundHeroId.CAST_SKILL_25:
				return "fire2";
			case SoundHeroId.CAST_SKILL_26:
				return "Shake_Earth";
			case SoundHeroId.CAST_SKILL_27:
				return "Death_Skill_Test";
			case SoundHeroId.CAST_SKILL_28:
				return "TrollKing_Skill";
			case SoundHeroId.CAST_SKILL_29:
				return "Ski_Earth_E";
			case SoundHeroId.CAST_SKILL_30:
				return "Ski_Lightning_E";
			case SoundHeroId.CAST_SKILL_31:
				return "Ski_Nikulus_E";
			case SoundHeroId.CAST_SKILL_32:
				return "Ski_Shield_F";
			case SoundHeroId.CAST_SKILL_33:
				return "Ski_Swords_F";
			case SoundHeroId.CAST_SKILL_34:
				return "Ski_Water_Splash_E";
			case SoundHeroId.CAST_SKILL_35:
				return "Frozzy_Skill";
			// Attack ids map to a separate set of names from the crit ids further down, even where
			// the two look related, so changing one group's file leaves the other group's clip as
			// it was.
			case SoundHeroId.ATTACK_01:
				return "Creature_Ogre02_AttackLong_12";
			case SoundHeroId.ATTACK_02:
				return "explode";
			case SoundHeroId.ATTACK_03:
				return "Fireball_231";
			case SoundHeroId.ATTACK_04:
				return "FireWhoosh";
			case SoundHeroId.ATTACK_05:
				return "Gun Shot";
			case SoundHeroId.ATTACK_06:
				return "Human_CaveMan_Attack_04";
			case SoundHeroId.ATTACK_07:
				return "Human_Female_Attack_01";
			case SoundHeroId.ATTACK_08:
				return "Human_Female_Attack_08";
			case SoundHeroId.ATTACK_09:
				return "Human_Male_AttackLong_01";
			case SoundHeroId.ATTACK_10:
				return "Human_MaleEpic_AttackShort_01";
			case SoundHeroId.ATTACK_11:
				return "Impact_01_33";
			case SoundHeroId.ATTACK_12:
				return "Impact_03";
			case SoundHeroId.ATTACK_13:
				return "Impact_07";
			case SoundHeroId.ATTACK_14:
				return "Impact_33";
			case SoundHeroId.ATTACK_15:
				return "Impact_34";
			case SoundHeroId.ATTACK_16:
				return "Impact_Goblin";
			case SoundHeroId.ATTACK_17:
				return "Impact_Golem";
			case SoundHeroId.ATTACK_18:
				return "Impact_Human_Body_01";
			case SoundHeroId.ATTACK_19:
				return "Impact_shield_bash";
			case SoundHeroId.ATTACK_20:
				return "Impact_splat_02";
			case SoundHeroId.ATTACK_21:
				return "Impact_splat_03";
			case SoundHeroId.ATTACK_22:
				return "Impact_Sword_01";
			case SoundHeroId.ATTACK_23:
				return "Magic_Hit_01";
			case SoundHeroId.ATTACK_24:
				return "Monster_BileZombie02_Attack_02";
			case SoundHeroId.ATTACK_25:
				return "Monster_Demon02_Jump_01";
			case SoundHeroId.ATTACK_26:
				return "Monster_Demon02_Jump_053";
			case SoundHeroId.ATTACK_27:
				return "Monster_GnomeFemale01_Attack_04";
			case SoundHeroId.ATTACK_28:
				return "Monster_Gremlin01_Attack_04";
			case SoundHeroId.ATTACK_29:
				return "Monster_LargeCat01_Attack_02";
			case SoundHeroId.ATTACK_30:
				return "Monster_LargeCat01_HurtLong_01";
			case SoundHeroId.ATTACK_31:
				return "Monster_LizardMonster01_Attack_03";
			case SoundHeroId.ATTACK_32:
				return "Monster_Reapers01_Attack_02";
			case SoundHeroId.ATTACK_33:
				return "Monster_RockGiant01_Attack_04";
			case SoundHeroId.ATTACK_34:
				return "Monster_Slime01_Attack_05";
			case SoundHeroId.ATTACK_35:
				return "Monster_Troll02_Attack_02";
			case SoundHeroId.ATTACK_36:
				return "Spell_Whoosh_033";
			case SoundHeroId.ATTACK_37:
				return "Spell_Zeus_lightning";
			case SoundHeroId.ATTACK_38:
				return "Swoosh_Rod_Pole_007";
			case SoundHeroId.ATTACK_39:
				return "Voice_grifon_02";
			case SoundHeroId.ATTACK_40:
				return "Pagurian_Attack";
			case SoundHeroId.ATTACK_41:
				return "Impact_Troll";
			case SoundHeroId.ATTACK_42:
				return "Creature_AncientTreant01_Surprised_02";
			case SoundHeroId.ATTACK_43:
				return "Monster_Troll02_Attack_01";
			case SoundHeroId.ATTACK_44:
				return "DEAMON_Attack";
			case SoundHeroId.ATTACK_45:
				return "NECROKNIGHT_Attack";
			case SoundHeroId.ATTACK_46:
				return "ABOMINATION_Attack";
			case SoundHeroId.ATTACK_47:
				return "DungeonBoss_Attack";
			case SoundHeroId.ATTACK_48:
				return "DungeonBoss_Udar";
			case SoundHeroId.ATTACK_49:
				return "SW_Attack";
			case SoundHeroId.ATTACK_50:
				return "SW_Jump1";
			case SoundHeroId.ATTACK_51:
				return "SW_Jump2";
			case SoundHeroId.ATTACK_52:
				return "Flower_Attack";
			case SoundHeroId.ATTACK_53:
				return "Bee_Attack";
			case SoundHeroId.ATTACK_54:
				return "Oni_Attack";
			case SoundHeroId.ATTACK_55:
				return "Flower_Attack_Start";
			case SoundHeroId.ATTACK_56:
				return "Flower_Impact";
			case SoundHeroId.ATTACK_57:
				return "Bee_Impact";
			case SoundHeroId.ATTACK_58:
				return "Oni_Impact";
			case SoundHeroId.ATTACK_59:
				return "BlackWidow_Attack";
			case SoundHeroId.ATTACK_60:
				return "Boss_Asia_Attack";
			case SoundHeroId.ATTACK_61:
				return "Swoosh_05";
			case SoundHeroId.ATTACK_62:
				return "Mob2_Impact";
			case SoundHeroId.ATTACK_63:
				return "Mob2_Attack";
			// Crit names are independent strings. Renaming an attack asset does not rename its
			// crit counterpart, and each must match its own file.
			case SoundHeroId.CRIT_01:
				return "Crit_explode";
			case SoundHeroId.CRIT_02:
				return "Crit_Heal_01";
			case SoundHeroId.CRIT_03:
				return "Crit_Impact_01_33";
			case SoundHeroId.CRIT_04:
				return "Crit_Impact_03";
			case SoundHeroId.CRIT_05:
				return "Crit_Impact_07";
			case SoundHeroId.CRIT_06:
				return "Crit_Impact_33";
			case SoundHeroId.CRIT_07:
				return "Crit_Impact_34";
			case SoundHeroId.CRIT_08:
				return "Crit_Impact_Goblin";
			case SoundHeroId.CRIT_09:
				return "Crit_Impact_Golem";
			case SoundHeroId.CRIT_10:
				return "Crit_Impact_Human_Body_01";
			case SoundHeroId.CRIT_11:
				return "Crit_Impact_shield_bash";
			case SoundHeroId.CRIT_12:
				return "Crit_Impact_splat_02";
			case SoundHeroId.CRIT_13:
				return "Crit_Impact_splat_03";
			case SoundHeroId.CRIT_14:
				return "Crit_Impact_Sword_01";
			case SoundHeroId.CRIT_15:
				return "Crit_Impact_Troll";
			case SoundHeroId.CRIT_16:
				return "Crit_Magic_Hit_01";
			case SoundHeroId.CRIT_17:
				return "Crit_Spell_Zeus_lightning";
			case SoundHeroId.CRIT_18:
				return "SW_Crit";
			case SoundHeroId.CRIT_19:
				return "Crit_Flower_Impact";
			case SoundHeroId.CRIT_20:
				return "Crit_Bee_Impact";
			case SoundHeroId.CRIT_21:
				return "Crit_Oni_Impact";
			case SoundHeroId.CRIT_22:
				return "Crit_Mob2_Impact";
			case SoundHeroId.CELEBRATE_01:
				return "Creature_Gnome01_Realization_01";
			case SoundHeroId.CELEBRATE_02:
				return "Creature_Ogre01_Anger_02";
			case SoundHeroId.CELEBRATE_03:
				return "Creature_Ogre02_Introduction_02";
			case SoundHeroId.CELEBRATE_04:
				return "Human_CaveMan_Laugh_03";
			case SoundHeroId.CELEBRATE_05:
				return "Human_Female_LaughTriumphant_01_2";
			case SoundHeroId.CELEBRATE_06:
				return "Human_Female_LaughTriumphant_01";
			case SoundHeroId.CELEBRATE_07:
				return "Human_Female_LaughTriumphant_02";
			case SoundHeroId.CELEBRATE_08:
				return "Human_Male_LaughTriumphant_01";
			case SoundHeroId.CELEBRATE_09:
				return "Human_MaleEpic_LaughTriumphant_02";
			case SoundHeroId.CELEBRATE_10:
				return "Monster_BileZombie02_Anger_02";
			case SoundHeroId.CELEBRATE_11:
				return "Monster_Demon02_Growl_01";
			case SoundHeroId.CELEBRATE_12:
				return "Monster_Demon02_Hiss_01";
			case SoundHeroId.CELEBRATE_13:
				return "Monster_Demon02_Laugh_023";
			case SoundHeroId.CELEBRATE_14:
				return "Monster_GnomeFemale01_Laugh_01";
			case SoundHeroId.CELEBRATE_15:
				return "Monster_Gremlin01_Taunt_023";
			case SoundHeroId.CELEBRATE_16:
				return "Monster_LargeCat01_Idle_01";
			case SoundHeroId.CELEBRATE_17:
				return "Monster_LargeCat01_Laugh_01";
			case SoundHeroId.CELEBRATE_18:
				return "Monster_LizardMonster01_Agro_13";
			case SoundHeroId.CELEBRATE_19:
				return "Monster_RockGiant01_Attack_01";
			case SoundHeroId.CELEBRATE_20:
				return "Monster_Slime01_Growl_03";
			case SoundHeroId.CELEBRATE_21:
				return "Voice_grifon_04";
			case SoundHeroId.CELEBRATE_22:
				return "Pagurian_Celebrate";
			case SoundHeroId.CELEBRATE_23:
				return "Creature_AncientTreant01_Triumph_01";
			case SoundHeroId.CELEBRATE_24:
				return "Monster_Reapers01_Triumph_01-glued";
			case SoundHeroId.CELEBRATE_25:
				return "Monster_Troll02_Triumph_01";
			case SoundHeroId.CELEBRATE_26:
				return "DEAMON_Triumph";
			case SoundHeroId.CELEBRATE_27:
				return "NECROKNIGHT_Triumph";
			case SoundHeroId.CELEBRATE_28:
				return "ABOMINATION_Triumph";
			case SoundHeroId.CELEBRATE_29:
				return "DungeonBoss_Triumph";
			case SoundHeroId.CELEBRATE_30:
				return "SW_Triumph";
			case SoundHeroId.CELEBRATE_31:
				return "Flower_Triumph";
			case SoundHeroId.CELEBRATE_32:
				return "Bee_Triumph";
			case SoundHeroId.CELEBRATE_33:
				return "Oni_Triumph";
			case SoundHeroId.CELEBRATE_34:
				return "BlackWidow_Triumph";
			case SoundHeroId.CELEBRATE_35:
				return "Boss_Asia_Triumph";
			case SoundHeroId.CELEBRATE_36:
				return "Mob2_Triumph";
			// A name here is matched only by exact string. The word inside it does not have to
			// agree with the id's group, so the switch, not the asset's name, decides which sound
			// plays.
			case SoundHeroId.DAMAGE_01:
				return "Creature_Ogre01_Grunt_01";
			case SoundHeroId.DAMAGE_02:
				return "Creature_Ogre02_Hurt_01";
			case SoundHeroId.DAMAGE_03:
				return "Human_CaveMan_Hurt_05";
			case SoundHeroId.DAMAGE_04:
				return "Human_Female_HurtShort_03_2";
			case SoundHeroId.DAMAGE_05:
				return "Human_Male_Jump_03_2";
			case SoundHeroId.DAMAGE_06:
				return "Human_MaleEpic_HurtShort_03";
			case SoundHeroId.DAMAGE_07:
				return "Monster_Demon02_Agro_033";
			case SoundHeroId.DAMAGE_08:
				return "Monster_Demon02_Attack_02";
			case SoundHeroId.DAMAGE_09:
				return "Monster_GnomeFemale01_Hurt_01";
			case SoundHeroId.DAMAGE_10:
				return "Monster_Gremlin01_Hurt_03";
			case SoundHeroId.DAMAGE_11:
				return "Monster_ImpMale01_HurtShort_01";
			case SoundHeroId.DAMAGE_12:
				return "Monster_LargeCat01_Agro_01";
			case SoundHeroId.DAMAGE_13:
				return "Monster_LargeCat01_Hurt_02";
			case SoundHeroId.DAMAGE_14:
				return "Monster_LizardMonster01_Death_10";
			case SoundHeroId.DAMAGE_15:
				return "Monster_RockGiant01_Hurt_01";
			case SoundHeroId.DAMAGE_16:
				return "Monster_Slime01_Hurt_01";
			case SoundHeroId.DAMAGE_17:
				return "Voice_grifon_01";
			case SoundHeroId.DAMAGE_18:
				return "Voice_strike3";
			case SoundHeroId.DAMAGE_19:
				return "Witch_Female_Hurt_01";
			case SoundHeroId.DAMAGE_20:
				return "Pagurian_Damage";
			case SoundHeroId.DAMAGE_21:
				return "Pudge_Damage";
			case SoundHeroId.DAMAGE_22:
				return "Creature_AncientTreant01_Damage_02";
			case SoundHeroId.DAMAGE_23:
				return "Monster_Reapers01_Damage_04";
			case SoundHeroId.DAMAGE_24:
				return "Monster_Troll02_Damage_01";
			case SoundHeroId.DAMAGE_25:
				return "DEAMON_RD";
			case SoundHeroId.DAMAGE_26:
				return "NECROKNIGHT_RD";
			case SoundHeroId.DAMAGE_27:
				return "ABOMINATION_Receive Damage";
			case SoundHeroId.DAMAGE_28:
				return "DungeonBoss_Receive Damage";
			case SoundHeroId.DAMAGE_29:
				return "SW_Receives Damage";
			case SoundHeroId.DAMAGE_30:
				return "Flower_RD";
			case SoundHeroId.DAMAGE_31:
				return "Bee_RD";
			case SoundHeroId.DAMAGE_32:
				return "Oni_RD";
			case SoundHeroId.DAMAGE_33:
				return "BlackWidow_RD";
			case SoundHeroId.DAMAGE_34:
				return "Boss_Asia_RD";
			case SoundHeroId.DAMAGE_35:
				return "Mob2_RD";
			case SoundHeroId.DEATH_01:
				return "Creature_Gnome01_Death_01";
			case SoundHeroId.DEATH_02:
				return "Creature_Ogre02_DeathLong_03";
			case SoundHeroId.DEATH_03:
				return "Human_CaveMan_Death_02";
			case SoundHeroId.DEATH_04:
				return "Human_Female_DeathLong_01";
			case SoundHeroId.DEATH_05:
				return "Human_Female_DeathLong_02";
			case SoundHeroId.DEATH_06:
				return "Human_Male_Death_02";
			case SoundHeroId.DEATH_07:
				return "Human_Male_DeathShort_02";
			case SoundHeroId.DEATH_08:
				return "Human_MaleEpic_DeathShort_02";
			case SoundHeroId.DEATH_09:
				return "Monster_BileZombie02_Death_04";
			case SoundHeroId.DEATH_10:
				return "Monster_Demon02_Death_01";
			case SoundHeroId.DEATH_11:
				return "Monster_Demon02_Death_013";
			case SoundHeroId.DEATH_12:
				return "Monster_GnomeFemale01_Agro_01";
			case SoundHeroId.DEATH_13:
				return "Monster_Gremlin01_Death_04";
			case SoundHeroId.DEATH_14:
				return "Monster_LargeCat01_Death_03";
			case SoundHeroId.DEATH_15:
				return "Monster_LargeCat01_Growl_02";
			case SoundHeroId.DEATH_16:
				return "Monster_LizardMonster01_Hurt_01";
			case SoundHeroId.DEATH_17:
				return "Monster_RockGiant01_Death_01";
			case SoundHeroId.DEATH_18:
				return "Monster_Slime01_Death_05";
			case SoundHeroId.DEATH_19:
				return "Monster_Troll01_Death_02";
			case SoundHeroId.DEATH_20:
				return "Voice_grifon_03";
			case SoundHeroId.DEATH_21:
				return "Voice_Monsters";
			case SoundHeroId.DEATH_22:
				return "Pagurian_Death";
			case SoundHeroId.DEATH_23:
				return "Creature_AncientTreant01_Death_01";
			case SoundHeroId.DEATH_24:
				return "Monster_Reapers01_Death_01";
			case SoundHeroId.DEATH_25:
				return "Monster_Troll02_Death_01";
			case SoundHeroId.DEATH_26:
				return "DEAMON_Death";
			case SoundHeroId.DEATH_27:
				return "NECROKNIGHT_Death";
			case SoundHeroId.DEATH_28:
				return "ABOMINATION_Death";
			case SoundHeroId.DEATH_29:
				return "DungeonBoss_Death";
			case SoundHeroId.DEATH_30:
				return "SW_Death";
			case SoundHeroId.DEATH_31:
				return "Flower_Death";
			case SoundHeroId.DEATH_32:
				return "Bee_Death";
			case SoundHeroId.DEATH_33:
				return "Oni_Death";
			case SoundHeroId.DEATH_34:
				return "BlackWidow_Death";
			case SoundHeroId.DEATH_35:
				return "Boss_Asia_Death";
			case SoundHeroId.DEATH_36:
				return "Mob2_Death";
			// Values between MISS and END without a case reach this default. They are stored as
			// null clips, so getSoundHeroes returns null for them without error.
			default:
				return null;
		}
	}
	
	/// <summary>
	/// Resolves a hero id to its name and loads the clip, returning null without touching Resources
	/// when the switch had no name for the id.
	/// </summary>
	private static AudioClip loadSoundHeroes (SoundHeroId sound_hero_id) {
		string name = soundNameHeroes (sound_hero_id);


		// Same guard as the background loader: it prevents a load of the bare folder path that a
		// null name would otherwise produce.
		if (name == null) {
			return null;
		}

		return loadAudioClip (path_heroes, name);
	}

	/// <summary>
	/// Returns the interface clip for an id, filling the UI cache on the first call. An id outside
	/// CLICK_01..END, or an id whose load failed, yields null.
	/// </summary>
	public static AudioClip getSoundUI (SoundUIId sound_ui_id) {
		// The whole UI set loads at once, so the first click sound pays for every interface clip.
		// A partial fill left by an exception is never retried.
		if (sound_ui_dictionary.Count == 0) {
			setSoundUI ();
		}
		
		AudioClip sound = null;
		// TryGetValue sets sound to null when the id has no entry, so the caller gets null and no
		// exception.
		sound_ui_dictionary.TryGetValue (sound_ui_id, out sound);
		
		return sound;
	}

	/// <summary>
	/// Fills the UI cache once. It starts at CLICK_01 and stops before the END sentinel. Every
	/// integer value in between gets an entry, and values with no case get null.
	/// </summary>
	private static void setSoundUI () {
		for (SoundUIId sound_ui = SoundUIId.CLICK_01; sound_ui < SoundUIId.END; sound_ui++) {
			sound_ui_dictionary.Add(sound_ui, loadSoundUI(sound_ui));
		}
	}
	
	/// <summary>
	/// Gives the asset file name under path_ui for each interface id. Several names repeat the id's
	/// own spelling, but each string must still match the stored file exactly.
	/// </summary>
	private static string soundNameUI (SoundUIId sound_ui_id) {
		switch (sound_ui_id) {
		case SoundUIId.CLICK_01:
			return "Interface_click_01";
		case SoundUIId.CLICK_02:
			return "UI_Click14";
		case SoundUIId.CLICK_CLOSE:
			return "UI_Close_Menu01";
		case SoundUIId.DLG_OPEN:
			return "Interface_menu_01";
		case SoundUIId.DLG_CLOSE:
			return "UI_DLG_Close";
		case SoundUIId.DLG_BANK_OPEN:
			return "Interface_coin";
		case SoundUIId.DLG_SHOP_OPEN:
			return "UI_Menu_Open_02";
		case SoundUIId.TOOLTIP_OPEN:
			return "Interface_Slide_01";
		case SoundUIId.INSERT_AMULET:
			return "UI_Amulet_Pick_01";
		case SoundUIId.INSERT_ITEM:
			return "Interface_itempick_01";
		case SoundUIId.HERO_LEVEL_UP:
			return "Interface_LevelUp_01";
		case SoundUIId.DRAG_HERO:
			return "UI_Swipe_01";
		case SoundUIId.DROP_HERO:
			return "UI_Interface_land";
		case SoundUIId.APPEAR_HERO:
			return "UI_Appear_01";
		case SoundUIId.CLICK_HERO_01:
			return "UI_Click_Monsters";
		case SoundUIId.CLICK_ERROR:
			return "UI_Click_Stop";
		case SoundUIId.BATTLE_CHEST_FALL:
			return "UI_Chest_fall";
		case SoundUIId.BATTLE_CHEST_OPEN:
			return "Interface_menu_02";
		case SoundUIId.AMULET_PICK:
			return "UI_Amulet_pick_02";
		case SoundUIId.AMULET_WHOOSH:
			return "UI_Amulet_Whoosh";
		case SoundUIId.BATTLE_START_01:
			return "battle-march-short";
		case SoundUIId.BATTLE_START_02:
			return "UI_Battle_start";
		case SoundUIId.BATTLE_START_04:
			return "UI_Battle_start_04";
		case SoundUIId.UI_NEW_STAR:
			return "UI_New_Star";
		case SoundUIId.UI_NEW_COLOR_STAR:
			return "UI_New_Color_Star";
		// The coin ids map one-to-one onto similarly numbered files. Adding a coin sound needs a
		// new enum value inside the loop range as well as a new case here.
		case SoundUIId.UI_Coin_01:
			return "UI_Coin_01";
		case SoundUIId.UI_Coin_02:
			return "UI_Coin_02";
		case SoundUIId.UI_Coin_03:
			return "UI_Coin_03";
		case SoundUIId.UI_Coin_04:
			return "UI_Coin_04";
		case SoundUIId.UI_Coin_05:
			return "UI_Coin_05";
		case SoundUIId.UI_Coin_06:
			return "UI_Coin_06";
		case SoundUIId.UI_Coin_07:
			return "UI_Coin_07";
		case SoundUIId.UI_CRAFT_01:
			return "UI_Craft_01";
		case SoundUIId.UI_CRAFT_02:
			return "UI_Craft_02";
		case SoundUIId.UI_CRAFT_03:
			return "UI_Craft_03";
		case SoundUIId.UI_MENU_04:
			return "UI_Menu_04";
		case SoundUIId.UI_MAP_CLICK_01:
			return "UI_Map_Click_01";
		case SoundUIId.UI_MAIN_CHEST:
			return "UI_Main_Chest";
		case SoundUIId.UI_ENERGY:
			return "UI_Energy";
		case SoundUIId.UI_SKILLS:
			return "UI_Skills";
		case SoundUIId.BIRDS_001:
			return "birds001";
		// An unnamed value in range lands here, and getSoundUI later returns null for it.
		default:
			return null;
		}
	}
	
	/// <summary>
	/// Resolves a UI id to its name and loads the clip, or returns null when there is no name.
	/// </summary>
	private static AudioClip loadSoundUI (SoundUIId sound_ui_id) {
		string name = soundNameUI (sound_ui_id);
		
		// Same guard as the other loaders: a null name would otherwise make loadAudioClip load the
		// folder path alone.
		if (name == null) {
			return null;
		}
		
		return loadAudioClip (path_ui, name);
	}

	/// <summary>
	/// Builds the Resources path by plain concatenation and loads the asset, returning it as an
	/// AudioClip. For CLICK_02 the parts are "SoundTest/UI/" and "UI_Click14", which give
	/// "SoundTest/UI/UI_Click14". Resources.Load takes a path relative to a Resources folder with
	/// no file extension, and returns null when nothing is found there.
	/// </summary>
	private static AudioClip loadAudioClip (string path, string name) {
		// The explicit cast passes null through unchanged. It throws InvalidCastException when the
		// object at that path is of another type, and that exception escapes through the fill loop
		// to the public getter that started the load.
		return (AudioClip) Resources.Load (string.Format ("{0}{1}", path, name));
	}
}

/*
 * Maps game units and skills to lists of sound ids, and turns one slot of such a list into an
 * AudioClip through SoundHelper.getSoundHeroes. setSoundToDictionary fills two static
 * dictionaries. One is keyed by BarrackItemId and holds eight ids per unit; the other is keyed by
 * SkillItemId and holds two or three ids per skill. It must run before the table lookups, or they
 * find nothing and return null. Each getAudioClip overload first checks the audio manager's mute
 * flag and effects volume, returns null when sound is off, and otherwise picks the list entry
 * whose position equals the integer value of the requested state enum.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All state sits in the two static dictionaries below, so every caller in the process reads and
/// rebuilds the same tables.
/// </summary>
public static class SoundHeroesFactory
{
	/// <summary>
	/// Unit table. getAudioClip indexes each list with (int)HeroesSoundStates. Every list
	/// registered here has exactly eight entries, so a state whose integer value is outside 0 to 7
	/// makes the List indexer throw ArgumentOutOfRangeException. The dictionary holds references to
	/// the lists built in setSoundHeroDictionary, not copies of them.
	/// </summary>
	static Dictionary<BarrackItemId, List<SoundHeroId>> sound_hero_dictionary = new Dictionary<BarrackItemId, List<SoundHeroId>>();
	/// <summary>
	/// Skill table, indexed with (int)SkillSoundStates. Almost every list here holds two entries;
	/// SKI_RING_OF_LUCK holds three. Its values use the same SoundHeroId enum as the unit table,
	/// and both CAST_SKILL and ATTACK ids appear in it.
	/// </summary>
	static Dictionary<SkillItemId, List<SoundHeroId>> sound_skill_dictionary = new Dictionary<SkillItemId, List<SoundHeroId>>();

	/// <summary>
	/// Inserts or overwrites. When the key already exists, the new list replaces the old one, so a
	/// later registration for the same unit wins. Repeated setup calls therefore do not raise the
	/// ArgumentException that Dictionary.Add throws for a duplicate key.
	/// </summary>
	static void addToDictionary(BarrackItemId barrack_item_id, List<SoundHeroId> sound_hero_idx)
	{
		if (sound_hero_dictionary.ContainsKey(barrack_item_id)){
			sound_hero_dictionary[barrack_item_id] = sound_hero_idx;
		}else{
			sound_hero_dictionary.Add(barrack_item_id, sound_hero_idx);
		}
	}

	/// <summary>
	/// Same insert-or-replace rule as the BarrackItemId overload, applied to the skill table. The
	/// key's static type decides which overload, and so which table, a call writes to.
	/// </summary>
	static void addToDictionary(SkillItemId skill_id, List<SoundHeroId> sound_hero_idx)
	{
		if (sound_skill_dictionary.ContainsKey(skill_id))
		{
			sound_skill_dictionary[skill_id] = sound_hero_idx;
		}else{
			sound_skill_dictionary.Add(skill_id, sound_hero_idx);
		}
	}

	/// <summary>
	/// Returns the clip for one state of one unit, or null. Null comes back when effects are muted
	/// or at zero volume, and when the unit has no registered list, which is every unit until
	/// setSoundToDictionary has run. Otherwise the result is whatever SoundHelper.getSoundHeroes
	/// gives for the chosen id. Example: HERO_SNIPER with a state whose integer value is 1 selects
	/// NO_SOUND_ID. Unlike the SoundHeroId overload, this path passes that id to SoundHelper
	/// without filtering it out.
	/// </summary>
	public static AudioClip getAudioClip(BarrackItemId barrack_item_id, HeroesSoundStates heroes_sound_states)
	{
		// The sound-off test runs before any lookup. While sound is off, even an unregistered unit
		// or an out-of-range state returns null instead of throwing. A valueFx of exactly 0.0
		// counts as off, and so does any negative value.
		if (Managers.audioManager().volumeMute || Managers.audioManager().valueFx <= 0.0f)
		return null;
	
		List<SoundHeroId> sound_hero_idx_collection = null;
		// On a miss, TryGetValue writes null into the out variable, and the null check below
		// relies on that to treat unregistered units.
		sound_hero_dictionary.TryGetValue(barrack_item_id, out sound_hero_idx_collection);
		if (sound_hero_idx_collection != null){
			// The enum's integer value is used directly as the list position, so the order of the
			// Add calls in setSoundHeroDictionary has to follow the order of the HeroesSoundStates
			// values. For HERO_WAR_MASTER, integer 0 gives PREPARE_05 and integer 7 gives
			// DEATH_07.
			return SoundHelper.getSoundHeroes(sound_hero_idx_collection[(int)heroes_sound_states]);
		}
		return null;
	}

	/// <summary>
	/// Skill counterpart of the unit overload. It has the same sound-off check and returns null on
	/// a missing key, and the state's integer value indexes the skill's short list. Example:
	/// SKI_LINA_SKILL_2 gives CAST_SKILL_04 at 0 and ATTACK_17 at 1, and SKI_RING_OF_LUCK
	/// additionally has CAST_SKILL_29 at 2.
	/// </summary>
	public static AudioClip getAudioClip(SkillItemId skill_id, SkillSoundStates skill_sound_states)
	{		
		if (Managers.audioManager().volumeMute || Managers.audioManager().valueFx <= 0.0f)
		return null;
	
		List<SoundHeroId> sound_skill_idx_collection = null;
		sound_skill_dictionary.TryGetValue(skill_id, out sound_skill_idx_collection);
		if (sound_skill_idx_collection != null){			
			// The entry count is not checked here. An integer state of 2 finds an entry only for
			// SKI_RING_OF_LUCK; for every other registered skill the List indexer throws
			// ArgumentOutOfRangeException. NO_SOUND_ID entries are passed on unchanged.
			return SoundHelper.getSoundHeroes(sound_skill_idx_collection[(int)skill_sound_states]);
		}
		return null;
	}

	/// <summary>
	/// Resolves one sound id directly without touching either table, so it gives a result even
	/// before setSoundToDictionary has run. It returns null when sound is off or when the id is
	/// NO_SOUND_ID, and otherwise returns what SoundHelper.getSoundHeroes gives.
	/// </summary>
	public static AudioClip getAudioClip(SoundHeroId sound_hero_id)
	{
		if (Managers.audioManager().volumeMute || Managers.audioManager().valueFx <= 0.0f)
		return null;
	
		// NO_SOUND_ID is screened out only on this path. The two table overloads forward
		// NO_SOUND_ID entries from their lists as they are.
		if (sound_hero_id != SoundHeroId.NO_SOUND_ID)
			return SoundHelper.getSoundHeroes(sound_hero_id);

		return null;
	}

	/// <summary>
	/// Builds both tables. Call it once before using the table-based getAudioClip overloads, or
	/// they return null for every key. A second call builds every list again as a new object and
	/// replaces the stored one through addToDictionary, without throwing.
	/// </summary>
	public static void setSoundToDictionary()
	{	
		// The two calls write to separate dictionaries and neither reads the other, so their order
		// does not change the result.
		setSoundHeroDictionary();		
		setSoundSkillDictionary();
	}

	/// <summary>
	/// Registers one eight-entry list per unit. By id prefix, most blocks follow the layout
	/// PREPARE, ATTACK, then NO_SOUND_ID or a CAST_SKILL or ATTACK id, then ATTACK, CRIT,
	/// CELEBRATE, DAMAGE and DEATH. Only position matters to the lookup, so inserting or dropping
	/// one Add shifts every later slot onto a different state for that unit.
	/// </summary>
	static void setSoundHeroDictionary()
	{
		// One variable is reused for all blocks. Each block starts by assigning a fresh List
		// because the dictionary keeps the reference. Adding to an already registered list would
		// change that earlier unit's sounds and push its entries past eight.
		List<SoundHeroId> sound_hero_idx_collection = null;

		// Warmaster
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Warmaster's third slot is NO_SOUND_ID. A state with integer value 2 therefore hands
		// NO_SOUND_ID to SoundHelper rather than returning null.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_05);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_09);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_11);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_03);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_08);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_07);
		addToDictionary(BarrackItemId.HERO_WAR_MASTER, sound_hero_idx_collection);

		// Lina
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Lina has a real id, ATTACK_04, in the third slot where Warmaster has NO_SOUND_ID. Her
		// fourth and fifth slots, ATTACK_23 and CRIT_16, recur for the Prophet, Pugna and Deamon
		// blocks.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_08);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_04);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_04);
		addToDictionary(BarrackItemId.HERO_LINA, sound_hero_idx_collection);

		// Sniper
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Here the second slot, not the third, is NO_SOUND_ID. For this unit integer state 1
		// resolves to NO_SOUND_ID, while state 2 gives ATTACK_05.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_02);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_05);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_18);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_10);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_01);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_11);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_01);
		addToDictionary(BarrackItemId.HERO_SNIPER, sound_hero_idx_collection);

		// Samurai
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Same shape as Warmaster, with NO_SOUND_ID only in the third slot and a distinct id in
		// each of the other seven.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_06);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_10);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_16);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_08);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_09);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_06);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_08);
		addToDictionary(BarrackItemId.HERO_SAMURAI, sound_hero_idx_collection);

		// =============== Lifestealer ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Identical entries to the HERO_FROZZY block further down, but built as a separate list.
		// Editing one block therefore leaves the other unit's sounds unchanged.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_08);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_22);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_14);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_04);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_04);
		addToDictionary(BarrackItemId.HERO_LIFESTEALER_GIRL, sound_hero_idx_collection);
		// =============== Paladin ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Shares PREPARE_05, ATTACK_09, CELEBRATE_08 and DAMAGE_05 with Warmaster. It differs only
		// in the fourth, fifth and last slots: ATTACK_19, CRIT_11 and DEATH_06.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_05);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_09);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_19);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_11);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_08);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_06);
		addToDictionary(BarrackItemId.HERO_PALLADIN, sound_hero_idx_collection);

		// =============== Medusa ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The first slot holds CELEBRATE_06 rather than a PREPARE id. Nothing in the code checks
		// id prefixes, so any SoundHeroId may sit in any slot.
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_06);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_07);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_38);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_18);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_10);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_07);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_19);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_05);
		addToDictionary(BarrackItemId.HERO_MEDUZA, sound_hero_idx_collection);

		// ================ Zeus ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// All eight slots hold real ids. Integer state 2 gives ATTACK_03 instead of NO_SOUND_ID.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_03);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_06);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_03);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_37);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_17);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_04);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_03);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_03);
		addToDictionary(BarrackItemId.HERO_ZEVS, sound_hero_idx_collection);

		// ================= AXE ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Its fourth and fifth slots repeat Paladin's ATTACK_19 and CRIT_11. The first, second,
		// sixth, seventh and eighth slots are unique to this unit.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_01);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_01);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_19);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_11);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_03);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_02);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_02);
		addToDictionary(BarrackItemId.HERO_AXE, sound_hero_idx_collection);

		// ================ Prophet ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The three Prophet blocks put CAST_SKILL_03 in the third slot. Apart from that slot they
		// match Lina's list id for id.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_08);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_03);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_04);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_04);
		addToDictionary(BarrackItemId.HERO_PROPHET_1, sound_hero_idx_collection);

		// Second Prophet key with the same eight ids as HERO_PROPHET_1. It is a separate list, so
		// either block can be changed without affecting the other.
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_08);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_03);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_04);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_04);
		addToDictionary(BarrackItemId.HERO_PROPHET_2, sound_hero_idx_collection);

		// Third Prophet key, again with the same ids in the same positions as the two blocks
		// above.
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_08);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_03);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_04);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_04);
		addToDictionary(BarrackItemId.HERO_PROPHET_3, sound_hero_idx_collection);

		// ================ Huskar ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// These entries are stored under BarrackItemId.HERO_SKELETON. That key is the one a caller
		// must pass to get them.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_14);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_32);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_38);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_18);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_10);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_12);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_18);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_21);
		addToDictionary(BarrackItemId.HERO_SKELETON, sound_hero_idx_collection);

		// Pugna
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Slots four and five, ATTACK_23 and CRIT_16, match Lina and the Prophets. The third slot
		// holds ATTACK_36.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_08);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_26);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_36);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_13);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_07);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_11);
		addToDictionary(BarrackItemId.HERO_PUGNA, sound_hero_idx_collection);

		// EarthShaker
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CELEBRATE_02 appears twice, in the first and sixth slots, so integer states 0 and 5
		// resolve to the same id for this unit.
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_02);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_35);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_02);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_01);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_02);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_01);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_19);
		addToDictionary(BarrackItemId.HERO_EARTHSHAKER, sound_hero_idx_collection);

		// Golem
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Same doubling as EarthShaker: CELEBRATE_19 fills both the first and the sixth slot.
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_19);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_33);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_15);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_07);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_19);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_15);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_17);
		addToDictionary(BarrackItemId.HERO_GOLEM, sound_hero_idx_collection);

		// ================= King Pudge ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Standard layout, with NO_SOUND_ID in the third slot and its own PREPARE, ATTACK,
		// CELEBRATE, DAMAGE and DEATH ids.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_13);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_24);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_12);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_04);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_10);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_21);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_09);
		addToDictionary(BarrackItemId.HERO_PUDGE, sound_hero_idx_collection);

		// ================= Naix ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Same eight ids as the MOB_NAIX block later on. The keys differ, so each lookup reaches
		// its own list instance.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_15);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_30);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_41);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_15);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_16);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_12);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_14);
		addToDictionary(BarrackItemId.HERO_NAIX_BOSS, sound_hero_idx_collection);

		// =============== Kentavr Melee ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Kentavr 1 and Kentavr 2 carry identical ids. Kentavr 3 differs only in the fourth and
		// fifth slots, where it holds ATTACK_14 and CRIT_06.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_07);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_25);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_11);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_03);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_11);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_08);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_10);
		addToDictionary(BarrackItemId.HERO_KENTAVR_1, sound_hero_idx_collection);

		// =============== Kentavr Range ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Copy of the HERO_KENTAVR_1 list under the HERO_KENTAVR_2 key.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_07);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_25);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_11);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_03);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_11);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_08);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_10);
		addToDictionary(BarrackItemId.HERO_KENTAVR_2, sound_hero_idx_collection);

		// =============== Kentavr Magic ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Keeps Kentavr's PREPARE_07, ATTACK_25, CELEBRATE_11, DAMAGE_08 and DEATH_10 but swaps in
		// ATTACK_14 and CRIT_06.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_07);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_25);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_14);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_06);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_11);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_08);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_10);
		addToDictionary(BarrackItemId.HERO_KENTAVR_3, sound_hero_idx_collection);

		// ================= Møñtrøll Buha ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Slots four and five, ATTACK_41 and CRIT_15, also appear for both Naix keys and
		// MOB_PUMPKIN_NEAR.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_10);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_28);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_41);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_15);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_15);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_10);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_13);
		addToDictionary(BarrackItemId.HERO_TROLL, sound_hero_idx_collection);

		// ================= Møñtrøll Boss ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The third slot holds CAST_SKILL_06 and the fourth is NO_SOUND_ID, the reverse of most
		// blocks. For this unit, integer state 2 gives the cast id and state 3 gives NO_SOUND_ID.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_09);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_27);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_06);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_02);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_14);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_09);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_12);
		addToDictionary(BarrackItemId.HERO_TROLL_BOSS, sound_hero_idx_collection);

		// ================= Grifon ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Same ids as MOB_GRIFON_1 and MOB_GRIFON_2 below. Three separate keys each get their own
		// list.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_07);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_39);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_13);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_05);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_21);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_17);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_20);
		addToDictionary(BarrackItemId.HERO_GRIFON, sound_hero_idx_collection);

		// ================= Frozzy ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Matches the Lifestealer block entry for entry, including NO_SOUND_ID in the third slot.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_08);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_22);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_14);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_05);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_04);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_04);
		addToDictionary(BarrackItemId.HERO_FROZZY, sound_hero_idx_collection);

		// Shadow Warrior
		sound_hero_idx_collection = new List<SoundHeroId>();
		// All eight slots hold distinct real ids and none is NO_SOUND_ID, so every state in range
		// reaches SoundHelper with a real id.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_25);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_50);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_51);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_49);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_18);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_30);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_29);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_30);
		addToDictionary(BarrackItemId.HERO_SHADOW_WARRIOR, sound_hero_idx_collection);

		// Doctor Skillet
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Like Shadow Warrior, every slot is a real id. The three ATTACK ids here, 63, 61 and 62,
		// are not in ascending order; only their positions matter.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_31);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_63);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_61);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_62);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_22);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_36);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_35);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_36);
		addToDictionary(BarrackItemId.HERO_DOCTOR_SKILLET, sound_hero_idx_collection);

		// ================= Gobline Melee ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The three goblin keys share their PREPARE, ATTACK, CELEBRATE, DAMAGE and DEATH ids.
		// MOB_GOBLIN_SWORD repeats this MOB_GOBLIN_SPEAR list exactly.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_12);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_34);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_15);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_07);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_20);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_16);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_18);
		addToDictionary(BarrackItemId.MOB_GOBLIN_SPEAR, sound_hero_idx_collection);

		// ================= Gobline Range ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Differs from the other goblins only in slots three to five, which hold ATTACK_04,
		// ATTACK_23 and CRIT_16, the same three ids Lina uses there.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_12);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_34);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_20);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_16);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_18);
		addToDictionary(BarrackItemId.MOB_GOBLIN_STUFF, sound_hero_idx_collection);

		// ================= Gobline Magic ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Same entries as MOB_GOBLIN_SPEAR, under its own key and list.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_12);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_34);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_15);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_07);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_20);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_16);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_18);
		addToDictionary(BarrackItemId.MOB_GOBLIN_SWORD, sound_hero_idx_collection);

		// ================= Oni ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Standard layout with NO_SOUND_ID in the third slot. The other seven ids appear in no
		// other block.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_28);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_54);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_58);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_21);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_33);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_32);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_33);
		addToDictionary(BarrackItemId.MOB_ONI, sound_hero_idx_collection);

		// =============== Grifon ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// First mob Grifon key, with the same ids as HERO_GRIFON.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_07);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_39);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_13);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_05);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_21);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_17);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_20);		
		addToDictionary(BarrackItemId.MOB_GRIFON_1, sound_hero_idx_collection);

		// =============== Grifon ===============
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Second mob Grifon key, again the same ids and a separate list.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_07);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_39);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_13);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_05);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_21);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_17);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_20);		
		addToDictionary(BarrackItemId.MOB_GRIFON_2, sound_hero_idx_collection);

		// ================= Creeper ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The third slot holds ATTACK_38, which also fills that slot for Medusa and HERO_SKELETON.
		// CRIT_13 is shared with MOB_PUMPKIN.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_16);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_31);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_38);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_21);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_13);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_18);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_14);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_16);
		addToDictionary(BarrackItemId.MOB_CREEPER, sound_hero_idx_collection);

		// ================= Pagurian ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Standard layout with NO_SOUND_ID in the third slot.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_17);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_40);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_20);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_12);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_22);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_20);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_22);
		addToDictionary(BarrackItemId.MOB_PAGURIAN, sound_hero_idx_collection);

		// ================= Pumpkin ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// MOB_PUMPKIN and MOB_PUMPKIN_NEAR share slots one, two, six, seven and eight and differ
		// only in the middle three.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_11);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_29);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_36);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_21);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_13);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_17);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_13);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_15);
		addToDictionary(BarrackItemId.MOB_PUMPKIN, sound_hero_idx_collection);

		// ================= Pumpkin ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The near variant puts NO_SOUND_ID, ATTACK_41 and CRIT_15 in slots three to five, where
		// MOB_PUMPKIN has ATTACK_36, ATTACK_21 and CRIT_13.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_11);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_29);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_41);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_15);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_17);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_13);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_15);
		addToDictionary(BarrackItemId.MOB_PUMPKIN_NEAR, sound_hero_idx_collection);
		
		// ================= Naix ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Mob Naix key, carrying the same eight ids as HERO_NAIX_BOSS.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_15);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_30);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_41);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_15);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_16);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_12);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_14);
		addToDictionary(BarrackItemId.MOB_NAIX, sound_hero_idx_collection);

		// ================= Abbomination ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Slots four and five reuse ATTACK_19 and CRIT_11, as Paladin and Axe do.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_23);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_46);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_19);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_11);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_28);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_27);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_28);
		addToDictionary(BarrackItemId.MOB_ABOMINATION, sound_hero_idx_collection);

		// ================= Carnivorous Flower ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// All eight slots hold real ids, with ATTACK_55 in the third slot.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_26);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_52);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_55);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_56);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_19);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_31);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_30);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_31);
		addToDictionary(BarrackItemId.MOB_CARNIVOROUS_FLOWER, sound_hero_idx_collection);

		// ================= Guardian Wasp ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Standard layout with NO_SOUND_ID in the third slot.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_27);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_53);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_57);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_20);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_32);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_31);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_32);
		addToDictionary(BarrackItemId.MOB_WASP, sound_hero_idx_collection);

		// ================= Satano ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_34 fills both the fourth and fifth slots, in place of an ATTACK and a CRIT
		// id. Integer states 3 and 4 therefore resolve to the same id.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_20);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_43);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_34);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_34);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_25);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_24);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_25);
		addToDictionary(BarrackItemId.BOSS_SATANO, sound_hero_idx_collection);

		// ================= TrollKing ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Standard layout. ATTACK_17 in the fourth slot is also the second id of SKI_LINA_SKILL_2
		// in the skill table.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_18);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_42);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_17);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_09);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_23);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_22);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_23);
		addToDictionary(BarrackItemId.BOSS_TROLLKING, sound_hero_idx_collection);

		// ================= Death ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_27 in the third slot, shared with BOSS_NECROKNIGHT. Slots four and five,
		// ATTACK_16 and CRIT_08, match Samurai.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_19);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_32);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_27);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_16);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_08);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_24);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_23);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_24);
		addToDictionary(BarrackItemId.BOSS_DEATH, sound_hero_idx_collection);

		// ================= Deamon ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Standard layout, with Lina's ATTACK_23 and CRIT_16 in slots four and five.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_21);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_44);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		sound_hero_idx_collection.Add(SoundHeroId.CRIT_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_26);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_25);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_26);
		addToDictionary(BarrackItemId.BOSS_DEAMON, sound_hero_idx_collection);

		// ================= NecroKnight ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// ATTACK_16 fills both the fourth and fifth slots, so those two states play the same id.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_22);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_45);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_27);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_16);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_16);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_27);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_26);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_27);
		addToDictionary(BarrackItemId.BOSS_NECROKNIGHT, sound_hero_idx_collection);

		// ================= Hecatonheires ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// ATTACK_48 is doubled in the fourth and fifth slots, after NO_SOUND_ID in the third.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_24);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_47);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_48);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_48);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_29);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_28);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_29);
		addToDictionary(BarrackItemId.BOSS_HECATONCHEIRES, sound_hero_idx_collection);

		// ================= BlackWidow ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Slots three to five are all NO_SOUND_ID. The list still needs all eight Adds so that the
		// CELEBRATE, DAMAGE and DEATH ids stay at positions 5, 6 and 7.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_29);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_59);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_34);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_33);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_34);
		addToDictionary(BarrackItemId.BOSS_BLACK_WIDOW, sound_hero_idx_collection);

		// ================= AsianDragon ================
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Same pattern as BOSS_BLACK_WIDOW: three NO_SOUND_ID placeholders keep the last three ids
		// at positions 5 to 7.
		sound_hero_idx_collection.Add(SoundHeroId.PREPARE_30);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_60);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.CELEBRATE_35);
		sound_hero_idx_collection.Add(SoundHeroId.DAMAGE_34);
		sound_hero_idx_collection.Add(SoundHeroId.DEATH_35);
		addToDictionary(BarrackItemId.BOSS_ASIAN_DRAGON, sound_hero_idx_collection);

	}
	
	/// <summary>
	/// Registers the skill table. Most lists put a CAST_SKILL id at index 0 and NO_SOUND_ID at
	/// index 1; a few skills carry a second real id at index 1. getAudioClip indexes these
	/// positions with the integer value of SkillSoundStates.
	/// </summary>
	static void setSoundSkillDictionary()
	{
		// The variable is reused as in setSoundHeroDictionary. Each block needs its fresh List for
		// the same reason: the stored reference would otherwise pick up the next skill's Adds.
		List<SoundHeroId> sound_hero_idx_collection = null;

		//skAxe1 - Battle Hunger
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Integer state 0 gives CAST_SKILL_12. State 1 gives NO_SOUND_ID, which the skill lookup
		// forwards to SoundHelper unfiltered.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_12);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_AXE_SKILL_1, sound_hero_idx_collection);

		//skEarthShaker1 - Fissure
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Index 0 is CAST_SKILL_01 and index 1 is NO_SOUND_ID.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_01);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_EARTHSHAKER_SKILL_1, sound_hero_idx_collection);

		//skPugna1 - Decrepify
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_19 is also the first id of SKI_PUDGE_SKILL_1.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_19);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PUGNA_SKILL_1, sound_hero_idx_collection);

		//skPugna2 - Nether Blast
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_16 is also the first id of SKI_SAMURAI_SKILL_1.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_16);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PUGNA_SKILL_2, sound_hero_idx_collection);

		//skLina1 - Dragon Slave
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_07);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_LINA_SKILL_1, sound_hero_idx_collection);

		//skLina2 - Flame Cry
		sound_hero_idx_collection = new List<SoundHeroId>();
		// One of the skills whose second slot holds a real id: integer state 1 gives ATTACK_17
		// rather than NO_SOUND_ID.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_04);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_17);
		addToDictionary(SkillItemId.SKI_LINA_SKILL_2, sound_hero_idx_collection);

		//skSkeleton1 - Strike
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Both slots are ATTACK ids, ATTACK_38 then ATTACK_23, with no CAST_SKILL id in this list.
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_38);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		addToDictionary(SkillItemId.SKI_SKELETON_SKILL_1, sound_hero_idx_collection);

		//skAssassingirl1 - Stun
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The first slot holds ATTACK_22 instead of a CAST_SKILL id.
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_22);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_ASSASSINGIRL_SKILL_1, sound_hero_idx_collection);

		//skNaixBoss1 - Unholy Plunder
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_14 at index 0. The same id opens several other lists, among them both Kentavr
		// 3 and Troll boss entries and the mana elixir.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_14);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_NAIXBOSS_SKILL_1, sound_hero_idx_collection);

		//skSamurai1
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_16);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_SAMURAI_SKILL_1, sound_hero_idx_collection);
		
		//skMedusa1
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Both slots hold cast ids, CAST_SKILL_24 at index 0 and CAST_SKILL_23 at index 1, so
		// neither state gets NO_SOUND_ID.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_24);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_23);  
		addToDictionary(SkillItemId.SKI_MEDUSA_SKILL_1, sound_hero_idx_collection);
		
		//skWarmaster1 - Healing Ward
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_08 at index 0, also used by SKI_RING_INVICTUS.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_08);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_WARMASTER_SKILL_1, sound_hero_idx_collection);
		
		//skProphetPupil1 - Crippling Fear
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_06 here is the same id HERO_TROLL_BOSS has in its third unit slot and
		// SKI_TROLL_SKILL_1 has at index 0.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_06);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PROPHETPUPIL_SKILL_1, sound_hero_idx_collection);

		// skKentavr3Skill1-Точный атака
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_18 at index 0. It is reused by SKI_PALADIN_SKILL_2, both rings of fate and
		// ruby, the health elixir and SKI_RING_OF_LUCK.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_18);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_KENTAVR3_SKILL_1, sound_hero_idx_collection);
		
		// skKentavr3Skill2-Одиночный снаряд
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_14);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_KENTAVR3_SKILL_2, sound_hero_idx_collection);
		
		// skProphetMelee
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Prophet skills get keys of their own here, separate from the three HERO_PROPHET unit
		// keys.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_17);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PROPHET_SKILL_1, sound_hero_idx_collection);

		// skProphetRange
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_26);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PROPHET_SKILL_2, sound_hero_idx_collection);
		
		// skKentavr1Shield-Удар щитом
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_02);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_KENTAVR1_SKILL_1, sound_hero_idx_collection);
		
		// skTrollBossAxe1
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Like SKI_SKELETON_SKILL_1, both slots are ATTACK ids, and index 1 is ATTACK_23 in both
		// lists.
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_36);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_23);
		addToDictionary(SkillItemId.SKI_TROLLBOSS_SKILL_1, sound_hero_idx_collection);

		// skTrollBossRange1
		sound_hero_idx_collection = new List<SoundHeroId>();
		// SKI_TROLLBOSS_SKILL_2 and SKI_TROLLBOSS_SKILL_3 register identical but separate lists.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_14);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_TROLLBOSS_SKILL_2, sound_hero_idx_collection);
		
		// skTrollBossMagic1
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_14);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_TROLLBOSS_SKILL_3, sound_hero_idx_collection);
		
		// skZeusSkill1 - Heavendly Grace
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_21);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_ZEUS_SKILL_1, sound_hero_idx_collection);

		// skZeusSkill2 - Tongs vzl
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_22);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_ZEUS_SKILL_2, sound_hero_idx_collection);

		// skTroll
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_06);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_TROLL_SKILL_1, sound_hero_idx_collection);

		// Golem1 Shield
		sound_hero_idx_collection = new List<SoundHeroId>();
		// ATTACK_17 in the first slot, the same id SKI_LINA_SKILL_2 plays at index 1.
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_17);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_GOLEM_SKILL_1, sound_hero_idx_collection);
		
		// skPudgeSkill1 - Hook
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_19);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PUDGE_SKILL_1, sound_hero_idx_collection);
		
		// skPaladin1
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_14);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PALADIN_SKILL_1, sound_hero_idx_collection);

		// skPaladin2
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_18);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PALADIN_SKILL_2, sound_hero_idx_collection);

		//skSniper1 - Shrapnel 
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The second slot holds ATTACK_18, so integer state 1 plays a real id for this skill.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_05);
		sound_hero_idx_collection.Add(SoundHeroId.ATTACK_18);
		addToDictionary(SkillItemId.SKI_SNIPER_SKILL_1, sound_hero_idx_collection);

		//skKentavr2Skill - Balck Hole
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_25 at index 0, shared with SKI_PROPHETMAG_SKILL_1 below.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_25);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_KENTAVR2_SKILL_1, sound_hero_idx_collection);

		//skProphetMagSkill1
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_25);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PROPHETMAG_SKILL_1, sound_hero_idx_collection);

		//skGrifon1Skill - Chain Lightning
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_33 at index 0. It is shared with several item keys below and with index 1 of
		// SKI_DOCTOR_SKILLET_SKILL_1.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_33);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_GRIFON1_SKILL_1, sound_hero_idx_collection);

		//skFrozzySkill1 - Frost Armor
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_35);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_FROZZY_SKILL_1, sound_hero_idx_collection);

		//skSword
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Both slots are NO_SOUND_ID. Every lookup for this registered key passes NO_SOUND_ID to
		// SoundHelper, whereas an unregistered key returns null before SoundHelper is reached.
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_SHADOW_WARRIOR_SKILL_1, sound_hero_idx_collection);

		//skBlink
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_24);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_SHADOW_WARRIOR_SKILL_2, sound_hero_idx_collection);

		//skDoctor1
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Both slots hold cast ids: CAST_SKILL_34 at index 0 and CAST_SKILL_33 at index 1.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_34);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_33);
		addToDictionary(SkillItemId.SKI_DOCTOR_SKILLET_SKILL_1, sound_hero_idx_collection);

		//skDoctor2
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_34);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_DOCTOR_SKILLET_SKILL_2, sound_hero_idx_collection);

		//RingOfLuck
		sound_hero_idx_collection = new List<SoundHeroId>();
		// The only three-entry list in this table: index 1 is NO_SOUND_ID and index 2 is
		// CAST_SKILL_29. An integer state of 2 has an entry for this key alone.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_18);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_29);
		addToDictionary(SkillItemId.SKI_RING_OF_LUCK, sound_hero_idx_collection);

		//RingOfHealth
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_07);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_RING_OF_HEALTH, sound_hero_idx_collection);

		//VeerNezhnosti 
		sound_hero_idx_collection = new List<SoundHeroId>();
		// CAST_SKILL_29 at index 0, shared with SKI_FAN_OF_RAGE and SKI_PEDANT_OF_SILENCE at the
		// end of the table.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_29);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_VEER_NEZHNOSTI, sound_hero_idx_collection);

		//GoldNakonechnik
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_33);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_GOLD_NAKONECHNIK, sound_hero_idx_collection);

		//BraceletAntizashiti 
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_34);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_BRASLET_ANTIZASHITI, sound_hero_idx_collection);

		//BraceletAntiataki 
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_33);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_BRASLET_ANTIATAKI, sound_hero_idx_collection);

		// ringZashiti
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_32);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_RING_ZASHITI, sound_hero_idx_collection);

		//molSkill1 - молний шторм - ice version
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_30);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_ICE_MOLNIYA, sound_hero_idx_collection);

		// vihIceSkill1 - тотем - ice version
		sound_hero_idx_collection = new List<SoundHeroId>();
		// SKI_PRE_NIKULUS and SKI_NIKULUS both map to CAST_SKILL_31, each in its own list.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_31);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PRE_NIKULUS, sound_hero_idx_collection);

		// Nikulus
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_31);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_NIKULUS, sound_hero_idx_collection);

		//shinSkill2
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_33);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_SHINOGAMI, sound_hero_idx_collection);

		// Elixir Health
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Index 0 is CAST_SKILL_18, the same id as SKI_RUBY_RING and SKI_RING_OF_FATE.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_18);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_ELIXIR_HEALTH, sound_hero_idx_collection);


		// Elixir Mana
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_14);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_ELIXIR_MANA, sound_hero_idx_collection);

		// Scroll_Molnii
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_30);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_SCROLL_MOLNII, sound_hero_idx_collection);

		// RingInvictus
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_08);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_RING_INVICTUS, sound_hero_idx_collection);

		// RubyRing
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_18);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_RUBY_RING, sound_hero_idx_collection);

		// RingOfFate
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_18);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_RING_OF_FATE, sound_hero_idx_collection);

		// FanOfRage
		sound_hero_idx_collection = new List<SoundHeroId>();
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_29);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_FAN_OF_RAGE, sound_hero_idx_collection);

		// PedastOfSilence
		sound_hero_idx_collection = new List<SoundHeroId>();
		// Last registration in the table. After this, every skill key listed here resolves, and
		// any other SkillItemId returns null from getAudioClip.
		sound_hero_idx_collection.Add(SoundHeroId.CAST_SKILL_29);
		sound_hero_idx_collection.Add(SoundHeroId.NO_SOUND_ID);
		addToDictionary(SkillItemId.SKI_PEDANT_OF_SILENCE, sound_hero_idx_collection);
	}
}

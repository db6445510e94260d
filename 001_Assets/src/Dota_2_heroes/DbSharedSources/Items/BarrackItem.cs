/*
 * Describes a unit type that can be recruited from the barrack and decodes it from a binary
 * stream. fromBytes reads the scalar fields and passes the same reader on to the nested MainStats,
 * StarStatsDelta, BarrackItemBattleProperties and RuneSetsIds objects, so the call order fixes the
 * order of those blocks in the stream. The battle properties and neededRunesForLevel forward to
 * the nested objects. neededSoulsForBuy is a static price table keyed by id.
 */
using System;
using System.Collections.Generic;

public class BarrackItem
{
	public BarrackItemId barrack_item_id;
	public byte barrack_idx;
	public UInt16 req_level;
	public int crystal_cost;
	public int gold_cost;

	/// <summary>
	/// The nested stat objects are created up front because fromBytes fills them in place rather
	/// than replacing them.
	/// </summary>
	public MainStats main_stats = new MainStats();
	public StarStatsDelta stars_stats_delta = new StarStatsDelta();

	public BarrackItemBattleProperties battle_properties = new BarrackItemBattleProperties();
	public RuneSetsIds runes_sets_ids = new RuneSetsIds();

	public SkillItemId skill_item1_id;
	public SkillItemId skill_item2_id;
	public SkillItemId skill_item3_id;

	public CharacterClassId character_class_id;
	public Int16 max_energy;
	public UInt64 power;
	
	
	public BarrackItem()
	{
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		barrack_item_id = (BarrackItemId)bytes.ReadUInt16();
		barrack_idx = bytes.ReadByte();
		req_level = bytes.ReadUInt16();
		crystal_cost = bytes.ReadInt32();
		gold_cost = bytes.ReadInt32();
		// MainStats is read in its full fixed-width form, not the compact tagged form.
		main_stats.fromBytes(bytes);
		stars_stats_delta.fromBytes(bytes);
		battle_properties.fromBytes(bytes);

		runes_sets_ids.fromBytes(bytes);

		skill_item1_id = (SkillItemId)bytes.ReadUInt16();
		skill_item2_id = (SkillItemId)bytes.ReadUInt16();
		skill_item3_id = (SkillItemId)bytes.ReadUInt16();
		
		character_class_id = (CharacterClassId)bytes.ReadByte();
		max_energy = bytes.ReadInt16();
		power = bytes.ReadUInt64();
	}

	public bool canBeBoughtInBarrack
	{
		get
		{
			// Only index 0 counts as buyable; any other barrack_idx makes this false.
			return barrack_idx == 0;
		}
	}

	public bool isHealer
	{
		get {return battle_properties.isHealer;}
	}

	public bool isMelee
	{
		get {return battle_properties.isMelee;}
	}

	public bool isMultiple
	{
		get {return battle_properties.isMultiple;}
	}

	public AttackType attackType
	{
		get {return battle_properties.attackType;}
	}

	public List<AttackType> unitImmunities
	{
		get
		{
			return battle_properties.unitImmunities();
		}
	}

	public NeededRunesForLevel neededRunesForLevel(byte level)
	{
		return runes_sets_ids.neededRunesForLevel(level);
	}

	public static byte neededSoulsForBuy(BarrackItemId barrack_item_id)
	{
		// Soul price by id is 0, 5, 10, 70 or 100 for the listed heroes, and 30 for any id not
		// listed.
		switch (barrack_item_id)
		{
			case BarrackItemId.HERO_WAR_MASTER:
			case BarrackItemId.HERO_LIFESTEALER_GIRL:      	return 0;

			case BarrackItemId.HERO_SKELETON:				return 5;

			case BarrackItemId.HERO_SAMURAI:
			case BarrackItemId.HERO_PALLADIN:
			case BarrackItemId.HERO_AXE:
			case BarrackItemId.HERO_TROLL:
			case BarrackItemId.HERO_TROLL_BOSS:            	return 10;

			case BarrackItemId.HERO_PROPHET_2:			
			case BarrackItemId.HERO_PROPHET_3:
			case BarrackItemId.HERO_PUGNA:
			case BarrackItemId.HERO_EARTHSHAKER:
			case BarrackItemId.HERO_GOLEM:
			case BarrackItemId.HERO_KENTAVR_1:
			case BarrackItemId.HERO_FROZZY:
			case BarrackItemId.HERO_SHADOW_WARRIOR:
			case BarrackItemId.HERO_DOCTOR_SKILLET:			return 70;

			case BarrackItemId.HERO_MEDUZA:
			case BarrackItemId.HERO_ZEVS:	
			case BarrackItemId.HERO_KENTAVR_2:
			case BarrackItemId.HERO_KENTAVR_3:
			case BarrackItemId.HERO_GRIFON:	           		return 100;
		
			default:  										return 30;
		}
	}
}

/*
 * Decodes a unit's immunity mask, attack type and flag byte, and answers questions about them by
 * testing bits.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class BarrackItemBattleProperties
{
	private const byte IS_FAR = 0x01;
	private const byte IS_MULTIPLE = 0x02;
	private const byte IS_CLEVER = 0x04;


	public Int16 immunities;
	public AttackType attack_type;
	public byte flags;

	public BarrackItemBattleProperties()
	{
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		immunities = bytes.ReadInt16();
		attack_type = (AttackType)bytes.ReadByte();
		flags = bytes.ReadByte();
	}

	public bool isHealer
	{
		get {return attack_type == AttackType.ATTACK_TYPE_HEALING;}
	}

	public bool isMelee
	{
		// Melee means the IS_FAR bit is clear, so for flags 0x03 isMelee is false and isMultiple
		// is true.
		get {return (flags & IS_FAR) == 0;}
	}

	public bool isMultiple
	{
		get {return (flags & IS_MULTIPLE) != 0;}
	}

	public AttackType attackType
	{
		get {return attack_type;}
	}

	public List<AttackType> unitImmunities()
	{

		List<AttackType> immunities_list = new List<AttackType>();

		int bit_number_count = 0;
		foreach (AttackType attack_type in Enum.GetValues(typeof(AttackType)))
		{
			// Bit n of the mask, where n is the enum value, marks immunity to that attack type.
			// For immunities 0x0005 the types valued 0 and 2 are returned.
			bit_number_count = immunities >> (Int16)attack_type;

			if ((bit_number_count & 0x01) == 1)
			{
				immunities_list.Add(attack_type);
			}
		}

		return immunities_list;
	}
}

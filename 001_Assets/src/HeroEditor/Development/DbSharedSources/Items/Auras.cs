/*
 * Holds five aura stats as UInt16 values and implements IStats over the range HEALTH_REGEN_AURA to
 * VAMP_AURA. Like the other stat groups it reads either a fixed five-value block or a compact
 * tagged list. copy, add and multiply let ItemAllStats combine and scale it.
 */
using System;

public class Auras : IStats
{
	public UInt16 hregen_aura;
	public UInt16 mregen_aura;
	public UInt16 damage_aura;
	public UInt16 armor_aura;
	public UInt16 vamp_aura;
		
	public Auras()
	{
	}

	public void fromBytesCompact(MyBinaryReader bytes)
	{
		// Compact entries use tags 0 to 4 for hregen, mregen, damage, armor and vamp aura. A count
		// of 0 leaves every field as it was.
		byte stats_size = bytes.ReadByte();
		for (byte i = 0; i < stats_size; i++)
		{
			switch(bytes.ReadByte())
			{
				case 0: 		hregen_aura = bytes.ReadUInt16();	break;
				case 1: 		mregen_aura = bytes.ReadUInt16();	break;
				case 2: 		damage_aura = bytes.ReadUInt16();	break;
				case 3: 		armor_aura = bytes.ReadUInt16();	break;
				case 4: 		vamp_aura = bytes.ReadUInt16();		break;
			}
		}
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		hregen_aura = bytes.ReadUInt16();
		mregen_aura = bytes.ReadUInt16();
		damage_aura = bytes.ReadUInt16();
		armor_aura = bytes.ReadUInt16();
		vamp_aura = bytes.ReadUInt16();
	}
	
	public void copyFrom(Auras auras)
	{
		hregen_aura = auras.hregen_aura;
		mregen_aura = auras.mregen_aura;
		damage_aura = auras.damage_aura;
		armor_aura = auras.armor_aura;
		vamp_aura = auras.vamp_aura;
	}
	
	public void add(Auras auras)
	{
		// Each sum is narrowed back to UInt16 and wraps past 65535 in an unchecked context.
		hregen_aura += auras.hregen_aura;
		mregen_aura += auras.mregen_aura;
		damage_aura += auras.damage_aura;
		armor_aura += auras.armor_aura;
		vamp_aura += auras.vamp_aura;
	}

	public void multiply(double dd)
	{
		// Scaling truncates, so damage_aura 7 times 0.5 gives 3.
		hregen_aura = (UInt16)(hregen_aura * dd);
		mregen_aura = (UInt16)(mregen_aura * dd);
		damage_aura = (UInt16)(damage_aura * dd);
		armor_aura = (UInt16)(armor_aura * dd);
		vamp_aura = (UInt16)(vamp_aura * dd);
	}

	public StatsType firstStat
    {
        get {return StatsType.HEALTH_REGEN_AURA;}
    }

    public StatsType lastStat
    {
        get {return StatsType.VAMP_AURA;}
    }

    public int getStat(StatsType stat_type)
    {
    	switch (stat_type)
    	{
    		case StatsType.HEALTH_REGEN_AURA: 		return hregen_aura;
    		case StatsType.MANA_REGEN_AURA: 		return mregen_aura;
    		case StatsType.DAMAGE_AURA: 			return damage_aura;
    		case StatsType.ARMOR_AURA: 				return armor_aura;
    		case StatsType.VAMP_AURA: 				return vamp_aura;
    	}

    	// Any stat outside the aura range reads as 0.
    	return 0;
    }

    public void setStat(StatsType stat_type, int value)
    {
    	// The value is narrowed to 16 bits before the switch, so 70000 stores 4464 in an unchecked
    	// context.
    	UInt16 val = (UInt16)value;
    	switch (stat_type)
    	{
    		case StatsType.HEALTH_REGEN_AURA: 		hregen_aura = val;	break;
    		case StatsType.MANA_REGEN_AURA: 		mregen_aura = val;	break;
    		case StatsType.DAMAGE_AURA: 			damage_aura = val;	break;
    		case StatsType.ARMOR_AURA: 				armor_aura = val;	break;
    		case StatsType.VAMP_AURA: 				vamp_aura = val;	break;
    	}
    }
}

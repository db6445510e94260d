/*
 * Holds six secondary unit stats as UInt16 values and implements IStats over the range AGILITY to
 * MANA_REGEN. It reads either a fixed block of six UInt16 values in field order or a compact
 * tagged list. It also supports copying, summing and scaling for callers such as ItemAllStats.
 */
using System;

public class AdditionalStats : IStats
{
	public UInt16 agility;
	public UInt16 vamp;
	public UInt16 mana_burn;
	public UInt16 blade_mail;
	public UInt16 hregen;
	public UInt16 mregen;

		
	public AdditionalStats()
	{
	}

	public void fromBytesCompact(MyBinaryReader bytes)
	{
		// Compact form is a count byte, then per entry a tag byte 0 to 5 naming the field in
		// declaration order, followed by its UInt16 value. Fields that are not sent keep their
		// current values.
		byte stats_size = bytes.ReadByte();
		for (byte i = 0; i < stats_size; i++)
		{
			switch(bytes.ReadByte())
			{
				case 0: 		agility = bytes.ReadUInt16();	break;
				case 1: 		vamp = bytes.ReadUInt16();		break;
				case 2: 		mana_burn = bytes.ReadUInt16();	break;
				case 3: 		blade_mail = bytes.ReadUInt16();	break;
				case 4:	 		hregen = bytes.ReadUInt16();	break;
				case 5: 		mregen = bytes.ReadUInt16();	break;
			}
		}
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		agility = bytes.ReadUInt16();
		vamp = bytes.ReadUInt16();
		mana_burn = bytes.ReadUInt16();
		blade_mail = bytes.ReadUInt16();
		hregen = bytes.ReadUInt16();
		mregen = bytes.ReadUInt16();
	}
	
	
	public void copyFrom(AdditionalStats stats)
	{
		agility = stats.agility;
		vamp = stats.vamp;
		mana_burn = stats.mana_burn;
		blade_mail = stats.blade_mail;
		hregen = stats.hregen;
		mregen = stats.mregen;
	}
	
	public void add(AdditionalStats stats)
	{
		// UInt16 sums wrap in an unchecked context, so 65535 plus 1 stores 0.
		agility += stats.agility;
		vamp += stats.vamp;
		mana_burn += stats.mana_burn;
		blade_mail += stats.blade_mail;
		hregen += stats.hregen;
		mregen += stats.mregen;
	}

	public void multiply(double dd)
	{
		// The product is truncated toward zero, so vamp 15 scaled by 1.5 becomes 22.
		agility = (UInt16)(agility * dd);
		vamp = (UInt16)(vamp * dd);
		mana_burn = (UInt16)(mana_burn * dd);
		blade_mail = (UInt16)(blade_mail * dd);
		hregen = (UInt16)(hregen * dd);
		mregen = (UInt16)(mregen * dd);
	}

	public StatsType firstStat
    {
        get {return StatsType.AGILITY;}
    }

    public StatsType lastStat
    {
        get {return StatsType.MANA_REGEN;}
    }

    public int getStat(StatsType stat_type)
    {
    	switch (stat_type)
    	{
    		case StatsType.AGILITY: 		return agility;
    		case StatsType.VAMP: 			return vamp;
    		case StatsType.MANA_BURN: 		return mana_burn;
    		case StatsType.BLADE_MAIL: 	return blade_mail;
    		case StatsType.HEALTH_REGEN: 		return hregen;
    		case StatsType.MANA_REGEN:	 	return mregen;
    	}

    	// StatsType values outside this group read as 0.
    	return 0;
    }

    public void setStat(StatsType stat_type, int value)
    {
    	// Ints outside the UInt16 range are narrowed to 16 bits in an unchecked context, so -1
    	// becomes 65535.
    	UInt16 val = (UInt16)value;
    	switch (stat_type)
    	{
    		case StatsType.AGILITY: 		agility = val; 		break;
    		case StatsType.VAMP: 			vamp = val; 		break;
    		case StatsType.MANA_BURN: 		mana_burn = val; 	break;
    		case StatsType.BLADE_MAIL: 	blade_mail = val; 	break;
    		case StatsType.HEALTH_REGEN: 		hregen = val; 		break;
    		case StatsType.MANA_REGEN: 	mregen = val; 		break;
    	}
    }
}

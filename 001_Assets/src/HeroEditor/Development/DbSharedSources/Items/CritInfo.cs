/*
 * Holds crit chance and crit size as UInt16, readable in full or compact tagged form, and exposes
 * them through IStats as CRIT and CRIT_SIZE.
 */
using System;

public class CritInfo : IStats
{
	public UInt16 crit_size;
	public UInt16 crit_possibility;
	
	
	public CritInfo()
	{
	}

	public void fromBytesCompact(MyBinaryReader bytes)
	{
		// Compact tags are 0 for crit_size and 1 for crit_possibility, which matches the fixed
		// order fromBytes uses.
		byte stats_size = bytes.ReadByte();
		for (byte i = 0; i < stats_size; i++)
		{
			switch(bytes.ReadByte())
			{
				case 0: 			crit_size = bytes.ReadUInt16();			break;
				case 1: 			crit_possibility = bytes.ReadUInt16();	break;
			}
		}
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		crit_size = bytes.ReadUInt16();
		crit_possibility = bytes.ReadUInt16();
	}
	
	public void copyFrom(CritInfo ci)
	{
		crit_size = ci.crit_size;
		crit_possibility = ci.crit_possibility;
	}

	public void multiply(double dd)
	{
		// Only the crit size is scaled and the chance stays as it is, so doubling an item keeps
		// its crit probability.
		crit_size = (UInt16)(crit_size * dd);
	}

	public StatsType firstStat
    {
        get {return StatsType.CRIT;}
    }

    public StatsType lastStat
    {
        get {return StatsType.CRIT_SIZE;}
    }

    public int getStat(StatsType stat_type)
    {
    	switch (stat_type)
    	{
    		case StatsType.CRIT: 			return crit_possibility;
    		case StatsType.CRIT_SIZE:		return crit_size;
    	}

    	return 0;
    }

    public void setStat(StatsType stat_type, int value)
    {
    	UInt16 val = (UInt16)value;
    	switch (stat_type)
    	{
    		case StatsType.CRIT: 			crit_possibility = val; break;
    		case StatsType.CRIT_SIZE: 		crit_size = val; break;
    	}
    }
}

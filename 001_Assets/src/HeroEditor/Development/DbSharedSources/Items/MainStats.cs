/// <summary>
/// Holds the seven primary stats as int values and implements IStats over the range HEALTH to
/// MAGIC_ARMOR. Data arrives either as a fixed block of seven Int32 values in field order or as a
/// compact tagged list. copyFrom, add and multiply let callers such as ItemAllStats and BarrackItem
/// combine and scale it. The + operator builds a new object with copyFrom followed by add, so
/// neither operand changes.
/// </summary>
public class MainStats : IStats
{
	public int health;
	public int mana;
	public int damage;
	public int armor;
	public int accuracy;
	public int initiative;
	public int magic_armor;
		
	public MainStats()
	{
		
	}

	public void fromBytesCompact(MyBinaryReader bytes)
	{
		// Compact form is a count byte, then per entry a byte cast to StatsType and a UInt16
		// value. Compact values therefore cannot be negative or exceed 65535, and fields without
		// an entry keep their current values.
		byte stats_size = bytes.ReadByte();
		for (byte i = 0; i < stats_size; i++)
		{
			switch((StatsType)bytes.ReadByte())
			{
				case StatsType.HEALTH: 			health = bytes.ReadUInt16();		break;
				case StatsType.MANA: 			mana = bytes.ReadUInt16();			break;
				case StatsType.DAMAGE: 			damage = bytes.ReadUInt16();		break;
				case StatsType.ARMOR: 			armor = bytes.ReadUInt16();			break;
				case StatsType.ACCURACY: 		accuracy = bytes.ReadUInt16();		break;
				case StatsType.INITIATIVE: 		initiative = bytes.ReadUInt16();	break;
				case StatsType.MAGIC_ARMOR: 	magic_armor = bytes.ReadUInt16();	break;
			}
		}
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		health = bytes.ReadInt32();
		mana = bytes.ReadInt32();
		damage = bytes.ReadInt32();
		armor = bytes.ReadInt32();
		accuracy = bytes.ReadInt32();
		initiative = bytes.ReadInt32();
		magic_armor = bytes.ReadInt32();
	}

	public void copyFrom(MainStats stats)
	{
		health = stats.health;
		mana = stats.mana;
		damage = stats.damage;
		armor = stats.armor;
		accuracy = stats.accuracy;
		initiative = stats.initiative;
		magic_armor = stats.magic_armor;
	}
	
	public void add(MainStats ms2)
	{
		// Int sums wrap on overflow in an unchecked context.
		health += ms2.health;
		mana += ms2.mana;
		damage += ms2.damage;
		armor += ms2.armor;
		accuracy += ms2.accuracy;
		initiative += ms2.initiative;
		magic_armor += ms2.magic_armor;
	}
	
	public void multiply(double dd)
	{
		// Truncation is toward zero, so health 101 times 0.5 gives 50 and -3 times 0.5 gives -1.
		health = (int)(health * dd);
		mana = (int)(mana * dd);
		damage = (int)(damage * dd);
		armor = (int)(armor * dd);
		accuracy = (int)(accuracy * dd);
		initiative = (int)(initiative * dd);
		magic_armor = (int)(magic_armor * dd);
	}
	
	public static MainStats operator +(MainStats ms1, MainStats ms2)
	{
		MainStats res_stats = new MainStats();
		
		res_stats.copyFrom(ms1);
		
		res_stats.add(ms2);
		
		return res_stats;
	}
	
	public StatsType firstStat
    {
        get {return StatsType.HEALTH;}
    }
    
    public StatsType lastStat
    {
        get {return StatsType.MAGIC_ARMOR;}
    }
    
    public void setStat(StatsType stat_type, int value)
    {
    	switch (stat_type)
    	{
    		case StatsType.HEALTH: 			health = value;			break;
    		case StatsType.MANA: 			mana = value;			break;
    		case StatsType.DAMAGE: 			damage = value;			break;
    		case StatsType.ARMOR: 			armor = value;			break;
    		case StatsType.ACCURACY: 		accuracy = value;		break;
    		case StatsType.INITIATIVE: 		initiative = value;		break;
    		case StatsType.MAGIC_ARMOR: 	magic_armor = value;	break;
    	}
    }
    
    public int getStat(StatsType stat_type)
    {
    	switch (stat_type)
    	{
    		case StatsType.HEALTH: 			return health;
    		case StatsType.MANA: 			return mana;
    		case StatsType.DAMAGE: 			return damage;
    		case StatsType.ARMOR: 			return armor;
    		case StatsType.ACCURACY: 		return accuracy;
    		case StatsType.INITIATIVE: 		return initiative;
    		case StatsType.MAGIC_ARMOR: 	return magic_armor;
    	}
    	
    	// Stats outside this group read as 0, and setStat ignores them.
    	return 0;
    }
}

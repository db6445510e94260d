/*
 * Combines the four stat groups an item carries and presents them through one IStats surface.
 * Reading, copying and scaling each go to the groups in the fixed order main, additional, auras,
 * crit, so both byte formats must place the blocks in that order. getStat and setStat route a
 * StatsType to its group by comparing it with each group's last value. That routing depends on the
 * enum listing the groups one after another in that order.
 */
using UnityEngine;


public class ItemAllStats : IStats
{
	public MainStats main_stats = new MainStats();
	public AdditionalStats additional_stats = new AdditionalStats();
	public Auras auras = new Auras();
	public CritInfo crit_info = new CritInfo();
	
	
	public ItemAllStats()
	{
	}

	public void fromBytesCompact(MyBinaryReader bytes)
	{
		main_stats.fromBytesCompact(bytes);
		additional_stats.fromBytesCompact(bytes);
		auras.fromBytesCompact(bytes);
		crit_info.fromBytesCompact(bytes);
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		main_stats.fromBytes(bytes);
		additional_stats.fromBytes(bytes);
		auras.fromBytes(bytes);
		crit_info.fromBytes(bytes);
	}
	
	private void copyFrom(ItemAllStats stats)
	{
		main_stats.copyFrom(stats.main_stats);
		additional_stats.copyFrom(stats.additional_stats);
		auras.copyFrom(stats.auras);
		crit_info.copyFrom(stats.crit_info);
	}
	
	public void multiply(double dd)
	{
		main_stats.multiply(dd);
		additional_stats.multiply(dd);
		auras.multiply(dd);
		crit_info.multiply(dd);
	}

	/// <summary>
	/// Scales a fresh copy built through copyFrom, so the left operand is left unchanged.
	/// </summary>
	public static ItemAllStats operator *(ItemAllStats stats, double dd)
	{
		ItemAllStats res_stats = new ItemAllStats();
		res_stats.copyFrom(stats);
		res_stats.multiply(dd);
		return res_stats;
	}
	
	/// <summary>
	/// Rune stats only raise the main and additional groups; auras and crit info are not affected.
	/// </summary>
	public void addRuneStats(RuneAllStats stats)
	{
		main_stats.add(stats.main_stats);
		additional_stats.add(stats.additional_stats);
	}
	
	public StatsType firstStat
    {
        get {return StatsType.HEALTH;}
    }
    
    public StatsType lastStat
    {
        get {return StatsType.CRIT_SIZE;}
    }
    
    public int getStat(StatsType stat_type)
    {
    	// For example, a stat after MAGIC_ARMOR but not after MANA_REGEN goes to additional_stats.
    	// Anything past CRIT_SIZE is logged and yields 0.
    	if (stat_type <= StatsType.MAGIC_ARMOR)
    		return main_stats.getStat(stat_type);
    	
    	if (stat_type <= StatsType.MANA_REGEN)
    		return additional_stats.getStat(stat_type);
    	
    	if (stat_type <= StatsType.VAMP_AURA)
    		return auras.getStat(stat_type);
    	
    	if (stat_type <= StatsType.CRIT_SIZE)
    		return crit_info.getStat(stat_type);
    	
    	Dbg.logErr("ItemAllStats.getStat( stat_type {0} )  incorrect stat_type", stat_type);
    	return 0;
    }
    
    public void setStat(StatsType stat_type, int value)
    {
    	if (stat_type <= StatsType.MAGIC_ARMOR)
    		main_stats.setStat(stat_type, value);
    	else if (stat_type <= StatsType.MANA_REGEN)
    		additional_stats.setStat(stat_type, value);
    	else if (stat_type <= StatsType.VAMP_AURA)
    		auras.setStat(stat_type, value);
    	else if (stat_type <= StatsType.CRIT_SIZE)
    		crit_info.setStat(stat_type, value);
    	else
    		Dbg.logErr("ItemAllStats.setStat( stat_type {0}, value {1} )  incorrect stat_type", stat_type, value);
    }
    
    public void reset()
    {
    	// Walks every StatsType from HEALTH to CRIT_SIZE and sets each to 0. A value its owning
    	// group does not handle is ignored by that group's setStat.
    	for (StatsType stats_type = firstStat; stats_type <= lastStat; stats_type++)
    	{
    		setStat(stats_type, 0);
    	}
    }
}

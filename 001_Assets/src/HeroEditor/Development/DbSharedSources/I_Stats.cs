#if !UNITY_5
#endif

public interface IStats
{
	// читают и пишут, а хероический стат пишет, плюсует и умножает
	StatsType firstStat{get;}

	// пишут, плюсуют
	StatsType lastStat{get;}
	
	// использует byte, убедиться в правильности диапазона на входе, def = 0
	int getStat(StatsType stat_type);
		
		// def = 0
	void setStat(StatsType stat_type, int value);
}

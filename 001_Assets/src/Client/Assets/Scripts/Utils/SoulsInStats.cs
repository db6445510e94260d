/*
 * Unpacks a UInt64 in which each byte holds the soul count put into one stat. The counts go into a
 * dictionary, and each becomes a bonus in souls_added_stats equal to the per-soul value times the
 * count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SoulsInStats
{
    public UInt64 souls_in_stats_data;
    Dictionary<StatsType, byte> souls_in_stats = new Dictionary<StatsType, byte>();
    public MainStats souls_added_stats = new MainStats();

    public void fromBytes(MyBinaryReader bytes)
    {
        souls_in_stats_data = bytes.ReadUInt64();
        fillDictionary();
        fillMainStats();
    }

    /// <summary>
    /// TryGetValue leaves 0 for a missing key, which gives a zero bonus for that stat.
    /// </summary>
    void fillMainStats()
    {
        for (StatsType t = StatsType.HEALTH; t <= StatsType.CD_SPEED; ++t)
        {
            byte souls_in = 0;
            souls_in_stats.TryGetValue(t, out souls_in);            
            souls_added_stats.setStat(t, SoulModel.getValueUperParamsPerOneSoul(t) * souls_in);            
        }
    }
    /// <summary>
    /// Byte N of the packed value belongs to the stat whose enum value is N: a stat with value 2 is
    /// shifted by 16 and masked to bits 16 to 23.
    /// </summary>
    byte getSoulsInData(StatsType stats_type)
    {
        int shift = 8 * (byte)stats_type;
        UInt64 res = (souls_in_stats_data >> shift) & 0xff;
		return (byte)res;        
    } 
    void fillDictionary()
    {
        souls_in_stats.Clear();
        for (StatsType t = StatsType.HEALTH; t <= StatsType.CD_SPEED; ++t)
        {
            souls_in_stats.Add(t, getSoulsInData(t));             
        }
    }

    public byte getSoulsInStat(StatsType stats_type)
    {
        byte v = 0;
        souls_in_stats.TryGetValue(stats_type, out v);
        return v;
    }

    /// <summary>
    /// Updates the dictionary and the bonus for this one stat only; souls_in_stats_data keeps the
    /// value last read.
    /// </summary>
    public void incSoulsInStat(StatsType stats_type)
    {
        if (souls_in_stats.ContainsKey(stats_type) == false)
            souls_in_stats.Add(stats_type, 0);

        souls_in_stats[stats_type]++;
        souls_added_stats.setStat(stats_type, SoulModel.getValueUperParamsPerOneSoul(stats_type) * souls_in_stats[stats_type]);
    }
}

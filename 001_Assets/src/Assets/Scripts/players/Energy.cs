/*
 * Holds the player's energy and estimates regeneration time. fromBytes loads the max, the current
 * value and the last change time. initEnergyConstants must build the per-level seconds table once
 * before any estimate is made. Every estimate goes through secondsToNextEnergy with a different
 * target: full, the MIN_E_LEVEL minimum, or one more point.
 */
using System.Collections.Generic;
using UnityEngine;

public class Energy
{

    public short max_energy = 0;
    public short cur_energy = 0;
    public ulong lasttime_energy_changed = 0;

    /// <summary>
    /// notEnoughtEnergy is true below MIN_E_LEVEL; levels outside 10 to 40 are clamped before the
    /// table is read.
    /// </summary>
    private const int MIN_E_LEVEL = 10;
    private const int MAX_E_LEVEL = 40;

    // differential const for energy growing
    // on MIN_E_LEVEL need 300 seconds to max energy
    // on MAX_E_LEVEL need 1500 seconds to max energy

    private static List<int> energy_arr = new List<int>(MAX_E_LEVEL + 1);


    public Energy()
    {

    }

    public void fromBytes(MyBinaryReader bytes)
    {
        max_energy = bytes.ReadInt16();
        cur_energy = bytes.ReadInt16();
        lasttime_energy_changed = bytes.ReadUInt64();

        // A change time ahead of the local clock is pulled back to now, so elapsed time is never
        // negative.
        if (MyTime.curTime < lasttime_energy_changed) {
            lasttime_energy_changed = MyTime.curTime;
            Dbg.logFormat("curTime {0}    lasttime {1}    DIF {2}", MyTime.curTime, lasttime_energy_changed, MyTime.curTime - lasttime_energy_changed);
        }
    }

    public bool notEnoughtEnergy { get { return this.cur_energy < MIN_E_LEVEL; } }

    public short howEnergyToMax { get { return (short)(this.max_energy - this.cur_energy); } }

    public bool hasMaxEnergy { get { return this.cur_energy == this.max_energy; } }


    public void setUnitFullEnergy()
    {
        cur_energy = max_energy;
    }

    public float secondsToMaxEnergy(short level)
    {
        return secondsToNextEnergy(level, this.max_energy);
    }

    public float secondsToMissionBattleEnergy(short level)
    {
        return secondsToNextEnergy(level, MIN_E_LEVEL);
    }

    public float secondsToIncrementEnergy(short level)
    {
        int next_energy = cur_energy + 1;
        return secondsToNextEnergy(level, next_energy);
    }

    private float secondsToNextEnergy(short level, int next_energy)
    {
        if (cur_energy >= next_energy) { return 0.0f; }

        float time_from_prev_cur_time = MyTime.secondsFromPrevCurTimeToCurTime(lasttime_energy_changed);

        int energy_growing_const = getEnergyGrowingConst(level);
        // This is integer division: level 10 gives 300 / 10 = 30 seconds per point, and level 25
        // gives 900 / 10 = 90.
        float time_to_next_fraction = energy_growing_const / MIN_E_LEVEL;
        float time_to_next = time_to_next_fraction + 3.0f;
        
        if (time_from_prev_cur_time < 0.0f) { time_from_prev_cur_time = 0.0f; }
        else if (time_from_prev_cur_time > time_to_next) { time_from_prev_cur_time = time_to_next; }

        // Example at level 10: time_to_next is 33, so with 20 seconds elapsed, cur 5 and target
        // 10, the result is 13 + 4 × 30 = 133 seconds.
        float first_fraction = time_to_next - time_from_prev_cur_time;
        
        int cnt = (next_energy - cur_energy - 1);

        Dbg.logFormat("time_to_next {0}  dt {4}  CC {1}   cur_energy {2}   next_energy {3}", first_fraction, time_to_next_fraction, cur_energy, next_energy, time_from_prev_cur_time);

        if (cnt < 0) { cnt = 0; }

        return first_fraction + (cnt * time_to_next_fraction);
    }

    public static void initEnergyConstants()
    {
        for (short i = 0; i <= MAX_E_LEVEL; i++) { 
            // Works out to 300 + (i − 10) × 40 seconds, which is 300 at level 10 and 1500 at level
            // 40. Entries below 10 are never read because getEnergyGrowingConst clamps the level.
            var energy_restore_time_once = (int)Mathf.Round(300.0f + (i - MIN_E_LEVEL) * 1200.0f / (MAX_E_LEVEL - MIN_E_LEVEL));
            Dbg.logFormat("   lvl {0}   \tenergy restoring time {1} seconds or {2} minutes", i, energy_restore_time_once, energy_restore_time_once / 60);
            energy_arr.Add(energy_restore_time_once);
        }
    }


    public static int getEnergyGrowingConst(short level)
    {
        if (level < MIN_E_LEVEL) { level = MIN_E_LEVEL; }
        if (level > MAX_E_LEVEL) { level = MAX_E_LEVEL; }
        return energy_arr[level];
    }
}

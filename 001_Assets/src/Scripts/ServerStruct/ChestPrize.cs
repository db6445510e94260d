/*
 * Keeps chest timers and purchase counts read from the server, queried for prices and for when
 * each chest type is free. Gold chests allow three free opens per period, and the count resets
 * locally once the clock passes the next 06:00, 12:00 or 18:00 boundary after gold_chest_time.
 * Crystal and gem chests become free a fixed delay after their stored times.
 */
using System;

public class ChestPrize
{
    public byte gold_chest_cnt = 0;
    public ulong gold_chest_time = 0;

    public ulong crystal_chest_time = 0;
    public ulong gem_chest_time = 0;

    public byte crystal_chests_bought_today = 0;
    public byte gem_chests_bought_today = 0;

    /// <summary>
    /// Set to the clock on each read and only used in log output.
    /// </summary>
    private ulong last_update_time = 0;

    public void fromBytes(MyBinaryReader bytes)
    {
        gold_chest_cnt = bytes.ReadByte();
        gold_chest_time = bytes.ReadUInt64();

        crystal_chest_time = bytes.ReadUInt64();
        gem_chest_time = bytes.ReadUInt64();

        crystal_chests_bought_today = bytes.ReadByte();
        gem_chests_bought_today = bytes.ReadByte();

        last_update_time = MyTime.curTime;
        print();
    }

    private void resetGoldChest()
    {
        Dbg.logFormat("ChestPrize.resetGoldChest()   gold_chest_cnt {0}", gold_chest_cnt);
        gold_chest_cnt = 0;
    }

    /// <summary>
    /// A reset needs both a nonzero count and a clock past the reset boundary; state is logged
    /// before the reset.
    /// </summary>
    private void checkGoldChest()
    {
        if (gold_chest_cnt == 0)
            return;

        if (MyTime.Now <= timeOfNextGoldReset())
            return;

        print();
        resetGoldChest();
    }

    /// <summary>
    /// Calls checkGoldChest first, so this method and every method built on it can clear
    /// gold_chest_cnt as a side effect.
    /// </summary>
    public byte freeGoldChances()
    {
        checkGoldChest();
        return (byte)(3 - gold_chest_cnt);
    }

    public DateTime timeOfFreeGoldChest()
    {
        // With chances left, the next gold chest is free 300 seconds after the last one; with
        // none, it is free at the next reset boundary.
        return (freeGoldChances() > 0) ? MyTime.dateTimeFromULTime(this.gold_chest_time).AddSeconds(300d) : timeOfNextGoldReset();
    }

    public DateTime timeOfFreeCrystalChest()
    {
        // Crystal chests wait 172800 seconds (48 hours) and gem chests 86400 seconds (24 hours)
        // after their stored times.
        return MyTime.dateTimeFromULTime(this.crystal_chest_time).AddSeconds(172800d);
    }

    public DateTime timeOfFreeGemChest()
    {
        return MyTime.dateTimeFromULTime(this.gem_chest_time).AddSeconds(86400d);
    }

    public TimeSpan timeToFreeChests(ChestGeneralType chest_type)
    {
        switch (chest_type)
        {
            case ChestGeneralType.CP_GOLD: return timeOfFreeGoldChest() - MyTime.Now;
            case ChestGeneralType.CP_CRYSTAL: return timeOfFreeCrystalChest() - MyTime.Now;
            case ChestGeneralType.CP_GEM: return timeOfFreeGemChest() - MyTime.Now;
            default: return TimeSpan.Zero;
        }
    }

    public DateTime timeOfNextGoldReset()
    {
        DateTime gold_time = MyTime.dateTimeFromULTime(this.gold_chest_time);

        int gold_hour = gold_time.Hour;
        // Picks the next boundary hour after the gold time, with 30 meaning 06:00 the next day;
        // for example, 14:25 gives delta 4, then 18:25, truncated to 18:00, while 20:10 gives
        // delta 10 and reaches 06:00 the next day.
        int cmp_gold_hour = (gold_hour >= 18) ? 30 : (gold_hour >= 12) ? 18 : (gold_hour >= 6) ? 12 : 6;
        int delta_hour = cmp_gold_hour - gold_hour;

        DateTime time_gold_next = gold_time.AddHours(delta_hour);

        DateTime tm_day = new DateTime(time_gold_next.Year, time_gold_next.Month, time_gold_next.Day, time_gold_next.Hour, 0, 0);

        return tm_day;
    }

    public bool hasFreeChests()
    {
        // Gem chests count only when the viewer passes hasNeededLevel(10); gold and crystal chests
        // count at any level.
        return hasFreeGoldChest() ||
               (hasFreeGemChest() && GlobalCache.p_viewer.hasNeededLevel(10)) ||
                hasFreeCrystalChest();
    }

    public bool hasFreeChests(ChestGeneralType chest_type)
    {
        switch (chest_type)
        {
            case ChestGeneralType.CP_GOLD:   return hasFreeGoldChest();
            case ChestGeneralType.CP_CRYSTAL: return hasFreeCrystalChest();
            case ChestGeneralType.CP_GEM:    return hasFreeGemChest();
            default:                          return false;
        }
    }

    public bool hasFreeGoldChest()
    {
        return timeOfFreeGoldChest() <= MyTime.Now;
    }

    public bool hasFreeCrystalChest()
    {
        return timeOfFreeCrystalChest() <= MyTime.Now;
    }

    public bool hasFreeGemChest()
    {
        return timeOfFreeGemChest() <= MyTime.Now;
    }

    public int priceOfCrystalChests(bool is_small)
    {
        int crystal_base = is_small ? 50 : 150;
        // Each chest bought today adds 2; for example, a small crystal chest after three purchases
        // costs 50 + 6 = 56.
        return crystal_base + 2 * crystal_chests_bought_today;
    }

    public int priceOfGemChests(bool is_small)
    {
        int gem_base = is_small ? 25 : 75;
        return gem_base + 2 * gem_chests_bought_today;
    }

    public int priceOfGoldChests(bool is_small)
    {
        return is_small ? 1000 : 3000;
    }

    public void print()
    {
        Dbg.logFormat("gold_chest_cnt {0}  crystal_chests_bought_today {1}  gem_chests_bought_today  {2}", gold_chest_cnt, crystal_chests_bought_today, gem_chests_bought_today);
        Dbg.logFormat("Time to free: gold_chest_time {0} ({1})  crystal_chest {2}  gem_chest {3}", gold_chest_time, MyTime.dateTimeFromULTime(gold_chest_time), timeToFreeChests(ChestGeneralType.CP_CRYSTAL), timeToFreeChests(ChestGeneralType.CP_GEM));
        MyTime.lightPrint();
        Dbg.logFormat("last_update_time {0}", last_update_time);
    }
}

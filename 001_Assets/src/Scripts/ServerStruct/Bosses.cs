/*
 * Tracks boss-fight progress and a cooldown after the last prize, measured against MyTime.curTime.
 * The code treats curTime differences as tenths of a second, so the 36000 cooldown is one hour.
 */
using UnityEngine;
using System;

public class Bosses
{
    public const byte BOSSES_CONSTS_COUNT = 6;

    public byte bosses_won_count = 0;
    public int total_bosses_prize_today = 0;
    public ulong bosses_prize_got_lasttime = 0;

    public static readonly int[] BOSSES_FIGHTS_COUNTS = new int[] { 3, 6, 9, 12, 15, 18 };
    public static readonly int[] BOSSES_CRYSTAL_PRIZES = new int[] {  3,10, 25, 70, 150, 300 };
    public static readonly int[] BOSSES_GOLD_PRIZES = new int[] { 200, 500, 1500, 4000, 10000, 20000 };

    public void fromBytes(MyBinaryReader bytes)
    {
        bosses_won_count = bytes.ReadByte();
        total_bosses_prize_today = bytes.ReadInt32();
        bosses_prize_got_lasttime = bytes.ReadUInt64();
    }

    private long timeFromPrizeGot()
    {
        // A prize never taken, or one older than 36000, maps to 36001 so the cooldown reads as
        // finished.
        if (this.bosses_prize_got_lasttime == 0)
            return 36001L;

        long time_from_got = (long)(MyTime.curTime - this.bosses_prize_got_lasttime);

        // A prize time ahead of the clock wraps in the unsigned subtraction and turns negative as
        // a long, so it is clamped to zero and logged.
        if (time_from_got < 0)
        {
            time_from_got = 0L;
            Dbg.logWarning("Bosses.timeFromPrizeGot()   MyTime.curTime {0}   bosses_prize_got_lasttime {1}", MyTime.curTime, bosses_prize_got_lasttime);
        }

        if (time_from_got > 36000)
            return 36001L;

        return time_from_got;
    }

    public bool isPrizeGotDelay()
    {
        return (decisecondsToNextBossFight() != 0);
    }

    public long decisecondsToNextBossFight()
    {
        long tfpg = timeFromPrizeGot();
        if (tfpg < 0 || tfpg >= 36000)
            return 0;

        // Example: a prize taken 12000 ago leaves 24000 deciseconds, which timeSpanToNextBossFight
        // shows as 2400 seconds.
        return 36000 - tfpg;
    }

    public TimeSpan timeSpanToNextBossFight()
    {
        return TimeSpan.FromSeconds(decisecondsToNextBossFight() / 10L);
    }

    public bool gotMaxBossesPrizeToday()
    {
        const int MAX_BOSSES_PRIZE = 300;
        return (total_bosses_prize_today >= MAX_BOSSES_PRIZE);
    }
}

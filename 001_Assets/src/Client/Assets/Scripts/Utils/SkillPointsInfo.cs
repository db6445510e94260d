/*
 * Tracks skill points that regenerate at one every 300 seconds up to a maximum. Regeneration is
 * computed lazily from a timer start rather than a running clock. fromBytes sets the count and
 * backdates the timer by the seconds the server reports, and setMaxSkillPoints supplies the cap
 * and refills to it. getAllSkillPoints, decSkillPoints and addSkillPoints first call
 * recalcSkillPoints to fold elapsed time into the count.
 */
using UnityEngine;
using System;

public sealed class SkillPointsInfo
{
	                         
    byte skill_points;          
    byte max_skill_points;

    Int32 dt_skills;
    UInt64 last_update_time;
    DateTime skill_points_timer_start = MyTime.Now;

    public SkillPointsInfo()
    {
    }

    /// <summary>
    /// The maximum is not in the stream. Calling setMaxSkillPoints after this replaces the received
    /// count with the maximum.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        skill_points = bytes.ReadByte();
        int seconds_from_last = bytes.ReadInt32();
        dt_skills = seconds_from_last;
        last_update_time = MyTime.curTime;

        // Backdating keeps the server's progress toward the next point: with 120 s reported, the
        // next point is due 180 s later.
        skill_points_timer_start = MyTime.Now.AddSeconds(-seconds_from_last);

        Dbg.logFormat("SkillPointsInfo.fromBytes(), skill_points {0}", skill_points);

        print();
    }

    public void setMaxSkillPoints(byte max_skill_points)
    {
        Dbg.logFormat("SkillPointsInfo.setMaxSkillPoints( max_skill_points {0} ), old_max_skill_points {1}",
                      max_skill_points,
                      this.max_skill_points);

        this.max_skill_points = max_skill_points;

        setSkillPointsToMax();
    }

    public void setSkillPointsToMax()
    {
        skill_points_timer_start = MyTime.Now;
        skill_points = max_skill_points;
        Dbg.logFormat("SkillPointsInfo.setSkillPointsToMax(), max_skill_points {0}",
                      max_skill_points);
    }

    /// <summary>
    /// Does not recalculate. The modulo gives the remaining part of the current period, e.g. 420 s
    /// elapsed leaves 300 - 120 = 180.
    /// </summary>
    public float secondsToNextPoint()
    {
        TimeSpan d = MyTime.Now - skill_points_timer_start;
        return (float)(300.0f - d.TotalSeconds % 300.0f);       // 5 min = 300 sec
    }

    public byte getAllSkillPoints()
    {
        recalcSkillPoints();
        return skill_points;
    }
    /// <summary>
    /// Reads the stored count without recalculating, so a full elapsed 300 s period also counts as
    /// having a point.
    /// </summary>
    public bool hasSkillPoints()
    {
        if (skill_points > 0)
        {
            return true;
        }

        if ((MyTime.Now - skill_points_timer_start).TotalSeconds >= 300.0)
        {
            return true;
        }

        return false;
    }
    public void decSkillPoints(byte dec_count = 1)
    {
        recalcSkillPoints();

        // Asking for more than is available sets the count to 0 after a warning instead of
        // failing.
        if (dec_count > skill_points)
        {
            Dbg.logWarning("SkillPointsInfo.decSkillPoints() dec_count > skill_points!  dec_count == {0}  skill_points == {1}",
                           dec_count,
                           skill_points
                           );
            skill_points = 0;
        }
        else
        {
            skill_points -= dec_count;
        }
    }
    public void addSkillPoints(byte add_count = 1)
    {
        recalcSkillPoints();
        skill_points += add_count;

        if (skill_points > max_skill_points)
            skill_points = max_skill_points;
    }

    public byte getMaxSkillPoints()
    {
        return max_skill_points;
    }
    public bool hasMaxSkillPoints()
    {
        return getAllSkillPoints() == max_skill_points;
    }

    public byte howManySkillPointsToMax()
    {
        return (byte)(getMaxSkillPoints() - getAllSkillPoints());
    }

    /// <summary>
    /// Converts whole elapsed periods into points and moves the timer start forward by just those
    /// periods, keeping the partial remainder. With max 10, 7 points and 700 s elapsed, it adds 2
    /// points to reach 9 and moves the start 600 s, leaving 100 s toward the next point. Reaching
    /// the cap sets the count to max and restarts the timer from now, so time spent at the cap is
    /// not banked.
    /// </summary>
    void recalcSkillPoints()
    {
        TimeSpan d = MyTime.Now - skill_points_timer_start;

        int timer_points = (int)(d.TotalSeconds / 300.0); // каждые 5 минут добавляется 1 очко умений
        if (timer_points + skill_points >= max_skill_points)
        {
            skill_points = max_skill_points;
            skill_points_timer_start = MyTime.Now;
        }
        else
        {
            skill_points += (byte)timer_points;
            skill_points_timer_start = skill_points_timer_start.AddSeconds(timer_points * 300.0); // 5 минут = 300 секунд (дополнительная коррекция после взятия в целые минуты)
        }
    }
    void print()
    {
        TimeSpan d = MyTime.Now - skill_points_timer_start;

        int timer_points = (int)(d.TotalSeconds / 300.0); // каждые 5 минут добавляется 1 очко умений

        Dbg.logFormat("SkillPointsInfo()  skill_points {0}  timer_points {1}", skill_points, timer_points);
        Dbg.logFormat("SkillPointsInfo()  last_update_time {0}  dt_skills {1}  skill_points_timer_start {2}", last_update_time, dt_skills, skill_points_timer_start);
    }
}

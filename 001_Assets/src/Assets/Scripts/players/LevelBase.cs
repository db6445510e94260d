/*
 * A level and sublevel pair read from the stream, with value comparisons that order first by level
 * and then by sublevel. Subclasses supply the sublevel cap, and getSubLevel_Helper rounds a power
 * curve to round numbers.
 */
using UnityEngine;

public class LevelBase
{
    public short level;
    public int sublevel;


    public LevelBase()
    {

    }

    public void fromBytes(MyBinaryReader bytes)
    {
        // level and sublevel fields
        level = bytes.ReadInt16();
        sublevel = bytes.ReadInt32();
    }

    public short getLevel()
    {
        return level;
    }

    public virtual int getMaxSubLevel()
    {
        return 0;
    }
    

    

    // overloading ==
    public static bool operator ==(LevelBase lb1, LevelBase lb2)
    {
        // Both operands must be non-null, since their fields are read directly.
        return lb1.level == lb2.level && lb1.sublevel == lb2.sublevel;
    }

    public static bool operator !=(LevelBase lb1, LevelBase lb2)
    {
        return !(lb1.level == lb2.level && lb1.sublevel == lb2.sublevel);
    }

    override public int GetHashCode()
    {
        return level * 2000003 + sublevel;
    }

    override public bool Equals(object o2)
    {
        if (!(o2 is LevelBase)) { return false; }
        LevelBase lb2 = o2 as LevelBase;
        return this.level == lb2.level && this.sublevel == lb2.sublevel;
    }


    public static bool operator >(LevelBase lb1, LevelBase lb2)
    {
        if (lb1.level > lb2.level) { return true; }
        if (lb1.level < lb2.level) { return false; }

        if (lb1.sublevel > lb2.sublevel) { return true; }
        if (lb1.sublevel < lb2.sublevel) { return false; }

        // Equal pairs give false for both > and <.
        return false;
    }

    public static bool operator <(LevelBase lb1, LevelBase lb2)
    {
        if (lb1.level > lb2.level) { return false; }
        if (lb1.level < lb2.level) { return true; }

        if (lb1.sublevel > lb2.sublevel) { return false; }
        if (lb1.sublevel < lb2.sublevel) { return true; }

        return false;
    }


    protected int getSubLevel_Helper(short level, float grade, float grade_step, int A, int B, int C)
    {
        // Integer division raises the exponent every ten levels from level 20: levels 20 to 29 add
        // one step, and level 30 adds two.
        if (level >= 20) { grade += grade_step * ((level - 10) / 10); }

        int pre_r = (int)(Mathf.Pow(level, grade) * A) + level * B + C;

        // Rounds up to the next 100, and above 10000 to the next 1000. Example for PlayerLevel 20:
        // 20^1.85 × 25 ≈ 6380, plus 2000 and 300 gives 8680, which rounds to 8700.
        pre_r = (int)(Mathf.Ceil(pre_r / 100f) * 100f);
        if (pre_r > 10000) {
            pre_r = (int)(Mathf.Ceil(pre_r / 1000f) * 1000f);
        }
        return pre_r;
    }

}

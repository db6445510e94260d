/*
 * Holds eight stone counters read as consecutive Int32 values in the order stone0 to stone7. It
 * maps a StoneType to its counter and checks whether enough stones are held. StoneTypeCount pairs
 * a stone type with a count.
 */
using UnityEngine;


public struct StoneTypeCount
{
    public StoneType stone_type;
    public int count;

    public StoneTypeCount(StoneType stone_type, int count)
    {
        this.stone_type = stone_type;
        this.count = count;
    }
}


public class StonesInfo
{
    public int stone0;
    public int stone1;
    public int stone2;
    public int stone3;
    public int stone4;
    public int stone5;
    public int stone6;
    public int stone7;

    public void fromBytes(MyBinaryReader bytes)
    {
        stone0 = bytes.ReadInt32();
        stone1 = bytes.ReadInt32();
        stone2 = bytes.ReadInt32();
        stone3 = bytes.ReadInt32();
        stone4 = bytes.ReadInt32();
        stone5 = bytes.ReadInt32();
        stone6 = bytes.ReadInt32();
        stone7 = bytes.ReadInt32();
    }

    /// <summary>
    /// For a type the switch does not know, getStoneCount returns -1, so this is false for any
    /// non-negative stones_cnt.
    /// </summary>
    public bool hasStones(StoneType stone_type, int stones_cnt)
    {
        return getStoneCount(stone_type) >= stones_cnt;
    }
    public int getStoneCount(StoneType stone_type)
    {
        switch (stone_type)
        {
            case StoneType.STONE_TYPE_0:
                return stone0;

            case StoneType.STONE_TYPE_1:
                return stone1;

            case StoneType.STONE_TYPE_2:
                return stone2;

            case StoneType.STONE_TYPE_3:
                return stone3;

            case StoneType.STONE_TYPE_4:
                return stone4;

            case StoneType.STONE_TYPE_5:
                return stone5;

            case StoneType.STONE_TYPE_6:
                return stone6;

            case StoneType.STONE_TYPE_7:
                return stone7;

            // Any StoneType other than the eight listed logs an error and returns -1 rather than
            // throwing.
            default:
                Dbg.logErr("StonesInfo.getStoneCount( stone_type {0} )   stone_type is not correct", stone_type);
                return -1;
        }
    }
}

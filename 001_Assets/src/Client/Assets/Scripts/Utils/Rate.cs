/*
 * Reads a rating record: Int32 rate, Int32 min_rate, then a RateRank made of one unsigned byte
 * cast to RankForRate and one signed byte level, ten bytes in all.
 */
using UnityEngine;


public class Rate
{
    public int      rate;
    public int      min_rate;
    public RateRank rate_rank = new RateRank();

    public void fromBytes(MyBinaryReader bytes)
    {
        rate = bytes.ReadInt32();
        min_rate = bytes.ReadInt32();
        rate_rank.fromBytes(bytes);
    }
}


public class RateRank
{
    public RankForRate rank;
    public sbyte       rank_lvl;

    public void fromBytes(MyBinaryReader bytes)
    {
        rank     = (RankForRate)bytes.ReadByte();
        rank_lvl = bytes.ReadSByte();
    }
}

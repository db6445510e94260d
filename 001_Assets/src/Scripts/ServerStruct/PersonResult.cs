/*
 * Reads per-battle rewards for one person and for one unit from the server stream; PersonResult
 * also works out which wager the battle used from which reward is nonzero.
 */
using UnityEngine;

public class PersonResult
{
    public int received_exp = 0;
    public int received_rate = 0;
    public int received_gold = 0;
    public int received_crystals = 0;
    public byte units_lost = 0;

    public BattleArena1x1WagerType wager_type = BattleArena1x1WagerType.A1X1_RATE;

    public void fromBytes(MyBinaryReader bytes)
    {
        received_exp = bytes.ReadInt32();
        received_rate = bytes.ReadInt32();
        received_gold = bytes.ReadInt32();
        received_crystals = bytes.ReadInt32();
        units_lost = bytes.ReadByte();
        Dbg.logFormat("     PersonResult.fromBytes()   received_exp {0}   received_rate {1}   received_gold {2}   received_crystals {3}     units_lost {4}", 
                      received_exp, received_rate, received_gold, received_crystals, units_lost);

        setWagerType();
    }

    private void setWagerType()
    {
        // Rate wins over gold and gold over crystals: rate 0, gold 500, crystals 20 gives
        // A1X1_GOLD, while all zero keeps the earlier value, which is A1X1_RATE on a new object.
        if (received_rate != 0)
        {
            wager_type = BattleArena1x1WagerType.A1X1_RATE;
        }
        else if (received_gold != 0)
        {
            wager_type = BattleArena1x1WagerType.A1X1_GOLD;
        }
        else if (received_crystals != 0)
        {
            wager_type = BattleArena1x1WagerType.A1X1_CRYSTALS;
        }
    }
}

public class UnitResult
{
    public int received_exp = 0;

    public UnitAfterBattleStatistics statistics = new UnitAfterBattleStatistics();

    public void fromBytes(MyBinaryReader bytes)
    {
        // The statistics record comes before the experience value in the stream.
        statistics.fromBytes(bytes);
        received_exp = bytes.ReadInt32();
    }
}

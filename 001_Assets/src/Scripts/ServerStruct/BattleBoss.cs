/*
 * Holds a boss battle record: the base fields are followed by one background byte, which
 * battleLocationId returns.
 */
using UnityEngine;

public class BattleBoss : BattleBase
{
    public BattleLocationId background_id;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        background_id = (BattleLocationId)bytes.ReadByte();
    }

    public override BattleLocationId battleLocationId()
    {
        return background_id;
    }
}

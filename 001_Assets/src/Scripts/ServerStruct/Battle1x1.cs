/*
 * Holds a one-versus-one battle record: after the shared BattleBase fields, one byte picks the
 * background and one byte the wager type, and battleLocationId returns that background.
 */
using UnityEngine;

public class Battle1x1 : BattleBase
{
    public BattleLocationId background_id;
    public BattleArena1x1WagerType wager_type;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        background_id = (BattleLocationId)bytes.ReadByte();
        wager_type = (BattleArena1x1WagerType)bytes.ReadByte();
    }

    public override BattleLocationId battleLocationId()
    {
        return background_id;
    }

}

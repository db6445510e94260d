/*
 * Holds a mission battle record: after the base fields it reads a background byte, the MissionId's
 * own record and a UInt16 soul item id, which stays WRONG until read.
 */
using UnityEngine;

public class BattleMission : BattleBase
{
    public BattleLocationId  background_id;
    public MissionId         mission_id  = new MissionId();
    public BarrackItemId     the_soul     = BarrackItemId.WRONG;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        background_id = (BattleLocationId)bytes.ReadByte();
        mission_id.fromBytes(bytes);
        the_soul = (BarrackItemId)bytes.ReadUInt16();
    }

    public override BattleLocationId battleLocationId()
    {
        return background_id;
    }

}

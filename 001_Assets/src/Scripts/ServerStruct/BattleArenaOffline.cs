/*
 * Holds an offline arena battle whose enemy is described by its own fields, read after the base
 * record: a background byte, a name string, a BigUid and an Int16 level.
 */
using UnityEngine;

public class BattleArenaOffline : BattleBase
{
    public BattleLocationId background_id;
    public string enemy_name = string.Empty;
    public BigUid enemy_uid;
    public short enemy_level;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        background_id = (BattleLocationId)bytes.ReadByte();
        enemy_name = bytes.ReadString();
        enemy_uid = bytes.ReadBigUid();
        enemy_level = bytes.ReadInt16();
    }

    public override BattleLocationId battleLocationId()
    {
        return background_id;
    }

    public override string getBUserName(TeamIdx team_idx)
    {
        // The enemy side's name comes from enemy_name instead of the users list; any other team
        // falls through to the base lookup.
        if (enemyTeamIdx == team_idx) return enemy_name;
        else return base.getBUserName(team_idx);
    }
}

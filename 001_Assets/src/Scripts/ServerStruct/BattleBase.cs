/*
 * Holds the shared battle record that subclasses extend: fromBytes reads the common fields in a
 * fixed order, and overrides read their extra fields after calling it. Team lookups go through
 * BattleUsersHolder, and the elite award is picked from battle_awards by elite_award_idx.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleBase
{
    /// <summary>
    /// This is the high bit of flags, and isRaid tests only this bit.
    /// </summary>
    public const byte FLAG_RAID                   = 0x80;

    public int battle_id;
    public BattleType battle_type;
    public byte flags;
    public BattleUsersHolder users     = new BattleUsersHolder();
    public BattleAwards battle_awards  = new BattleAwards();
    public byte elite_award_idx = 0;
    public string bserver_ip = string.Empty;
    public int bserver_port;
    
    public virtual void fromBytes(MyBinaryReader bytes)
    {
        battle_id = bytes.ReadInt32();
        battle_type = (BattleType)bytes.ReadByte();
        flags = bytes.ReadByte();
        users.fromBytes(bytes);
        // elite_award_idx sits between the users and the award list in the stream.
        elite_award_idx = bytes.ReadByte();
        battle_awards.fromBytes(bytes);
        bserver_ip = bytes.ReadString();
        bserver_port = bytes.ReadInt32();
    }

    public virtual BattleLocationId battleLocationId()
    {
        return BattleLocationId.MISSION_BG_RANDOM;
    }

    public TeamIdx viewerTeamIdx
    {
        get { return users.viewerTeamIdx; }
    }

    public TeamIdx enemyTeamIdx
    {
        // Any viewer team other than FIRST yields FIRST as the enemy, including TEAM_IDX_NONE when
        // the viewer is not in the battle.
        get { return (viewerTeamIdx == TeamIdx.TEAM_IDX_FIRST) ? TeamIdx.TEAM_IDX_SECOND : TeamIdx.TEAM_IDX_FIRST; }
    }

    public bool isMission
    {
        get { return (battle_type == BattleType.MISSION_BATTLE); }
    }

    public bool isBossBattle
    {
        get { return (battle_type == BattleType.BOSS_BATTLE); }
    }

    public bool isTutorialBattle
    {
        get { return (battle_type == BattleType.TUTORIAL_BATTLE); }
    }

    public bool isRaid
    {
        get { return (flags & FLAG_RAID) != 0; }
    }

    public virtual string getBUserName(TeamIdx team_idx)
    {
        return users.getBUserName(team_idx);
    }

    public virtual PersonBase getBUserPersonBase(TeamIdx team_idx)
    {
        return users.getBUserPersonBase(team_idx);
    }

    public List<TaskAwardBase> eliteAwards
    {
        // Null when elite_award_idx is past the end of the award list.
        get { return battle_awards.eliteAwards( elite_award_idx ); }
    }

}

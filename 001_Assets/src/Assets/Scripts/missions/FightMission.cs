/*
 * Reads one fight mission's definition from a binary stream and registers in GlobalCache which
 * missions can drop each of its runes and its soul. The base fields come first, then flags,
 * background, rune ids, soul id and a count-prefixed unit list, so the read order must match the
 * writer. The cache registration runs only after every field has been read.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightMission : MissionBase
{
    /// <summary>
    /// When this bit is clear the mission is big, and big missions award on every pass and add star
    /// points to map progress.
    /// </summary>
    private const byte FLAG_LITTLE_MISSION = 0x04;

    private const byte FLAG_HAS_INVICTUS_ARMOR = 0x08;


    public byte flags;
    public BattleLocationId background_id;
    public BarrackItemId soul_id;
    public RunesIdsInMission runes_ids = new RunesIdsInMission();
    public List<MissionUnit> units = new List<MissionUnit>();
    


    public FightMission()
    {
    }


    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);

        flags = bytes.ReadByte();
        background_id = (BattleLocationId)bytes.ReadByte();
        runes_ids.fromBytes(bytes);

        soul_id = (BarrackItemId)bytes.ReadUInt16();

        var all_units_cnt = bytes.ReadByte();
        // The unit count is a single byte, so at most 255 units are read, and they are appended to
        // any units already in the list.
        for (byte ai=0; ai < all_units_cnt; ai++) {
            MissionUnit m_unit = new MissionUnit();

            m_unit.fromBytes(bytes);

            this.units.Add(m_unit);
        }
        
        // add runes locations
        this.addRunesLocations();

        // add soul location
        this.addSoulLocations();
    }


    public bool isLittleMission { get { return 0 != (flags & FLAG_LITTLE_MISSION); } }

    public bool isBigMission { get { return !this.isLittleMission; } }

    public bool hasInvictusArmorPart { get { return (0 != (flags & FLAG_HAS_INVICTUS_ARMOR)); } }


    // adds info about missions in which rune can be dropped
    private void addRunesLocations()
    {
        for (int i = 0; i < runes_ids.Count; i++) {
            GlobalCache.addRuneLocation(runes_ids.rune_ids[i], this.getMissionId());
        }
    }

    private void addSoulLocations()
    {
        GlobalCache.addSoulLocation(this.soul_id, this.getMissionId());
    }
}

/*
 * Reads crusade progress from the server in a fixed order: the current mission byte, the daily
 * start count, the player's brigade and the per-unit states.
 */
using System.Collections.Generic;

public class Crusade
{
    public byte cur_crusade_mission_id = 0;
    public byte crusades_started_today = 0;
    public BrigadeSet player_brigade            = new BrigadeSet();
    public CrusadeUnitsState crusade_units_states = new CrusadeUnitsState();

    public void fromBytes(MyBinaryReader bytes)
    {
        cur_crusade_mission_id = bytes.ReadByte();
        crusades_started_today = bytes.ReadByte();
        player_brigade.fromBytes(bytes);
        crusade_units_states.fromBytes(bytes);
    }

    public OneUnitState getOneUnitState(UnitHero uh)
    {
        if (uh == null) return null;

        return getOneUnitState(uh.barrackItemId);
    }

    /// <summary>
    /// Null heroes and the WRONG id give null; any other id missing from the dictionary gets a new
    /// OneUnitState inserted and returned, so lookups add entries.
    /// </summary>
    public OneUnitState getOneUnitState(BarrackItemId barrackItem_id)
    {
        if (barrackItem_id == BarrackItemId.WRONG) return null;

        Dictionary<BarrackItemId, OneUnitState> units = crusade_units_states.units;
        if (!units.ContainsKey(barrackItem_id))
            units.Add(barrackItem_id, new OneUnitState());

        return units[barrackItem_id];
    }

}

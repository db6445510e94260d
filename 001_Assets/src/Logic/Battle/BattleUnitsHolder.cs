/*
 * Keeps the battle's units in the order the server sends them and reads them from the stream.
 * fromBytes replaces the whole list. parseState then reads one state block per unit in the same
 * order, so it must follow fromBytes with the unit count the server used. The sorted lists treat
 * the acting unit's idxInUnitsOrder as its list index and rotate the order to start there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class BattleUnitsHolder
{
    public const byte NO_UNIT_IDX = 255;


    public int  Count { get { return units.Count; } }
    /// <summary>
    /// An out-of-range index is logged and returns null instead of throwing, so callers must handle
    /// null.
    /// </summary>
    public BattleUnit  this[byte idx]
    {
        get
        {
            if (idx >= units.Count)
            {
                Dbg.logErr("ERROR   BattleUnitsHolder.[]   idx {0}   units.Count {1}", idx, units.Count);
                return null;
            }
            return units[idx];
        }
    }

    public List<BattleUnit> units = new List<BattleUnit>();


    public BattleUnitsHolder() { }

    public void   fromBytes(MyBinaryReader bytes)
    {
        units.Clear();

        // The count is one byte, so at most 255 units are read.
        byte units_cnt = bytes.ReadByte();
        Dbg.logFormat("BattleUnitsHolder.fromBytes()   cnt {0}", units_cnt);

        for (byte u = 0; u < units_cnt; ++u)
        {
            var b_unit  = new BattleUnit();
            b_unit.fromBytes(bytes);
            units.Add(b_unit);
        }
    }
    public void   parseState(MyBinaryReader bytes, bool with_max_health_mana)
    {
        byte units_cnt = (byte)units.Count;
        for (byte u = 0; u < units_cnt; ++u)
        {
            var b_unit = units[u];
            b_unit.readState(bytes, with_max_health_mana);
        }
    }

    /// <summary>
    /// Returns the position of the first unit with that id. If none matches, it raises an error and
    /// returns NO_UNIT_IDX (255).
    /// </summary>
    public byte  findUnitIdx(int unit_user_id)
    {
        int unit_idx = units.FindIndex(u => u.unitUserId == unit_user_id);
        if (unit_idx < 0)
        {
            ClientEventManagerBase.invokeError("BattleUnitsHolder.findUnitIdx()  unit not found!  unit_user_id " + unit_user_id);
            return NO_UNIT_IDX;
        }

        return (byte)unit_idx;
    }
    /// <summary>
    /// Matches on team and basic_data.pos. Null is returned after an error is raised when nothing
    /// matches.
    /// </summary>
    public BattleUnit  findUnitByPosAndTeam(TeamIdx team_id, UnitPos pos)
    {
        BattleUnit unit = units.Find(u => u.teamIdx == team_id && u.basic_data.pos == pos);
        if (unit == null)
            ClientEventManagerBase.invokeError(string.Format("BattleUnitsHolder.findUnitByPosAndTeam()  unit not found! UnitPos {0} TeamIdx {1}", pos, team_id));
        return unit;
    }

    /// <summary>
    /// Rotates the order so the acting unit comes first. With 5 units and a current index of 3, the
    /// result is 3, 4, 0, 1, 2. This needs a battle processor with a current unit.
    /// </summary>
    private List<BattleUnit>  sortedUnitsOrder()
    {
        var sorted_units = new List<BattleUnit>();

        byte   cur_unit_idx = CurState.cur_battle_processor.curUnit.idxInUnitsOrder;
        for (byte u = cur_unit_idx; u < Count; ++u)
            if (this[u] != null)  sorted_units.Add(this[u]);
        for (byte u = 0; u < cur_unit_idx; ++u)
            if (this[u] != null)  sorted_units.Add(this[u]);
        return sorted_units;
    }
    public List<BattleUnit>  sortedAliveUnitsOrder   { get { return sortedUnitsOrder().FindAll(x => x.isAlive); }  }
    public List<BattleUnit>  sortedDeathUnitsOrder   { get { return sortedUnitsOrder().FindAll(x => !x.isAlive); } }
}

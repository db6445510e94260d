/*
 * Keeps per-unit crusade state keyed by item id, rebuilt from the stream on each read.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrusadeUnitsState
{
    public Dictionary<BarrackItemId, OneUnitState> units = new Dictionary<BarrackItemId, OneUnitState>();


    public void fromBytes(MyBinaryReader bytes)
    {
        units.Clear();

        updateCrusadeUnitsState(bytes);
    }

    private void updateCrusadeUnitsState( MyBinaryReader bytes )
    {
        byte units_state_cnt = bytes.ReadByte();

        // Each record is an Int16 id followed by the unit's state; a repeated id in one stream
        // reuses the same object, and the later record fills it again.
        for (byte i = 0; i < units_state_cnt; ++i)
        {
            BarrackItemId barrackItem_id = (BarrackItemId)bytes.ReadInt16();
            OneUnitState ous = units.ContainsKey(barrackItem_id) ? units[barrackItem_id] : null;
            if (ous == null) ous = new OneUnitState();
            ous.fromBytes( bytes );
            units[ barrackItem_id ] = ous;
        }
    }
}

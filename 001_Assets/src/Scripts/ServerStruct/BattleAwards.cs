/*
 * Rebuilds the list of task awards sent with a battle on each read and answers queries over it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleAwards
{
    public readonly List<TaskAwardBase> mission_awards = new List<TaskAwardBase>();

    public void fromBytes(MyBinaryReader bytes)
    {
        mission_awards.Clear();

        byte mission_awards_count = bytes.ReadByte();
        for (byte i=0; i<mission_awards_count; ++i)
        {
            TaskAwardBase ta = TaskAwardFactory.readTaskAward(bytes);
            // Entries the factory returns as null are dropped, so later awards shift down one
            // index and eliteAwards indexes this filtered list.
            if (ta != null)
                mission_awards.Add(ta);
        }
    }

    public bool hasInvictusArmor()
    {
        foreach(var mission_award in mission_awards){
            if (mission_award.task_award_type == TaskAwardType.TAT_INVICTUS_ARMOR_PART)
                return true;
        }
        return false;
    }

    public List<TaskAwardBase> eliteAwards( byte elite_award_idx )
    {
        // An out-of-range index gives null rather than an empty list.
        if (elite_award_idx >= mission_awards.Count)
            return null;

        return new List<TaskAwardBase>() { mission_awards[elite_award_idx] };
    }
}

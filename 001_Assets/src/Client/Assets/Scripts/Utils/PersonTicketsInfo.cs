/*
 * Reads the raid and change-owner ticket counts as two consecutive Int32 values, raid first, and
 * formats both for logging.
 */
using UnityEngine;
using System;

public class PersonTicketsInfo
{
    public Int32 raid_tickets;
    public Int32 change_owner_tickets;

    public void fromBytes(MyBinaryReader bytes)
    {
        raid_tickets = bytes.ReadInt32();
        change_owner_tickets = bytes.ReadInt32();
    }


    public override string ToString()
    {
        string one = string.Format("raid_tickets {0}  change_owner_tickets {1} ",
                                   raid_tickets,
                                   change_owner_tickets
                                   );

        return one;
    }
}

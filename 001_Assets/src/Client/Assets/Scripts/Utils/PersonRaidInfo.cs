/*
 * Reads a single Int32 raid ticket count from the stream.
 */
using UnityEngine;
using System;


public class PersonRaidInfo : System.Object
{
    public Int32 raid_tickets;

    public PersonRaidInfo()
    {
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        raid_tickets = bytes.ReadInt32();
    }
}

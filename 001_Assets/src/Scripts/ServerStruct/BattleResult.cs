/*
 * Reads a battle outcome from the server: a header with both counts, the winning team and mission
 * points, then that many unit results followed by that many person results.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResult
{
    public byte mission_points = 0;
    public TeamIdx team_won;
    public List<PersonResult> persons = new List<PersonResult>();
    public List<UnitResult>   units   = new List<UnitResult>();

    public bool isRaid
    {
        // A result with no unit entries counts as a raid.
        get { return units.Count == 0; }
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        byte units_count = bytes.ReadByte();
        byte persons_count = bytes.ReadByte();
        team_won = (TeamIdx)bytes.ReadByte();
        mission_points = bytes.ReadByte();
        Dbg.logFormat("BattleResult.fromBytes()   units_count {0}   persons_count {1}   team_won {2}", units_count, persons_count, team_won );

        // Entries are appended to the existing lists, so a fresh instance holds exactly the counts
        // read.
        for (byte i=0; i<units_count; ++i)
        {
            UnitResult ur = new UnitResult();
            ur.fromBytes(bytes);
            units.Add(ur);
        }

        for (byte i = 0; i < persons_count; ++i)
        {
            PersonResult pr = new PersonResult();
            pr.fromBytes(bytes);
            persons.Add(pr);
        }
    }
}

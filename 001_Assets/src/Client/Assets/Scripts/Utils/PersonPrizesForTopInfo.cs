/*
 * Holds a list of OnePrizeForTop entries read from a stream. An entry can be removed by its
 * prize_time. New entries are appended, and the list is capped at 21 by dropping the oldest.
 */
using UnityEngine;
using System;


public class PersonPrizesForTop
{
    public System.Collections.Generic.List<OnePrizeForTop> prizes_for_top = new System.Collections.Generic.List<OnePrizeForTop>();


    /// <summary>
    /// Reads an Int16 count, then that many entries, replacing the previous contents.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        prizes_for_top.Clear();

        Int16 cnt = bytes.ReadInt16();
        for (byte i = 0; i < cnt; ++i)
        {
            prizes_for_top.Add(new OnePrizeForTop(bytes));
        }

        Dbg.log( ToString(), true );
    }
    public override string ToString()
    {
        string full = string.Format("prizes_for_top.size {0}",
                                     prizes_for_top.Count);

        foreach (OnePrizeForTop prize in prizes_for_top)
        {
            full += string.Format("\n{0}",
                                    prize.ToString() );
        }

        return full;
    }

    /// <summary>
    /// Removes only the first entry whose prize_time matches. With no match the list is unchanged
    /// and a warning prints the whole list.
    /// </summary>
    public void eraseByPrizeTime(ulong prize_time)
    {
        int index = prizes_for_top.FindIndex(x => x.prize_time == prize_time);
        if ( index != -1 )
        {
            prizes_for_top.RemoveAt(index);
        }
        else
        {
            Dbg.logWarning("PersonPrizesForTop.eraseByPrizeTime( {0} ) cannot erase, print PersonPrizesForTop {1}", prize_time, ToString() );
        }
    }

    public void addOnePrizeForTop(OnePrizeForTop new_prize)
    {
        prizes_for_top.Add(new_prize);

        // With 21 entries already present, adding one makes 22, so entry 0, the earliest added, is
        // removed, leaving 21.
        if ( prizes_for_top.Count > 21 )
        {
            Dbg.logFormat("PersonPrizesForTop.addOnePrizeForTop() remove {0}", prizes_for_top[0] );

            prizes_for_top.RemoveAt(0);
        }
    }
}

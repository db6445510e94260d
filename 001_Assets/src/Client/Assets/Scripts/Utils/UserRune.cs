/*
 * Pairs a rune id with a count. fromBytes overwrites both from a UInt16 id and an Int32 count.
 */
using System;

public class UserRune
{
    public RuneItemId rune_item_id;    
    public Int32 cnt;

    public UserRune(RuneItemId rune_item_id, Int32 cnt)
    {
        this.rune_item_id = rune_item_id;
        this.cnt = cnt;
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        rune_item_id = (RuneItemId)bytes.ReadUInt16();
        cnt = bytes.ReadInt32();
    }
}

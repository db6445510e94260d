/// <summary>
/// Tracks six runes as bits 0–5 of one byte, so hasAllRunes tests for 63 (binary 111111); reset
/// clears every bit, and hasRune logs any index of 6 or more and reports it as inserted.
/// </summary>
public class InsertedRunes
{
    public byte runes_flag = 0;

    public void fromBytes(MyBinaryReader bytes)
    {
        runes_flag = bytes.ReadByte();
    }

    public void reset()
    {
        runes_flag = 0;
    }

    public void insertRune(byte idx)
    {
        runes_flag |= (byte)(1 << idx);
    }

    public bool hasRune(byte idx)
    {
        if (idx >= 6)
        {
            Dbg.logErr("InsertedRunes::hasRune( idx {0} )   idx is too big", idx);
            return true;
        }

        return (runes_flag & (1 << idx)) != 0;
    }

    public bool hasAllRunes()
    {
        const int MAX_FLAG = 63;
        return (runes_flag == MAX_FLAG);
    }
}

/// <summary>
/// Holds one level value and its rune set, both read from the stream; incLevel raises the level and
/// clears every inserted rune, and the rune queries pass straight to InsertedRunes.
/// </summary>
public class ColorLevel
{
    public byte the_level;

    public InsertedRunes inserted_runes = new InsertedRunes();

    public void fromBytes(MyBinaryReader bytes)
    {
        the_level = bytes.ReadByte();
        inserted_runes.fromBytes(bytes);
    }

    public void insertRune(byte idx)
    {
        inserted_runes.insertRune(idx);
    }

    public void incLevel()
    {
        the_level ++;
        inserted_runes.reset();
    }

    public bool isRuneInserted(byte idx)
    {
        return inserted_runes.hasRune(idx);
    }

    public bool hasAllRunes()
    {
        return inserted_runes.hasAllRunes();
    }
}

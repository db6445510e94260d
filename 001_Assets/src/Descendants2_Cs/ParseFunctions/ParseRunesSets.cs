/// <summary>
/// Rebuilds the needed-runes table from a 16-bit count followed by that many NeededRunesForLevel
/// entries, read in order.
/// </summary>
public class ParseRunesSets
{
  public static void parseNeededRunes(MyBinaryReader bytes)
  {
    int cnt = bytes.ReadInt16();
    Dbg.logFormat("parseNeededRunes()   cnt {0}", cnt);

    GlobalCache.reCreateNeededRunes();
    for (int i = 0; i < cnt; ++i)
    {
      NeededRunesForLevel		needed_runes = new NeededRunesForLevel();
      needed_runes.fromBytes(bytes);

      GlobalCache.addNeededRune(needed_runes);
    }
  }
}

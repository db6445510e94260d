/// <summary>
/// Rebuilds the rune item cache from a 16-bit count followed by that many RuneItems; a negative
/// count leaves it empty.
/// </summary>
public static class ParseRuneItems
{
  internal static void parseRuneItems(MyBinaryReader bytes)
  {
    short cnt = bytes.ReadInt16();
    Dbg.logFormat("parseRuneItems()  count {0}", cnt);

    GlobalCache.reCreateRuneItems();
    for (short i = 0; i < cnt; ++i)
    {
      var item = new RuneItem();
      item.fromBytes(bytes);

      GlobalCache.addRuneItem(item);
    }
  }
}

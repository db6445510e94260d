/// <summary>
/// Rebuilds the barrack item cache from a 16-bit count followed by that many items; a count of zero
/// or below leaves it empty.
/// </summary>
public static class ParseBarrackItems
{
  public static void parseBarrackItems(MyBinaryReader bytes)
  {
    int cnt = bytes.ReadInt16();
    Dbg.logFormat("parseBarrackItems()  count {0}", cnt);

    GlobalCache.reCreateBarrackItems();
    for (int i = 0; i < cnt; ++i)
    {
      var item = new BarrackItem();
      item.fromBytes(bytes);

      GlobalCache.addBarrackItem(item);
    }
  }
}

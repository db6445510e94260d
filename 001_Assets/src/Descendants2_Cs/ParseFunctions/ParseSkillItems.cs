/// <summary>
/// Rebuilds the skill item cache from a 16-bit count followed by that many SkillItems; zero or less
/// leaves it empty.
/// </summary>
public static class ParseSkillItems
{
  public static void parseSkillItems(MyBinaryReader bytes)
  {
    int cnt = bytes.ReadInt16();
    Dbg.logFormat("parseSkillItems()  count {0}", cnt);

    GlobalCache.reCreateSkillItems();
    for (int i = 0; i < cnt; ++i)
    {
      var item = new SkillItem();
      item.fromBytes(bytes);

      GlobalCache.addSkillItem(item);
    }
  }
}

/// <summary>
/// Rebuilds the cached missions maps: the cache is recreated, then a byte count (at most 255) of
/// MissionsMap entries is read and added in order.
/// </summary>
public class ParseMissionsStatic
{
  public static void parseMissionsBaseInfo(MyBinaryReader bytes)
  {
    byte cnt = bytes.ReadByte();
    Dbg.logFormat("parseMissionsBaseInfo()  count {0}", cnt);

    GlobalCache.reCreateMissionsBaseInfo();
    for (byte i = 0; i < cnt; ++i)
    {
      var missions_map = new MissionsMap();
      missions_map.fromBytes(bytes);

      GlobalCache.addMissionsMap(missions_map);
    }
  }
}

/// <summary>
/// Reads boss packets. Most methods return a single 32-bit value unchanged; the won-count packet
/// yields a byte and then a 32-bit time through out parameters, and the info packet is read into
/// the viewer's bosses state.
/// </summary>
public class ParseBosses
{
  public static void parseBossesWonCount(MyBinaryReader bytes, out byte bosses_won_count, out int time_from_prize_got)
  {
    bosses_won_count = (bytes.ReadByte());
    time_from_prize_got = (bytes.ReadInt32());
  }

  public static int parseBossesTimeFromPrizeGot(MyBinaryReader bytes)
  {
    int time_from_prize_got = bytes.ReadInt32();
    return time_from_prize_got;
  }

  public static int parseBossesPrizeLimit(MyBinaryReader bytes)
  {
    int prize_limit = bytes.ReadInt32();
    return prize_limit;
  }

  public static int parseBossesPrize(MyBinaryReader bytes)
  {
    int prize = bytes.ReadInt32();
    return prize;
  }

  public static void parseBossesInfo(MyBinaryReader bytes)
  {
    GlobalCache.p_viewer.bosses.fromBytes(bytes);
  }
}

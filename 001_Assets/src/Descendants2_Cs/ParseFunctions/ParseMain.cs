/*
 * Reads the opening data packets and a few single-value replies. parseStaticData fills GlobalCache
 * from one stream by calling each table reader in turn, so its call order must match the order in
 * which the sections arrive. parsePrimaryViewerInfo reads the time and zone before the viewer's
 * full person data. The smaller readers return a BigUid, a MoneyBought or a 32-bit value, or write
 * into the viewer's market identity.
 */
using System.Security.Cryptography;

public static class ParseMain
{
  internal static void parseStaticData(MyBinaryReader bytes)
  {
    ParseMissionsStatic.parseMissionsBaseInfo(bytes);
    ParseAwards.parseAllTaskAwards(bytes);
    ParseDailyQuest.parseAllDailyQuestPrizeInfo(bytes);
    ParseSkillItems.parseSkillItems(bytes);
    ParseShopItems.parseShopItems(bytes);
    ParseRuneItems.parseRuneItems(bytes);
    ParseBarrackItems.parseBarrackItems(bytes);
    ParseRunesSets.parseNeededRunes(bytes);
    InvictusArmorStatsCalculator.fromBytes(bytes);
    parsePossibleLootItems(bytes);
  }


  internal static void parsePrimaryViewerInfo(MyBinaryReader bytes)
  {
    MyTime.readTimeAndZone(bytes);
    ParsePerson.readPersonFull(bytes);
  }

  private static void parsePossibleLootItems(MyBinaryReader bytes)
  {
    // Two byte-counted lists of 2-byte item ids follow: first the soul ids found in bosses, then
    // those found in crusades.
    int cnt1 = bytes.ReadByte();
    for (var i = 0; i < cnt1; ++i)
    {
      var id = (BarrackItemId)bytes.ReadUInt16();

      GlobalCache.addSoulIdInBosses(id);
    }

    int cnt2 = bytes.ReadByte();
    for (var i = 0; i < cnt2; ++i)
    {
      var id = (BarrackItemId)bytes.ReadInt16();

      GlobalCache.addSoulIdInCrusade(id);
    }
  }


  public static BigUid parseUserNotFound(MyBinaryReader bytes)
	{
    BigUid uid = bytes.ReadBigUid();
    return uid;
	}

  public static MoneyBought onMoneyBought(MyBinaryReader bytes)
  {
    MoneyBought		money_bought = new MoneyBought();
    money_bought.fromBytes(bytes);
    return money_bought;
  }

  public static int parseChatServerInfo(MyBinaryReader bytes)
  {
    int chat_tcp_server_info = bytes.ReadInt32();
    return chat_tcp_server_info;
  }

  public static void parsePersonMarketIdentity(MyBinaryReader bytes)
  {
    GlobalCache.p_viewer.market_identity.fromBytes(bytes);
  }
}

/// <summary>
/// Reads arena packets from a MyBinaryReader into client state, much of it the viewer's
/// arena_offline_info in GlobalCache. The offline variants packet carries, in order, a byte count
/// of enemy persons (each one's main info followed by its brigade), then the won-you list, then the
/// reflected attacks, so those reads must stay in this sequence. The enemy cache is cleared before
/// the loop, so a count of zero leaves it empty. The 1x1 counters are three unsigned 16-bit fields
/// stored in Arena1x1 statics. The weights packet is returned as a new InSearchInfo rather than
/// cached.
/// </summary>
public class ParseArena
{
  public static void parseArenaOfflineVariants(MyBinaryReader bytes)
  {
    byte cnt = bytes.ReadByte();
    Dbg.logFormat("ParseArena.parseArenaOfflineVariants()   cnt {0}", cnt);

    GlobalCache.clearArenaEnemyPersons();
    for (byte i = 0; i < cnt; ++i)
    {
      HumanPerson pers = ParsePerson.readMainPersonInfo(bytes);
      ParsePerson.parseArenaBrigade(pers, bytes);
      GlobalCache.addArenaEnemyPerson(pers);
    }

    GlobalCache.p_viewer.arena_offline_info.won_you_list.fromBytes(bytes);

    // читаем отражённые атаки
    parseArenaOfflineReflectedAttacks(bytes);
  }

  public static void parsePlaceInTop(MyBinaryReader bytes)
  {
    GlobalCache.p_viewer.arena_offline_info.place_in_top.fromBytes(bytes);
  }

  public static void parseArenaOfflineMyBrigade(MyBinaryReader bytes)
	{
    ParsePerson.parseArenaBrigade(GlobalCache.p_viewer, bytes);
	}

  public static void parseArenaOfflineFreeInfo(MyBinaryReader bytes)
	{
    GlobalCache.p_viewer.arena_offline_info.arena_offline_free_info.fromBytes(bytes);
	}

  public static void parseArenaOfflineReflectedAttacks(MyBinaryReader bytes)
  {
    GlobalCache.p_viewer.arena_offline_info.won_you_list.parseReflectedAttacks(bytes);
  }

  public static void parseArenaOfflineWonYouCount(MyBinaryReader bytes)
  {
    GlobalCache.p_viewer.arena_offline_info.won_you_list.parseWonYouCount(bytes);
  }

  public static void parseArena1x1_Counts(MyBinaryReader bytes)
  {
    Arena1x1.cnt_rate		= bytes.ReadUInt16();
    Arena1x1.cnt_gold		= bytes.ReadUInt16();
    Arena1x1.cnt_crystals	= bytes.ReadUInt16();

    Dbg.logFormat("ParseArena.parseArena1x1_Counts()   cnt1 {0}   cnt2 {1}   cnt3 {2}",
      Arena1x1.cnt_rate, Arena1x1.cnt_gold, Arena1x1.cnt_crystals);
  }

	public static InSearchInfo parseArena1x1Weights(MyBinaryReader bytes)
	{
    InSearchInfo in_search_info = new InSearchInfo();
    in_search_info.fromBytes(bytes);
    return in_search_info;
	}
}

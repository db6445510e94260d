/// <summary>
/// Decodes daily quest data. parseOneDailyQuest returns one quest id byte and its Int16 count
/// through out parameters without changing any state. parseDailyQuestAllInfo lets the viewer's
/// daily_quest object decode its own block. parseAllDailyQuestPrizeInfo first calls
/// GlobalCache.reCreateDailyQuestPrizeInfo, then adds one DailyQuestPrizeInfo for each of the
/// entries counted by a leading byte (0–255).
/// </summary>
public class ParseDailyQuest
{   
   //////////////////////////////////////////////////////////////////////
   public static void parseOneDailyQuest (MyBinaryReader bytes, out DailyQuestInfo.DailyQuestId daily_quest_id, out short cnt)
   {
      Dbg.log ("ParseDailyQuest.parseOneDailyQuest()", true);

      daily_quest_id = (DailyQuestInfo.DailyQuestId) bytes.ReadByte ();
      cnt = bytes.ReadInt16 ();
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseDailyQuestAllInfo (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      Dbg.log ("ParseDailyQuest.parseDailyQuestAllInfo()", true);

      p_viewer.daily_quest.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseAllDailyQuestPrizeInfo (MyBinaryReader bytes)
   {
      Dbg.log ("ParseDailyQuest.parseAllDailyQuestPrizeInfo()", true);
      
      GlobalCache.reCreateDailyQuestPrizeInfo ();
      
      byte count = bytes.ReadByte ();

      Dbg.logFormat ("ParseDailyQuest.parseAllDailyQuestPrizeInfo()   cnt {0}", count);
      
      for (byte i = 0; i < count; ++i)
      {
         var daily_quest_prize_info = new DailyQuestPrizeInfo ();
         daily_quest_prize_info.fromBytes (bytes);

         GlobalCache.addDailyQuestPrizeInfo (daily_quest_prize_info);
      }
   }
}

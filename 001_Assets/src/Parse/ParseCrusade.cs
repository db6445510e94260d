/*
 * Reads crusade updates for GlobalCache.p_viewer. The current mission id, unit states and player
 * brigade are written into p_viewer.crusade, while the prize and the count of crusades started
 * today are only decoded and returned to the caller.
 */
using UnityEngine;

public class ParseCrusade
{
   //////////////////////////////////////////////////////////////////////
   public static byte parseCrusadeWon (MyBinaryReader bytes)
   {
      // The mission id is stored on the viewer and then read back, so the caller gets the same
      // value the cache now holds.
      GlobalCache.p_viewer.crusade.cur_crusade_mission_id = bytes.ReadByte ();
      return GlobalCache.p_viewer.crusade.cur_crusade_mission_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static NicePrize parseCrusadePrize (MyBinaryReader bytes)
   {
      NicePrize nice_prize = new NicePrize ();
      nice_prize.fromBytes (bytes);

      Dbg.logFormat ("ParseCrusade.parseCrusadePrize( money {0} {1}   runes {2} {3}   counts {4} {5} )",
            nice_prize.gold,        nice_prize.crystals
          , nice_prize.rune_item_id_1, nice_prize.rune_item_id_2
          , nice_prize.cnt_1,          nice_prize.cnt_2
      );

      return nice_prize;
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseCrusadeUnitsState (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.crusade.crusade_units_states.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static byte parseCrusadesStartedToday (MyBinaryReader bytes)
   {
      // The count is one byte (0–255) and is returned without being stored anywhere.
      byte cnt = bytes.ReadByte ();
      return cnt;
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseCrusadePlayerBrigade (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.crusade.player_brigade.fromBytes (bytes);
   }

}

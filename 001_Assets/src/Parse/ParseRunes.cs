//////////////////////////////////////////////////////////////////////
public static class ParseRunes
{
   //////////////////////////////////////////////////////////////////////
   public static void parseUserRunes (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      // The count is read as Int16 into an int, so a negative value makes the loop run zero times.
      int count = bytes.ReadInt16 ();
      Dbg.logFormat ("ParseRunes.parseUserRunes()   cnt {0}", count);

      // Runes are cleared before the loop, so this is a full replacement: a rune missing from the
      // message ends up absent rather than keeping its old count.
      p_viewer.clearRunes ();

      for (int i = 0; i < count; ++i)
      {
         // Each entry is an Int16 rune id, reinterpreted as ushort before the enum cast, and an
         // Int32 count. setRunesCnt sets the count rather than adding to it.
         RuneItemId rune_item_id = (RuneItemId) (ushort) bytes.ReadInt16 ();
         int cnt        = bytes.ReadInt32 ();
         p_viewer.setRunesCnt (rune_item_id, cnt);
      }
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseAddedUserRunes (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      RuneItemId rune_item_id = (RuneItemId) (ushort) bytes.ReadInt16 ();
      int cnt        = bytes.ReadInt32 ();

      // addRunesCnt adds to the existing count, while parseUserRuneCount below overwrites it; both
      // read the same id-then-count layout.
      p_viewer.addRunesCnt (rune_item_id, cnt);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseUserRuneCount (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      RuneItemId rune_item_id = (RuneItemId) (ushort) bytes.ReadInt16 ();
      int cnt        = bytes.ReadInt32 ();

      p_viewer.setRunesCnt (rune_item_id, cnt);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseRuneIsAssembled (MyBinaryReader bytes, out short user_item_id, out int cnt)
   {
      // The Int16 id and Int32 count are only decoded and returned, not applied to the viewer.
      user_item_id = bytes.ReadInt16 ();
      cnt = bytes.ReadInt32 ();
   }
}

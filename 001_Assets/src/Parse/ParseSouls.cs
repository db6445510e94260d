//////////////////////////////////////////////////////////////////////
public class ParseSouls
{
   //////////////////////////////////////////////////////////////////////
   public ParseSouls () {}

   //////////////////////////////////////////////////////////////////////
   public static void parseAddedSouls (MyBinaryReader bytes, out BarrackItemId soul_id, out ushort cnt)
   {
      // The soul id is read as a signed Int16 and cast straight to the enum, while the count is a
      // UInt16 (0–65535).
      soul_id  = (BarrackItemId) bytes.ReadInt16 ();
      cnt      = bytes.ReadUInt16 ();
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseAllSouls (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      Dbg.log ("ParseSouls.parseAllSouls()", true);

      // The viewer's souls object decodes the full soul set itself.
      p_viewer.souls.fromBytes (bytes);
   }
}

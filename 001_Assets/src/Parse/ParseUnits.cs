//////////////////////////////////////////////////////////////////////
public class ParseUnits
{
   //////////////////////////////////////////////////////////////////////
   public ParseUnits () {}

   //////////////////////////////////////////////////////////////////////
   public static void readUnitFull (PersonBase p, MyBinaryReader bytes)
   {
      // The unit id is peeked, so the reader stays put and fromBytesFull reads the full block,
      // including that id.
      int unit_user_id = bytes.PeekInt32 ();

      Dbg.logFormat ("ParseUnits.readUnitFull()   p.uid {0}, unit_user_id {1}", p.uid, unit_user_id);

      // An existing unit with this id is updated in place. Otherwise a new UnitHero is created and
      // appended to p.units before it decodes.
      UnitHero u = p.findUnit (unit_user_id);
      if (u == null)
      {
         u = new UnitHero (p, unit_user_id);
         p.units.Add (u);
      }

      u.fromBytesFull (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseUnitLevel (MyBinaryReader bytes)
   {
      HumanPerson pp = GlobalCache.p_viewer;

      // The level, energy, color level and item updates share one shape: an Int32 unit id and a
      // lookup on the viewer. On a miss they log an error and return 0 without reading the rest.
      // On a hit the unit decodes its part and the id is returned.
      int unit_user_id = bytes.ReadInt32 ();

      UnitHero u = pp.findUnit (unit_user_id);
      if (u == null)
      {
         Dbg.logErr ("ParseUnits.parseUnitLevel()   unit with unit_user_id {0} not found.", unit_user_id);
         return 0;
      }

      u.level.fromBytes (bytes);
      return unit_user_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseUnitEnergy (MyBinaryReader bytes)
   {
      HumanPerson pp = GlobalCache.p_viewer;

      int unit_user_id = bytes.ReadInt32 ();

      UnitHero u = pp.findUnit (unit_user_id);
      if (u == null)
      {
         Dbg.logErr ("ParseUnits.parseUnitEnergy()   unit with unit_user_id {0} not found.", unit_user_id);
         return 0;
      }

      u.energyFromBytes (bytes);
      
      Dbg.logFormat ("parseUnitEnergy()   unit_user_id {0}   energy {1}", unit_user_id, u.curEnergy);
      return unit_user_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseRuneIsInserted (MyBinaryReader bytes, out int unit_user_id, out byte runeset_idx)
   {
      // The unit id is read first, then the runeset index byte; both are returned without changing
      // the unit.
      unit_user_id = bytes.ReadInt32 ();
      runeset_idx     = bytes.ReadByte ();
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseColorLevelWasUp (MyBinaryReader bytes)
   {
      // Only the unit id is read and returned; the color level change itself is not applied here.
      int unit_id = bytes.ReadInt32 ();

      return unit_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseUnitColorLevel (MyBinaryReader bytes)
   {
      HumanPerson pp = GlobalCache.p_viewer;

      int unit_user_id = bytes.ReadInt32 ();

      UnitHero u = pp.findUnit (unit_user_id);
      if (u == null)
      {
         Dbg.logErr ("ParseUnits.parseUnitColorLevel()   unit with unit_user_id {0} not found.", unit_user_id);
         return 0;
      }

      u.color_level.fromBytes (bytes);
      return unit_user_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseUnitPresent (MyBinaryReader bytes)
   {
      // The assembler id comes first, then a full unit block that readUnitFull merges into the
      // viewer's units by id. Only the assembler id is returned.
      int assembler_id = bytes.ReadInt32 ();

      readUnitFull (GlobalCache.p_viewer, bytes);

      return assembler_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseUnitItems (MyBinaryReader bytes)
   {
      int unit_user_id = bytes.ReadInt32 ();

      UnitHero u = GlobalCache.p_viewer.findUnit (unit_user_id);
      if (u == null)
      {
         Dbg.logErr ("ParseUnits.parseUnitItems()   unit {0} not found!", unit_user_id);
         return 0;
      }

      u.parseItemsHolder (bytes);

      return unit_user_id;
   }
}

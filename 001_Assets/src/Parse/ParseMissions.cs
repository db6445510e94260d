//////////////////////////////////////////////////////////////////////
public class ParseMissions
{
   //////////////////////////////////////////////////////////////////////
   public ParseMissions () {}

   //////////////////////////////////////////////////////////////////////
   public static void readAllMissionsInfo (MyBinaryReader bytes, HumanPerson pp)
   {
      // The person's mission records are rebuilt before reading. A byte count of map blocks
      // (0–255) follows, and each block is handled by readMissionsMapDoneInfo.
      pp.reCreateMissionsInfo ();

      byte count = bytes.ReadByte ();

      Dbg.logFormat ("ParseMissions.readAllMissionsInfo()   cnt {0}", count);

      for (byte i = 0; i < count; ++i)
      {
         readMissionsMapDoneInfo (bytes, pp);
      }
   }

   //////////////////////////////////////////////////////////////////////
   static void readMissionsMapDoneInfo (MyBinaryReader bytes, HumanPerson pp)
   {
      byte map_id = bytes.ReadByte ();

      // A map record is looked up by id and, on first sight, created and registered on the person,
      // so maps missing from the records still get filled in.
      MissionsMapDoneInfo missions_info = pp.getMissionsMapDoneInfo (map_id);

      if (missions_info ==  null)
      {
         missions_info = new MissionsMapDoneInfo (map_id);
         pp.addMissionsMapDoneInfo (missions_info);
      }

      // After its id, each map block carries a byte count of the mission entries that follow.
      byte count = bytes.ReadByte ();

      for (byte i = 0; i < count; ++i)
      {
         readMissionDoneInfo (bytes, map_id, missions_info);
      }
   }

   //////////////////////////////////////////////////////////////////////
   public static void readMissionDoneInfo (MyBinaryReader bytes, byte map_id, MissionsMapDoneInfo mss)
   {
      byte mission_id = bytes.ReadByte ();

      // Mission records are expected to exist already inside the map record; a missing one is
      // reported through invokeError as an out-of-sync condition.
      MissionDoneInfo mi = mss.getMissionDoneInfo (mission_id);
      
      if (mi ==  null)
      {
         ClientEventManagerBase.invokeError ("Fatal error! Out of sync between static and dynamic information about the mission.");
      }

      mi.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static MissionId readOneMissionDoneInfo (MyBinaryReader bytes)
   {
      // A single-mission update starts with a MissionId that decodes itself, which gives map_id
      // and mission_id.
      MissionId id = new MissionId ();
      id.fromBytes (bytes);

      HumanPerson pp = GlobalCache.p_viewer;

      byte map_id = id.map_id;
      MissionsMapDoneInfo mi = pp.getMissionsMapDoneInfo (map_id);

      // The map record is created on first sight, the same rule as in the bulk path.
      if (mi == null)
      {
         mi = new MissionsMapDoneInfo (map_id);
         pp.addMissionsMapDoneInfo (mi);
      }

      // The mission is looked up through the person by both ids rather than through the map record
      // fetched just above.
      MissionDoneInfo mdi = pp.getMissionDoneInfo (id.map_id, id.mission_id);
      
      if (mdi == null)
      {
         ClientEventManagerBase.invokeError ("Fatal error! Out of sync between static and dynamic information about the mission.");
      }

      mdi.fromBytes (bytes);

      return id;
   }

   //////////////////////////////////////////////////////////////////////
   public static MissionId parsePortalMissionEntered (MyBinaryReader bytes)
   {
      // Portal entry, task opening and task award messages share one layout: a map id byte, then a
      // mission id byte. They are only decoded, not applied to any state. The initializer assigns
      // in textual order, so map_id is read first.
      MissionId id = new MissionId () { 
         map_id      = bytes.ReadByte (),
         mission_id  = bytes.ReadByte ()
      };

      return id;
   }

   //////////////////////////////////////////////////////////////////////
   public static MissionId parseTaskMissionOpened (MyBinaryReader bytes)
   {
      MissionId id = new MissionId () { 
         map_id      = bytes.ReadByte (),
         mission_id  = bytes.ReadByte ()
      };

      return id;
   }

   //////////////////////////////////////////////////////////////////////
   public static MissionId parseTaskMissionAwardGot (MyBinaryReader bytes)
   {
      MissionId id = new MissionId () { 
         map_id      = bytes.ReadByte (),
         mission_id  = bytes.ReadByte ()
      };

      return id;
   }


}

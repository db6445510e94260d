//////////////////////////////////////////////////////////////////////
public static class ParseWorks
{
   //////////////////////////////////////////////////////////////////////
   public static void parseUserWorks (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      // The viewer's works collection decodes its full block through its own parseWorks.
      p_viewer.works.parseWorks (bytes);
   }
	
	//////////////////////////////////////////////////////////////////////
   public static void parseNewWork (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      Work w = new Work ();
      // A new work decodes itself and is added to the viewer's works before its work_id is logged.
      w.fromBytes (bytes);

		p_viewer.works.addWork (w);
		
      Dbg.logFormat ("ParseWorks.parseNewWork()  work_id {0}", w.work_id);
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseWorkAdded (MyBinaryReader bytes)
   {
      // parseWorkAdded, parseWorkSpeedUp and parseWorkResultGot each read one Int32 and return it
      // without touching the works collection.
      int cnt = bytes.ReadInt32 ();
      return cnt;
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseWorkSpeedUp (MyBinaryReader bytes)
   {
      int work_id = bytes.ReadInt32 ();
      return work_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseWorkResultGot (MyBinaryReader bytes)
   {
      int work_id = bytes.ReadInt32 ();
      return work_id;
   }
}

/// <summary>
/// Applies stat updates to the viewer's units and items. Each parser reads an Int32 id and looks it
/// up on GlobalCache.p_viewer. When the id is found, its stats decode themselves, and a unit also
/// reads a UInt64 total power. When it is not found, the parser logs an error and returns without
/// reading the rest. Both parsers return the id they read, found or not.
/// </summary>
public class ParseStats
{   
   //////////////////////////////////////////////////////////////////////
   public static int parseUnitStats (MyBinaryReader bytes)
   {
      int user_id = bytes.ReadInt32 ();

      UnitHero u = GlobalCache.p_viewer.findUnit (user_id);
      if (u == null)
      {
         Dbg.logErr ("ParseStats.parseUnitStats()   Unit with unit_user_id {0} not found", user_id);
         return user_id;
      }

      u.totalStats.fromBytes (bytes);
      u.totalPower = bytes.ReadUInt64 ();

      return user_id;
   }

   //////////////////////////////////////////////////////////////////////
   public static int parseUserItemStats (MyBinaryReader bytes)
   {
      int user_item_id = bytes.ReadInt32 ();

      UserItem ui = GlobalCache.p_viewer.findUserItem (user_item_id);
      if (ui == null)
      {
         Dbg.logErr ("ParseStats.parseUserItemStats()   UserItem with user_item_id {0} not found", user_item_id);
         return user_item_id;
      }
      
      ui.stats.fromBytes (bytes);

      return user_item_id;
   }

}

/// <summary>
/// Reads item data for a HumanPerson. parseUserItems reads a leading bool and passes it to
/// parseAllItems. When that bool is false, every unit in p_viewer.units parses its own items holder
/// in list order, so the stream must hold one holder per unit in that order. parseUserItemLevel
/// returns an Int32 item id and a byte level through out parameters, and parseUserItem builds a new
/// UserItem from the stream.
/// </summary>
public class ParseItems
{   
   //////////////////////////////////////////////////////////////////////
   public static void parseUserItems (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      bool only_sunduk = bytes.ReadBoolean ();
      
      parseAllItems (bytes, only_sunduk, p_viewer);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseAllItems (MyBinaryReader bytes, bool only_sunduk, HumanPerson p_viewer)
   {
      if (!only_sunduk)
      {
         parseItemsOnUnits (bytes, p_viewer);
         return;
      }
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseItemsOnUnits (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      UnitHero h = null;

      for (int i = 0; i < p_viewer.units.Count; ++i)
      {
         h = p_viewer.units [i];
         h.parseItemsHolder (bytes);
      }
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseUserItemLevel (MyBinaryReader bytes, out int user_item_id, out byte level)
   {
      user_item_id      = bytes.ReadInt32 ();
      level             = bytes.ReadByte ();
   }

   //////////////////////////////////////////////////////////////////////
   public static UserItem parseUserItem (MyBinaryReader bytes)
   {
      UserItem res = new UserItem ();
      res.fromBytes (bytes);

      return res;
   }

}

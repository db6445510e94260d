/// <summary>
/// Reads potion data for the viewer. parseAddedPotions decodes a type byte and an Int16 count, adds
/// that count through addPotionsCnt and also returns both values. parseAllPotions lets
/// potions_holder decode its full block.
/// </summary>
public class ParsePotions
{   
   //////////////////////////////////////////////////////////////////////
   public static void parseAddedPotions (MyBinaryReader bytes, HumanPerson p_viewer, out PotionType potion_type, out short cnt)
   {
      potion_type       = (PotionType) bytes.ReadByte ();
      cnt               = bytes.ReadInt16 ();

      p_viewer.addPotionsCnt (potion_type, cnt);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseAllPotions (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      p_viewer.potions_holder.fromBytes (bytes);
   }
}

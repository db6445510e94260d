//////////////////////////////////////////////////////////////////////
public class ParsePrizeForTop
{
   //////////////////////////////////////////////////////////////////////
   public ParsePrizeForTop () {}

   //////////////////////////////////////////////////////////////////////
   public static void parsePrizeForTopAllPrizeInfo (MyBinaryReader bytes, HumanPerson p_viewer)
   {
      Dbg.log ("ParsePrizeForTop.parsePrizeForTopAllPrizeInfo()", true);
      
      // The viewer's person_prizes_for_top decodes its whole block from the stream.
      p_viewer.person_prizes_for_top.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static OnePrizeForTop parsePrizeForTopNewPrize (MyBinaryReader bytes)
   {
      Dbg.log ("ParsePrizeForTop.parsePrizeForTopNewPrize()", true);
      
      // The OnePrizeForTop constructor decodes the new prize, which is returned without being
      // added to the viewer's prizes here.
      return new OnePrizeForTop (bytes);
   }
}

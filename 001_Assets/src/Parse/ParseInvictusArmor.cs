//////////////////////////////////////////////////////////////////////
public static class ParseInvictusArmor
{
   //////////////////////////////////////////////////////////////////////
   public static uint parseCurrentDarkEnergy (MyBinaryReader bytes)
   {
      // The dark energy value is stored on the viewer's invictus_armor and then returned from that
      // field, so the caller and the cache see the same value.
      GlobalCache.p_viewer.invictus_armor.dark_energy = bytes.ReadUInt32 ();
      return GlobalCache.p_viewer.invictus_armor.dark_energy;
   }
}

/// <summary>
/// Handles soul replies. Added souls reach onAddedSouls as an item id and a count. The full list is
/// written into the viewer before a parameterless onUserSouls is raised. The daily soul value is
/// read here as one byte.
/// </summary>
public class SoulHandlers
{
  public static void onAddedSouls(MyBinaryReader bytes)
  {
    BarrackItemId	barrack_item_id = BarrackItemId.NO_HERO_ID;
    ushort cnt = 0;
    ParseSouls.parseAddedSouls(bytes, out barrack_item_id, out cnt);

    ServerEventManagerInventory.onAddedSouls.Invoke(barrack_item_id, cnt);
  }

  public static void onAllSouls(MyBinaryReader bytes)
  {
    ParseSouls.parseAllSouls(bytes, GlobalCache.p_viewer);
    ServerEventManagerInventory.onUserSouls.Invoke();
  }
  
  public static void onGotSoulsAday(MyBinaryReader bytes)
  {
    Dbg.log("SoulHandlers.onGotSoulsAday()", true);

    byte	got_soul_a_day = bytes.ReadByte();
    ServerEventManagerInventory.onGotSoulsAday.Invoke(got_soul_a_day);
  }
}

/// <summary>
/// Handles unit replies: each method reads its packet, mostly through ParseUnits, and raises the
/// matching ServerEventManagerUnits event with what was read. onViewerUnit and onUserUnits both
/// refresh the viewer held in GlobalCache and both raise onViewerUnits with no arguments, so
/// listeners read the units from the cache rather than from the event. The other methods pass on a
/// unit number, a level or a rune slot returned by the parser. The two daily purchase counters are
/// read here directly as signed 16-bit values. Each event is raised only after parsing returns.
/// </summary>
public class UnitHandlers
{
  public static void onViewerUnit(MyBinaryReader bytes)
  {
    ParseUnits.readUnitFull(GlobalCache.p_viewer, bytes);
    ServerEventManagerUnits.onViewerUnits.Invoke();
  }

  public static void onUserUnits(MyBinaryReader bytes)
  {
    ParsePerson.readViewerUnits(bytes, true);
    ServerEventManagerUnits.onViewerUnits.Invoke();
  }

  public static void onUnitLevel(MyBinaryReader bytes)
  {
    int			res = ParseUnits.parseUnitLevel(bytes);
    ServerEventManagerUnits.onUnitLevel.Invoke(res);
  }

  public static void onUnitEnergy(MyBinaryReader bytes)
  {
    int	unit_which_omm_increased = ParseUnits.parseUnitEnergy(bytes);
    ServerEventManagerUnits.onUnitEnergy.Invoke(unit_which_omm_increased);
  }

  public static void onRuneIsInserted(MyBinaryReader bytes)
  {
    int			unit_num = 0;
    byte		rune_num_inserted = 0;
    ParseUnits.parseRuneIsInserted(bytes, out unit_num, out rune_num_inserted);

    ServerEventManagerUnits.onRuneIsInserted.Invoke(unit_num, rune_num_inserted);
  }

  public static void onColorLevelWasUp(MyBinaryReader bytes)
  {
    int unit_num = ParseUnits.parseColorLevelWasUp(bytes);
    ServerEventManagerUnits.onColorLevelWasUp.Invoke(unit_num);
  }

  public static void onUnitColorLevel(MyBinaryReader bytes)
  {
    int res = ParseUnits.parseUnitColorLevel(bytes);
    ServerEventManagerUnits.onUnitColorLevel.Invoke(res);
  }

  public static void onUnitAsPresent(MyBinaryReader bytes)
  {
    int	unit_num = ParseUnits.parseUnitPresent(bytes);
    ServerEventManagerUnits.onUnitAsPresent.Invoke(unit_num);
  }

  public static void onUnitItems(MyBinaryReader bytes)
  {
    int	unit_num_which_item_moved = ParseUnits.parseUnitItems(bytes);
    ServerEventManagerUnits.onUnitItems.Invoke(unit_num_which_item_moved);
  }

  public static void onEnergyPurchasesPerDay(MyBinaryReader bytes)
  {
    Dbg.log("UnitHandlers.onEnergyPurchasesPerDay()", true);

    short		purchased_today_cnt_energy = bytes.ReadInt16();
    ServerEventManagerUnits.onEnergyPurchasesPerDay.Invoke(purchased_today_cnt_energy);
  }

  public static void onSkillPointsPurchasesPerDay(MyBinaryReader bytes)
  {
    Dbg.log("UnitHandlers.onSkillPointsPurchasesPerDay()", true);

    short		purchased_today_cnt_skill_points = bytes.ReadInt16();
    ServerEventManagerUnits.onSkillPointsPurchasesPerDay.Invoke(purchased_today_cnt_skill_points);
  }
}

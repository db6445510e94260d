/*
 * Builds the StatsExpanded lists that describe a unit's stats, one entry per StatsType from HEALTH
 * up to but not including UNIT_POWER. The two PowerAndStats methods put a UNIT_POWER entry first.
 * For heroes, each entry splits the total into an origin part (level and color base stats, souls
 * and runes) and a bonus part holding the rest, plus brigade auras for brigade members. For battle
 * units, an entry holds the total plus auras, or the current variable value with the gap as bonus.
 */
using System.Collections.Generic;
using System;

public class StatsController {

  /// <summary>
  /// Origin is compared in stored points because total_value_scaled turns display values back into
  /// points. Example for CRIT: a total of 125 and an origin of 100 give value 100 and bonus 25,
  /// shown as 10% and +2.5%. Brigade aura stats are built on every call, even when use_brigade_aura
  /// is false.
  /// </summary>
  static List<StatsExpanded> getUnitStats_Helper(ItemAllStats total_stats, BarrackItemId barrack_item_id, short level, byte color_level, bool use_brigade_aura, MainStats souls_added_stats, RuneAllStats inserted_runes_stats) {
    List<StatsExpanded> list_expanded = new List<StatsExpanded>();

    ItemAllStats stats_aura = getBrigadeAuraStats(GlobalCache.p_viewer.allBrigadeUnits());

    List<StatsExpanded> hero_base_stats_exp = getStatsExpanded(UnitsModel.getHeroBaseStats(barrack_item_id, level, color_level));
    List<StatsExpanded> souls_added_stats_exp = getStatsExpanded(souls_added_stats);
    List<StatsExpanded> souls_runes_stats_exp = getStatsExpanded(inserted_runes_stats);
    // Sums the three sources per stat type. Types missing from a list are appended, and zero stats
    // were already dropped by getStatsExpanded.
    List<StatsExpanded> scaled_items_stats = mergeStats(souls_runes_stats_exp, mergeStats(hero_base_stats_exp, souls_added_stats_exp));

    for (StatsType st = StatsType.HEALTH; st < StatsType.UNIT_POWER; st++) {
      int origin_value = getStatValueOriginScaled(st, scaled_items_stats);
      int value = getStatValue(st, total_stats) - origin_value;

      if (use_brigade_aura) {
        value += getStatValue(st, stats_aura);
      }
      // force_main keeps main stats in the list even when both parts are zero, so those rows are
      // always present.
      addStatExpandedToList(list_expanded, st, origin_value, value, true);
    }
    return list_expanded;
  }

  public static List<StatsExpanded> getBattleUnitStats(BattleUnit unit, Auras auras) {
    return getStats(unit.total_stats, auras, unit.variableStats);
  }

  /// <summary>
  /// auras is null for barrack items. Then total_aura is null and the aura step is skipped, which
  /// keeps null from reaching getStatValue. When var_stats tracks a stat, value becomes its current
  /// amount and value_aura the gap to the full total. For example, a total of 500 and a current
  /// amount of 320 give 320 with 180 as the bonus.
  /// </summary>
  static List<StatsExpanded> getStats(ItemAllStats total_all_stats, Auras auras, VariableStats var_stats) {
    List<StatsExpanded> list_expanded = new List<StatsExpanded>();
    ItemAllStats total_aura = auraToNormalStats(auras);
    for (StatsType st = StatsType.HEALTH; st < StatsType.UNIT_POWER; st++) {
      int value = getStatValue(st, total_all_stats);
      int value_aura = 0;

      if (auras != null) {
        value += getStatValue(st, total_aura);  
      }

      if (var_stats != null && VariableStats.hasStat(st)) {
        int tmp_value = value;
        value = var_stats.get(st);
        value_aura = tmp_value - value;
      }
      addStatExpandedToList(list_expanded, st, value, value_aura, true);
    }
    return list_expanded;
  }

  public static List<StatsExpanded> getUnit_PowerAndStats(UnitHero unit) {
    List<StatsExpanded> list = 
      getUnitStats_Helper(unit.totalStats, unit.barrackItemId,
        unit.level.level, unit.color_level.the_level, 
        unit.inBrigade, unit.souls_in_stats.souls_added_stats,
        UnitsModel.getInsertedRunesStats(unit));
    // Power goes at index 0 with no bonus part.
    StatsExpanded power_stat = new StatsExpanded(CommonFuncs.ulongToInt(unit.totalPower), 0, StatsType.UNIT_POWER);
    list.Insert(0, power_stat);
    return list;
  }

  public static List<StatsExpanded> getBarrackItem_PowerAndStats(BarrackItem barrack_item) {
    // Only main_stats is copied from the barrack item; other stat groups keep their ItemAllStats
    // defaults.
    ItemAllStats total_stats = new ItemAllStats {
      main_stats = barrack_item.main_stats
    };
    List<StatsExpanded> list = getStats(total_stats, null, null);
    StatsExpanded power_stat = new StatsExpanded((int)barrack_item.power, 0, StatsType.UNIT_POWER);
    list.Insert(0, power_stat);
    return list;
  }

  static List<StatsExpanded> mergeStats(List<StatsExpanded> one, List<StatsExpanded> two) {
    // Copies the list but not its entries. addValue changes the StatsExpanded objects taken from
    // one, and entries appended from two are shared with the result. FindIndex matches the first
    // entry of a type.
    List<StatsExpanded> list = new List<StatsExpanded>(one);
    foreach (StatsExpanded si in two) {
      int index = list.FindIndex(x => x.stats_type == si.stats_type);
      if (index < 0) {
        list.Add(si);
        continue;
      }
      list[index].addValue(si);
    }
    return list;
  }

  /// <summary>
  /// Adds every brigade hero's auras into one Auras through Auras.add, then converts the sum into
  /// stat form.
  /// </summary>
  static ItemAllStats getBrigadeAuraStats(List<UnitHero> brigade_hero) {
    Auras aura = new Auras();
    for (int i = 0; i < brigade_hero.Count; i++) {
      UnitHero hero = brigade_hero[i];
      Auras auras = hero.totalStats.auras;
      aura.add(auras);
    }
    return auraToNormalStats(aura);
  }

  static ItemAllStats auraToNormalStats(Auras auras) {
    if (auras == null) {
      return null;
    }
    // The nested initializers have no new, so they set fields on the additional_stats and
    // main_stats objects that ItemAllStats already holds. Those objects must exist after
    // construction. Only these five aura values are filled.
    return new ItemAllStats {
      additional_stats = {
        hregen = auras.hregen_aura,
        mregen = auras.mregen_aura,
        vamp = auras.vamp_aura
      },
      main_stats = {
        damage = auras.damage_aura,
        armor = auras.armor_aura
      }
    };
  }

  static void addStatExpandedToList(List<StatsExpanded> stats, StatsType st, int value, int value_addon, bool force_main = false) {
    // An entry is dropped when both parts are zero, unless force_main is set and the stat is main.
    // For example, a zero main stat is kept from getStats but dropped from getStatsExpanded, which
    // passes false.
    if (value == 0 && value_addon == 0) {
      if (!force_main || !isStatsMain(st)) {
        return;
      }
    }
    StatsExpanded new_see = new StatsExpanded(value, value_addon, st);
    stats.Add(new_see);
  }

  static bool isStatsMain(StatsType st) {
    // Relies on enum order: every StatsType declared at or before GUHZAD counts as main.
    return st <= StatsType.GUHZAD;
  }

  public static List<StatsExpanded> getStatsExpanded(IStats stats) {
    List<StatsExpanded> list_expanded = new List<StatsExpanded>();
    // Walks firstStat through lastStat inclusive, reading each stat once; zero values are left
    // out.
    for (StatsType st_type = stats.firstStat; st_type <= stats.lastStat; st_type++) {
      int value = stats.getStat(st_type);
      addStatExpandedToList(list_expanded, st_type, value, 0, false);
    }
    return list_expanded;
  }
 
  /// <summary>
  /// Returns the first matching entry's total in stored points. Absent types give 0, which is how
  /// zero stats dropped earlier count.
  /// </summary>
  static int getStatValueOriginScaled(StatsType stats_type, List<StatsExpanded> item_stats) {
    foreach (StatsExpanded si in item_stats) {
      if (si.stats_type == stats_type) {
        return si.total_value_scaled;
      }
    }
    return 0;
  }

  static int getStatValue(StatsType stat_type, IStats item_stats) {
    // An out-of-range type logs an error and counts as 0 instead of being read from the source.
    if (stat_type < item_stats.firstStat || stat_type > item_stats.lastStat) {
      Dbg.logErr("StatsController.getStatValue()   incorrect stat_type {0}", stat_type);
      return 0;
    }
    return item_stats.getStat(stat_type);
  }

}

/// <summary>
/// One stat row. The raw fields hold stored points, while value and value_bonus hold the numbers
/// shown.
/// </summary>
public class StatsExpanded {

  public readonly string title;
  public readonly StatsType stats_type;
  int raw_value;
  int raw_value_bonus;

  public StatsExpanded(int value, int value_bonus, StatsType stats_type) {
    this.title = StatsString.getStatName(stats_type);
    this.stats_type = stats_type;
    this.raw_value = value;
    this.raw_value_bonus = value_bonus;
    // Float stats are stored in tenths, so 125 becomes 12.5. CRIT_SIZE goes through
    // BattleModel.getRealCritSize after a ushort cast. Other stats are used as they are.
    if (isStatFloat(stats_type)) {
      this.value = toPersent(value);
      this.value_bonus = toPersent(value_bonus);
    } else if (isStatCritSize(stats_type)) {
      this.value = BattleModel.getRealCritSize((ushort)value);
      this.value_bonus = BattleModel.getRealCritSize((ushort)value_bonus);
    } else {
      this.value = value;
      this.value_bonus = value_bonus;
    }
  }

  // ----------------------------------------------------------------

  public float value {
    get;
    private set;
  }

  public float value_bonus {
    get;
    private set;
  }

  public string string_value {
    get {
      // The layout is prefix, value, suffix: a CRIT_SIZE of 1.5 shows as x1.5 and a CRIT of 12.5
      // as 12.5%.
      return string.Format("{2}{0}{1}", value, added_string, this.prefix_string);
    }
  }

  public string string_total_value {
    get {
      return string.Format("{2}{0}{1}", this.total_value, added_string, this.prefix_string);
    }
  }

  public string string_value_bonus {
    get {
      // The bonus gets a leading plus sign, as in +2.5%.
      return string.Format("+{2}{0}{1}", value_bonus, added_string, this.prefix_string);
    }
  }

  public string added_string {
    get {
      string add_str = string.Empty;
      // VAMP shows % but is not divided by ten, while INITIATIVE is divided but shows no %.
      if (isStatInPercent(this.stats_type)) {
        add_str = "%";
      }
      return add_str;
    }
  }

  public string prefix_string {
    get {
      string add_str = string.Empty;
      if (isStatCritSize(this.stats_type)) {
        add_str = "x";
      }
      return add_str;
    }
  }

  public float total_value {
    get {
      return (this.value_bonus + this.value);
    }
  }

  /// <summary>
  /// Converts back to stored points for comparison with raw stat values. CRIT_SIZE uses the raw
  /// sums because its display value comes from BattleModel. Float stats multiply by ten, so 12.5
  /// gives 125. Other stats round the display total.
  /// </summary>
  public int total_value_scaled {
    get {
      if (isStatCritSize(this.stats_type)) {
        return this.raw_value + this.raw_value_bonus;
      }
      float value = this.total_value;
      if (isStatFloat(this.stats_type)) {
        value *= 10;
      }
      return (int)Math.Round(value, 0);
    }
  }

  public void addValue(StatsExpanded se) {
    // Display and raw parts are summed separately so both views stay in step.
    this.value += se.value;
    this.value_bonus += se.value_bonus;
    this.raw_value += se.raw_value;
    this.raw_value_bonus += se.raw_value_bonus;
  }

  static float toPersent(int points) {
    // Divides by ten and rounds to two decimals, so 7 points give 0.7.
    return (float)Math.Round(points / 10d, 2);
  }

  static bool isStatFloat(StatsType stats_type) {
    switch (stats_type) {
      case StatsType.ACCURACY:
      case StatsType.INITIATIVE:
      case StatsType.BLADE_MAIL:
      case StatsType.CRIT: {
        return true;
      }
      default: {
        return false;
      }
    }
  }

  static bool isStatInPercent(StatsType stats_type) {
    switch (stats_type) {
      case StatsType.VAMP:
      case StatsType.BLADE_MAIL:
      case StatsType.ACCURACY:
      case StatsType.CRIT: {
        return true;
      }
      default: {
        return false;
      }
    }

  }

  static bool isStatCritSize(StatsType stats_type) {
    if (stats_type == StatsType.CRIT_SIZE) {
      return true;
    }
    return false;
  }
}

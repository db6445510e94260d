/*
 * Maps stat types to their StatsS display names and description templates. The StatsExpanded
 * overload fills a template with the stat's value. Armor and magic armor go through
 * Consts.calcLikeArmor first, and every other stat uses its preformatted total string.
 */
using UnityEngine;

/// <summary>
/// Работа с Stats.xml, StatsS.cs   ( StatsType )
/// </summary>
public class StatsString
{
  public static string getStatName( StatsType stats_type )
  {
    switch ( stats_type )
    {
      case StatsType.HEALTH             :  return StatsS.HEALTH;
      case StatsType.MANA               :  return StatsS.MANA;
      case StatsType.DAMAGE             :  return StatsS.ATACK;

      case StatsType.ARMOR              :  return StatsS.DEFENSE;

      case StatsType.ACCURACY           :  return StatsS.ACCURACY;
      case StatsType.INITIATIVE         :  return StatsS.INITIATIVE;

      case StatsType.MAGIC_ARMOR        :  return StatsS.DEF_FROM_MAGIC;
      case StatsType.CRIT               :  return StatsS.CHANCE_OF_CRIT;
      case StatsType.CRIT_SIZE          :  return StatsS.SIZE_OF_CRIT;
      case StatsType.AGILITY            :  return StatsS.AGILITY;
      case StatsType.VAMP               :  return StatsS.VAMPIRISM;
      case StatsType.MANA_BURN          :  return StatsS.BURNING_OF_MANA;
      case StatsType.BLADE_MAIL         :  return StatsS.BLADE_MAIL;


      case StatsType.HEALTH_REGEN       :  return StatsS.REGEN_OF_HEALTH;
      case StatsType.MANA_REGEN         :  return StatsS.REGEN_OF_MANA;

      case StatsType.HEALTH_REGEN_AURA  :  return StatsS.AURA_REGEN_OF_HEALTH;
      case StatsType.MANA_REGEN_AURA    :  return StatsS.AURA_REGEN_OF_MANA;

      case StatsType.DAMAGE_AURA        :  return StatsS.AURA_OF_ATACK;
      case StatsType.ARMOR_AURA         :  return StatsS.AURA_OF_DEF;
      case StatsType.VAMP_AURA          :  return StatsS.AURA_OF_VAMPIRISM;
      
      case StatsType.UNIT_POWER         :  return StatsS.UNIT_POWER;
    }

    // Reached only for stats that are not listed. It logs an error and returns an empty name.
    Dbg.logErr( "StatsString.getStatName()   incorrect stats_type {0}", stats_type ); return string.Empty;
  }

  /// <summary>
  /// Seven stats have their own description templates. Every other stat gets its name followed by "
  /// {0}", so its value appears after the name. For a stat with no name, the result is just " {0}".
  /// </summary>
  public static string getStatDescr( StatsType stats_type )
  {
    switch ( stats_type )
    {
      case StatsType.HEALTH             :  return StatsS.HEALTH_DESCRIPTION;
      case StatsType.MANA               :  return StatsS.MANA_DESCRIPTION;
      case StatsType.DAMAGE             :  return StatsS.ATACK_DESCRIPTION;

      case StatsType.ARMOR              :  return StatsS.DEFENSE_DESCRIPTION;

      case StatsType.ACCURACY           :  return StatsS.ACCURACY_DESCRIPTION;
      case StatsType.INITIATIVE         :  return StatsS.INITIATIVE_DESCRIPTION;

      case StatsType.MAGIC_ARMOR        :  return StatsS.DEF_FROM_MAGIC_DESCRIPTION;

      default: return getStatName( stats_type ) + " {0}";
    }
  }

  public static string getStatDescr( StatsExpanded stats_expanded )
  {
    // A null input returns an empty string, with no logging.
    if ( stats_expanded == null ) { return string.Empty; }
    string descr = getStatDescr( stats_expanded.stats_type );
    if ( stats_expanded.stats_type == StatsType.ARMOR || stats_expanded.stats_type == StatsType.MAGIC_ARMOR )
    {
      // total_value is rounded to an int, converted with Consts.calcLikeArmor, and the result is
      // rounded again so that the template receives a whole number.
      int like_armor = Mathf.RoundToInt( (float)Consts.calcLikeArmor( Mathf.RoundToInt( stats_expanded.total_value ) ) );
      return string.Format( descr, like_armor );
    }
    
    // All other stats insert string_total_value unchanged.
    return string.Format( descr, stats_expanded.string_total_value );
  }
}

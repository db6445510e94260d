/*
 * Produces battle tooltips by taking a skill or shop item's localized description and filling its
 * placeholders with values derived from a numeric value and a duration. Each getBattleSkillInfo
 * overload first formats every candidate value string, then gets the base text from
 * ShopRuneInfoStrings, and then uses a switch to pick which strings go into which placeholders.
 * The private infoStrings overloads do the substitution. Those that take a byte duration also add
 * a marked duration and the word returned by CommonUIFuncs.movesCountTxt. Ids that are not listed
 * return the base text with its placeholders left unfilled.
 */
using UnityEngine;

/// <summary>
/// Работа с Utils.xml, RunItem.xml   ( SkillItemId, ShopItemId )
/// </summary>
public static class SkillStrings
{
  /// <summary>
  /// Every candidate is built from the absolute value and wrapped in ^1 and ^0 markers before the
  /// switch picks which ones to use. With value 50, the numbers before floatRound are: free 50,
  /// double 100, triple 150, percent 5, percent20 25, percent15 75, and percent1 1.5.
  /// </summary>
  public static InfoStrings getBattleSkillInfo( SkillItemId skill_item_id, float value = 0.0f, byte duration = 0) 
  {    
    string iv_free   = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value )      , 1));
    string iv_double = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value * 2.0f ), 1));
    string iv_triple = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value * 3.0f ), 1));

    string percent   = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value / 10.0f ), 1));
    // percent20 adds a fixed 20 to the tenth of the value, so value 50 gives 25.
    float iv_percent = 20.0f + Mathf.Abs( value / 10.0f );
    string percent20 = string.Format("^1{0}^0",      CommonFuncsView.floatRound( iv_percent, 1));    
    string percent15 = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value * 1.5f ), 1));    

    // Adds 1 after dividing by 100 and only then takes the absolute value, and it rounds to two
    // decimals. For example, -250 gives |-2.5 + 1| = 1.5.
    string percent1  = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value / 100.0f + 1.0f ), 2 ));    

    // If the lookup fails, descr is empty and formatting it returns empty text.
    InfoStrings common_info = ShopRuneInfoStrings.getSkillInfo( skill_item_id );
    
    // The arguments for each case must match the placeholder layout of that skill's description.
    // If the text uses an index beyond what the chosen overload passes, string.Format throws.
    // Putting duration before or after a value selects a different overload and a different
    // placeholder order.
    switch( skill_item_id )
    {      
      case SkillItemId.SKI_AXE_SKILL_1                 : return infoStrings( common_info, iv_free, percent15 );
      case SkillItemId.SKI_AXE_SKILL_2                 : return infoStrings( common_info, percent            );
      case SkillItemId.SKI_EARTHSHAKER_SKILL_1         : return infoStrings( common_info, iv_free, duration  );
      case SkillItemId.SKI_EARTHSHAKER_SKILL_2         : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_PUGNA_SKILL_1               : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_PUGNA_SKILL_2               : return infoStrings( common_info, iv_free, iv_free, duration );
      case SkillItemId.SKI_LINA_SKILL_1                : return infoStrings( common_info, iv_free, iv_free   );
      case SkillItemId.SKI_LINA_SKILL_2                : return infoStrings( common_info, iv_free, percent20, duration );
      case SkillItemId.SKI_SKELETON_SKILL_1            : return infoStrings( common_info, duration, iv_free  );
      case SkillItemId.SKI_SKELETON_SKILL_2            : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_ASSASSINGIRL_SKILL_1        : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_ASSASSINGIRL_SKILL_2        : return infoStrings( common_info, duration, iv_free  );
      case SkillItemId.SKI_NAIXBOSS_SKILL_1            : return infoStrings( common_info, iv_free, duration  );
      case SkillItemId.SKI_NAIXBOSS_SKILL_2            : return infoStrings( common_info, percent            );
      case SkillItemId.SKI_SAMURAI_SKILL_1             : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_SAMURAI_SKILL_2             : return infoStrings( common_info, percent1           );
      case SkillItemId.SKI_MEDUSA_SKILL_1              : return infoStrings( common_info, iv_free, duration  );
      case SkillItemId.SKI_MEDUSA_SKILL_2              : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_WARMASTER_SKILL_1           : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_WARMASTER_SKILL_2           : return infoStrings( common_info, iv_free            );      
      case SkillItemId.SKI_PROPHETPUPIL_SKILL_1        : return infoStrings( common_info, duration, iv_free  );
      case SkillItemId.SKI_PROPHETPUPIL_SKILL_2        : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_KENTAVR3_SKILL_1            : return infoStrings( common_info, iv_free            );
      case SkillItemId.SKI_KENTAVR3_SKILL_2            : return infoStrings( common_info, duration, iv_free  );      
      case SkillItemId.SKI_PROPHET_SKILL_1             : return infoStrings( common_info, percent, percent   );
      case SkillItemId.SKI_PROPHET_SKILL_2             : return infoStrings( common_info, duration, iv_free  );
      case SkillItemId.SKI_KENTAVR1_SKILL_1            : return infoStrings( common_info, iv_free, duration  );
      case SkillItemId.SKI_KENTAVR1_SKILL_2            : return infoStrings( common_info, percent            );
      case SkillItemId.SKI_TROLLBOSS_SKILL_1           : return infoStrings( common_info, duration, iv_free  );
      case SkillItemId.SKI_TROLLBOSS_SKILL_2           : return infoStrings( common_info, iv_free, duration  );
      case SkillItemId.SKI_TROLLBOSS_SKILL_3           : return infoStrings( common_info, iv_free, duration  );
      case SkillItemId.SKI_ZEUS_SKILL_1                : return infoStrings( common_info, iv_free, duration  );  
      case SkillItemId.SKI_ZEUS_SKILL_2                : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_TROLL_SKILL_1               : return infoStrings( common_info, iv_free, duration  );  
      case SkillItemId.SKI_TROLL_SKILL_2               : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_GOLEM_SKILL_1               : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_GOLEM_SKILL_2               : return infoStrings( common_info, iv_free            );    
      case SkillItemId.SKI_PUDGE_SKILL_1               : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_PUDGE_SKILL_2               : return infoStrings( common_info, iv_free            ); 
      case SkillItemId.SKI_PALADIN_SKILL_1             : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_PALADIN_SKILL_2             : return infoStrings( common_info, iv_free            ); 
      case SkillItemId.SKI_SNIPER_SKILL_1              : return infoStrings( common_info, percent            );  
      case SkillItemId.SKI_SNIPER_SKILL_2              : return infoStrings( common_info, percent            ); 
      case SkillItemId.SKI_KENTAVR2_SKILL_1            : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_KENTAVR2_SKILL_2            : return infoStrings( common_info, percent            );  
      case SkillItemId.SKI_PROPHETMAG_SKILL_1          : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_PROPHETMAG_SKILL_2          : return infoStrings( common_info, duration, iv_free  );  
      case SkillItemId.SKI_GRIFON1_SKILL_1             : return infoStrings( common_info, percent            );  
      case SkillItemId.SKI_GRIFON1_SKILL_2             : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_FROZZY_SKILL_1              : return infoStrings( common_info, iv_free , duration );  
      case SkillItemId.SKI_FROZZY_SKILL_2              : return infoStrings( common_info, iv_free            );  
      case SkillItemId.SKI_SHADOW_WARRIOR_SKILL_1      : return infoStrings( common_info, iv_free , duration );  
      case SkillItemId.SKI_SHADOW_WARRIOR_SKILL_2      : return infoStrings( common_info, iv_free , duration );  
      case SkillItemId.SKI_DOCTOR_SKILLET_SKILL_1      : return infoStrings( common_info, iv_free , duration );  
      // This is the only case that uses the double and triple strings, which fill {1} and {2}.
      case SkillItemId.SKI_DOCTOR_SKILLET_SKILL_2      : return infoStrings( common_info, iv_free , iv_double, iv_triple );

      default :  return common_info;
    }
  }

  public static InfoStrings getBattleSkillInfo( ShopItemId shop_item_id, float value = 0.0f, byte duration = 0 ) 
  {    
    // The ^7, ^1 and ^2 markers separate three groups of the same value. With value 35, the
    // numbers before floatRound are: free 35, percent 3.5, and half 17.5, which is rounded to zero
    // decimals.
    string gv_free   = string.Format("^7{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value )      , 1));
    string gv_percent= string.Format("^7{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value / 10.0f ), 1));

    string iv_free   = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value )      , 1));
    string iv_half   = string.Format("^1{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value / 2.0f ), 0));

    string ov_free   = string.Format("^2{0}^0",      CommonFuncsView.floatRound( Mathf.Abs( value )      , 1));

    // The base text comes from ShopItemS, not UtilsS, so these ids index the shop item strings.
    InfoStrings common_info = ShopRuneInfoStrings.getShopItemInfo( shop_item_id );

    switch (shop_item_id)
    {       
      case ShopItemId.SI_RING_LUCK                     :  return infoStrings( common_info, gv_free   , iv_free );
      case ShopItemId.SI_RING_HEALTH                   :  return infoStrings( common_info, iv_free );
      case ShopItemId.SI_TALISMAN_ANTIARMOR            :  return infoStrings( common_info, gv_free );
      case ShopItemId.SI_TALISMAN_ATTACK               :  return infoStrings( common_info, iv_free );
      case ShopItemId.SI_FAN_TENDERNESS                :  return infoStrings( common_info, gv_free );
      case ShopItemId.SI_BRASLET_ANTIATAKI             :  return infoStrings( common_info, gv_free );
      case ShopItemId.SI_RING_ZASHITI                  :  return infoStrings( common_info, iv_free );          
      case ShopItemId.SI_ICE_MOLNIYA                   :  return infoStrings( common_info, gv_percent );          
      case ShopItemId.SI_SCROLL_MOLNII                 :  return infoStrings( common_info, gv_percent );
      case ShopItemId.SI_RING_INVICTUS                 :  return infoStrings( common_info, gv_free );
      case ShopItemId.SI_PRE_NIKULUS                   :  return infoStrings( common_info, gv_free );
      case ShopItemId.SI_NIKULUS                       :  return infoStrings( common_info, gv_free );      
      case ShopItemId.SI_SHINOGAMI                     :  return infoStrings( common_info, iv_free );
      case ShopItemId.SI_ELIXIR_HEALTH                 :  return infoStrings( common_info, iv_free );
      case ShopItemId.SI_ELIXIR_MANA                   :  return infoStrings( common_info, ov_free );
      case ShopItemId.SI_RUBY_RING                     :  return infoStrings( common_info, iv_free, iv_half );
      case ShopItemId.SI_RING_OF_FATE                  :  return infoStrings( common_info, iv_free, iv_half );
      case ShopItemId.SI_FAN_OF_FURY                   :  return infoStrings( common_info, iv_free );
      default : return common_info;
    }
  }

  /// <summary>
  /// info_s is a copy, so setting descr here changes only the returned value.
  /// </summary>
  private static InfoStrings infoStrings( InfoStrings info_s, string  value     ) { info_s.descr = string.Format( info_s.descr, value             ); return info_s; }
  private static InfoStrings infoStrings( InfoStrings info_s, string  value_0   , string value_1 ) { info_s.descr = string.Format( info_s.descr, value_0   , value_1     ); return info_s; }
  private static InfoStrings infoStrings( InfoStrings info_s, string  value_0   , string value_1 ,string value_2 )
  { info_s.descr = string.Format( info_s.descr, value_0   , value_1, value_2     ); return info_s; }
  /// <summary>
  /// Placeholders are {0} and {1} for the values, {2} for the marked duration and {3} for the moves
  /// word.
  /// </summary>
  private static InfoStrings infoStrings( InfoStrings info_s, string  value_0   , string value_1 , byte   duration) 
  {
    string duration_str = string.Format( "^1{0}^0", duration );
    string move_word    = CommonUIFuncs.movesCountTxt( duration );
    info_s.descr        = string.Format( info_s.descr, value_0, value_1, duration_str, move_word ); return info_s;
  }  
  /// <summary>
  /// Placeholders are {0} for the value, {1} for the marked duration and {2} for the moves word.
  /// </summary>
  private static InfoStrings infoStrings( InfoStrings info_s, string  value     , byte duration )
  {
    string duration_str = string.Format( "^1{0}^0", duration );
    string move_word    = CommonUIFuncs.movesCountTxt( duration );
    info_s.descr        = string.Format( info_s.descr, value, duration_str, move_word ); return info_s;
  }    
  
  /// <summary>
  /// Placeholders are {0} for the marked duration, {1} for the moves word and {2} for the value.
  /// </summary>
  private static InfoStrings infoStrings( InfoStrings info_s , byte duration , string  value )
  {
    string duration_str = string.Format( "^1{0}^0", duration );
    string move_word    = CommonUIFuncs.movesCountTxt( duration );
    info_s.descr        = string.Format( info_s.descr, duration_str, move_word, value ); return info_s;
  }
}

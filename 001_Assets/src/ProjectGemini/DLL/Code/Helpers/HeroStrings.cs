/*
 * Looks up hero names, descriptions and class names by building HeroS field names from numeric ids
 * and reading them through reflection. If a lookup fails, it logs a warning and returns empty
 * text. Attack-type names come from a fixed switch over CharEditS strings instead.
 */
using System;
using System.Reflection;

/// <summary>
/// Работа с Hero.xml   ( HeroS )
/// </summary>
public static class HeroStrings
{
  public static InfoStrings getHeroInfo( BarrackItemId barrack_item_id )
  {
    short hero_id = (short)barrack_item_id;

    // The {0:000} format pads the id to three digits, so id 7 reads HERO_007 and HERO_007_DESC.
    FieldInfo        name_field_info = hero_type.GetField( string.Format( "HERO_{0:000}", hero_id ) );
    FieldInfo descriptoin_field_info = hero_type.GetField( string.Format( "HERO_{0:000}_DESC", hero_id ) );

    // Both fields must exist. If either is missing, both strings come back empty.
    if ( name_field_info == null || descriptoin_field_info == null )
    { Dbg.logWarning( "HeroStrings.getHeroInfo( BarrackItemId {0} )   FieldInfo is NULL!", barrack_item_id ); return new InfoStrings( string.Empty, string.Empty ); }

    string name   = string.Format( "{0}",        name_field_info.GetValue( hero ) );
    string descr  = string.Format( "{0}", descriptoin_field_info.GetValue( hero ) );

    return new InfoStrings( name, descr );
  }

  public static string getCharacterClassName( CharacterClassId cci )
  {
    short class_id = (byte)cci;

    // The {0:00} format pads to two digits, so class 3 reads the field with suffix _03.
    FieldInfo field_info = hero_type.GetField( string.Format( "CHARACACTER_CLASS_NAME_{0:00}", class_id ) );
    if ( field_info == null ) { Dbg.logWarning( "HeroStrings.getCharacterClassName( CharacterClassId {0} )   FieldInfo is NULL!", cci ); return string.Empty; }

    return field_info.GetValue( hero ).ToString();
  }

  public static string getHeroAttackType( AttackType attack_type )
  {
    switch ( attack_type )
    {
      case AttackType.ATTACK_TYPE_NONE      : return CharEditS.ATTACK_TYPE_NONE    ;

      case AttackType.ATTACK_TYPE_WEAPON    : return CharEditS.ATTACK_TYPE_WEAPON  ;
      case AttackType.ATTACK_TYPE_FIRE      : return CharEditS.ATTACK_TYPE_FIRE    ;
      case AttackType.ATTACK_TYPE_WATER     : return CharEditS.ATTACK_TYPE_WATER   ;
      case AttackType.ATTACK_TYPE_AIR       : return CharEditS.ATTACK_TYPE_AIR     ;
      case AttackType.ATTACK_TYPE_MIND      : return CharEditS.ATTACK_TYPE_MIND    ;
      case AttackType.ATTACK_TYPE_HEALING   : return CharEditS.ATTACK_TYPE_HEALING ;
      case AttackType.ATTACK_TYPE_LIGHT     : return CharEditS.ATTACK_TYPE_LIGHT   ;
      case AttackType.ATTACK_TYPE_DARKNESS  : return CharEditS.ATTACK_TYPE_DARKNESS;

      // Values that are not listed show the ATTACK_TYPE_NONE text.
      default                               : return CharEditS.ATTACK_TYPE_NONE    ;
    }
  }


  private static HeroS hero = default( HeroS );
  private static Type  hero_type = typeof(  HeroS  );
}

/*
 * Resolves display names and descriptions for shop items, runes, keys and skills from reflection
 * lookups on ShopItemS, RuneItemS and UtilsS, using field names built from numeric ids.
 * getRuneItemInfo sends an id either to the rune path or to the key path, based on
 * RuneModel.isRune. Every lookup needs both the name field and the description field. When one is
 * missing, it logs a warning and returns empty strings. Invictus armor names come from a direct
 * switch. The two structs at the end carry the results.
 */
using System;
using System.Reflection;

/// <summary>
/// Работа с Hero.xml   ( ShopItemS )
/// </summary>
public static class ShopRuneInfoStrings
{
  public static InfoStrings getShopItemInfo( ShopItemId shop_item_id )
  {
    // The {0:0000} format pads to four digits, so item 12 reads ITEM_0012 and ITEM_0012_DESC.
    FieldInfo name_field_info       = shop_type.GetField( string.Format( "ITEM_{0:0000}"     , (int)shop_item_id ) );
    FieldInfo description_field_info= shop_type.GetField( string.Format( "ITEM_{0:0000}_DESC", (int)shop_item_id ) );

    if ( name_field_info == null || description_field_info == null )
    { Dbg.logWarning( "ShopRuneInfoStrings.getShopItemInfo( ShopItemId {0} )   FieldInfo is NULL!", shop_item_id ); return new InfoStrings( string.Empty, string.Empty ); }
        
    string name     = string.Format( "{0}", name_field_info.GetValue( shop_item ) );
    string descr    = string.Format( "{0}", description_field_info.GetValue( shop_item ) );

    return new InfoStrings( name, descr );
  }
    
  public static RuneInfoStrings getRuneItemInfo( RuneItemId rune_item_id )
  {
    if ( RuneModel.isRune( rune_item_id ) ) { return runeInfoStrings( rune_item_id ); }
    return keyInfoStrings( rune_item_id );
  }    

  /// <summary>
  /// The name field is chosen by the stat id alone, so ranks of the same stat share one name and
  /// one description. Only the rank suffix tells them apart.
  /// </summary>
  private static RuneInfoStrings runeInfoStrings( RuneItemId rune_item_id )
  {
    int stat_id = RuneModel.statIdByRuneItemId( rune_item_id    );
    int rank_num = RuneModel.  rankByRuneItemId( rune_item_id    );

    FieldInfo name_field_info       = rune_type.GetField( string.Format( "RUNE_{0}",      stat_id) );
    FieldInfo description_field_info= rune_type.GetField( string.Format( "RUNE_{0}_DESC", stat_id) );

    if ( name_field_info == null || description_field_info == null )
    { Dbg.logWarning( "ShopRuneInfoStrings.runeInfoStrings( RuneItemId {0} )   FieldInfo is NULL!", rune_item_id ); return new RuneInfoStrings( string.Empty, string.Empty, string.Empty, string.Empty ); }

    // The prefix is the part word or the amulet word, depending on RuneModel.isPart.
    string rune_type_name = RuneModel.isPart( rune_item_id ) ? RuneItemS.RUNE_PART : RuneItemS.RUNE_AMULET;
    string full_name      = string.Format( "{0} {1}", rune_type_name, name_field_info.GetValue( rune_item ) );

    string rank           = string.Format( "({0} {1})", RuneItemS.RUNE_RANK, rank_num );
    // With rank 3, name becomes the full name followed by "(", the RUNE_RANK text, " 3)".
    string name           = string.Format( "{0} {1}"  , full_name          , rank   );
    string descr          = string.Format( "{0}"      , description_field_info.GetValue( rune_item ) );

    // Because of the constructor's parameter order, the struct's name field gets the text without
    // the rank, and its full_name field gets the text with the rank appended.
    return new RuneInfoStrings( full_name, descr, name, rank );
  }    

  private static RuneInfoStrings keyInfoStrings( RuneItemId rune_item_id )
  {
    // The id is cut to 16 bits, read as signed and reduced modulo 2000. For example, 2005 gives 5,
    // which reads KEY_5 and KEY_5_DESC.
    int key_id = ( (short)( (ushort)rune_item_id ) ) % 2000;

    FieldInfo name_field_info       = rune_type.GetField( string.Format( "KEY_{0}"     , key_id ) );
    FieldInfo description_field_info= rune_type.GetField( string.Format( "KEY_{0}_DESC", key_id ) );

    if ( name_field_info == null || description_field_info == null )
    { Dbg.logWarning( "ShopRuneInfoStrings.keyInfoStrings( RuneItemId {0} )   FieldInfo is NULL!", rune_item_id ); return new RuneInfoStrings( string.Empty, string.Empty, string.Empty, string.Empty ); }

    // Keys have no rank, so full_name and rank stay empty.
    return new RuneInfoStrings( name_field_info.GetValue( rune_item ).ToString(), description_field_info.GetValue( rune_item ).ToString(), string.Empty, string.Empty );
  }    

  public static InfoStrings getSkillInfo( SkillItemId skill_id )
  {
    // The {0:000} format pads to three digits. This lookup feeds SkillStrings.getBattleSkillInfo.
    FieldInfo name_field_info       = skill_type.GetField( string.Format( "SKILL_{0:000}"     , (int)skill_id ) );
    FieldInfo description_field_info= skill_type.GetField( string.Format( "SKILL_{0:000}_DESC", (int)skill_id ) );

    if ( name_field_info == null || description_field_info == null )
    { Dbg.logWarning( "ShopRuneInfoStrings.getSkillInfo( SkillItemId {0} )   FieldInfo is NULL!", skill_id ); return new InfoStrings( string.Empty, string.Empty ); }
    
    string name = string.Format( "{0}", name_field_info.GetValue( skill_item ) );
    string descr= string.Format( "{0}", description_field_info.GetValue(  skill_item ) );

    return new InfoStrings( name, descr );
  }      

  public static string nameInvictusArmorById( InvictusArmorId ia_id )
  {
    switch ( ia_id )
    {
      case InvictusArmorId.HELMET              : return DialogsS.DLG_INVICTUS_ARMOR_HELMET           ;
      case InvictusArmorId.BIB                 : return DialogsS.DLG_INVICTUS_ARMOR_BIB              ;
      case InvictusArmorId.R_SHOULDERPLATE     : return DialogsS.DLG_INVICTUS_ARMOR_R_SHOULDERPLATE  ;
      case InvictusArmorId.L_SHOULDERPLATE     : return DialogsS.DLG_INVICTUS_ARMOR_L_SHOULDERPLATE  ;
      case InvictusArmorId.R_BRACELET          : return DialogsS.DLG_INVICTUS_ARMOR_R_BRACELET       ;
      case InvictusArmorId.L_BRACELET          : return DialogsS.DLG_INVICTUS_ARMOR_L_BRACELET       ;
      case InvictusArmorId.R_GLOVE             : return DialogsS.DLG_INVICTUS_ARMOR_R_GLOVE          ;
      case InvictusArmorId.L_GLOVE             : return DialogsS.DLG_INVICTUS_ARMOR_L_GLOVE          ;
      case InvictusArmorId.BELT                : return DialogsS.DLG_INVICTUS_ARMOR_BELT             ;
      case InvictusArmorId.R_FOOT              : return DialogsS.DLG_INVICTUS_ARMOR_R_FOOT           ;
      case InvictusArmorId.L_FOOT              : return DialogsS.DLG_INVICTUS_ARMOR_L_FOOT           ;
      case InvictusArmorId.R_KNEE_PAD          : return DialogsS.DLG_INVICTUS_ARMOR_R_KNEE_PAD       ;
      case InvictusArmorId.L_KNEE_PAD          : return DialogsS.DLG_INVICTUS_ARMOR_L_KNEE_PAD       ;
      case InvictusArmorId.R_BOOT              : return DialogsS.DLG_INVICTUS_ARMOR_R_BOOT           ;
      case InvictusArmorId.L_BOOT              : return DialogsS.DLG_INVICTUS_ARMOR_L_BOOT           ;
    }

    // Armor pieces that are not listed return an empty string.
    return string.Empty;
  }

  /// <summary>
  /// Each pair holds a reflection type and the object passed to FieldInfo.GetValue for that string
  /// set.
  /// </summary>
  private static ShopItemS shop_item       = default( ShopItemS );
  private static Type     shop_type        = typeof( ShopItemS );

  private static RuneItemS rune_item       = default( RuneItemS );
  private static Type      rune_type       = typeof(  RuneItemS  );

  private static UtilsS    skill_item      = default( UtilsS    );
  private static Type      skill_type      = typeof(  UtilsS     );
}

/// <summary>
/// This is a value type, so a caller that changes descr on its copy leaves the original unchanged.
/// SkillStrings relies on this when it fills placeholders.
/// </summary>
public struct InfoStrings
{
  public string name, descr;

  public InfoStrings( string name , string descr ) { this.name = name; this.descr = descr; }
}

public struct RuneInfoStrings
{
  public string name, rank, full_name, descr;

  /// <summary>
  /// The parameter order (name, descr, full_name, rank) differs from the field order, so callers
  /// must pass arguments by this order.
  /// </summary>
  public RuneInfoStrings( string name , string descr, string full_name, string rank ) { this.name = name; this.rank = rank; this.full_name = full_name; this.descr = descr; }
}

/*
 * Builds help content for a chapter by reading HelpS string fields by name through reflection.
 * getChapterHelpItemsById turns each item's name and its numbered description lines into a
 * name-to-description map, and it fills placeholders through editDescr. getChapterTitleById
 * returns a chapter's title directly.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

/// <summary>
/// Работа с Pages.xml   ( HelpS )
/// </summary>
public static class HelpStrings
{
  /// <summary>
  /// The chapter number comes first and the item index second. The description format adds a line
  /// index, so chapter 2, item 1 gives ITEM_2_1_NAME, then ITEM_2_1_0_DESCR, ITEM_2_1_1_DESCR and
  /// so on.
  /// </summary>
  private const string FIELD_NAME_HELP_ITEM_NAME  = "ITEM_{0}_{1}_NAME"         ;
  private const string FIELD_NAME_HELP_ITEM_DESCR = "ITEM_{0}_{1}_{2}_DESCR"    ;

  public static Dictionary<string, string> getChapterHelpItemsById( HelpChapterId chapter_id )
  {
    Dictionary<string, string> chapter_help_item_by_name = new Dictionary<string,string>();

    // Probes item indices 0 to 7. An index is skipped if it has no name field, an empty name or no
    // description lines, so gaps are allowed.
    for ( byte help_item_id = 0; help_item_id <= 7; help_item_id++ )
    {
      FieldInfo help_item_name_fi  = helps_type.GetField( string.Format( FIELD_NAME_HELP_ITEM_NAME , (byte)chapter_id , help_item_id ) );
      if ( help_item_name_fi == null ) { continue; }

      // Formatting with {0} turns a null field value into an empty string, and the next check then
      // skips it.
      string help_item_name = string.Format( "{0}" , help_item_name_fi.GetValue( helps_obj ) );
      if ( help_item_name == string.Empty ) { continue; }

      string help_item_descr = string.Empty;
      int help_item_descr_id = 0;
      // Lines are appended, each with a trailing newline, until the first missing line index.
      for ( ; ; )
      {
        FieldInfo help_item_descr_fi = helps_type.GetField( string.Format( FIELD_NAME_HELP_ITEM_DESCR , (byte)chapter_id , help_item_id , help_item_descr_id ) );
        if ( help_item_descr_fi != null ) { help_item_descr += string.Format( "{0}\n" , help_item_descr_fi.GetValue( helps_obj ) ); }
        else  { break; }

        help_item_descr_id++;
      }

      if ( help_item_descr == string.Empty ) { continue; }
      help_item_descr = editDescr( chapter_id , (HelpItemId)help_item_id , help_item_descr );

      // Dictionary.Add throws if two items in the chapter have the same name text.
      chapter_help_item_by_name.Add( help_item_name , help_item_descr );
    }

    return chapter_help_item_by_name;
  }

  /// <summary>
  /// Only RESOURCES items 0 and 1 and LOCATION item 4 are run through string.Format, so braces in
  /// other descriptions stay literal.
  /// </summary>
  private static string editDescr( HelpChapterId chapter_id , HelpItemId item_id , string descr )
  {
    switch ( chapter_id )
    {
      case HelpChapterId.RESOURCES:
        if ( item_id == HelpItemId.HELP_ITEM_0 || item_id == HelpItemId.HELP_ITEM_1 ) { return string.Format( descr , 100 , 10000 ); }
        break;

      case HelpChapterId.LOCATION:
        if ( item_id == HelpItemId.HELP_ITEM_4 )
        {
          return string.Format( descr , BossDescrFactory.getPriceDescr() , string.Format( DialogsS.DLG_BOSS_RULES_DELAY , TimeStringFormatFactory.timeFromDeciseconds( 36000ul ) ) );
        }
        break;
    }

    return descr;
  }

  public static string getChapterTitleById( HelpChapterId chapter_id )
  {
    switch ( chapter_id )
    {
      case HelpChapterId.BATTLE    :  return HelpS.CHAPTER_BATTLE   ;
      case HelpChapterId.HEROES    :  return HelpS.CHAPTER_HEROES   ;
      case HelpChapterId.RESOURCES :  return HelpS.CHAPTER_RESOURCES;
      case HelpChapterId.RUNES     :  return HelpS.CHAPTER_RUNES    ;      
      case HelpChapterId.LOCATION  :  return HelpS.CHAPTER_LOCATION ;
      case HelpChapterId.SHOPITEMS :  return HelpS.CHAPTER_SHOPITEMS;

      // Chapters that are not listed return null, not an empty string.
      default: return null;
    }
  }

  private static HelpS helps_obj = default( HelpS );
  private static Type  helps_type = typeof(  HelpS  );
}

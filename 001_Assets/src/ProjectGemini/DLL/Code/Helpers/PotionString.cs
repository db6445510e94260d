/// <summary>
/// Maps each of the three potion types to its BaseS name, and returns an empty string for any other
/// value.
/// </summary>
public class PotionString
{
  public static string getPotionName( PotionType potion_type )
  {
    switch ( potion_type )
    {
      case PotionType.POTION_TYPE_0    : return BaseS.POTION_TYPE_0_NAME   ;
      case PotionType.POTION_TYPE_1    : return BaseS.POTION_TYPE_1_NAME   ;
      case PotionType.POTION_TYPE_2    : return BaseS.POTION_TYPE_2_NAME   ;
    }

    return string.Empty;
  }
}

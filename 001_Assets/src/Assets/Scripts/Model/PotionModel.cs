/// <summary>
/// Maps each known potion type to a fixed experience amount, logging an error and returning zero
/// for any other value.
/// </summary>
public class PotionModel
{
	public static int getExpByPotion( PotionType potion_type )
	{
		switch ( potion_type )
		{
		case PotionType.POTION_TYPE_0: return 500;
		case PotionType.POTION_TYPE_1: return 1500;
		case PotionType.POTION_TYPE_2: return 5000;
		default: Dbg.logErr( "PotionModel.getExpByPotion( PotionType potion_type )  Error! unknown potion_type", potion_type ); return 0;
		}
	}
}

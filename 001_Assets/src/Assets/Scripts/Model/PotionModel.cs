public class PotionModel
{
	// the potions the server adds or counts: the player's potions changed
	public static void initListeners()
	{
		ServerEventManagerInventory.onAddedPotions += onAddedPotions;
		ServerEventManagerInventory.onUserPotions += onUserPotions;
	}

	static void onAddedPotions( PotionType potion_type, short added_count )
	{
		onUserPotions();
	}

	static void onUserPotions()
	{
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onUserPotions );
	}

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

using System;

// Part N of the invictus armor is had when the level of the viewer's armor item (SI_INVICTUS_ARMOR) is N or more.
public static class InvictusArmorModel
{
	public static void initListeners()
	{
		ServerEventManagerInvictusArmor.onCurrentDarkEnergy += onCurrentDarkEnergy;
	} // end initListeners()


	static void onCurrentDarkEnergy( uint current_dark_energy )
	{
		ClientEventManagerBase.invoke( ClientEventManagerInvictusArmor.onCurrentDarkEnergy, new object[] { current_dark_energy } );
	} // end onCurrentDarkEnergy()


	// вызывает action для каждой части брони по порядку, с первой до последней
	public static void cycleInvictusArmorParts( Action<InvictusArmorParts> action )
	{
		byte max_part_count = GlobalCache.p_viewer.invictus_armor.maxPartCount;
		for ( byte part = 1; part <= max_part_count; ++part )
		{
			action( (InvictusArmorParts)part );
		}
	} // end cycleInvictusArmorParts()


	public static InvictusArmorId invictusArmorId( InvictusArmorParts iap )
	{
		return (InvictusArmorId)(byte)iap;
	} // end invictusArmorId()


	public static bool hasPart( InvictusArmorParts iap )
	{
		if ( iap == InvictusArmorParts.INVICTUS_ARMOR_PART_NONE ) { return false; }

		return (byte)lastPart() >= (byte)iap;
	} // end hasPart()


	// последняя полученная часть (уровень вещи брони)
	public static InvictusArmorParts lastPart()
	{
		UserItem armor_item = findInvictusArmorItem();
		if ( armor_item == null ) { return InvictusArmorParts.INVICTUS_ARMOR_PART_NONE; }

		return (InvictusArmorParts)armor_item.level;
	} // end lastPart()


	static UserItem findInvictusArmorItem()
	{
		foreach ( UnitHero unit in GlobalCache.p_viewer.units )
		{
			UserItem armor_item = unit.items_holder.findShopItem( ShopItemId.SI_INVICTUS_ARMOR );
			if ( armor_item != null ) { return armor_item; }
		}
		return null;
	} // end findInvictusArmorItem()

} // end class InvictusArmorModel

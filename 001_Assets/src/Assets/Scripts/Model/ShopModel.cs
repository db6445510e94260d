public static class ShopModel
{

	public static void initListeners()
	{
		ServerEventManagerInventory.onShopItemBought += onShopItemBought;
		ServerEventManagerInventory.onUserItemMoved += onUserItemMoved;
	} // end initListeners()


	public static byte getShopTabIdx( ShopItemId shop_item_id )
	{
		ShopItem si = GlobalCache.getShopItem( shop_item_id );
		if ( si == null ) { return 0; }

		// Tab indices start at 1, so 0 means the item was not found.
		return (byte)(si.shop_idx + 1);
	} // end getShopTabIdx()


	private static void onShopItemBought( ShopItemId shop_item_id, BarrackItemId barrack_item_id )
	{
		MyStatistics.trackEvent( StatisticsId.shopItemBought, shop_item_id.ToString(), barrack_item_id.ToString() );
		ClientEventManagerBase.invoke( ClientEventManagerShop.onShopItemBought, shop_item_id, barrack_item_id );
	} // end onShopItemBought()


	private static void onUserItemMoved( int user_item_id )
	{
		ClientEventManagerBase.invoke( ClientEventManagerShop.onUserItemMoved, user_item_id );
	} // end onUserItemMoved()

////////////////////////// shop /////////////////////////////////////////////
////////////////////////// shop /////////////////////////////////////////////
////////////////////////// shop /////////////////////////////////////////////
	public static ShopOperationStatus getBuyItemStatus( ShopItem si, short level, out byte req_vip_level )
	{
		// Failure flags are OR-ed together. CAN_DO replaces the start value only when no flag was
		// added.
		ShopOperationStatus status = ShopOperationStatus.UNKNOWN;
		
		if ( si.req_level > level )
		{
			status |= ShopOperationStatus.NOT_LEVEL;
		} // end если не выполнен req по level
		
		if ( si.typedPrice.money_type == MoneyType.MONEY_CRYSTAL && !GlobalCache.p_viewer.hasCrystalMoney( si.crystal_cost, false ) )
		{
			status |= ShopOperationStatus.NOT_CRYSTAL;
		} // end если не хватает кристаллов
		
		if ( si.typedPrice.money_type == MoneyType.MONEY_GOLD && !GlobalCache.p_viewer.hasGoldMoney( si.gold_cost, false ) )
		{
			status |= ShopOperationStatus.NOT_GOLD;
		} // end если не хватает золота
		

		// req_vip_level is always assigned. A value of 0 means the VIP requirement is met.
		req_vip_level = checkVip( si );
		if ( req_vip_level > 0 )
		{
			status |= ShopOperationStatus.NOT_VIP_LEVEL;
		} // end если не выполнен требуемый уровень VIP

		if ( status == ShopOperationStatus.UNKNOWN ) { status = ShopOperationStatus.CAN_DO; }

		return status;
	} // end getBuyItemStatus()


	public static ShopOperationStatus getBuyItemStatus( ShopItem si, UnitHero unit_hero, out byte req_vip_level, bool is_to_inventory = false )
	{
		ShopOperationStatus status = getBuyItemStatus( si, unit_hero.getLevel, out req_vip_level );

		// The craft-components check is added on top of the level, money and VIP checks.
		if ( si.isComplex && !hasItemsForCraft( si, unit_hero, is_to_inventory ) )
		{
			status |= ShopOperationStatus.NOT_REQ_ITEMS;
		} // end проверка наличия нужных компонентов

		return status;
	} // end getBuyItemStatus()


	public static bool hasStatus( ShopOperationStatus status, ShopOperationStatus s0 )
	{
		// True only when every bit of s0 is set, so a combined mask requires all of its flags.
		return (status & s0) == s0;
	} // end hasStatus()


	public static byte checkVip( ShopItem si )
	{
		byte viewer_vip_lvl = GlobalCache.p_viewer.vip_info.vip_level;
		// When both flags are set, level 5 is required. This rule is checked first so it wins over
		// the single-flag rules. It returns the required level, or 0 once the viewer reaches it.
		if ( si.vip2Required && si.vip3Required && viewer_vip_lvl < 5 ) { return 5; }
		if ( si.vip3Required && viewer_vip_lvl < 3 ) { return 3; }
		if ( si.vip2Required && viewer_vip_lvl < 2 ) { return 2; }
		return 0;
	} // end checkVip()


	public static byte needVip( ShopItem si )
	{
		// Same mapping as checkVip, regardless of the viewer's own level.
		if ( si.vip2Required && si.vip3Required ) { return 5; }
		if ( si.vip3Required ) { return 3; }
		if ( si.vip2Required ) { return 2; }
		return 0;
	} // end needVip()


	public static bool checkMoneyAndLevel( ShopItem si, short level )
	{
		if ( si.req_level > level ) { return false; }

		if ( !si.isCollecting )
		{// не нужно для покупки своей посылки с торга
			if ( si.typedPrice.money_type == MoneyType.MONEY_CRYSTAL && !GlobalCache.p_viewer.hasCrystalMoney( si.crystal_cost, false ) ) { return false; }
			if ( si.typedPrice.money_type == MoneyType.MONEY_GOLD && !GlobalCache.p_viewer.hasGoldMoney( si.gold_cost, false ) ) { return false; }
		} // end не нужно для покупки своей посылки с торга

		return true;
	} // end checkMoneyAndLevel()


	public static bool canHasShopItemByClass( ShopItem si, BarrackItem bi ) // можно купить этот shopItem юниту, исходя из sp_class
	{
		if ( si.specially_for_class_id == CharacterClassId.NO_CLASS ) { return true; }
		
		return bi.character_class_id == si.specially_for_class_id;
	} // end canHasShopItemByClass()


	public static bool canBuyItem( ShopItem si, UnitHero unit_hero, bool is_to_inventory = false ) // проверка уровня, денег, достаточное кол-во складируемых, использование в крафте
	{
		// Returns false at the first failed check, in this order: components, money and level,
		// class, VIP, inventory.
		if ( si == null || unit_hero == null ) { return false; }


		#region соблюдение условий для крафта::
		if ( si.isComplex && !hasItemsForCraft( si, unit_hero, is_to_inventory ) ) { return false; }
		#endregion
		
		
		if ( !checkMoneyAndLevel( si, unit_hero.getLevel ) ) { return false; }


		if ( !canHasShopItemByClass( si, unit_hero.barrackItem ) ) { return false; }


		byte vip_lvl = checkVip( si );
		if ( vip_lvl > 0 ) { return false; }


		if ( is_to_inventory && !InventoryModel.canUnitWearItem( unit_hero ) ) { return false; } // инвентарь не включить


		return true;
	} // end canBuyItem()


	public static bool buyItem( ShopItem si, int unit_user_id = 0, bool is_to_inventory = false )
	{
		if ( si.isComplex ) // читы или ошибки, но на всякий случай::
		{
			// Complex items go through craftItem so their components are also removed locally.
			return craftItem( si, unit_user_id, is_to_inventory );
		} // end если покупка сложного
		
		bool ret = ServerShop.buyItem( si.shop_item_id, si.typedPrice.money_type, unit_user_id, is_to_inventory ); // покупка расходника
		return ret;
	} // end buyItem()
	
	
	static bool craftItem( ShopItem si, int unit_user_id = 0, bool is_to_inventory = false )
	{
		bool ret = ServerShop.buyItem( si.shop_item_id, si.typedPrice.money_type, unit_user_id, is_to_inventory );
		// Components are removed locally only after the server accepts the purchase.
		if ( ret )
		{// формируем на клиенте такую же выборку item'ов, что и у сервера::
			UnitHero unit_hero = GlobalCache.p_viewer.findUnit( unit_user_id );
			foreach ( ComplexShopItemReq cir in si.reqs.getReqsAsList() )
			{
				InventoryModel.removeReqItems( cir, unit_hero );
			}
		}

		return ret;
	} // end craftItem()


	static bool hasItemsForCraft( ShopItem si, UnitHero unit_hero, bool is_to_inventory = false )
	{
		foreach ( ComplexShopItemReq cir in si.reqs.getReqsAsList() )
		{
			if ( !InventoryModel.hasReqItems( cir, unit_hero ) ) { return false; }
		} // end foreach ( ComplexShopItemReq cir in si.reqs )

		return true;
	} // end hasItemsForCraft()


	public static bool isShopItemReqForOtherOne( ShopItemId shop_item_id )
	{
		// A non-null craft list means this item is a component of some other item.
		return GlobalCache.getCraftitems( shop_item_id ) != null;
	} // end isShopItemReqForOtherOne()
	
} // end class ShopModel

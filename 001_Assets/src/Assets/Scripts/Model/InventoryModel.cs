using System;
using System.Collections.Generic;

public static class InventoryModel
{

	public static void initListeners()
	{
		ServerEventManagerInventory.onNewUserItem += relayNewUserItem;
		ServerEventManagerInventory.onDeletedUserItem += relayDeletedUserItem;
		ServerEventManagerInventory.onUserItemLevel += relayUserItemLevel;
		ServerEventManagerInventory.onUserItems += relayUserItems;
	}

	static void relayUserItems ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onUserItems );
	}

	static void relayNewUserItem ( UserItem user_item )
	{
		UnitHero unit_hero = GlobalCache.p_viewer.findUnit( user_item.unitOwner );
		unit_hero.items_holder.addItem( user_item );
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onNewUserItem, user_item, unit_hero );
	}

	static void relayDeletedUserItem ( int user_item_id, int unit_owner_id )
	{
		UnitsItemsHolder items_holder = GlobalCache.p_viewer.findUnit( unit_owner_id ).items_holder;
		items_holder.removeItem( items_holder.findUserItem( user_item_id ) );
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onDeletedUserItem, user_item_id, unit_owner_id );
	}

	static void relayUserItemLevel ( int user_item_id, byte level )
	{
		GlobalCache.p_viewer.findUserItem( user_item_id ).level = level;
		ClientEventManagerBase.invoke( ClientEventManagerInventory.onUserItemLevel, level );
	}

	[Flags]
	public enum IncUserItemState : byte
	{
		CAN_IMPROVE = 0,
		NOT_ENOUGH_GOLD = 1,
		NOT_ENOUGH_CRYSTAL = 2,
		NOT_ENOUGH_LEVEL = 4,
		NOT_ENOUGH_STONE_TYPES = 8,
		LIMITED_LEVEL = 16
	}

	public enum InventorySlotState : byte
	{
		CAN_BUY_SLOT = 0,
		EnoughMoneyForNewSlot = CAN_BUY_SLOT,
		NotEnoughCrystals,
		NotEnoughUnitLevel
	}

	// цена и требуемый уровень героя для открытия следующего слота инвентаря
	public struct SlotInfo
	{
		public int crystals_cost;
		public short needed_level;
	}


	const byte	DEFAULT_UNLOCKED_SLOTS = 2;		// столько слотов у героя открыто сразу (UnitsItemsHolder)
	const short	FIRST_BOUGHT_SLOT_LEVEL = 15;	// новый слот открывается на 15, 25, 35 и т.д. уровнях героя
	const short	BOUGHT_SLOT_LEVEL_STEP = 10;
	const int	BOUGHT_SLOT_CRYSTALS_STEP = 50;

	const int	GOLD_FOR_ITEM_LEVEL = 100;
	const int	CRYSTALS_FOR_TEN_ITEM_LEVELS = 5;
	const int	ITEM_LEVELS_FOR_STONE_TYPE = 8;
	const double STATS_PART_FOR_ITEM_LEVEL = 0.05;

	const int	CHANGE_OWNER_TICKETS_COST = 1;


////////////////////////// items of the unit /////////////////////////////////
	public static List<UserItem> getAllUnitItems( UnitHero unit )
	{
		if ( unit == null ) { return new List<UserItem>(); }

		return unit.items_holder.getAllItems();
	} // end getAllUnitItems()


	// вещи героя в сундуке (не надетые) из данного магазина
	public static List<UserItem> getItemsForChestTab( ShopIdx shop_idx, UnitHero unit )
	{
		List<UserItem> items = new List<UserItem>();
		if ( unit == null ) { return items; }

		foreach ( UserItem ui in unit.items_holder.getChestItems() )
		{
			if ( ui.si == null ) { continue; }
			if ( ui.si.shop_idx != shop_idx && shop_idx != ShopIdx.SHOP_ALL ) { continue; }

			items.Add( ui );
		}

		items.Sort();
		return items;
	} // end getItemsForChestTab()


	public static int compareShopItem( ShopItem si0, ShopItem si1 )
	{
		return si0.CompareTo( si1 );
	} // end compareShopItem()


	public static bool canUnitWearItem( UnitHero unit )
	{
		return unit != null && UnitsModel.hasFreeInventorySlot( unit );
	} // end canUnitWearItem()


	// надевает вещь на героя (put_on) или кладёт её в сундук героя
	public static bool moveItem( UserItem user_item, bool put_on )
	{
		Dbg.logFormat( "InventoryModel.moveItem( user_item_id {0}, put_on {1} )", user_item.user_item_id, put_on );

		bool res = ServerInventory.moveItem( user_item.user_item_id, put_on );
		if ( res )
		{
			if ( put_on ) { user_item.putOn(); }
			else { user_item.pullOff(); }
		}
		return res;
	} // end moveItem()


////////////////////////// craft reqs /////////////////////////////////////////
	public static bool hasReqItems( ComplexShopItemReq cir, UnitHero unit_hero )
	{
		if ( !cir.isValid ) { return true; }

		return findReqItems( cir, unit_hero ).Count >= cir.req_shopitem_count;
	} // end hasReqItems()


	public static void removeReqItems( ComplexShopItemReq cir, UnitHero unit_hero )
	{
		if ( !cir.isValid || unit_hero == null ) { return; }

		List<UserItem> req_items = findReqItems( cir, unit_hero );
		for ( int i = 0; i < cir.req_shopitem_count && i < req_items.Count; ++i )
		{
			unit_hero.items_holder.removeItem( req_items[i] );
		}
	} // end removeReqItems()


	// вещи героя, подходящие под требование: сначала из сундука, потом надетые, меньшего уровня раньше
	static List<UserItem> findReqItems( ComplexShopItemReq cir, UnitHero unit_hero )
	{
		List<UserItem> req_items = getAllUnitItems( unit_hero ).FindAll( x => x.shop_item_id == cir.req_shopitem_id && x.level >= cir.req_shopitem_level );
		req_items.Sort( delegate( UserItem a, UserItem b )
		{
			if ( a.isWeared != b.isWeared ) { return a.isWeared ? 1 : -1; }
			return a.level.CompareTo( b.level );
		} );
		return req_items;
	} // end findReqItems()


////////////////////////// item level /////////////////////////////////////////
	public static ItemAllStats statsForUserItemLevel( ItemAllStats all_stats, short item_level )
	{
		int levels_up = Math.Max( item_level - 1, 0 );
		return all_stats * ( 1.0 + STATS_PART_FOR_ITEM_LEVEL * levels_up );
	} // end statsForUserItemLevel()


	// уровень героя, нужный чтобы поднять вещь с уровня cur_ui_level: вещь не выше героя
	public static short reqUnitLvlForIncLvl( byte cur_ui_level )
	{
		return (short)(cur_ui_level + 1);
	} // end reqUnitLvlForIncLvl()


	public static int goldCostOfIncLvl( byte cur_ui_level )
	{
		return GOLD_FOR_ITEM_LEVEL * cur_ui_level;
	} // end goldCostOfIncLvl()


	public static int crystalCostOfIncLvl( byte cur_ui_level )
	{
		return CRYSTALS_FOR_TEN_ITEM_LEVELS * (cur_ui_level / 10);
	} // end crystalCostOfIncLvl()


	// самоцветы для поднятия вещи с уровня cur_ui_level: каждые 8 уровней - следующий тип, от 1 до 8 штук;
	// only_needed - только нужные типы, иначе все типы (ненужные с нулём)
	public static List<StoneTypeCount> stonesForIncLvl( byte cur_ui_level, bool only_needed )
	{
		int levels_up = Math.Max( cur_ui_level - 1, 0 );
		StoneType needed_type = (StoneType)Math.Min( levels_up / ITEM_LEVELS_FOR_STONE_TYPE, (int)StoneType.STONE_TYPE_7 );
		int needed_count = levels_up % ITEM_LEVELS_FOR_STONE_TYPE + 1;

		List<StoneTypeCount> stones = new List<StoneTypeCount>();
		for ( StoneType stone_type = StoneType.STONE_TYPE_0; stone_type <= StoneType.STONE_TYPE_7; ++stone_type )
		{
			int count = stone_type == needed_type ? needed_count : 0;
			if ( count == 0 && only_needed ) { continue; }

			stones.Add( new StoneTypeCount( stone_type, count ) );
		}
		return stones;
	} // end stonesForIncLvl()


	public static IncUserItemState userItemIncLevelState( byte cur_ui_level, int unit_level, byte max_item_level )
	{
		HumanPerson hp = GlobalCache.p_viewer;
		IncUserItemState state = IncUserItemState.CAN_IMPROVE;

		if ( cur_ui_level >= max_item_level ) { state |= IncUserItemState.LIMITED_LEVEL; }

		if ( unit_level < reqUnitLvlForIncLvl( cur_ui_level ) ) { state |= IncUserItemState.NOT_ENOUGH_LEVEL; }

		if ( !hp.hasGoldMoney( goldCostOfIncLvl( cur_ui_level ), true ) ) { state |= IncUserItemState.NOT_ENOUGH_GOLD; }

		if ( !hp.hasCrystalMoney( crystalCostOfIncLvl( cur_ui_level ), true ) ) { state |= IncUserItemState.NOT_ENOUGH_CRYSTAL; }

		foreach ( StoneTypeCount stone in stonesForIncLvl( cur_ui_level, true ) )
		{
			if ( !hp.stones_info.hasStones( stone.stone_type, stone.count ) ) { state |= IncUserItemState.NOT_ENOUGH_STONE_TYPES; }
		}

		return state;
	} // end userItemIncLevelState()


	public static bool canUserItemIncLevel( byte cur_ui_level, int unit_level, byte max_item_level )
	{
		return userItemIncLevelState( cur_ui_level, unit_level, max_item_level ) == IncUserItemState.CAN_IMPROVE;
	} // end canUserItemIncLevel()


	// новый уровень вещи придёт от сервера (USER_ITEM_LEVEL)
	public static bool incUserItemLevel( int user_item_id )
	{
		HumanPerson hp = GlobalCache.p_viewer;
		UserItem user_item = hp.findUserItem( user_item_id );
		if ( user_item == null )
		{
			Dbg.logErr( "InventoryModel.incUserItemLevel( user_item_id {0} )   user item not found", user_item_id );
			return false;
		}

		if ( !user_item.si.isImprovable ) { return false; }

		UnitHero unit = hp.findUnit( user_item.unitOwner );
		int unit_level = unit == null ? 0 : unit.level.level;
		byte cur_ui_level = user_item.level;
		if ( !canUserItemIncLevel( cur_ui_level, unit_level, user_item.si.maxItemLevel ) ) { return false; }

		bool res = ServerInventory.userItemIncLevel( user_item_id );
		if ( res )
		{
			hp.money.gold_money -= goldCostOfIncLvl( cur_ui_level );
			hp.money.crystal_money -= crystalCostOfIncLvl( cur_ui_level );
		}
		return res;
	} // end incUserItemLevel()


////////////////////////// inventory slots ////////////////////////////////////
	public static SlotInfo getSlotInfo( byte unlocked_slots )
	{
		int bought_slots = Math.Max( unlocked_slots - DEFAULT_UNLOCKED_SLOTS, 0 );

		SlotInfo slot_info = new SlotInfo();
		slot_info.needed_level = (short)(FIRST_BOUGHT_SLOT_LEVEL + BOUGHT_SLOT_LEVEL_STEP * bought_slots);
		slot_info.crystals_cost = BOUGHT_SLOT_CRYSTALS_STEP * (bought_slots + 1);
		return slot_info;
	} // end getSlotInfo()


	public static List<InventorySlotState> canBuyInventorySlot( UnitHero unit )
	{
		List<InventorySlotState> states = new List<InventorySlotState>();
		SlotInfo slot_info = getSlotInfo( unit.items_holder.unlockedSlots );

		if ( !GlobalCache.p_viewer.hasCrystalMoney( slot_info.crystals_cost ) ) { states.Add( InventorySlotState.NotEnoughCrystals ); }

		if ( unit.getLevel < slot_info.needed_level ) { states.Add( InventorySlotState.NotEnoughUnitLevel ); }

		if ( states.Count == 0 ) { states.Add( InventorySlotState.CAN_BUY_SLOT ); }

		return states;
	} // end canBuyInventorySlot()


	public static bool buyInventorySlot( UnitHero unit )
	{
		if ( !canBuyInventorySlot( unit ).Contains( InventorySlotState.CAN_BUY_SLOT ) ) { return false; }

		SlotInfo slot_info = getSlotInfo( unit.items_holder.unlockedSlots );
		bool res = ServerInventory.buySlot( unit.unitId );
		if ( res )
		{
			GlobalCache.p_viewer.money.crystal_money -= slot_info.crystals_cost;
			++unit.items_holder.unlockedSlots;
		}
		return res;
	} // end buyInventorySlot()


////////////////////////// change item owner //////////////////////////////////
	// герои игрока, кроме владельца, подходящие вещи по классу
	public static List<UnitHero> getChangeItemOwnerCandidates( UserItem user_item )
	{
		return GlobalCache.p_viewer.units.FindAll( x => x.hasOwner
			&& x.unitId != user_item.unitOwner
			&& ShopModel.canHasShopItemByClass( user_item.si, x.barrackItem ) );
	} // end getChangeItemOwnerCandidates()


	public static bool canChangeItemOwner( UserItem user_item, UnitHero unit )
	{
		if ( unit.getLevel < user_item.si.req_level ) { return false; } // DLG_CHANGE_OWNER_TIP_NO_LEVEL

		if ( user_item.si.isMagicItem && unit.items_holder.containsItem( user_item.shop_item_id ) ) { return false; } // DLG_CHANGE_OWNER_TIP_HAS_MAGIC

		return true;
	} // end canChangeItemOwner()


	// не улучшенную вещь передают без билета
	public static bool isChangeItemOwnerForFree( UserItem user_item )
	{
		return user_item.level <= 1;
	} // end isChangeItemOwnerForFree()


	public static bool hasTicketsForChangeOwner( UserItem user_item )
	{
		if ( isChangeItemOwnerForFree( user_item ) ) { return true; }

		return GlobalCache.p_viewer.person_tickets_info.change_owner_tickets >= CHANGE_OWNER_TICKETS_COST;
	} // end hasTicketsForChangeOwner()


	// вещь у прежнего владельца удалит и новому добавит сервер (DELETED_USER_ITEM, NEW_USER_ITEM)
	public static bool changeItemOwner( int user_item_id, int new_unit_owner_id )
	{
		HumanPerson hp = GlobalCache.p_viewer;
		UserItem user_item = hp.findUserItem( user_item_id );
		UnitHero new_owner = hp.findUnit( new_unit_owner_id );
		if ( user_item == null || new_owner == null )
		{
			Dbg.logErr( "InventoryModel.changeItemOwner( user_item_id {0}, new_unit_owner_id {1} )   user item or unit not found", user_item_id, new_unit_owner_id );
			return false;
		}

		if ( !hasTicketsForChangeOwner( user_item ) || !canChangeItemOwner( user_item, new_owner ) ) { return false; }

		bool res = ServerInventory.changeItemOwner( user_item_id, new_unit_owner_id );
		if ( res && !isChangeItemOwnerForFree( user_item ) )
		{
			hp.person_tickets_info.change_owner_tickets -= CHANGE_OWNER_TICKETS_COST;
		}
		return res;
	} // end changeItemOwner()

} // end class InventoryModel

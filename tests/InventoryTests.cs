// The rules of the viewer's items (InventoryModel) on a viewer filled as the main server fills it; the commands the
// model sends are read back from the main socket.
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class InventoryTests : IDisposable{
	static readonly ShopItemId SWORD = (ShopItemId)801, RING = (ShopItemId)802, STAFF = (ShopItemId)803;
	static readonly SkillItemId RING_SKILL = (SkillItemId)1802;

	readonly HumanPerson viewer = Game.reset( level: 20, gold: 10000, crystals: 1000 );
	readonly BarrackItem tank = Game.barrackItem( BarrackItemId.HERO_SKELETON, CharacterClassId.CCI_TANK );
	readonly BarrackItem wizard = Game.barrackItem( BarrackItemId.HERO_PUGNA, CharacterClassId.CCI_WIZARD );
	ServerPeer peer;

	public void Dispose(){
		if( peer != null ){ peer.Dispose(); }
	}

	static byte[] ints( params int[] values ){
		return values.SelectMany( BitConverter.GetBytes ).ToArray();
	}

	[ Theory ]
	[ InlineData( 10, 11, 1000, 5, StoneType.STONE_TYPE_1, 2, InventoryModel.IncUserItemState.CAN_IMPROVE ) ]
	[ InlineData( 61, 62, 6100, 30, StoneType.STONE_TYPE_7, 5, InventoryModel.IncUserItemState.LIMITED_LEVEL ) ]
	[ InlineData( 10, 10, 1000, 5, StoneType.STONE_TYPE_1, 2, InventoryModel.IncUserItemState.NOT_ENOUGH_LEVEL ) ]
	[ InlineData( 10, 11, 999, 5, StoneType.STONE_TYPE_1, 2, InventoryModel.IncUserItemState.NOT_ENOUGH_GOLD ) ]
	[ InlineData( 10, 11, 1000, 4, StoneType.STONE_TYPE_1, 2, InventoryModel.IncUserItemState.NOT_ENOUGH_CRYSTAL ) ]
	[ InlineData( 10, 11, 1000, 5, StoneType.STONE_TYPE_1, 1, InventoryModel.IncUserItemState.NOT_ENOUGH_STONE_TYPES ) ]
	public void itemLevelUpNeedsHeroLevelGoldCrystalsAndGems( byte item_level, int hero_level, int gold, int crystals, StoneType stone_type, int stones, InventoryModel.IncUserItemState state ){
		viewer.money.gold_money = gold;
		viewer.money.crystal_money = crystals;
		typeof( StonesInfo ).GetField( "stone" + (int)stone_type ).SetValue( viewer.stones_info, stones );
		Assert.Equal( state, InventoryModel.userItemIncLevelState( item_level, hero_level, 61 ) );
	}

	[ Fact ]
	public void itemLevelUpAboveItsHeroIsNotAskedOfTheServer(){
		peer = ServerPeer.main();
		Game.item( Game.hero( 1, tank ), 55, Game.shopItem( SWORD ), level: 20 );
		Assert.False( InventoryModel.incUserItemLevel( 55 ) );
		Assert.Null( peer.receive( 300 ) );
	}

	[ Theory ]
	[ InlineData( 21, 200 ) ]
	public void itemStatsGrowFivePercentsALevel( short level, int damage ){
		ItemAllStats stats = new ItemAllStats();
		stats.main_stats.damage = 100;
		Assert.Equal( damage, InventoryModel.statsForUserItemLevel( stats, level ).main_stats.damage );
	}

	// the fourth slot (the second bought) needs level 25 and 100 crystals
	[ Theory ]
	[ InlineData( 24, 100 ) ]
	[ InlineData( 25, 99 ) ]
	public void nextSlotOpensOnlyAtItsHeroLevelForItsCrystals( short hero_level, int crystals ){
		peer = ServerPeer.main();
		viewer.money.crystal_money = crystals;
		UnitHero hero = Game.hero( 3, tank, hero_level );
		hero.items_holder.unlockedSlots = 3;
		List<InventoryModel.InventorySlotState> states = InventoryModel.canBuyInventorySlot( hero );
		Assert.Equal( hero_level < 25, states.Contains( InventoryModel.InventorySlotState.NotEnoughUnitLevel ) );
		Assert.Equal( crystals < 100, states.Contains( InventoryModel.InventorySlotState.NotEnoughCrystals ) );

		Assert.False( InventoryModel.buyInventorySlot( hero ) );
		Assert.Equal( 3, hero.items_holder.unlockedSlots );
		Assert.Equal( crystals, viewer.money.crystal_money );
		Assert.Null( peer.receive( 300 ) );
	}

	[ Theory ]
	[ InlineData( 7, 1, true ) ]
	[ InlineData( 6, 1, false ) ]
	[ InlineData( 7, 2, false ) ]
	public void itemIsPutOnAHeroWithAFreeSlotAndTakenOff( short player_level, int weared, bool can_wear ){
		peer = ServerPeer.main();
		viewer.level.level = player_level;
		UnitHero hero = Game.hero( 1, tank );
		for( int i = 0; i < weared; i++ ){ Game.item( hero, 10 + i, Game.shopItem( STAFF ), weared: true ); }
		UserItem sword = Game.item( hero, 55, Game.shopItem( SWORD ) );
		Assert.Equal( can_wear, InventoryModel.canUnitWearItem( hero ) );

		Assert.True( InventoryModel.moveItem( sword, true ) );
		Assert.Equal( ints( 55 ).Concat( new byte[]{ 1 } ), peer.expect( (ushort)CommandFromClient.MOVE_ITEM ) );
		Assert.True( sword.isWeared );
		Assert.True( InventoryModel.moveItem( sword, false ) );
		Assert.Equal( ints( 55 ).Concat( new byte[]{ 0 } ), peer.expect( (ushort)CommandFromClient.MOVE_ITEM ) );
		Assert.False( sword.isWeared );
	}

	[ Fact ]
	public void craftTakesChestItemsFirstThenLowerLevels(){
		UnitHero hero = Game.hero( 1, tank );
		ShopItem staff = Game.shopItem( STAFF );
		UserItem weared = Game.item( hero, 1, staff, level: 2, weared: true );
		UserItem high = Game.item( hero, 2, staff, level: 7 );
		Game.item( hero, 3, staff, level: 3 );
		Game.item( hero, 4, staff, level: 5 );
		UserItem too_low = Game.item( hero, 5, staff, level: 1 );
		ComplexShopItemReq req = new ComplexShopItemReq{ req_shopitem_id = STAFF, req_shopitem_level = 2, req_shopitem_count = 2 };
		Assert.True( InventoryModel.hasReqItems( req, hero ) );
		InventoryModel.removeReqItems( req, hero );
		Assert.Equal( new[]{ weared, high, too_low }, hero.items_holder.getAllItems() );
		InventoryModel.removeReqItems( req, hero );
		Assert.Equal( new[]{ too_low }, hero.items_holder.getAllItems() );
		Assert.False( InventoryModel.hasReqItems( req, hero ) );
	}

	[ Fact ]
	public void improvedItemGoesToAnotherHeroOfItsClassForATicket(){
		peer = ServerPeer.main();
		UnitHero owner = Game.hero( 1, tank );
		UnitHero other_tank = Game.hero( 2, tank, level: 5 );
		Game.hero( 3, wizard );
		viewer.units.Add( new UnitHero( tank ) );	// a hero not bought yet
		Game.skillItem( RING_SKILL, ACTIVE_SUBTYPE.AST_ON_ALLY );
		ShopItem ring = Game.shopItem( RING, req_level: 10, skill: RING_SKILL, for_class: CharacterClassId.CCI_TANK );
		UserItem item = Game.item( owner, 55, ring, level: 2 );
		Assert.Equal( new[]{ other_tank }, InventoryModel.getChangeItemOwnerCandidates( item ) );

		Assert.False( InventoryModel.canChangeItemOwner( item, other_tank ) );	// hero level below the item's
		other_tank.level.level = 10;
		Assert.True( InventoryModel.canChangeItemOwner( item, other_tank ) );
		Game.item( other_tank, 56, ring );
		Assert.False( InventoryModel.canChangeItemOwner( item, other_tank ) );	// already has this magic item
		other_tank.items_holder.clearItems();

		Assert.False( InventoryModel.changeItemOwner( 55, 2 ) );	// no ticket
		viewer.person_tickets_info.change_owner_tickets = 1;
		Assert.True( InventoryModel.changeItemOwner( 55, 2 ) );
		Assert.Equal( 0, viewer.person_tickets_info.change_owner_tickets );
	}
}

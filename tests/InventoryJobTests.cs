// The inventory job through the start, as example/Player/inventory.script plays it against player.scenario (see PlayedGame).
using System.Linq;
using Xunit;

public class InventoryJobTests{
	const string HERO_INFO = "Managers/heroInfoCont/CharEditBase";
	const string INVENTORY = HERO_INFO + "/animator/inventory_animator";
	const string CHEST = HERO_INFO + "/chest_chop/scroll_rect_content[0]/contentContainer/prefab_shop_chest(Clone)@0";

	[ Fact ]
	public void itemsAreImprovedCraftedGivenAwayAndASlotIsBought(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		game.fastMenu( "brigade_pass_btn" );
		game.waitFor( () => game.tree( "Managers/heroBrigade3dCont/BrigadeController/POS_N2/InnerObj/root_obj" ).Contains( "(Clone)" ) );	// the Axe there
		game.run( "step 0.5" );
		Assert.Equal( "", game.run( "tap Managers/heroBrigade3dCont/BrigadeController/POS_N2/InnerObj" ) );
		game.waitFor( () => game.tree( HERO_INFO + "/hero_name" ).Contains( HeroStrings.getHeroInfo( BarrackItemId.HERO_AXE ).name ) );
		Assert.Equal( "", game.run( "click " + INVENTORY + "/inventory_cont" ) );
		game.waitFor( () => game.tree( INVENTORY + "/inventory_obj[1]" ).Contains( "tk2dTextMesh \"5\"" ) );	// the ring

		// the ring improved: the level the server gives
		game.clickWhenShown( INVENTORY + "/inventory_obj[1]" );
		game.clickWhenShown( "DialogsCont/DLGImproveWearLit/btn_ok" );
		game.clickWhenShown( "DialogsCont/DLGImproveUserItem/btn_ok" );
		game.waitFor( () => game.tree( "DialogsCont/DLGImproveUserItem/ItemLevelImprovementStartUI" ).Contains( "tk2dTextMesh \"6\"" ) );
		game.clickWhenShown( "DialogsCont/DLGImproveUserItem/btn_close" );

		// the two SI_AXE made into an SI_AXE_DOUBLE, which the chest shows first, then given to the War Master
		game.clickWhenShown( HERO_INFO + "/chest_chop/scroll_rect_content[1]/contentContainer/prefab_shop_chest(Clone)@3" );
		game.clickWhenShown( "DialogsCont/DLGCraftItemLit/btn_ok" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 150 ) );
		game.run( "step 1" );	// the new item and the two taken come
		game.clickWhenShown( CHEST );
		game.waitFor( () => game.tree( "DialogsCont/DLGImproveWearLit/txt_title" ).Contains( ShopRuneInfoStrings.getShopItemInfo( ShopItemId.SI_AXE_DOUBLE ).name ) );
		game.clickWhenShown( "DialogsCont/DLGImproveWearLit/ContentDlg/ButtonShowChangeOwner" );
		game.clickWhenShown( "DialogsCont/DLGChangeOwner/ContentDlg/UnitsConts/BrigadeScrollContent/contentContainer/UNIT_SELECT(Clone)@0" );
		game.clickWhenShown( "DialogsCont/DLGChangeOwner/btn_ok" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 154 ) );
		game.run( "step 1" );	// the hero's items come

		// a locked slot bought, which redraws the chest: no item of the hero's left in it
		game.clickWhenShown( INVENTORY + "/inventory_obj[4]" );
		game.clickWhenShown( "DialogsCont/DLGBuySlotLit/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont/txt_money_crystal" ).Contains( "\"4850\"" ) );
		Assert.Contains( "MoneyPriceUI", game.tree( CHEST ) );
		Assert.Equal( "", game.errors.ToString() );

		var received = game.server.ReceivedCommands().Where( c => c.server == "main" ).Select( c => c.id ).ToList();
		Assert.Equal( new ushort[]{ 155, 150, 154, 158 }, received.Where( id => id >= 150 && id < 160 ).ToArray() );
	}
}

// The shop's job through the start (see PlayedGame): the prize building's chests with their prices and timers, a
// crystal chest bought, its prizes shown; then a hero's shop: an item bought into the hero's chest.
using System.Linq;
using Xunit;

public class ShopTests{
	[ Fact ]
	public void boughtChestShowsItsPrizesAndBoughtItemGoesToTheHerosChest(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		game.run( "step 1" );	// the prize chest lands on its building
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Prize(Clone)/Baloon" ) );
		string chest = "DialogsCont/DLGChestPrizeLit/ChestCrystalUI";
		game.waitFor( () => game.tree( chest ).Contains( "txtMoney \"52\"" ) );
		Assert.Contains( "TextTime \"", game.tree( chest ) );	// free again in 48 hours
		game.clickWhenShown( chest + "/ButtonScript" );
		game.waitFor( () => game.tree( "DialogsCont" ).Contains( "DLGChestPrizeOrderLit" ) );

		string prizes = game.tree( "DialogsCont/DLGChestPrizeOrderLit/ContentDlg/ContentAward" );
		Assert.Contains( "tm_count \"2000\"", prizes );
		Assert.Contains( "tm_count \"x3\"", prizes );
		Assert.Contains( "CrystalOpenChest", game.tree( "DialogsCont/DLGChestPrizeOrderLit/ContentDlg/ChestsContent" ) );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_crystal \"4948\"" ) );
		Assert.Equal( new byte[]{ 6 }, game.server.ReceivedCommands().Single( c => c.id == 220 ).payload );	// CHEST_PRIZE_LEFTOVERS_CRYSTAL: the last of today's

		game.clickWhenShown( "DialogsCont/DLGChestPrizeOrderLit/btn_close" );
		game.clickWhenShown( "DialogsCont/DLGChestPrizeLit/btn_close" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "upContButtonFastMenu" ) );
		game.fastMenu( "brigade_pass_btn" );
		string samurai = "Managers/brigadeCont/BrigadePanelUI/scroll/contentContainer/ava_prefab(Clone)@0/CharAvaUI";
		game.waitFor( () => game.tree( samurai ).Length > 0 );
		Assert.Equal( "", game.run( "tap " + samurai ) );
		string hero = "Managers/heroInfoCont/CharEditBase/";
		game.waitFor( () => game.tree( hero + "SubTitle" ).Length > 0 );
		game.clickWhenShown( hero + "SubTitle/toggleBtns[2]" );
		Assert.Equal( "", game.run( "click " + hero + "animator/inventory_animator/inventory_cont" ) );
		string axe = hero + "chest_chop/scroll_rect_content[0]/contentContainer/prefab_shop_chest(Clone)@3";
		game.waitFor( () => game.tree( axe ).Contains( "tk2dTextMesh \"1200\"" ) );	// the shop's items after the hero's
		game.clickWhenShown( axe );
		game.clickWhenShown( "DialogsCont/DLGBuyItemLit/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"250800\"" ) );
		Assert.Equal( new byte[]{ 2, 0, 106, 0, 0, 0, 2 }, game.server.ReceivedCommands().Single( c => c.id == 150 ).payload );	// SI_AXE for the Samurai, for gold, to the chest
		Assert.Equal( "", game.errors.ToString() );
	}
}

// The workshop's job through the start (see PlayedGame): a gem ordered into a free slot, sped up and taken, then
// alchemy from the up panel.
using System.Linq;
using Xunit;

public class WorkshopTests{
	[ Fact ]
	public void orderedGemsSpedUpAreTakenAndAlchemyGivesGold(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		string panel = "Managers/workShopCont/WorkshopPanelUI/";
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Mine(Clone)/BoxCollider" ) );
		game.waitFor( () => game.tree( panel + "StoneSlotUI[2]" ).Contains( "NeedLevelToOpen \"" ) );	// the slots drawn
		Assert.Equal( "", game.run( "click " + panel + "WorkShopStoneUI[0]" ) );
		game.clickWhenShown( panel + "AddWorkUI/BuyContent/BtnAddWork" );
		game.waitFor( () => game.tree( panel + "StoneSlotUI[0]" ).Contains( "TimeValue \"00 : " ) );	// the 20 minutes running
		Assert.Contains( "StonesCountValue \"x4\"", game.tree( panel + "StoneSlotUI[0]" ) );
		game.clickWhenShown( panel + "StoneSlotUI[0]/WorkingContent/BtnSpedUpWork" );
		game.waitFor( () => game.tree( "DialogsCont/DLGSpeedUpWork" ).Contains( "tk2dTextMesh \"5\"" ) );	// 5 crystals an hour begun
		game.clickWhenShown( "DialogsCont/DLGSpeedUpWork/btn_ok" );
		game.waitFor( () => game.tree( panel + "WorkShopStoneUI[0]" ).Contains( "\"124\"" ) );
		Assert.DoesNotContain( "WorkingContent", game.tree( panel + "StoneSlotUI[0]" ) );	// free again

		Assert.Equal( "", game.run( "click Managers/upCont/btn_add_gold" ) );
		game.clickWhenShown( "DialogsCont/DLGAlchemy/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"250670\"" ) );

		var received = game.server.ReceivedCommands();
		Assert.Equal( new byte[]{ 0, 4 }, received.Single( c => c.id == 180 ).payload );	// 4 of STONE_TYPE_0
		Assert.Equal( new ushort[]{ 180, 181, 182, 310 }, received.Where( c => c.id >= 180 && c.id != 995 ).Select( c => c.id ).ToArray() );
		Assert.Equal( "", game.errors.ToString() );
	}
}

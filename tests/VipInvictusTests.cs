// VIP and the invictus armor through the start (see PlayedGame): the bank's VIP part and the VIP dialog from the
// player's vip_info and Vip's tables, then THE_VIP (the server's answer to the VIP points cheat) updating them.
using Xunit;

public class VipInvictusTests{
	const string VIP = "DialogsCont/DLGBuyOffersBasic/ContentDlg/Content/VipContent";

	[ Fact ]
	public void vipDialogsShowThePlayersLevelAndFollowTheServer(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		game.run( "click Managers/upCont/btn_add_crystal" );
		game.waitFor( () => game.tree( VIP ).Contains( "TextNeedPoints \"нужно ^750^0 очков для ^3VIP 4^0\"" ) );	// 150 of VIP 4's 200
		game.run( "click " + VIP + "/BtnShowVip" );
		game.waitFor( () => game.tree( "DialogsCont/DLGVipInfo/VipLevelUI" ) == "VipLevelUI\n  VipTitle \"VIP 4\"\n" );
		Assert.Contains( "TextVipLevel \"VIP 5\"", game.tree( "DialogsCont/DLGVipInfo/ContentDlg/ContentNext" ) );
		game.run( "click DialogsCont/DLGVipInfo/btn_close" );

		// THE_VIP: VIP 4 with 200 points
		game.run( "inspect Managers/CheatCodes CheatCodes.msg cheat_add_vip_points 0 50" );
		game.run( "press Managers/CheatCodes onSendCheats" );
		game.waitFor( () => game.tree( "Managers/upCont/VipLevelUI" ).Contains( "VipTitle \"VIP 4\"" ) );
		Assert.Contains( "TextNeedPoints \"нужно ^7200^0 очков для ^3VIP 5^0\"", game.tree( VIP ) );
		game.run( "click " + VIP + "/BtnShowVip" );
		game.waitFor( () => game.tree( "DialogsCont/DLGVipInfo/VipLevelUI" ) == "VipLevelUI\n  VipTitle \"VIP 5\"\n" );
		Assert.Equal( "", game.errors.ToString() );
	}
}

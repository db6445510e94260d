// VIP and the invictus armor through the start (see PlayedGame): the bank's VIP part and the VIP dialog from the
// player's vip_info and Vip's tables, then THE_VIP (the server's answer to the VIP points cheat) updating them;
// the War Master's invictus armor from his chest: its dialog with the parts he has and the dark energy, which
// CURRENT_DARK_ENERGY (the server's answer to the dark energy cheat) sets, shown when the dialog opens again. Then
// InvictusArmorModel without the armor.
using System.Collections.Generic;
using System.Linq;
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
		game.run( "click DialogsCont/DLGVipInfo/btn_close" );
		game.run( "click DialogsCont/DLGBuyOffersBasic/btn_close" );

		// the invictus armor in the War Master's chest: level 5, five parts of fifteen; 40 dark energy of 100
		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		game.fastMenu( "brigade_pass_btn" );
		game.waitFor( () => game.tree( "Managers/brigadeCont/BrigadePanelUI/scroll" ).Contains( "CharAvaUI" ) );
		game.run( "step 1" );
		Assert.Equal( "", game.run( "tap Managers/heroBrigade3dCont/BrigadeController/POS_N1/InnerObj" ) );
		game.waitFor( () => game.tree( "Managers/heroInfoCont/CharEditBase/SubTitle" ).Length > 0 );
		game.run( "click Managers/heroInfoCont/CharEditBase/SubTitle/toggleBtns[2]" );
		game.run( "click Managers/heroInfoCont/CharEditBase/animator/inventory_animator/inventory_cont" );
		game.clickWhenShown( "Managers/heroInfoCont/CharEditBase/chest_chop/scroll_rect_content[0]/contentContainer/prefab_shop_chest(Clone)@0" );
		game.waitFor( () => game.tree( ARMOR ).Contains( "TextTitle \"Доспехи 5/15\"" ) );
		Assert.Contains( "DarkEnergy [click]\n      TextTitle \"40\"", game.tree( ARMOR ) );
		Assert.Equal( 5, System.Text.RegularExpressions.Regex.Matches( game.tree( ARMOR + "/Content/ContentStats" ), "TextValue" ).Count );
		game.waitFor( () => game.tree( ARMOR + "/Content/ContentStats" ).Contains( "TextName \"Здоровье\"\n    TextValue \"+25%\"" ) );	// part 1's stat

		// CURRENT_DARK_ENERGY: 100 in the dialog opened again
		game.run( "inspect Managers/CheatCodes CheatCodesForMe.cheat_type CHEAT_SET_DARK_ENERGY_TO_MAX" );
		Assert.Equal( "", game.run( "press Managers/CheatCodes sendCheats" ) );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 190 ) );
		game.run( "step 1" );	// its answer comes
		game.run( "click " + ARMOR + "/btn_close" );
		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		game.clickWhenShown( "Managers/heroInfoCont/CharEditBase/chest_chop/scroll_rect_content[0]/contentContainer/prefab_shop_chest(Clone)@0" );
		game.waitFor( () => game.tree( ARMOR + "/Title/DarkEnergy" ).Contains( "TextTitle \"100\"" ) );
		Assert.Equal( "", game.errors.ToString() );
	}

	const string ARMOR = "DialogsCont/DLGInvictusArmor";

	[ Fact ]
	public void invictusArmorHasNoPartWithoutItsItem(){
		Game.reset();
		List<InvictusArmorParts> visited = new List<InvictusArmorParts>();
		InvictusArmorModel.cycleInvictusArmorParts( visited.Add );
		Assert.Equal( Enumerable.Range( 1, 15 ).Select( x => (InvictusArmorParts)x ), visited );
		Assert.Equal( InvictusArmorParts.INVICTUS_ARMOR_PART_NONE, InvictusArmorModel.lastPart() );
		Assert.DoesNotContain( visited, InvictusArmorModel.hasPart );
		Assert.False( InvictusArmorModel.hasPart( InvictusArmorParts.INVICTUS_ARMOR_PART_NONE ) );
		Assert.Equal( InvictusArmorId.BIB, InvictusArmorModel.invictusArmorId( (InvictusArmorParts)2 ) );
	}
}
